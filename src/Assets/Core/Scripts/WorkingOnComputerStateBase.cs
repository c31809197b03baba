/*
 * A game state for working on a computer at a workstation. On entry it switches to the workstation
 * camera, shows the working-on-PC UI and moves the player controller out of the way; on exit it
 * puts the player back and clears the selection. Each Tick toggles the job status panel, runs any
 * pending selection clear, and then either handles camera pan/rotate or calls HandleInput, which
 * subclasses override. SetSelected changes the highlighted selectable after clearing the
 * highlights and blocker displays across the workstation.
 */
using UnityEngine;
using PCBS;
using LOC = I2.Loc.ScriptLocalization;

public class WorkingOnComputerStateBase : State {

	protected Case m_case;
	protected Camera m_camera;

	Vector2 m_lastMousePosition;
	Vector3 m_lastPlayerPosition;

	protected ISelectable m_selected;
	protected bool m_showBlockingOnSelection = true;
	protected WorkStation m_workStation;

	bool m_showingBlocking = false;

	/// <summary>
	/// Frames left before the selection is cleared. When it is positive, Tick decrements it once
	/// per frame and clears the selection when it reaches zero, so 2 clears on the second Tick.
	/// </summary>
	int m_clearSelectionInFrames;

	public WorkingOnComputerStateBase(Case caseC, Camera camera)
    {
		m_case = caseC;
		m_camera = camera;
		m_workStation = camera.GetComponentInParent<WorkStation>();
	}

	public override GameState GetState() { return GameState.WorkingOnComputerStateBase; }

	public override void Tick() {
		ctrl.ShowWaitingTutorial();

		if (PCBSInput.m_toggleJobStatus.IsDown()) {
			var workshop = WorkshopController.Get();
			if (workshop) workshop.m_showJobStatusInSlot = !workshop.m_showJobStatusInSlot;
			WorkStation station = m_camera.GetComponentInParent<WorkStation>();
			if (workshop) {
				ShowJobStatus(workshop.m_showJobStatusInSlot ? station.m_slot : null);
			}
		}

		// Short-circuiting means the decrement only happens while the count is positive, so zero
		// means no clear is pending.
		if (m_clearSelectionInFrames > 0 && --m_clearSelectionInFrames == 0) {
			SetSelected(null);
		}

		// HandleInput is skipped on every frame where HandleCameraRotation returns true, including
		// the frame the button is released.
		if (AllowCameraRotation() && HandleCameraRotation()) {
			// Skip input processing while the camera is rotating!
		} else {
			HandleInput();
		}

		WorkshopUI.m_workingOnPC.powerOnButton.SetOn(m_case && m_case.IsRunning());
	}

    void ShowJobStatus(BenchSlot slot) {
		WorkshopUI.m_jobStatus.SetVisible(slot);
    }

	/// <summary>
	/// Returns true while pan or rotate is held and on the release frame. The cursor position saved
	/// on press is restored on release. The power key is only checked when neither button is held
	/// or released.
	/// </summary>
	protected bool HandleCameraRotation() {
		if (PCBSInput.m_cameraPan.IsDown() || PCBSInput.m_cameraRotate.IsDown()) {
			m_lastMousePosition = InputModule.GetLocalCursorPos();
		}
		if (PCBSInput.m_cameraPan.IsHeld() || PCBSInput.m_cameraRotate.IsHeld()) {
			// While we're holding the button the look around, disable the cursor and rotate the camera
			InputModule.SetCursorVisible(false);
			OnCameraRotate();
			return true;
		} else {
			// IMPORTANT: We still want the player to be able to click around, so only skip input handling once you let go!
			InputModule.SetCursorVisible(true);
			if (PCBSInput.m_cameraPan.IsUp() || PCBSInput.m_cameraRotate.IsUp()) {
				// Put the cursor back in the middle
				InputModule.SetLocalCursorPos(m_lastMousePosition);
				return true;
			} else if (PCBSInput.m_power.IsDown()) {
				PowerClicked();
			}
		}
		return false;
	}

	protected virtual void OnCameraRotate() {
		SetSelected(null);
	}

	protected virtual bool AllowCameraRotation() {
		return true;
	}

	protected virtual void PowerClicked() {
		if (m_case) {
			Motherboard mb = m_case ? m_case.GetMotherboard() : null;
			if (mb) {
				if (!mb.GetComputerRunning()) {
					mb.TurnOn();
				} else {
					mb.TurnOff();
				}
			}
		}
	}

	protected virtual void HandleInput() {
	}

	public override void OnStateEnter() {
		RealIllumination.ShowKeyCategories("Default", "WalkOnly", "WorkingOnPC");
		var workshop = WorkshopController.Get();
		if (workshop) {
			CommonUI.MoveWorldInteractionPrompts(true);
			GameController.Get().SetCamera(m_camera);
			WorkshopUI.m_workingOnPC.gameObject.SetActive(true);
			m_lastPlayerPosition = workshop.PlayerController.transform.position;
			// The player is parked at (0,-10,0) while this state is active. The saved position is
			// restored in OnStateExit.
			workshop.PlayerController.transform.position = new Vector3(0,-10,0);
		}
		if (m_case) {
			var camOrbit = m_camera.GetComponent<CameraOrbit>();
			if (camOrbit && camOrbit.enabled) {
				camOrbit.Configure(m_case);
			}
			m_case.UpdateGameStatus();
			WorkStation station = m_camera.GetComponentInParent<WorkStation>();
			if (workshop) {
				ShowJobStatus(workshop.m_showJobStatusInSlot ? station.m_slot : null);
			}
		}

		ComputerSim sim = m_case ? m_case.GetComponentInChildren<ComputerSim>() : null;
		RealIllumination.ShowComputer(sim);
	}

	public override void OnStateExit() {
		var workshop = WorkshopController.Get();
		if (workshop) {
			WorkshopUI.m_workingOnPC.gameObject.SetActive(false);
			workshop.PlayerController.transform.position = m_lastPlayerPosition;
			// SetTeleported is called only after the position has been restored.
			workshop.PlayerController.SetTeleported();
			WorkshopUI.m_jobStatus.SetVisible(null);
		}
		SetSelected(null);
	}

	protected virtual void SetToolTip(ISelectable selectable) {
		// The selectable must be a MonoBehaviour, or this cast throws.
		var component = ((MonoBehaviour)selectable).GetComponent<PartInstanceContainer>();
		ToolTips.SetComponent(LOC.WorkingOnPC.Connect, component);
	}

	/// <summary>
	/// Normalizes the input first: a slot that can't take the current item becomes null, and a
	/// cable is replaced by its end. The comparison is made after that, so reselecting the same
	/// target does nothing. Highlights are cleared only when there is a case.
	/// </summary>
	protected virtual void SetSelected(ISelectable comp) {
		Slot s = comp as Slot;
		if (s && !s.CanFillWithCurrentItem()) comp = null;
		var cable = comp as CableInstance;
		if (cable) comp = cable.GetCableEnd();

		if (m_selected == comp) return;

		if (m_case) {
			m_case.ShowBlocking(false);
			foreach (var child in m_workStation.GetComponentsInChildren<ISelectable>()) {
				child.SetSelected(false, true);
			}
			foreach (var child in m_workStation.GetComponentsInChildren<IBlocker>()) {
				child.ShowBlocking(false);
			}
			ToolTips.Clear();
		}

		// Records whether the new selection was shown with its blockers.
		m_showingBlocking = m_showBlockingOnSelection;
		m_selected = comp;
		if (m_selected != null) {
			m_selected.SetSelected(true, m_showingBlocking);
			SetToolTip(m_selected);
		}
	}
}
