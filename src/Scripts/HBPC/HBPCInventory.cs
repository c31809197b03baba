/*
 * Lets the player browse the parts laid out in the visual inventory for one slot. Hovering
 * raycasts from the inventory camera and selects the nearest selectable. Dragging pushes the
 * selected part with a force on its rigidbody, and a click without movement opens PartInspection
 * on that part, telling it whether the part fits the slot. Entering swaps the main camera for the
 * inventory camera and highlights the parts for the slot. Exiting only turns the inventory camera
 * off; the main camera comes back when the state is destroyed, so a PartInspection pushed on top
 * keeps the same camera.
 */
using System;
using System.Linq;
using UnityEngine;

using PCBS;

// Select parts for how to build a pc
public class HBPCInventory : State
{
    private Slot m_slot;
    private VisualInventory m_visualInventory;

    // In run this is default camera
    // In mockup that was overwritten by inventory camera
    private Camera m_restoreCamera;

    private Camera m_camera;

    private Vector2 m_mouseDownPos;
    private Vector2 m_mouseLastPos;

    private ISelectable m_selected;

    /// <summary>
    /// Captures Camera.main here, before OnStateEnter deactivates it, so OnStateDestroy can turn
    /// that same camera back on.
    /// </summary>
    public HBPCInventory(Slot slot)
    {
        m_slot = slot;
        m_visualInventory = UnityEngine.Object.FindObjectOfType<VisualInventory>();
        m_camera = m_visualInventory.m_camera;
        m_restoreCamera = Camera.main;
    }

    public override GameState GetState()
    {
        return GameState.HBPCInventory;
    }

    public override void Tick()
    {
        // positions in relative window space
        if (PCBSInput.m_action.IsDown())
        {
            // Both positions start at the press point: the down position decides click versus drag
            // on release, and the last position is the baseline for per-frame drag deltas.
            m_mouseDownPos = m_mouseLastPos = InputModule.GetLocalCursorPos();
        }

        if (PCBSInput.m_action.IsUp())
        {
            // Only click logic
            if (m_selected != null
                &&
                (InputModule.GetLocalCursorPos() - m_mouseDownPos).magnitude < 0.05f)
            {
                m_selected.SetHighlighted(false);

                var component = (m_selected as ComponentPC);
                GameController.Get().SetCurrentState(
                    new PartInspection(component, m_camera,
                    m_slot.FitsSlot(component.GetPartInstance().GetPart()))
                    );
                return;
            }
        }

        if (PCBSInput.m_action.IsHeld())
        {
            // Drag logic
            if (m_selected != null)
            {
                var component = (m_selected as ComponentPC);

                var diff = InputModule.GetLocalCursorPos() - m_mouseLastPos;
                // Cursor movement maps to a horizontal force: e.g. a delta of (0.01, 0.02) gives
                // (-0.02, 0, 0.01) * 2 = (-0.04, 0, 0.02).
                component.GetComponent<Rigidbody>().AddForce(new Vector3(-diff.y, 0, diff.x) * 2f);

                m_mouseLastPos = InputModule.GetLocalCursorPos();
            }
        }
        else
        {
            // Hover logic
            var ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
            RaycastHit[] hits = Physics.RaycastAll(ray);
            Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));

            // Hits without a selectable are skipped rather than blocking, so the nearest
            // selectable along the ray wins even if other geometry is in front of it.
            var selected = (from x in hits
                              let c = x.transform.GetComponentInParent<ISelectable>() 
                              where c != null 
                              select c)
                              .FirstOrDefault();
            SetSelected(selected);
        }
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        // Camera switch
        m_restoreCamera.gameObject.SetActive(false);
        m_visualInventory.m_camera.gameObject.SetActive(true);

        m_visualInventory.HighlightPart(m_slot);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        SetSelected(null);

        m_visualInventory.HighlightPart(null);

        m_visualInventory.m_camera.gameObject.SetActive(false);
    }

    public override void OnStateDestroy()
    {
        base.OnStateDestroy();

        // Camera restore
        m_restoreCamera.gameObject.SetActive(true);
    }

    private void SetSelected(ISelectable selected)
    {
        if (selected == m_selected)
        {
            return;
        }

        if (m_selected != null)
        {
            m_selected.SetSelected(false, true);
        }

        m_selected = selected;

        if (m_selected != null)
        {
            m_selected.SetSelected(true, true);
        }
    }
}
