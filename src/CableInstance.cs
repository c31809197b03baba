/*
 * Animates a cable's two connectors in and out and tears the cable down. Start records each
 * connector's resting local position and an unplugged position 0.125 units forward for the start
 * connector and back for the end, with speeds set so either move takes half a second. Update eases
 * toward the resting positions while Installing, which is the default, and toward the unplugged
 * positions after Uninstall. It destroys the cable object once the end connector arrives.
 * OnDestroy puts the connectors back, removes the cable from its case's list and destroys the
 * plugs.
 */
using UnityEngine;

public class CableInstance : MonoBehaviour, ISelectable
{
    public bool Installing 
    { 
        get { return m_installing; } 
        set {  m_installing = value; } 
    }
    public bool Uninstalling 
    {
        get { return m_uninstalling; }
        set { m_uninstalling = value; } 
    }

    public PowerConnector m_start;
    public PowerConnector m_end;
    public Plug[] m_plugs;
    public PartDesc m_desc;
    public bool m_playerChoice;
    public CableMesh m_cableMesh;

    /// <summary>
    /// These hold the connector transforms themselves; the plugs that Cable.InstantiatePlug parents
    /// under them move with them.
    /// </summary>
    private Transform m_startPlug;
    private Transform m_endPlug;
    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private Vector3 m_startUninstallPos;
    private Vector3 m_endUninstallPos;
    private float m_startAnimSpeed;
    private float m_endAnimSpeed;
    /// <summary>
    /// Read only in Start, so SnapToInstalled must be called before Start runs to skip the plug-in
    /// animation.
    /// </summary>
    private bool m_snapToInstalled;
    private bool m_installing = true;
    private bool m_uninstalling;

    public void SnapToInstalled()
    {
        m_snapToInstalled = true;
    }

    /// <summary>
    /// Switches Update to the unplug animation and frees both connectors at once, while the cable
    /// object stays until the animation ends.
    /// </summary>
    public void Uninstall()
    {
        Installing = false;
        Uninstalling = true;

        if (m_plugs != null)
        {
            foreach (Plug plug in m_plugs)
            {
                if (plug)
                {
                    plug.SetSelected(false, false);
                }
            }
        }

        m_start.SetConnected(connected: false, this);
        m_end.SetConnected(connected: false, this);
    }

    /// <summary>
    /// The connector transforms belong to the connectors, not to this cable, and may be
    /// mid-animation here, so their resting positions are restored.
    /// </summary>
    public void OnDestroy()
    {
        Case parentCase = GetComponentInParent<Case>();
        if (parentCase)
        {
            parentCase.currentCables.Remove(GetComponent<CableInstance>());
        }

        if (m_plugs != null)
        {
            Plug[] plugs = m_plugs;
            for (int i = 0; i < plugs.Length; i++)
            {
                Plug plug = plugs[i];
                if (plug)
                {
                    Object.Destroy(plug.gameObject);
                }
            }
        }

        if (m_startPlug)
        {
            m_startPlug.localPosition = m_startPos;
        }
        if (m_endPlug)
        {
            m_endPlug.localPosition = m_endPos;
        }
    }

    private void Start()
    {
        m_plugs = new Plug[2]
        {
            m_start.GetComponentInChildren<Plug>(),
            m_end.GetComponentInChildren<Plug>()
        };
        m_startPlug = m_start.transform;
        m_startPos = m_startPlug.localPosition;
        // The offset is in world units, but the speed uses the local distance, so the move always
        // takes 0.5 s: a local distance d covered at 2d per second.
        m_startPlug.position += m_startPlug.transform.forward * 0.125f;
        m_startUninstallPos = m_startPlug.localPosition;
        m_startAnimSpeed = Vector3.Distance(m_startPos, m_startUninstallPos) * 2f;
        m_endPlug = m_end.transform;
        m_endPos = m_endPlug.localPosition;
        m_endPlug.position += m_endPlug.transform.forward * -0.125f;
        m_endUninstallPos = m_endPlug.localPosition;
        m_endAnimSpeed = Vector3.Distance(m_endPos, m_endUninstallPos) * 2f;
        if (m_snapToInstalled)
        {
            m_startPlug.localPosition = m_startPos;
            m_endPlug.localPosition = m_endPos;
        }
        // A start without an end connector never moves out, and Update also leaves it still during
        // uninstall.
        if (!m_start.hasEndConnector)
        {
            m_startPlug.localPosition = m_startPos;
        }
    }

    private void Update()
    {
        if (Installing)
        {
            m_startPlug.localPosition = Vector3.MoveTowards(m_startPlug.localPosition, m_startPos, Time.deltaTime * m_startAnimSpeed);
            m_endPlug.localPosition = Vector3.MoveTowards(m_endPlug.localPosition, m_endPos, Time.deltaTime * m_endAnimSpeed);
            return;
        }

        if (m_start.hasEndConnector)
        {
            m_startPlug.localPosition = Vector3.MoveTowards(m_startPlug.localPosition, m_startUninstallPos, Time.deltaTime * m_startAnimSpeed);
        }
        m_endPlug.localPosition = Vector3.MoveTowards(m_endPlug.localPosition, m_endUninstallPos, Time.deltaTime * m_endAnimSpeed);
        // Completion is judged by the end connector alone, within 0.001 local units of its
        // unplugged position.
        if (Vector3.Distance(m_endPlug.localPosition, m_endUninstallPos) < 0.001f)
        {
            Uninstalling = false;
            Plug[] plugs = m_plugs;
            foreach (Plug plug in plugs)
            {
                if (plug)
                {
                    plug.SetOutline(state: false, cakeslice.CustomOutline.REMOVABLE);
                }
            }
            Object.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// Valid only after Start has filled m_plugs; index 1 is the plug found under the end
    /// connector.
    /// </summary>
    public Plug GetCableEnd()
    {
        return m_plugs[1];
    }

    public void SetSelected(bool selected, bool showBlockingState)
    {
        if (m_plugs != null)
        {
            Plug[] plugs = m_plugs;
            foreach (Plug plug in plugs)
            {
                if (plug)
                {
                    plug.SetSelected(selected, showBlockingState);
                }
            }
        }
    }

    public void SetHighlighted(bool highlighted)
    {
    }

    /// <summary>
    /// True only when the end id starts with USB or HDMI; MAINS, which IsInternal also treats as
    /// external, is not included.
    /// </summary>
    public bool CanChangeWhileRunning()
    {
        return m_end.id.StartsWith("USB") || m_end.id.StartsWith("HDMI");
    }
}
