/*
 * Loads a prebuilt computer into a bench slot at startup, connects its cables, powers it on and
 * sends its virtual computer straight to the OS. It then reframes the main camera on the case
 * every frame, so the shot follows changes in screen size.
 */
using UnityEngine;

public class BuildPrebuildToBenchSlot : MonoBehaviour
{
    public string m_prebuildId;
    public BenchSlot m_slot;
    private Case m_case;

    public void Start()
    {
        var spec = CareerDesc.GetPreBuild(m_prebuildId);
        if (spec == null)
        {
            Debug.LogErrorFormat("Unknown computer {0}", m_prebuildId);
        }
        WorkshopController.Get().slsys.LoadComputerToSlot(spec.GenerateComputer(), m_slot);
        WorkStation ws = m_slot.GetComponentInParent<WorkStation>();
        m_case = m_slot.GetCaseInSlot();
        m_case.Init();
        m_case.ConnectCables(GameController.Get().GetCableType(), ws.m_connectors);
        m_case.GetMotherboard().TurnOn();
        ws.GetComponentInChildren<VirtualComputer>().JumpStraightToOS(true);
        UpdateCamPos(Screen.width, Screen.height);
    }

    void UpdateCamPos(int width, int height)
    {
        BoxCollider coll = m_case.GetComponent<BoxCollider>();
        Vector3 caseSize = coll.size * 0.2f;
        // This is the tangent of half the vertical field of view, so at distance dist the visible
        // half-height equals caseSize.y.
        var cos = Mathf.Tan(Camera.main.fieldOfView / 2f * Mathf.Deg2Rad);
        float dist = caseSize.y / cos;
        Camera.main.transform.position = m_case.transform.position + new Vector3(0,caseSize.y/2f,0) - Camera.main.transform.forward * dist;
        // rightDelta is the visible half-width at that distance; moving the camera left by a third
        // of it puts the case right of centre.
        float rightDelta = dist * ((float)width / height) * cos;
        Camera.main.transform.position -= Camera.main.transform.right * rightDelta * 0.333f;
    }

    void Update()
    {
        UpdateCamPos(Screen.width, Screen.height);
    }
}
