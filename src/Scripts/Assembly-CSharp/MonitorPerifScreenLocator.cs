using UnityEngine;
using ElraTor;

/// <summary>
/// Positions the slot's display at this transform. Scale and rotation are combined with the
/// originals stored on the slot.
/// </summary>
public class MonitorPerifScreenLocator : MonoBehaviour
{
    MonitorPerifSlot m_perifSlot;
    public GameObject m_display { get; set; }

    void Start()
    {
        // Without a parent slot nothing is placed. A slot without a display only logs an error.
        m_perifSlot = GetComponentInParent<MonitorPerifSlot>();
        if (m_perifSlot)
        {
            m_display = m_perifSlot.m_monitorDisplay;
            if (m_display)
            {
                UpdateAll();
            }
            else
            {
                Debug.LogErrorFormat("PLEASE assign the m_monitorDisplay property at {0} in the editor", m_perifSlot.name);
            }
        }
    }

    public void UpdateAll()
    {
        // Position, then scale, then rotation. Each step reads only this transform and the stored
        // originals.
        Locate();
        Scale();
        Rotate();
    }

    public void Locate()
    {
        if (m_display)
        {
            m_display.transform.position = transform.position;

            // The backward offset is applied only in the esports arena scene.
            if(GameController.IsEsportsDLC() && SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
            {
                //This calculation moves the screens 5mm backward.
                m_display.transform.position -= (m_display.transform.forward * 0.005f);
            }
        }
    }

    public void Scale()
    {
        if (m_display)
        {
            var newScale = m_display.transform.localScale;
            if (m_perifSlot)
            {
                // Original scale times this locator's local scale. For example, (1,1,1) * (2,2,1)
                // = (2,2,1). Without a slot, the current scale is used, so repeated calls
                // compound.
                newScale = m_perifSlot.m_displayOriginalScale;
            }
            m_display.transform.localScale = Vector3.Scale(newScale, transform.localScale);
        }
    }

    public void Rotate()
    {
        if (m_display)
        {
            //Using just the euler values in the world  caused problems  depending on the orientation of the laptop in the workbench
            //we decided to use the euler values add the local to the original euler, this solution seem to work for now

            var newEulerRotation = m_display.transform.eulerAngles;
            if (m_perifSlot)
            {
                // Without a slot, the current euler angles are the base, so repeated calls keep
                // adding the local rotation.
                newEulerRotation = m_perifSlot.m_displayOriginalRotation;
            }
             m_display.transform.eulerAngles = newEulerRotation + transform.localRotation.eulerAngles;
        }
    }

    /// <summary>
    /// Sets the scale directly, without applying the stored original.
    /// </summary>
    public void SetScale(Vector3 newScale)
    {
        if (m_display)
        {
            m_display.transform.localScale = newScale;
        }
    }
    
    public void SetRotation(Vector3 newRotation)
    {
        if (m_display)
        {
            m_display.transform.eulerAngles = newRotation;
        }
    }
}
