/*
 * Common base for tutorial states in which the player picks from a list of candidate objects in
 * the case view. Each tick it first yields to camera pan and rotate input. It then raycasts from
 * the cursor, selects the nearest candidate, and on a short or long press removes that candidate
 * and hands it to HandleClick. When the list is empty and m_canExit is set, it marks its checklist
 * item done and returns to the previous state. Subclasses fill m_candidates before OnStateEnter,
 * which highlights them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using I2;
using PCBS;

public abstract class HBPCStateBase : State
{
    /// <summary>
    /// Null means this base does no picking or exiting; an empty list means all the work is done.
    /// </summary>
    protected List<ISelectable> m_candidates;
    private ISelectable m_selected;

    protected Case m_case;
    protected Camera m_camera;

    protected bool m_shortPress;
    protected bool m_allowClickThrough;

    private HBPCCheckList.ItemType m_itemType;

    private Vector3 m_lastMousePosition;

    protected bool m_canExit = true;
    protected bool m_showBlocking = true;

    public HBPCStateBase(Case caseC, Camera camera, HBPCCheckList.ItemType itemType)
    {
        m_case = caseC;
        m_camera = camera;
        m_itemType = itemType;
    }

    public override bool HandleExit()
    {
        ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject));
        return true;
    }

    public override void Tick()
    {
        // Handle input resets
        if (PCBSInput.m_cameraPan.IsDown() || PCBSInput.m_cameraRotate.IsDown())
        {
            m_lastMousePosition = InputModule.GetLocalCursorPos();
        }

        // Handle camera manupulation
        if (PCBSInput.m_cameraPan.IsHeld() || PCBSInput.m_cameraRotate.IsHeld())
        {
            InputModule.SetCursorVisible(false);
            SetSelected(null);
            return;
        }
        else
        {
            InputModule.SetCursorVisible(true);

            if (PCBSInput.m_cameraPan.IsUp() || PCBSInput.m_cameraRotate.IsUp())
            {
                InputModule.SetLocalCursorPos(m_lastMousePosition);
            }
        }

        if (m_candidates != null)
        {
            if (m_candidates.Count == 0)
            {
                if (m_canExit)
                {
                    HBPCCheckList.MarkDone(m_itemType);
                    GameController.Get().GoToPreviousState();
                }
            }
            else
            {
                var ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
                RaycastHit[] hits = Physics.RaycastAll(ray);
                Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));

                // Hits are sorted nearest first. With click-through off, a hit on an object
                // without a selectable passes the filter as null, so FirstOrDefault returns null
                // and that object blocks whatever lies behind it. Selectables that are not
                // candidates never pass. E.g. hits [panel without selectable, candidate] give null
                // with click-through off and the candidate with it on.
                var selected = (from x in hits
                                let c = x.transform.GetComponentInParent<ISelectable>()
                                where (m_allowClickThrough == false && c == null) || (m_candidates.Contains(c) == true)
                                select c)
                                .FirstOrDefault();
                SetSelected(selected);

                if (selected != null && PCBSInput.m_action.IsDown())
                {
                    if (m_shortPress)
                    {
                        DoClick(selected);
                    }
                    else
                    {
                        // The selection is captured in the closure, so the click applies to the
                        // object that was pressed even if the hover changes before the callback
                        // runs.
                        GameController.Get().DoAfterLongPress(() => { DoClick(selected); });
                    }
                }
            }
        }
    }

    private void DoClick(ISelectable selected)
    {
        selected.SetHighlighted(false);
        // Removing before HandleClick means the last click empties the list, and the next tick
        // takes the exit path.
        m_candidates.Remove(selected);

        HandleClick(selected);
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

		// Visualize candidates
		if (m_candidates != null)
		{
			foreach(var candidate in m_candidates)
			{
				candidate.SetHighlighted(true);
			}
		}
  
        m_camera.gameObject.SetActive(true);

        SetInteractions();
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        SetSelected(null);

		// Reset candidates
		if (m_candidates != null)
		{
			foreach(var candidate in m_candidates)
			{
				candidate.SetHighlighted(false);
			}
		}

        CommonUI.ShowWorldInteractionInfo(null);
    }

    protected void SetSelected(ISelectable selected)
    {
        if (selected == m_selected)
        {
            return;
        }

        if (m_selected != null)
        {
            m_selected.SetSelected(false, m_showBlocking);
            ToolTips.Clear();
        }

        m_selected = selected;

        if (m_selected != null)
        {
            m_selected.SetSelected(true, m_showBlocking);
            SetToolTip(m_selected);
        }

        SetInteractions();
    }

    private void SetInteractions()
    {
        SetInteractions(m_selected == null ? null :
            new WorldInteraction(GetInteractionName(m_selected), m_shortPress == false ? WorldInteraction.Control.HOLD_DEFAULT : WorldInteraction.Control.DEFAULT, () => { }), m_shortPress);
    }

    public static void SetInteractions(WorldInteraction action, bool shortPress)
    {
        var interactions = new List<WorldInteraction>();
        if (action != null)
        {
            interactions.Add(action);
        }

        WorldInteraction.AddCameraControls(interactions);

        CommonUI.ShowWorldInteractionInfo(interactions);
    }

    public abstract void HandleClick(ISelectable selected);
    public abstract string GetInteractionName(ISelectable selected);
    protected abstract void SetToolTip(ISelectable selected);
}
