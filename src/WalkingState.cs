/*
 * Runs first-person walking in the workshop. Each frame, Tick handles the menu and inventory keys
 * and counts down a one-shot tutorial timer. It then raycasts from the screen centre to pick the
 * interactable under the crosshair and runs the first of its interactions whose test passes.
 * SetSelected is the one place that swaps the highlighted object, rebuilds the on-screen
 * interaction list and picks the hold interaction, so Tick and OnStateExit both go through it.
 * LateTick then places any carried object in front of the camera.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;
using UnityEngine.Rendering;
using I2.Loc;

/// <summary>
/// Walking state that takes control of all APPLICABLE gameplay via ControllerBase.  
/// </summary>
public class WalkingState : State
{
    #region >---- PRIVATE

    /// <summary>
    /// The currently highlighted object. Only SetSelected changes it, which keeps the highlight and
    /// m_interactions in step.
    /// </summary>
    private IInteractable m_selected = null;
    private List<WorldInteraction> m_interactions;
    /// <summary>
    /// Taken from the last HOLD_DEFAULT entry in m_interactions. Tick hands its action to a long
    /// press.
    /// </summary>
    private WorldInteraction m_holdInteraction = null;

    // Raycast settings
    private const int m_raycastLayerMask = (1 << 22) | (1 << 8);
    
	// Others
	private float m_timeToLong;

    #endregion

    #region >---- PUBLIC

    public WalkingState() : base() { }

    public override bool ShowExitButton() { return false; }

	public override GameState GetState()
	{
		return GameState.WalkingState;
	}

	public override void Tick()
	{
        InputModule.SetCursorVisible(false);

        //We give people about 20sec to mess around and then tutorial if not already
        if (PCBSInput.m_menu.IsDown())
        {
            bool showPauseMenu = true;
            if (GameController.IsEsportsDLC() && !ElraTor.EsportsStoryDLC.Instance.AllowPause())
            {
                showPauseMenu = false;
            }
            if (showPauseMenu)
            {
                ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
            }
            // Returning even when the pause menu was refused skips the raycast and interactions
            // for this frame.
            return;
        } 
        else if (PCBSInput.m_inventory.IsDown())
        {
            ctrl.SetCurrentState(new InventoryState((Case)null));
            return;
        }
		
		// Counts down from the 20 seconds set on entry. On crossing zero it fires the tutorial
		// once and parks at 0, so the check stays false until the next entry.
		if(m_timeToLong > 0f)
		{
			m_timeToLong -= Time.deltaTime;
			if(m_timeToLong < 0f)
			{
				Tutorial.OnLongWalking();
				m_timeToLong = 0f;
			}
		}

        //Raycast to see what is under mouse
        Ray ray = WorkshopController.Get().PlayerController.MainCamera.ScreenPointToRay (new Vector3(Screen.width/2, Screen.height/2, 0));

        // correct mouse distance for the angle of the camera so that you can still reach all objects if you're looking down
        float verticalOffsetMultiplier = WorkshopController.Get().PlayerController.MainCamera.transform.forward.y;
        // Scaling by sqrt(1 + y²) lengthens the ray as the view tilts. A level view (y = 0) keeps
        // the plain reach, and looking 45° down (y ≈ -0.71) gives about 1.22 times the reach.
        float reachCorrectedForCameraAngle = WorkshopController.Get().m_playerReach * Mathf.Sqrt(1f + verticalOffsetMultiplier*verticalOffsetMultiplier);

        IInteractable newSelected = null;
        RaycastHit hit;
        // Triggers are ignored and only layers 8 and 22 are hit. GetComponentInParent lets a child
        // collider select its interactable ancestor.
        if (Physics.Raycast(ray, out hit, reachCorrectedForCameraAngle, m_raycastLayerMask, QueryTriggerInteraction.Ignore))
        {
            newSelected = hit.collider.GetComponentInParent<IInteractable>();
        }

        // Called every frame, even with null, so looking away drops the highlight.
        SetSelected(newSelected);

        //Deal with input
        if(m_selected != null)
		{
            if(PCBSInput.m_inputMode == PCBSInput.Mode.KEYBOARD_AND_MOUSE)
            {
                float scroll = PCBSInput.m_scroll.Get();
                if(Mathf.Abs(scroll) > 0.01f)
                {
                    m_selected.OnMouseWheel(scroll);
                }
            }
			// When WhileSelected returns false the selection is dropped, and the next frame's
			// raycast may pick it again.
			if(!m_selected.WhileSelected())
            {
                SetSelected(null);
            }
            else
            {
                if(null != m_interactions)
                {
                    foreach(var item in m_interactions)
                    {
                        if(item.Test())
                        {
                            // We invoke the action here, but the action can have stuff that allows overriden actions..
                            item.m_action.Invoke();

                            // So by deselecting, the raycast will be done again, and contination happen this way
                            SetSelected(null);
                            // Stops the loop because SetSelected(null) has just replaced
                            // m_interactions, so at most one interaction fires per frame.
                            break;
                        }
                    }
                }
            }

		}

        // Whenever the action key is down and the selection offered a hold interaction, its action
        // is queued for a long press through ctrl.
        if (m_holdInteraction != null && PCBSInput.m_action.IsDown())
        {
            ctrl.DoAfterLongPress(m_holdInteraction.m_action);
        }

        ctrl.ShowWaitingTutorial();
	}

    public override void LateTick()
    {
        base.LateTick();

        Transform carriedTransform = WorkshopController.Get().GetCarriedTransform();
        if (carriedTransform)
        {
            // Yaw follows the camera plus 90°, with pitch and roll zeroed so the carried object
            // stays upright.
            carriedTransform.transform.eulerAngles = new Vector3(0f, Camera.main.transform.eulerAngles.y + 90f, 0f);
            // Forward y is raised by 0.2 and then capped at 0, so the object never rises above the
            // carrier. A level view (y = 0) becomes 0, and looking down (y = -0.5) becomes -0.3.
            Vector3 lookForward = carriedTransform.transform.parent.forward;
            // If player looks at horizon, nudge it slightly downwards (cancelling out the camera-tilt offset)
            lookForward.y = Mathf.Min(0f, lookForward.y + 0.2f);
            Vector3 lookRight = carriedTransform.transform.parent.right;
            // Flattening right keeps the sideways offset horizontal. Both vectors are normalized
            // after editing, so the carry offset is applied in world units.
            lookRight.y = 0f;
            Vector3 carryOffset = WorkshopController.Get().GetCarryOffset();
            carriedTransform.transform.position = carriedTransform.transform.parent.position + lookForward.normalized * carryOffset.z + Vector3.up * carryOffset.y + lookRight.normalized * carryOffset.x;
        }
    }

    public override void OnStateEnter()
    {
        // Entry hands camera and movement to the player controller, and OnStateExit turns both off
        // again.
        GameController.Get().SetCamera(WorkshopController.Get().PlayerController.MainCamera);
        WorkshopController.Get().PlayerController.EnableMovement(true);
        WorkshopController.Get().PlayerController.EnableCamera(true);

        CommonUI.EnableCrosshair();
        WorkshopUI.m_inventory.SetDefaultCategory();

		// After several changes, just rebake them all to be safe
		WorkshopController.Get().RebakeReflections();
		

		Resources.UnloadUnusedAssets();

		Tutorial.OnEnterWalking();
		// Starts the countdown Tick uses for the long-walking tutorial.
		m_timeToLong = 20f;

        WorkshopController.Get().slsys.FreebuildSave();

        RealIllumination.HideComputer();
        RealIllumination.ShowKeyCategories(new string[2] { "Default", "WalkOnly" });

        InputModule.s_instance.DeselectAll();
	}

    public override void OnStateExit()
    {
        WorkshopController.Get().PlayerController.EnableCamera(false);
        WorkshopController.Get().PlayerController.EnableMovement(false);
        CommonUI.DisableCrosshair();
        // Clearing the selection unhighlights the object. The info panel is cleared afterwards
        // because SetSelected(null) may have shown the walk controls list.
        SetSelected(null);
        CommonUI.ShowWorldInteractionInfo(null);
    }

    private void SetSelected(IInteractable selected)
    {
        // An unchanged selection returns early, so the per-frame calls from Tick don't
        // re-highlight or refresh the UI.
        if (selected == m_selected)
        {
            return;
        }

        if(null != m_selected)
        {
            m_selected.SetSelected(false);
            m_interactions = null;
            m_holdInteraction = null;
        }

        m_selected = selected;

        if(null != m_selected)
        {
            m_selected.SetSelected(true);
            m_interactions = m_selected.GetInteractions();
        }
        else
        {
            // When not looking at anything, show the walk controls if verbose controls are enabled
            if (Tutorial.ShowVerboseControls())
            {
                // This list only feeds the on-screen hints. Tick runs interactions only while
                // something is selected, and this action is empty anyway.
                m_interactions = new List<WorldInteraction>();
                m_interactions.Add(new WorldInteraction(
                    ScriptLocalization.InWorldActions.WALK, WorldInteraction.Control.WALK_CONTROLS, delegate () { }));
            }
        }
        
        CommonUI.ShowWorldInteractionInfo(m_interactions);

        if(null != m_interactions)
        {
            // The loop does not break, so if several HOLD_DEFAULT entries exist the last one wins.
            for (int i=0;i< m_interactions.Count;i++)
            {
                if (m_interactions[i].m_control == WorldInteraction.Control.HOLD_DEFAULT)
                {
                    m_holdInteraction = m_interactions[i];
                }
            }
        }
    }

	#endregion
}
