/*
 * Shows one inventory part up close. The part is made kinematic, glides to a point in front of the
 * camera, can be turned by dragging, and is spot-lit with the inspection UI open. A click that
 * hits neither the part nor any inspection UI element returns to the previous state. On exit,
 * physics is restored and the part is pushed back toward where it started.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

using PCBS;

// Click part to start
public class PartInspection : State
{
    public ComponentPC m_component;
    public bool m_allowUse;
    public Camera m_camera;

    public Vector3 m_compPos;
    public Vector3 m_doneImpulse;

    public Vector3 m_downMousePos;
    public Vector3 m_lastMousePos;

    public Vector3 m_currentPos;

    private VisualInventory m_visualInventory;

    public PartInspection(ComponentPC component, Camera camera, bool allowUse)
    {
        m_component = component;
        m_camera = camera;
        m_allowUse = allowUse;
        
        Vector3 boundsSize = m_component.GetComponent<Collider>().bounds.extents;
        // Distance from the camera scales with part size: e.g. bounds extents of length 0.3 give
        // 0.6, and with a near clip of 0.3 the target sits 0.9 along the camera's forward.
        float distance = boundsSize.magnitude * 2;

        Vector3 nearPlaneClip = m_camera.transform.forward.normalized * m_camera.nearClipPlane;

        m_compPos = m_camera.transform.position + (m_camera.transform.forward * distance) + nearPlaneClip;
        // Points from the target back to the part's starting position; scaled by 100 in
        // OnStateExit, it pushes the part back the way it came.
        m_doneImpulse = m_component.transform.position - m_compPos;
        m_currentPos = m_component.transform.position;

        m_visualInventory = UnityEngine.Object.FindObjectOfType<VisualInventory>();
    }

    public override PCBS.GameState GetState()
    {
        return PCBS.GameState.PartInspection;
    }

    public override void Tick()
    {
        m_currentPos = Vector3.MoveTowards(m_currentPos, m_compPos, Time.deltaTime * 8f);

        Collider col = m_component.GetComponent<Collider>();
        // The collider is on only during the tick, so the Raycast and bounds below can use it, and
        // is off again at the end so it takes no part in physics while inspected.
        col.enabled = true;

        if (PCBSInput.m_action.IsDown())
        {
            m_downMousePos = m_lastMousePos = Input.mousePosition;
        }
        else if (PCBSInput.m_action.IsUp())
        {
            // A release within 5 pixels of the press counts as a click; larger movement was a
            // rotation drag.
            if (Vector3.Distance(Input.mousePosition, m_downMousePos) < 5.0f)
            {
                Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                var inspectGraphRaycaster = HBPCUI.inspectionUI.GetComponent<UnityEngine.UI.GraphicRaycaster>();
                if(!col.Raycast(ray, out hit, 1000.0f) && inspectGraphRaycaster.Raycast(Input.mousePosition).Count == 0)
                {
                    GameController.Get().GoToPreviousState();
                    return;
                }
            }
        }
        else if (PCBSInput.m_action.IsHeld())
        {
            Vector2 diff = (Input.mousePosition - m_lastMousePos);
            m_component.transform.Rotate(m_camera.transform.up, -diff.x, Space.World);
            m_component.transform.Rotate(m_camera.transform.right, diff.y, Space.World);

            foreach(var x in HBPCUI.inspectionUI.GetComponentsInChildren<HBPCInspectionLabel>())
            {
                x.SetSelected(false);
            }

            m_lastMousePos = Input.mousePosition;
        }

        // Places the part so that its collider's bounds centre, not its pivot, lands on the moving
        // point.
        m_component.transform.position = m_currentPos - (col.bounds.center - m_component.transform.position);
        col.enabled = false;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        m_camera.gameObject.SetActive(true);
        m_component.GetComponent<Rigidbody>().isKinematic = true;
        m_component.GetComponent<Collider>().enabled = false;

        m_visualInventory.SetSpotLitPart(m_component);

        HBPCUI.inspectionUI.Init(m_component, m_allowUse);
        HBPCUI.inspectionUI.gameObject.SetActive(true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        m_camera.gameObject.SetActive(false);

        m_component.GetComponent<Rigidbody>().isKinematic = false;
        m_component.GetComponent<Rigidbody>().AddForce(m_doneImpulse * 100f);
        m_component.GetComponent<Collider>().enabled = true;
        
        m_visualInventory.SetSpotLitPart(null);

        HBPCUI.inspectionUI.gameObject.SetActive(false);
    }
}
