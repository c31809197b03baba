/*
 * Animates installing or removing one PC component in a slot as a chain of per-frame steps: Tick
 * calls whichever step m_updateFn holds, and each step sets the next one when it finishes. Install
 * screws in any stand-offs while the component is hidden, then lets the player orient it (for
 * orientable parts), slides it and any slot assembly into place, drives its screws, then runs a
 * pump or multi-GPU bridge animation. Uninstall (m_dir = -1) runs from that secondary animation
 * through screws, the slide out and the stand-offs. Screw steps move items from a pending list to
 * a done list. OnStateDestroy puts the slot back and settles inventory, parenting, power and
 * cables.
 */
using UnityEngine;
using I2.Loc;
using cakeslice;
using System.Collections.Generic;
using System.Linq;

public class InstallingPartState : WorkingOnComputerStateBase {
	
	/// <summary>
	/// Rotation speed is this times 120 degrees per second, times s_rotationAutoSpeedMod in auto
	/// mode: 1 * 120 * 4 = 480 degrees per second.
	/// </summary>
	private const float s_rotationInstallSpeed = 1.0f;
	private const float s_rotationAutoSpeedMod = 4.0f;
	private const float s_movementInstallSpeed = 1.0f;
	/// <summary>
	/// Per-instance factor on the install slide and the assembly return; upgrades, fast-work and
	/// HandleExit set it to s_movementAutoSpeedMod, so the slide runs at 1 * 0.8 = 0.8 units per
	/// second.
	/// </summary>
	private float m_movementInstallSpeed = 1.0f;
	private const float s_movementAutoSpeedMod = 0.8f;
	/// <summary>
	/// Radius around each screw's position used when testing the mouse ray for a touched screw in
	/// DoScrewsStep.
	/// </summary>
	private const float s_screwTouchTolerance = 0.017f;
	
	private PartInstance m_part;
	private Slot m_slot;
	/// <summary>
	/// Dummy transform from the slot that holds stand-offs, so they stay put while the component is
	/// hidden or moving; destroyed in OnStateDestroy.
	/// </summary>
	private GameObject m_tempStandOffParent;
	private ComponentPC m_component;
	/// <summary>
	/// Regular screws still to turn, including the slot assembly's screws; screws move from here to
	/// m_doneScrews as each one finishes.
	/// </summary>
	private List<Screw> m_screws;
	private List<Screw> m_standOffs = new List<Screw>();
	private List<Screw> m_doneScrews = new List<Screw>();
	private List<Screw> m_doneStandOffs = new List<Screw>();
	
	private PartDesc.OrientationOption m_orient;
	private float m_degrees;
	private Quaternion m_initialOrient;
	/// <summary>
	/// Cursor position at press; a drag more than 5% of the screen width away from it cancels
	/// m_accept.
	/// </summary>
	private Vector2 m_firstClickPos;
	private Vector2 m_lastMousePos;
	private Transform m_parent;
	private bool m_accept;
	private MGPUBridge m_mGPUBridge;
	private Vector3 m_bridgePosition;
	private Pump m_pump;
	private Vector3 m_pumpHomePos;
	private Vector3 m_pumpUninstallPos;
	
	/// <summary>
	/// Component pivot minus slot home position, added to home and uninstall positions so the
	/// targets apply to the component's own pivot.
	/// </summary>
	private Vector3 m_positionOffset;
	/// <summary>
	/// Assembly position in slot-local space, reapplied whenever the slot transform is moved.
	/// </summary>
	private Vector3 m_assemblyOffset;
	/// <summary>
	/// Slot position in case space, so the slot can be restored even if the case transform moved
	/// meanwhile.
	/// </summary>
	private Vector3 m_slotPositionInCase;
	private Vector3 m_slotTargetInCase;
	
	/// <summary>
	/// +1 when installing, -1 when removing; its sign picks animation targets and the direction
	/// passed to Screw.Tighten.
	/// </summary>
	private float m_dir = 1.0f;
	
	private System.Action m_updateFn;
	private bool m_auto;
	private bool m_lastHighlit;

	private bool m_autoStandoff;
	/// <summary>
	/// When set, a screw touched while the action is held joins m_autoScrews and keeps turning on
	/// its own every frame.
	/// </summary>
	private bool m_oneClickScrew;
	private List<Screw> m_autoScrews = new List<Screw>();

    /// <summary>
    /// Career outside free build with no subpart takes the part out of the inventory; otherwise a
    /// fresh instance with the same id and filth is used and the inventory item stays. With
    /// stand-offs, the component is hidden while they are screwed, and DoScrewsStep calls
    /// StartInstallComponent once they are done.
    /// </summary>
    public InstallingPartState(Case caseC, Camera camera, PartInstance inst, Slot slot) : base(caseC, camera)
    {
        m_part = inst;
        m_slot = slot;

        if (CareerStatus.Get() != null)
        {
            if(GameController.Get().m_gameMode != GameMode.FREEBUILD && m_part.GetPart().m_subPart == null)
            {
                CareerStatus.Get().RemoveItemFromInventory(m_part);
            }
            else
            {
                PartInstance newInst = new PartInstance(m_part.GetPartId());
                newInst.SetFilth(m_part.GetFilth());
                m_part = newInst;
            }
            ctrl.selectedItem = null;
        }
        // Starts unflipped so orientation and slot-specific flipping begin from a known state.
        m_part.SetFlipped(false);
        m_component = m_slot.InstantiatePart(m_part, false);
        caseC.OnChangePart(m_component.gameObject);

        // Taken right after instantiation, before FinishInit or StartInstallComponent move
        // anything.
        m_positionOffset = m_component.transform.position - m_slot.GetHomePos();

        FinishInit();

        if (m_standOffs.Count > 0)
        {
            m_component.gameObject.SetActive(false);
            StartScrews(m_standOffs, m_doneStandOffs);
        }
        else
        {
            StartInstallComponent();
        }
    }

    /// <summary>
    /// Removal path: the component is powered off and the run starts at the secondary animation,
    /// which leads to the screws, the slide out and then the stand-offs.
    /// </summary>
    private InstallingPartState(Case caseC, Camera camera, ComponentPC component) : base(caseC, camera)
    {
        m_component = component;
        m_dir = -1.0f;
        m_slot = component.GetComponentInParent<Slot>();
        m_component.SetPowered(false);

        m_positionOffset = m_component.transform.position - m_slot.GetHomePos();

        FinishInit();

        StartSecondaryAnimationStep();
    }

    public override PCBS.GameState GetState () {
		return PCBS.GameState.InstallingPartState;
	}

    /// <summary>
    /// In how-to-build mode, exit opens the in-game menu. Otherwise the first exit turns on auto
    /// mode and reverses the run: m_dir is negated, the slide step is swapped and done screws
    /// return to the pending lists, so the current screw step undoes them. Once m_auto is true,
    /// exit changes nothing and just returns true.
    /// </summary>
    public override bool HandleExit ()
    {
        if (ctrl.m_gameMode == GameMode.HOW_TO_BUILD_A_PC)
        {
            //override default exit behaviour in HBPC
            ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
        }
        else if (!m_auto)
        {
            m_autoStandoff = m_auto = true;
            m_movementInstallSpeed = s_movementAutoSpeedMod;
            m_dir = -m_dir;
            if (m_updateFn == AnimateComponentStep)
            {
                m_updateFn = AnimateOutComponentStep;
            }
            else if (m_updateFn == AnimateOutComponentStep)
            {
                m_updateFn = AnimateComponentStep;
            }
            // Screw-step lambdas hold these same list objects, so refilling them in place lets the
            // running step pick the screws back up.
            m_screws.AddRange(m_doneScrews);
            m_doneScrews.Clear();
            m_standOffs.AddRange(m_doneStandOffs);
            m_doneStandOffs.Clear();
            m_autoScrews.Clear();
        }
        return true;
    }

    public static InstallingPartState UninstallState(Case caseC, Camera camera, ComponentPC component)
    {
        return new InstallingPartState(caseC, camera, component);
    }

    /// <summary>
    /// Splits the component's screws into stand-offs and regular screws and adds the assembly's
    /// screws, inactive ones too (the true argument). Stand-offs go under a dummy parent so they
    /// don't follow the component. It also records the bridge, pump and slot positions that the
    /// later steps animate toward.
    /// </summary>
    private void FinishInit()
    {
        m_standOffs = m_component.GetScrews().Where(x => x.m_isStandOff).ToList();
        m_screws = m_component.GetScrews().Where(x => !x.m_isStandOff).ToList();
        if(m_slot.m_assembly)
        {
            m_screws.AddRange(m_slot.m_assembly.GetComponentsInChildren<Screw>(true));
        }

        if (m_standOffs.Count > 0)
        {
            m_tempStandOffParent = m_slot.CreateDummyTransform(m_component.gameObject);
            foreach (var standoff in m_standOffs)
            {
                standoff.transform.parent = m_tempStandOffParent.transform;
            }
        }

        //set the new assigned parent for bridges
        if (m_slot.m_slotType == Slot.SlotType.PCI)
        {
            // When removing, the bridge is parented to this card so it leaves with it.
            if(m_dir <= 0)
            {
                var bridge = m_component.FindBridge();
                if (bridge)
                {
                    bridge.transform.parent = m_component.transform;
                }
            }

            m_mGPUBridge = m_component.GetComponentInChildren<MGPUBridge>();
            if(m_mGPUBridge)
            {
                // Stored as a direction in slot space, relative to the home position, and
                // reapplied with TransformDirection in the bridge steps.
                m_bridgePosition = m_slot.transform.InverseTransformDirection(m_mGPUBridge.transform.position - m_slot.GetHomePos());
                if (m_dir > 0)
                {
                    // Hidden on install until StartAnimateBridgeStep shows it at the uninstall
                    // end.
                    m_mGPUBridge.gameObject.SetActive(false);
                }
            }
        }

        if(m_slot.m_slotType == Slot.SlotType.CASE_COOLER)
        {
            m_pump = m_component.GetComponentInChildren<Pump>();
            if(m_pump)
            {
                m_pumpHomePos = m_pump.transform.localPosition;
                // The uninstall position is the home position raised 0.5 units along the pump's up
                // axis. On install the pump is left raised so AnimatePumpStep lowers it; on
                // removal it goes back home and is raised later.
                m_pump.transform.position += m_pump.transform.up * 0.5f;
                m_pumpUninstallPos = m_pump.transform.localPosition;
                if (m_dir <= 0)
                {
                    m_pump.transform.localPosition = m_pumpHomePos;
                }
            }
        }

        // Stored relative to the case so OnStateDestroy and the assembly return can find it again.
        m_slotPositionInCase = m_case.transform.InverseTransformPoint(m_slot.transform.position);
        if (m_slot.m_assembly)
        {
            m_assemblyOffset = m_slot.transform.InverseTransformPoint(m_slot.m_assembly.transform.position);
        }
    }

    /// <summary>
    /// Puts the component at its uninstall pose and the slot with its assembly at the assembly's
    /// uninstall position. It then chooses the next step: slot-specific parts take their flip from
    /// the slot and slide in, other orientable parts wait for the player in OrientComponentStep,
    /// and fixed parts slide straight in.
    /// </summary>
    private void StartInstallComponent()
    {
        // Resets every screw to its start state before the component shows.
        foreach (var screw in m_screws)
        {
            screw.StartInstall();
        }

        m_component.transform.position = m_slot.GetUninstallPosition() + m_positionOffset;
        if (m_slot.RotatingInstall())
        {
            m_component.transform.localEulerAngles = m_slot.GetUninstallRotation();
        }

        if(m_slot.m_assembly)
        {
            m_slot.transform.position = m_slot.GetAssemblyUninstallPosition();
            m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
        }

        m_component.gameObject.SetActive(true);
        m_orient = m_component.GetPartInstance().GetPart().GetOrientable();

        if (m_orient == PartDesc.OrientationOption.SLOT_SPECIFIC_Y_180 || m_orient == PartDesc.OrientationOption.SLOT_SPECIFIC_Z_180)
        {
            m_updateFn = AnimateComponentStep;
            m_component.GetPartInstance().SetFlipped(m_slot.installFlipped);
        }
        else if (m_orient != PartDesc.OrientationOption.FIXED)
        {
            m_updateFn = OrientComponentStep;
            m_degrees = 0;
            m_lastMousePos = InputModule.GetLocalCursorPos();

            // Parented to the case while it turns; OrientComponentStep puts m_parent back once the
            // orientation is accepted.
            m_parent = m_component.transform.parent;
            m_component.transform.parent = m_case.transform;
            m_initialOrient = m_component.transform.localRotation;

            CommonUI.RotationIndicator.SetActive(true);
            CommonUI.RotationIndicator.transform.parent = m_component.transform;
            CommonUI.RotationIndicator.transform.position = m_component.GetComponent<Collider>().bounds.center;
            Vector3 oscPos = CommonUI.RotationIndicator.transform.localPosition;
            // Indicator starts at the collider centre, then keeps only the component-local
            // coordinate along the turning axis, e.g. only z for Z_180.
            if (m_orient == PartDesc.OrientationOption.Z_180)
            {
                CommonUI.RotationIndicator.transform.localPosition = new Vector3(0, 0, oscPos.z);
            }
            else if (m_orient == PartDesc.OrientationOption.Y_180)
            {
                CommonUI.RotationIndicator.transform.localPosition = new Vector3(0, oscPos.y, 0);
            }
            CommonUI.RotationIndicator.transform.localEulerAngles = m_orient == PartDesc.OrientationOption.Y_180 ? Vector3.zero : new Vector3(90, 0, 0);

            foreach (var installable in m_component.GetComponentsInChildren<IInstallingState>())
            {
                installable.SetInstalling(true);
            }
        }
        else
        {
            m_updateFn = AnimateComponentStep;
        }
    }

    /// <summary>
    /// Gathers the stand-offs under the dummy again so they stay behind while the component slides
    /// out, and works out the assembly's target in case space.
    /// </summary>
    private void StartUninstallComponent()
    {
        foreach (var standoff in m_standOffs)
        {
            standoff.transform.parent = m_tempStandOffParent.transform;
        }

        if (m_component.m_isMadeOfMetal)
        {
            SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseRemoveMetalSounds, m_component.transform);
        }
        else
        {
            SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseRemoveNonMetalSounds, m_component.transform);
        }

        if(m_slot.m_assembly)
        {
            m_slotTargetInCase = m_case.transform.InverseTransformPoint(m_slot.GetAssemblyUninstallPosition());
        }

        m_updateFn = AnimateOutComponentStep;
    }

	public override void OnStateEnter () {
		base.OnStateEnter();
        InitUpgrades();

		if (WorkshopUI.m_workingOnPC) {
			WorkshopUI.m_workingOnPC.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Reads career upgrades; the DebugVars fast-work flag then forces auto screws, auto stand-offs
    /// and the faster speed factor.
    /// </summary>
    private void InitUpgrades()
    {
        if (CareerStatus.Get())
        {
            m_autoStandoff = CareerStatus.Get().IsUpgradeActive("AutoStandOffs");
            m_oneClickScrew = CareerStatus.Get().IsUpgradeActive("ScrewUpgrade");
            m_auto = CareerStatus.Get().IsUpgradeActive("AutoBuild");
            if (CareerStatus.Get().IsUpgradeActive("InstallSpeedUpgrade"))
            {
                m_movementInstallSpeed = s_movementAutoSpeedMod;
            }
        }
        if (DebugVars.s_fastWork)
        {
            m_auto = true;
            m_autoStandoff = true;
            m_movementInstallSpeed = s_movementAutoSpeedMod;
        }
    }

    /// <summary>
    /// Restores the slot and assembly. After removal the part returns to the inventory unless it is
    /// left attached, is a subpart, or this is free build with that id already stocked; filth is
    /// reset to 0. Cooler removal clears the CPU's thermal paste. After install, stand-offs join
    /// the component, power follows the case, cables connect as upgrades allow, and the bridge goes
    /// to the first GPU slot holding a component.
    /// </summary>
    public override void OnStateDestroy()
    {
        m_slot.transform.position = m_case.transform.TransformPoint(m_slotPositionInCase);
        if (m_slot.m_assembly)
        {
            m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
        }

        if(m_dir < 0)
        {
            PartInstance part = m_component.GetComponent<PartInstanceContainer>().GetInstance();
            bool leaveAttached = m_slot.leaveAttachedWhenRemoved;
            if (!leaveAttached && CareerStatus.Get() != null && part.GetPart().m_subPart == null && 
                (GameController.Get().m_gameMode != GameMode.FREEBUILD || !CareerStatus.Get().GetInventory().Any(x => x.GetPartId() == part.GetPartId())))
            {
                part.SetFilth(0);
                CareerStatus.Get().AddItemToInventory(part);
            }
            if(part.GetPart().m_type == PartDesc.Type.AIR_COOLER || part.GetPart().m_type == PartDesc.Type.LIQUID_COOLER || part.GetPart().m_type == PartDesc.Type.CPU_BLOCK)
            {
                Motherboard mb = m_case.GetMotherboard();
                CPU cpu = mb.GetComponentInChildren<CPU>();
                if(cpu)
                {
                    cpu.SetThermalPasteState(false);
                }
            }
            if (leaveAttached)
            {
                m_component.m_isPlaceholder = true;
                m_component.gameObject.SetActive(true);
            }
            else
            {
                // Components left attached stay as active placeholders; all others are destroyed.
                Object.DestroyImmediate(m_component.gameObject);
            }
        }
        else
        {
            if(m_tempStandOffParent)
            {
                // Reparenting removes the child from the dummy, so taking child 0 until none are
                // left moves all of them.
                while (m_tempStandOffParent.transform.childCount > 0)
                {
                    m_tempStandOffParent.transform.GetChild(0).parent = m_component.transform;
                }
            }

            m_component.SetPowered(m_case.IsRunning());

            if (CareerStatus.Get())
            {
                if (m_case && CareerStatus.Get().IsUpgradeActive("InternalAutoConnect"))
                {
                    m_case.ConnectCables(GameController.Get().GetCableType(), m_component.GetComponentsInChildren<PowerConnector>());
                }
                if (m_case && CareerStatus.Get().IsUpgradeActive("AutoConnect"))
                {
                    m_case.ConnectCables(GameController.Get().GetCableType(), m_case.GetComponentInParent<WorkStation>().m_connectors);
                }
            }

            // m_part is only set by the install constructor, so it is null after a removal.
            if (m_part != null && m_part.GetPart().m_type == PartDesc.Type.CASE_PART)
            {
                m_case.RebuildLEDs(m_component);
                m_case.RebuildSlots(m_component);
                m_case.FixupBlockers(m_component);
            }

            if (m_mGPUBridge)
            {
                Motherboard mb = m_slot.GetComponentInParent<Motherboard>();
                var gpuSlots = mb ? mb.gpuSlots : m_case.gpuSlots;
                foreach (var gpSlot in gpuSlots)
                {
                    if (gpSlot.GetComponent())
                    {
                        m_mGPUBridge.transform.parent = gpSlot.GetComponent().transform;
                        break;
                    }
                }
            }

            if(m_slot.m_slotType == Slot.SlotType.PCI)
            {
                Motherboard mb = m_slot.GetComponentInParent<Motherboard>();
                var gpuSlots = mb ? mb.gpuSlots : m_case.gpuSlots;
                foreach (var gpSlot in gpuSlots)
                {
                    if (gpSlot.GetComponent())
                    {
                        gpSlot.GetComponent().RefreshRenderables();
                    }
                }
            }
        }
        Object.DestroyImmediate(m_tempStandOffParent);

        m_case.UpdateGameStatus();
    }

    public override void Tick () {
		HandleCameraRotation();
        // Runs whichever step the previous step or a Start method set.
        m_updateFn();
	}

	/// <summary>
	/// A press arms m_accept. While held, the angle goes down by half the summed x and y cursor
	/// change: a move of 20 right and 10 up subtracts 15 degrees. On release the angle snaps 10
	/// degrees per tick toward 0 or ±180, whichever is within 90. A released angle of 130 reaches
	/// 180 in five ticks. If m_accept survived the drag, the snapped angle is committed.
	/// </summary>
	private void OrientComponentStep()
	{
		if (PCBSInput.m_action.IsDown()) 
		{
			m_firstClickPos = m_lastMousePos = InputModule.GetLocalCursorPos();
			m_accept = true;
		}

		if (PCBSInput.m_action.IsHeld()) 
		{
			// Wraps into [-180, 180] so the snap and flip tests below see one range.
			while (m_degrees < -180) 
			{
				m_degrees += 360;
			}

			while (m_degrees > 180) 
			{
				m_degrees -= 360;
			}
			m_degrees -= (InputModule.GetLocalCursorPos().x - m_lastMousePos.x + InputModule.GetLocalCursorPos().y - m_lastMousePos.y) * 0.5f;
			m_lastMousePos = InputModule.GetLocalCursorPos();
			// Dragging far from the press makes the release a plain rotation rather than a
			// confirm; a later short click confirms.
			if ((InputModule.GetLocalCursorPos() - m_firstClickPos).magnitude > Screen.width * 0.05f) 
			{
				m_accept = false;
			}
		} 
		else 
		{
			while (m_degrees < -180) 
			{
				m_degrees += 360;
			}
			
			while (m_degrees > 180) 
			{
				m_degrees -= 360;
			}
			if(Mathf.Abs(m_degrees) > 90)
			{
				m_degrees = Mathf.MoveTowards(m_degrees, m_degrees > 0 ? 180 : -180, 10);
			}
			else
			{
				m_degrees = Mathf.MoveTowards(m_degrees, 0, 10);
			}
			// MoveTowards lands exactly on its target, so the equality tests are met once snapping
			// ends.
			if(m_accept && (m_degrees == 0 || Mathf.Abs(m_degrees) == 180))
			{
				// Commits -180 as 180 and marks the part flipped; 0 marks it unflipped.
				if(m_degrees < -90 || m_degrees > 90)
				{
					m_degrees = 180;
					m_component.GetPartInstance().SetFlipped(true);
				}
				else
				{
					m_degrees = 0;
					m_component.GetPartInstance().SetFlipped(false);
				}
				m_component.transform.localRotation = m_initialOrient;
				m_component.transform.Rotate(m_orient != PartDesc.OrientationOption.Z_180 ? Vector3.up: Vector3.forward, m_degrees);
				CommonUI.RotationIndicator.SetActive(false);
				CommonUI.RotationIndicator.transform.parent = null;
				m_component.transform.parent = m_parent;

				foreach (var installable in m_component.GetComponentsInChildren<IInstallingState>()) 
				{
					installable.SetInstalling(false);
				}
				m_updateFn = AnimateComponentStep;
				return;
			}
		}

		m_component.transform.localRotation = m_initialOrient;
		m_component.transform.Rotate(m_orient != PartDesc.OrientationOption.Z_180 ? Vector3.up : Vector3.forward, m_degrees);

		// After HandleExit reverses the run during orientation, the component's parent and the
		// indicator are restored and the state is left.
		if (m_dir < 0) 
		{
			m_component.transform.parent = m_parent;
			CommonUI.RotationIndicator.SetActive(false);
			CommonUI.RotationIndicator.transform.parent = null;
			ctrl.GoToPreviousState();
		}

	}

	/// <summary>
	/// For rotating installs, the Euler angles turn to zero first, then the position moves to home
	/// plus the offset. Then the slot and its assembly return to the stored case position. After
	/// that it plays the attach sound, makes the stand-offs follow the component and starts the
	/// screws or the secondary animation.
	/// </summary>
	private void AnimateComponentStep()
	{
		Vector3 target = m_slot.GetHomePos() + m_positionOffset;
		if (m_slot.RotatingInstall() && Vector3.Distance(m_component.transform.localEulerAngles, Vector3.zero ) > 0.001f )
		{
			m_component.transform.localEulerAngles = Vector3.MoveTowards(m_component.transform.localEulerAngles, Vector3.zero, s_rotationInstallSpeed * 120 * Time.deltaTime * (m_auto ? s_rotationAutoSpeedMod : 1.0f));
		}
		else if (Vector3.Distance(m_component.transform.position, target) > 0.001f) 
		{
			m_component.transform.position = Vector3.MoveTowards(m_component.transform.position, target, s_movementInstallSpeed * Time.deltaTime  * m_movementInstallSpeed);
		} 
		else 
		{
			//actually place the component first
			m_component.transform.position = target;

			if(m_slot.m_assembly)
			{
				//then move the assembly
				Vector3 newPos = m_case.transform.TransformPoint(m_slotPositionInCase);
				// The sound and screw setup below run only in the frame the slot arrives; earlier
				// frames return after moving it.
				bool done = false;
				if (Vector3.Distance(m_slot.transform.position, newPos) < 0.001f)
				{
					m_slot.transform.position = newPos;
					done = true;
				}
				else
				{
					m_slot.transform.position = Vector3.MoveTowards(m_slot.transform.position, newPos, s_movementInstallSpeed * Time.deltaTime * m_movementInstallSpeed);
				}
				m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);

				if (!done)
				{
					return;
				}
			}

			//then attach stand-offs
			if (m_component.m_isMadeOfMetal)
			{
				SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseAttachMetalSounds, m_component.transform);
			}
			else
			{
				SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseAttachNonMetalSounds, m_component.transform);
			}

			// Stand-offs screwed in earlier now follow the component.
			foreach (var standOff in m_doneStandOffs)
			{
				standOff.transform.parent = m_component.transform;
			}

			//start attaching screws
			if (m_screws.Count > 0)
			{
				m_updateFn = () => DoScrewsStep(m_screws, m_doneScrews);
			}
			else
			{
				StartSecondaryAnimationStep();
			}
		}
	}

	/// <summary>
	/// Moves the slot assembly out first, then turns and slides the component to its uninstall
	/// pose. It then hides the component and the assembly, and unscrews the stand-offs or leaves
	/// the state. Speed here comes from m_auto, not m_movementInstallSpeed.
	/// </summary>
	private void AnimateOutComponentStep()
	{
		if(m_slot.m_assembly)
		{
			Vector3 targetPos = m_case.transform.TransformPoint(m_slotTargetInCase);
			if (Vector3.Distance(m_slot.transform.position, targetPos) > 0.001f)
			{
				m_slot.transform.position = Vector3.MoveTowards(m_slot.transform.position, targetPos, s_movementInstallSpeed * Time.deltaTime * (m_auto ? s_movementAutoSpeedMod : 1.0f));
				m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
				return;
			}
		}

		Vector3 targetPosition = m_slot.GetUninstallPosition() + m_positionOffset;
		if (m_slot.RotatingInstall() && Vector3.Distance(m_component.transform.localEulerAngles,  m_slot.GetUninstallRotation() ) > 0.001f )
		{
			m_component.transform.localEulerAngles = Vector3.MoveTowards(m_component.transform.localEulerAngles, m_slot.GetUninstallRotation(), s_rotationInstallSpeed * 120 * Time.deltaTime * (m_auto ? s_rotationAutoSpeedMod : 1.0f));
		}
		else if (Vector3.Distance(m_component.transform.position, targetPosition) > 0.001f) 
		{
			m_component.transform.position = Vector3.MoveTowards(m_component.transform.position, targetPosition, s_movementInstallSpeed * Time.deltaTime * (m_auto ? s_movementAutoSpeedMod : 1.0f));
		}
		else 
		{
			m_component.transform.position = targetPosition;

			m_component.gameObject.SetActive(false);
			if (m_slot.m_assembly)
			{
				m_slot.m_assembly.SetActive(false);
			}

			if(m_standOffs.Count > 0)
			{
				StartScrews(m_standOffs, m_doneStandOffs);
			}
			else
			{
				ctrl.GoToPreviousState();
			}
		}
	}

	/// <summary>
	/// A pump takes precedence; otherwise the bridge step runs, and it passes straight through when
	/// there is no bridge.
	/// </summary>
	private void StartSecondaryAnimationStep()
	{
		if (m_pump)
		{
			StartAnimatePump();
		}
		else
		{
            StartAnimateBridgeStep();
		}
	}

    private void StartAnimateBridgeStep()
    {
        if (m_mGPUBridge)
        {
            m_mGPUBridge.gameObject.SetActive(true);
            // The bridge starts at the opposite end: the uninstall position when installing, home
            // when removing.
            m_mGPUBridge.transform.position = (m_dir <= 0 ? m_slot.GetHomePos() : m_slot.GetUninstallPosition()) + m_positionOffset + m_slot.transform.TransformDirection(m_bridgePosition);
        }
        m_updateFn = AnimateBridgeStep;
    }

    private void AnimateBridgeStep()
    {
        var bridgePos = (m_dir > 0 ? m_slot.GetHomePos() : m_slot.GetUninstallPosition()) + m_positionOffset + m_slot.transform.TransformDirection(m_bridgePosition);
        // With no bridge the distance test is skipped, so removal goes straight to the screws and
        // install finishes.
        if (m_mGPUBridge && Vector3.Distance(m_mGPUBridge.transform.position , bridgePos ) > 0.001f )
        {
            m_mGPUBridge.transform.position = Vector3.MoveTowards(m_mGPUBridge.transform.position, bridgePos, s_movementInstallSpeed * Time.deltaTime * (m_auto ? s_movementAutoSpeedMod : 1.0f));
        }
        else
        {
            if (m_dir <= 0)
            {
                if(m_mGPUBridge)
                {
                    m_mGPUBridge.transform.position = bridgePos;
                    m_mGPUBridge.gameObject.SetActive(false);
                }
                StartScrews(m_screws, m_doneScrews);
            }
            else
            {
                ctrl.GoToPreviousState();
            }
        }
    }

	private void StartAnimatePump()
	{
		m_updateFn = AnimatePumpStep;
	}

	private void AnimatePumpStep()
	{
		var pumpPos = m_dir > 0 ? m_pumpHomePos : m_pumpUninstallPos;
		if (m_pump && Vector3.Distance(m_pump.transform.localPosition, pumpPos) > 0.001f)
		{
			// Step scaled by the pump's world x scale, since the pump moves in local coordinates.
			m_pump.transform.localPosition = Vector3.MoveTowards(m_pump.transform.localPosition, pumpPos, m_pump.transform.lossyScale.x * s_movementInstallSpeed * Time.deltaTime * (m_auto ? s_movementAutoSpeedMod : 1.0f));
		}
		else
		{
            if(m_pump)
            {
                m_pump.transform.localPosition = pumpPos;
            }
			if(m_dir <= 0)
			{
				StartScrews(m_screws, m_doneScrews);
			}
			else
			{
				ctrl.GoToPreviousState();
			}
		}
	}

	/// <summary>
	/// Puts each screw in the start state for the current direction, shows it with a not-removable
	/// outline, clears pending auto screws and binds the step to this pair of lists.
	/// </summary>
	private void StartScrews(List<Screw> from, List<Screw> to)
	{
		m_lastHighlit = false;
		foreach(var screw in from)
		{
			if(m_dir > 0)
			{
				screw.StartInstall();
			}
			else
			{
				screw.StartUninstall();
			}
			screw.gameObject.SetActive(true);
			screw.SetOutline(CustomOutline.NOT_REMOVABLE);
		}
		m_autoScrews.Clear();
		m_updateFn = () => DoScrewsStep(from, to);
	}

	/// <summary>
	/// In auto mode for this list kind, it turns only the first pending screw each frame, at
	/// deltaTime * m_dir * 4. Otherwise screws queued by the one-click upgrade keep turning at that
	/// rate. The first screw under the cursor turns at a quarter of it while held. A Tighten result
	/// of true moves the screw to the done list. An empty list ends the pass.
	/// </summary>
	private void DoScrewsStep(List<Screw> from, List<Screw> to)
	{
		if((m_auto && from != m_standOffs) || (m_autoStandoff && from == m_standOffs))
		{
			if (from.Count > 0)
			{
				var screw = from[0];
				screw.SetOutline(CustomOutline.REMOVABLE);
				if (screw.Tighten(Time.deltaTime * m_dir * s_rotationAutoSpeedMod) )
				{
					from.Remove(screw);
					to.Add(screw);
					screw.SetOutline(CustomOutline.OFF);
				}
			}
			
		}
		else
		{
			// Removal is from `from`, so m_autoScrews is not changed while it is being iterated.
			foreach(var screw in m_autoScrews)
			{
				if(from.Contains(screw))
				{
					screw.SetOutline(CustomOutline.REMOVABLE);
					if (screw.Tighten(Time.deltaTime * m_dir * s_rotationAutoSpeedMod) )
					{
						from.Remove(screw);
						to.Add(screw);
						screw.SetOutline(CustomOutline.OFF);
					}
				}
			}

			Ray mouseRay = Camera.main.ScreenPointToRay(InputModule.GetLocalCursorPos());
			
			Screw highlighted = null;
			
			foreach(var screw in from)
			{
				if (UnityExt.TestSphere(mouseRay, screw.transform.position, s_screwTouchTolerance)) 
				{
					if(PCBSInput.m_action.IsHeld() && m_oneClickScrew && !m_autoScrews.Contains(screw))
					{
						m_autoScrews.Add(screw);
					}
					if(PCBSInput.m_action.IsHeld() && screw.Tighten(Time.deltaTime * m_dir ))
					{					
						from.Remove(screw);
						to.Add(screw);
						screw.SetOutline(CustomOutline.OFF);
					}
					else
					{
						highlighted = screw;
					}
					// Ending the loop here means `from` is not enumerated again after a removal,
					// and only one screw is handled per frame.
					break;
				}
			}

			// Hard mode hides the outlines of screws that are not under the cursor.
			int outlineOn = CareerStatus.IsHardMode() ? CustomOutline.OFF : CustomOutline.NOT_REMOVABLE;
			
			foreach(var screw in from)
			{
				screw.SetOutline(screw == highlighted ? CustomOutline.REMOVABLE : outlineOn);
			}
			
			if(!WorkshopController.Get())
			{
                string verb = from == m_standOffs ? (m_dir > 0 ? ScriptLocalization.InWorldActions.SCREW_STANDOFFS : ScriptLocalization.InWorldActions.UNSCREW_STANDOFFS) : (m_dir > 0 ? ScriptLocalization.InWorldActions.SCREW : ScriptLocalization.InWorldActions.UNSCREW);
				
				// Comparing with the bool converts the screw to bool, so the prompt changes only
				// when a highlight appears or disappears, not when it moves to another screw.
				if(m_lastHighlit != highlighted)
				{
					SetInteractions(!highlighted ? null : new WorldInteraction(
                        verb,
                        WorldInteraction.Control.HOLD_DEFAULT, 
                        () => {}), 
                    false);
				}
				m_lastHighlit = highlighted;
			}
		}

		if(from.Count == 0)
		{
			// Which checklist item is marked depends on which list just emptied.
			HBPCCheckList.MarkDone(from == m_standOffs ? HBPCCheckList.ItemType.StandOff : HBPCCheckList.ItemType.Screw);

			if (m_dir < 0)
			{
				// An active component means the regular screws are out and it can slide away; a
				// hidden one means the stand-offs were the last pass.
				if (m_component && m_component.gameObject.activeInHierarchy)
				{
					StartUninstallComponent();
				}
				else
				{
					ctrl.GoToPreviousState();
				}
			}
			else
			{
				// On install, finishing the stand-offs brings in the component, and finishing the
				// screws starts the pump or bridge step.
				if(from != m_standOffs)
				{
					StartSecondaryAnimationStep();
				}
				else
				{
					StartInstallComponent();
				}
			}
		}
	}
}
