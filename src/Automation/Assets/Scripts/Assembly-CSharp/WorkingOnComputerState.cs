/*
 * Runs the per-frame input loop while the player works on a PC at a workstation. HandleInput first
 * picks a mode: the mode keys set it, and in ASSEMBLY mode the chosen tool moves it to a tool
 * mode. It then casts a ray from the cursor and keeps the nearest hit that FilterSelectable
 * accepts for that mode. Control passes to one tick method per frame, which acts on a press or a
 * long press and often hands control to another state through ctrl.SetCurrentState. OnStateEnter
 * wires the UI buttons and the pin-change event and chooses the starting mode from the selected
 * inventory item; OnStateExit removes what it added. m_caseOpen, recomputed by UpdateCaseOpen,
 * limits what inside the case can be selected, and ASSEMBLY mode spawns placeholder parts over
 * several frames, during which input is ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElraTor;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WorkingOnComputerState : WorkingOnComputerStateBase
{
	/// <summary>
	/// Mode keys and UI buttons set ASSEMBLY, DISASSEMBLY, CABLING and PIPING. THERMAL_PASTE,
	/// CLEAN, FILL_LOOP and ESPORTS_CLEAN_LIQUID are entered only from ASSEMBLY, in HandleInput,
	/// based on the selected tool.
	/// </summary>
	public enum Mode
	{
        DISASSEMBLY,
        ASSEMBLY,
		CABLING,
		THERMAL_PASTE,
		CLEAN,
        PIPING,
		FILL_LOOP,
		ESPORTS_CLEAN_LIQUID
	}

    /// <summary>
    /// OnStateEnter reads this once, resets it and enters cabling mode, before the selected item
    /// gets a chance to pick another mode.
    /// </summary>
    public static bool s_switchToCabling;
	private Mode m_mode = Mode.ASSEMBLY;
    /// <summary>
    /// These two flags make HandleInput switch connector highlighting on or off only when the mode
    /// changes, not on every frame.
    /// </summary>
    private bool m_startedCablingMode;
    private bool m_startedPipingMode;
	/// <summary>
	/// Holds the placeholder parts that PopulatePlaceholders spawns in slots that can take the
	/// selected item. ClearPlaceholders destroys them and empties the list.
	/// </summary>
	private List<GameObject> m_placeHolderAddComponent = new List<GameObject>();
	private Coroutine m_placeholderCoroutine;
	/// <summary>
	/// Stays true while the placeholder coroutine runs. HandleInput returns at once during that
	/// time, so no selection or action can touch a half-built placeholder set.
	/// </summary>
	private bool m_placeholderPopulating;
	private bool m_caseOpen;
    /// <summary>
    /// Filled once when HandleInput switches to CLEAN mode. VacuumTick reduces dust on every entry
    /// while the action is held.
    /// </summary>
    private ComponentDust[] m_allDust;
    /// <summary>
    /// Frame countdown set to 2 by OnPinChange. HandleInput decrements it and, on the call where it
    /// reaches 0, clears the selection and recomputes m_caseOpen. The value 2 gives 2 → 1 → 0 over
    /// two calls.
    /// </summary>
    private int m_clearInFrames;
    /// <summary>
    /// Continuous sounds for the vacuum and the sponge. They stop when the action is released and
    /// again in OnStateExit.
    /// </summary>
    private AudioSource m_compressedAirSfx;
    private AudioSource m_cleanDeskSfx;
    /// <summary>
    /// The workstation computer under the cursor, if any. While it is set, m_interactions holds its
    /// actions, and HandleInput runs those actions before any other tick.
    /// </summary>
    private IInteractable m_interactable;
    private List<WorldInteraction> m_interactions;

    private const float m_maxRaycastDistance = 2f;
    /// <summary>
    /// Layer mask for the cursor raycast in HandleInput.
    /// </summary>
    private const int m_raycastLayerMask = 7864320;
    private bool m_isInputBlocked;
    /// <summary>
    /// Reused hit buffer. RaycastNonAlloc stores at most 20 hits, so any hits beyond that are not
    /// seen.
    /// </summary>
    private RaycastHit[] m_rchits = new RaycastHit[20];
    /// <summary>
    /// The sponge target that last received a tooltip, kept so that tooltip can be cleared once the
    /// cursor leaves it.
    /// </summary>
    private ClickToCleanObject m_prevClickToClean;

    public WorkingOnComputerState(Case caseC, Camera camera) : base(caseC, camera)
	{
	}

    /// <summary>
    /// Turns highlighting off and clears m_startedCablingMode. If the mode is still CABLING, the
    /// next HandleInput turns highlighting back on, so candidates are re-evaluated against the new
    /// power state.
    /// </summary>
    protected override void PowerClicked()
    {
        base.PowerClicked();

        HighlightPowerConnectors(false);
        m_startedCablingMode = false;
    }

	/// <summary>
	/// Runs in this fixed order: pending pin refresh, tool-driven mode switch, mode keys, inventory
	/// key, placeholder and highlight transitions, cursor raycast, mode-specific remapping of the
	/// hit, and finally exactly one tick chosen by priority.
	/// </summary>
	protected override void HandleInput()
	{
		// While placeholders are still being spawned, every input, including the inventory key, is
		// ignored.
		if (m_placeholderPopulating)
		{
			return;
		}
        // Selection is cleared before the case-open flag is recomputed, so nothing stays selected
        // that the new open/closed state would no longer allow.
        if (m_clearInFrames > 0)
        {
            if (--m_clearInFrames == 0)
            {
                SetSelected(null);
                UpdateCaseOpen();
            }
        }
        
		// Tool modes are entered only while in ASSEMBLY. A tool selected in any other mode does
		// not change the mode.
		if (m_mode == Mode.ASSEMBLY && ctrl.selectedItem != null)
		{
            if (ctrl.selectedItem.GetPart().m_id == "ThermalPaste")
            {
                m_mode = Mode.THERMAL_PASTE;
            }
            else if (ctrl.selectedItem.GetPart().m_id == "Vacuum")
            {
                // Dust components are gathered once, when CLEAN mode is entered, rather than on
                // every frame.
                if(m_mode != Mode.CLEAN && m_case)
                    m_allDust = m_case.GetComponentsInChildren<ComponentDust>();
                m_mode = Mode.CLEAN;
            }
            else if(ctrl.selectedItem.GetPart().m_type == PartDesc.Type.PIPE_COOLANT)
		    {
				m_mode = Mode.FILL_LOOP;
			}
			else if (ctrl.selectedItem.GetPart().m_id == "EsportsSponge")
			{
				m_mode = Mode.ESPORTS_CLEAN_LIQUID;
			}
		}
		// THERMAL_PASTE and FILL_LOOP draw their own blocking feedback in their ticks, so the
		// default blocking display on selection is turned off for them.
		m_showBlockingOnSelection = m_mode != Mode.THERMAL_PASTE && m_mode != Mode.FILL_LOOP;
		// Mode keys work only while the working-on-PC UI is visible and input is not blocked.
		if (WorkshopUI.m_workingOnPC.gameObject.activeSelf && !m_isInputBlocked)
		{
			// The assembly key returns at once because AssemblyButtonClicked switches the
			// controller to InventoryState.
			if (PCBSInput.m_assemblyMode.IsDown())
			{
				AssemblyButtonClicked();
				return;
			}
			if (PCBSInput.m_disassemblyMode.IsDown())
			{
                SetDisassemblyMode();
			}
			if (PCBSInput.m_cablingMode.IsDown())
			{
                SetCablingMode();
			}
            // The piping key is ignored until the water shop inventory tab is unlocked, which
            // matches the visibility of the piping button set in OnStateEnter.
            if (PCBSInput.m_pipingMode.IsDown() && CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.WaterShop))
            {
                SetPipingMode();
            }
		}
		// The inventory key is checked outside the visibility and blocking test, so it still works
		// when the UI is hidden or input is blocked.
		if (PCBSInput.m_inventory.IsDown())
		{
			ctrl.SetCurrentState(new InventoryState(m_case));
			return;
		}
		// Placeholders exist only in ASSEMBLY. Any other mode stops the coroutine and destroys
		// them.
		if (m_mode != Mode.ASSEMBLY)
		{
			ClearPlaceholders();
		}
		// Highlighting is turned on once, when CABLING is entered, and turned off once when
		// CABLING is left. The piping block below does the same for water connectors.
		if (m_mode == Mode.CABLING && !m_startedCablingMode)
		{
			m_startedCablingMode = true;
			HighlightPowerConnectors(true);
		}
		if (m_mode != Mode.CABLING && m_startedCablingMode)
		{
			m_startedCablingMode = false;
			HighlightPowerConnectors(false);
		}
		if (m_mode == Mode.PIPING && !m_startedPipingMode)
		{
			m_startedPipingMode = true;
			HighlightWaterConnectors(true);
		}
		if (m_mode != Mode.PIPING && m_startedPipingMode)
		{
			m_startedPipingMode = false;
			HighlightWaterConnectors(false);
		}
		// While the cursor is over UI, nothing in the world is selected and no tick runs.
		if (ctrl.CursorOverUI())
		{
			SetSelected(null);
			return;
		}
		Ray mouseRay = Camera.main.ScreenPointToRay(InputModule.GetLocalCursorPos());
		// Hits are sorted with GameController.CompareRayHits, so the scan below visits them in
		// that order and the first hit that qualifies wins.
		int hitCount = Physics.RaycastNonAlloc(mouseRay, m_rchits, 2f, WorkingOnComputerState.m_raycastLayerMask);
		if (hitCount > 1)
		{
			Array.Sort(m_rchits, 0, hitCount, GameController.CompareRayHits);
		}
        ISelectable selectable = null;
        IInteractable interactable = null;
		for (int i = 0; i < hitCount; i++)
		{
			// Skips buffer entries that have no collider.
			if(!(m_rchits[i].collider != null))
				continue;
			// A CaseRayBlocker ends the scan, so nothing behind it can be selected or interacted
			// with.
			if (m_rchits[i].collider.GetComponentInParent<CaseRayBlocker>())
			{
				break;
			}
			// A selectable that FilterSelectable rejects does not stop the scan, so an object
			// behind it can still be chosen.
			ISelectable hitSelectable = m_rchits[i].collider.GetComponentInParent<ISelectable>();
			if (hitSelectable != null && FilterSelectable(hitSelectable))
			{
				selectable = hitSelectable;
				break;
			}
			// A computer counts only if it belongs to the same workstation as the camera. Later
			// matching hits replace earlier ones, because the scan goes on.
			InteractableComputer comp = m_rchits[i].collider.GetComponentInParent<InteractableComputer>();
			if (comp != null)
			{
				WorkStation workStation = m_rchits[i].collider.GetComponentInParent<WorkStation>();
				if (workStation == m_camera.GetComponentInParent<WorkStation>())
				{
					interactable = comp;
				}
			}
		}
		SetInteractable(interactable);
		// In ASSEMBLY, installed components are dropped. A hit on anything inside a placeholder is
		// redirected to that placeholder, so only placeholders can be picked. monoBehaviour is
		// taken before the ComponentPC check, so this redirection still works after selectable has
		// been set to null.
		if (m_mode == Mode.ASSEMBLY)
		{
			MonoBehaviour monoBehaviour = selectable as MonoBehaviour;
			if (selectable as ComponentPC)
			{
				selectable = null;
			}
			if (monoBehaviour)
			{
				foreach (GameObject placeholder in m_placeHolderAddComponent)
				{
					if (monoBehaviour.transform.IsChildOf(placeholder.transform))
					{
						selectable = placeholder.GetComponent<ISelectable>();
						break;
					}
				}
			}
		}
		else if (m_mode == Mode.DISASSEMBLY)
		{
			// A full reservoir is emptied, not removed, so its blocking outline is suppressed.
			if (IsFullReservoir(selectable as ComponentPC))
			{
				m_showBlockingOnSelection = false;
			}
			// A pipe inside a component selects that component instead. Only a pipe with no parent
			// component stays selected and reaches the pipe branch of DisassemblyTick.
			if (selectable as WaterPipe)
			{
				ComponentPC parentComponent = (selectable as WaterPipe).GetComponentInParent<ComponentPC>();
				if (parentComponent)
				{
					selectable = parentComponent;
				}
			}
		}
		SetSelected(selectable);
		if (DebugVars.s_showSelectedItem)
		{
			if (selectable as MonoBehaviour)
			{
				ToolTips.Set(UnityExt.GetPath((selectable as MonoBehaviour).transform), ctrl, null, null);
			}
			else
			{
				ToolTips.Clear(ctrl);
			}
		}
		// Only one tick runs per frame, chosen by priority: computer interactions, power button,
		// pins, the three tool modes, plugs, and then the mode ticks. FilterSelectable lets plugs
		// through only in DISASSEMBLY, so RemoveCableTick runs there before DisassemblyTick.
		if (m_interactable != null)
		{
			// Only the first interaction whose Test passes runs, once per frame.
			foreach (WorldInteraction worldInteraction in m_interactions)
			{
				if (worldInteraction.Test())
				{
					worldInteraction.m_action();
					break;
				}
			}
		}
		else if (m_selected as PowerButton != null)
		{
			PowerButtonTick();
		}
		else if (m_selected as IPin != null)
		{
			PinTick();
		}
		else if (m_mode == Mode.THERMAL_PASTE)
		{
			ThermalPasteTick();
		}
		else if (m_mode == Mode.FILL_LOOP)
		{
			FillLoopTick();
		}
		else if (m_mode == Mode.CLEAN)
		{
			VacuumTick(mouseRay);
		}
		else if (m_selected as Plug)
		{
			RemoveCableTick();
		}
		else if (m_mode == Mode.DISASSEMBLY)
		{
			DisassemblyTick();
		}
		else if (m_mode == Mode.ASSEMBLY)
		{
			AssemblyTick();
		}
		else if (m_mode == Mode.CABLING)
		{
			CablingTick();
		}
        else if (m_mode == Mode.PIPING)
        {
            PipingTick();
        }
		else if (m_mode == Mode.ESPORTS_CLEAN_LIQUID)
		{
			EsportsCleanDeskTick(mouseRay);
		}
	}

    /// <summary>
    /// A connector qualifies only if it is enabled, not a middle segment, unconnected and a UI
    /// start point. Internal connectors on the case do not qualify while the case is closed.
    /// Connectors on a case fan or radiator whose component reports IsPoweredFan do not qualify
    /// either.
    /// </summary>
    private bool IsPowerConnectorCandidate(PowerConnector pc)
    {
        if (!pc.enabled || pc.IsMiddle() || pc.IsConnected() || !pc.IsUIStart())
        {
            return false;
        }
        if (!m_caseOpen && pc.IsInternal() && pc.GetComponentInParent<Case>())
        {
            return false;
        }
        ComponentPC comp = pc.GetComponentInParent<ComponentPC>();
        if (comp)
        {
            PartDesc.Type type = comp.GetPartInstance().GetPart().m_type;
            if (type == PartDesc.Type.CASE_FAN || type == PartDesc.Type.RADIATOR)
            {
                if (comp.IsPoweredFan())
                {
                    return false;
                }
            }
        }
        return true;
    }

	/// <summary>
	/// Decides whether a hit may become the selection. Anything on another workstation is rejected
	/// first, and the power button is then accepted in every mode. After that, each mode keeps only
	/// its own target kind; the final branch covers ASSEMBLY, DISASSEMBLY and ESPORTS_CLEAN_LIQUID.
	/// </summary>
	private bool FilterSelectable(ISelectable selectable)
	{
		if (selectable != null)
		{
			WorkStation workStation = (selectable as MonoBehaviour).GetComponentInParent<WorkStation>();
			if (workStation != m_workStation)
			{
				return false;
			}
		}
		if (selectable as PowerButton)
		{
			return true;
		}
		if (m_mode == Mode.CABLING)
		{
			PowerConnector pc = selectable as PowerConnector;
			// In CABLING, the hit must be a candidate connector with at least one connection
			// candidate, so connectors with nowhere to go cannot be picked.
			if (!pc || !IsPowerConnectorCandidate(pc) || pc.GetConnectionCandidates(true).Count == 0)
			{
				return false;
			}
			return true;
		}
        else if (m_mode == Mode.PIPING)
        {
            WaterConnector pc = selectable as WaterConnector;
            if (!pc || pc.IsConnected())
            {
                return false;
            }
            return true;
        }
        else if (m_mode == Mode.CLEAN)
        {
            // With the case open, any component can be vacuumed. With it closed, only components
            // in CASE_PART_REQUIRED slots can be.
            if (selectable as ComponentPC)
            {
                if (m_caseOpen)
                {
                    return true;
                }
                Slot slot = (selectable as ComponentPC).GetComponentInParent<Slot>();
                return slot.m_slotType == Slot.SlotType.CASE_PART_REQUIRED;
            }
            else if (selectable == null)
            {
                return true;
            }
            return false;
        }
		else if (m_mode == Mode.THERMAL_PASTE)
		{
			// Paste targets must carry a CPU component, and the case must be open.
			if (selectable != null && m_caseOpen)
			{
				CPU cpu = (selectable as MonoBehaviour).GetComponent<CPU>();
				if (cpu)
				{
					return true;
				}
			}
			return false;
		}
		else if (m_mode == Mode.FILL_LOOP)
		{
			// Only reservoirs qualify, only with the case open, and only while their loop is
			// missing or not yet full.
			if (m_caseOpen && (selectable as ComponentPC) is var reservoir && reservoir && reservoir.GetPartInstance().GetPart().m_type == PartDesc.Type.RESERVOIR)
            {
				if(reservoir.m_loop == null || !reservoir.m_loop.IsFull())
					return true;
			}
			return false;
		}
		else
		{
			// Cables and plugs are accepted only in DISASSEMBLY. With the case closed, a cable
			// whose two ends are both internal is rejected. A plug is traced to its cable through
			// m_cable.
			if (selectable as CableInstance || selectable as Plug)
			{
				if (m_mode != Mode.DISASSEMBLY)
				{
					return false;
				}
				CableInstance cableInstance = selectable as CableInstance;
				if (!cableInstance)
				{
					GameObject cableObject = (selectable as Plug).m_cable;
					cableInstance = ((cableObject != null) ? cableObject.GetComponent<CableInstance>() : null);
				}
				if (!cableInstance)
				{
					return false;
				}
                if (!m_caseOpen && cableInstance.m_start.IsInternal() && cableInstance.m_end.IsInternal())
                {
                    return false;
                }
			}
			if (selectable as WaterPipe)
			{
				if (m_mode != Mode.DISASSEMBLY)
				{
					return false;
				}
			}
			else
			{
				// Power connectors, water connectors and CPUs are never selectable in these modes.
				// CPUs are reachable only through THERMAL_PASTE.
				if (selectable as PowerConnector)
				{
					return false;
				}
				if (selectable as WaterConnector)
				{
					return false;
				}
				if (selectable as CPU)
				{
					return false;
				}
				if (selectable as CPin)
				{
					if (m_mode == Mode.CABLING)
					{
						return false;
					}
					// With the case closed, a pin on a component whose part has no sub part is
					// rejected.
					if (!m_caseOpen)
					{
						ComponentPC comp = (selectable as CPin).GetComponentInParent<ComponentPC>();
						if (comp && comp.GetPartInstance().GetPart().m_subPart == null)
						{
							return false;
						}
					}
				}
				else if (!m_caseOpen && selectable as ComponentPC)
				{
					Slot parentSlot = (selectable as ComponentPC).GetComponentInParent<Slot>();
					return parentSlot.m_slotType == Slot.SlotType.CASE_PART_REQUIRED ||
					       parentSlot.m_slotType == Slot.SlotType.CASE_PART_OPTIONAL ||
					       parentSlot.m_slotType == Slot.SlotType.USB;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The power button reacts on press, without a long press.
	/// </summary>
	private void PowerButtonTick()
	{
        PowerButton powerButton = m_selected as PowerButton;
        if (PCBSInput.m_action.IsDown())
        {
            powerButton.Press();
        }
	}

	private void PinTick()
	{
        IPin pin = m_selected as IPin;
        if (PCBSInput.m_action.IsDown())
        {
            pin.TogglePin();
        }
	}

	/// <summary>
	/// Paste is blocked if the motherboard's cooler slot blocks. Otherwise every Slot in blockedBy
	/// that blocks is shown and blocks it. When blocked, the CPU's outlines turn NOT_REMOVABLE;
	/// when free, a press applies paste and refreshes the game status.
	/// </summary>
	private void ThermalPasteTick()
	{
		if (m_selected != null)
		{
			ComponentPC componentPC = m_selected as ComponentPC;
			CPU cpu = componentPC.GetComponent<CPU>();
			Slot slot = componentPC.GetComponentInParent<Slot>();
			Motherboard motherboard = componentPC.GetComponentInParent<Motherboard>();
			bool blocked = false;
			if (motherboard.cpuCoolerSlot.IsBlocking(null))
			{
				blocked = true;
			}
			else
			{
				foreach (CBlocker blocker in slot.blockedBy)
				{
					if ((blocker as Slot) != null && blocker.IsBlocking(null))
					{
						blocker.ShowBlocking(true);
						blocked = true;
					}
				}
			}
			if (blocked)
			{
				foreach (cakeslice.CustomOutline outline in componentPC.GetComponentsInChildren<cakeslice.CustomOutline>())
				{
					outline.color = cakeslice.CustomOutline.NOT_REMOVABLE;
				}
			}
			if (!blocked && PCBSInput.m_action.IsDown())
			{
				cpu.SetThermalPasteState(true);
				m_case.UpdateGameStatus();
			}
		}
	}

	/// <summary>
	/// Checks the power chain link by link and returns false at the first break: the reservoir
	/// connected, then the motherboard's component connected, then a PSU present in the PSU slot
	/// and connected.
	/// </summary>
	private bool CheckReservoirPower(ComponentPC comp)
	{
		if(!comp.IsConnected())
			return false;
		Motherboard mb = m_case.GetMotherboard();
		if(!mb || !mb.GetComponentInParent<ComponentPC>().IsConnected())
			return false;
		var psu = m_case.psuSlot.GetComponent();
		if(!psu)
			return false;
		return psu.IsConnected();
	}
	
	/// <summary>
	/// Loop warnings are checked in order. An incomplete or missing loop is reported before missing
	/// pump power. For example, a complete loop with an unconnected PSU shows PUMP_NOT_POWERED.
	/// With a warning, the reservoir shows blocking and pressing does nothing; otherwise a press
	/// fills the loop with the selected coolant part.
	/// </summary>
	private void FillLoopTick()
	{
		if (m_selected != null)
		{
			ComponentPC componentPC = m_selected as ComponentPC;
			string warning = null;

			if (!componentPC)
				return;
			
			if (componentPC.m_loop == null || !componentPC.m_loop.IsComplete())
				warning = ScriptLocalization.WorkingOnPC.LOOP_INCOMPLETE;
			else if (!CheckReservoirPower(componentPC))
				warning = ScriptLocalization.WorkingOnPC.PUMP_NOT_POWERED;

			PartDesc part = componentPC.GetPartInstance().GetPart();
			if (!string.IsNullOrEmpty(warning))
			{
				ToolTips.Set(warning, componentPC, null, null);
				componentPC.ShowBlocking(true);
				return;
			}

			ToolTips.Set(
				string.Format(ScriptLocalization.WorkingOnPC.Fill, part.m_uiTypeName),
				componentPC,
				part.m_uiName,
				part.m_uiTypeFunction
			);

			if (PCBSInput.m_action.IsDown())
			{
				m_case.m_loops.FillLoop(componentPC, ctrl.selectedItem.GetPart());
				m_case.UpdateGameStatus();
			}
		}
	}

    private void VacuumTick(Ray mouseRay)
    {
        if (m_case != null)
        {
            // With the case closed and something selected, only the open-case hint is shown, and
            // the method returns before any sound or dust change.
            if (m_selected != null && !m_caseOpen)
            {
                ToolTips.Set(ScriptLocalization.WorkingOnPC.OpenCaseToClean, m_case, null, null);
                return;
            }
            // PlaySoundContinouslyAtSource is called on every frame the action is held, and the
            // returned source is kept so it can be stopped on release.
            if (PCBSInput.m_action.IsHeld())
            {
                m_compressedAirSfx = SoundPlayer.Get().PlaySoundContinouslyAtSource(SoundPlayer.Get().m_compressedAirSound, m_workStation.transform);
            }
            else if (m_compressedAirSfx)
            {
                m_compressedAirSfx.Stop();
            }
            // While held with the case open, every cached dust component loses 0.05 per second; at
            // 60 fps that is about 0.00083 per frame. If only CASE_PART parts still have filth and
            // no other part does, all dust is cleared at once with a reduction of 1.
            if (PCBSInput.m_action.IsHeld() && m_caseOpen)
            {
                var obscured = false;
                var caseUnobscured = false;
                foreach (var c in m_allDust)
                {
                    c.ReducePartInstanceDust(0.05f * Time.deltaTime);
                    var instance = c.GetPartInstance();
                    if (instance.GetFilth() > 0)
                    {
                        if (instance.GetPart().m_type == PartDesc.Type.CASE_PART)
                        {
                            caseUnobscured = true;
                        }
                        else
                        {
                            obscured = true;
                        }
                    }
                }
                if(caseUnobscured && !obscured)
                {
                    foreach (var c in m_allDust)
                    {
                        c.ReducePartInstanceDust(1);
                    }
                }
            }

            // The dust target is taken from the selected object, or from the case when nothing is
            // selected. The selection is then cleared on every frame of this mode.
            var dusty = m_selected != null ? ((m_selected as MonoBehaviour).GetComponentInChildren<ComponentDust>()) : m_case.GetComponentInChildren<ComponentDust>();
            SetSelected(null);
            if (!dusty)
                return;

            bool vacuumed = false;
            // Walks outward through nested parts. Each step tests the cursor against a plane
            // through the dust object. If the next component up has its collider disabled, the
            // walk moves on to that component's first dust child, and it stops when there is no
            // such component or its collider is enabled.
            while (dusty != null)
            {
                // The plane normal uses the dust object's right axis, flipped when that axis
                // points along the ray, so the plane faces the camera and Plane.Raycast can report
                // a hit.
                var cornerDot = Vector3.Dot(dusty.transform.right, mouseRay.direction) > 0 ? -1 : 1;
                var plane = new Plane(dusty.transform.right * cornerDot, dusty.transform.position);
                var enter = 0f;
                if(plane.Raycast(mouseRay, out enter))
                {
                    var dustIntersect = mouseRay.origin + mouseRay.direction * enter;
                    if(dusty.IsDusty(dustIntersect, PCBSInput.m_action.IsHeld()))
                        vacuumed = true;
                }
                var pc = dusty.transform.parent.parent.GetComponentInParent<ComponentPC>();
                if (pc && !pc.GetComponent<Collider>().enabled)
                {
                    var prev = dusty;
                    dusty = pc.GetComponentInChildren<ComponentDust>();
                    if(dusty == prev)
                    {
                        // component's children includes itself
                        dusty =  null;
                    }
                }
                else
                {
                    dusty = null;
                }
            }
            
            // The vacuum tooltip is shown only when at least one tested dust surface reported dust
            // at the cursor this frame.
            if (vacuumed)
                ToolTips.Set(ScriptLocalization.PartTypes.Vacuum_Function, m_case, null, null);
            else
                ToolTips.Clear(m_case);
        }
    }

	/// <summary>
	/// A long press notifies the case of the change before unplugging. The plug is captured in the
	/// delegate, so the delegate acts on the plug that was selected when the press began.
	/// </summary>
	private void RemoveCableTick()
	{
		Plug cableEnd = m_selected as Plug;
		if (PCBSInput.m_action.IsDown())
		{
			ctrl.DoAfterLongPress(delegate
			{
                m_case.OnChangePart(cableEnd.gameObject);
				cableEnd.Unplug();
			});
		}
	}

	/// <summary>
	/// Branches in priority order. A placeholder is destroyed and replaced by InstallingPartState
	/// for its part and slot. A full reservoir is emptied on a plain press unless its loop is still
	/// animating. Any other component that can be uninstalled starts the uninstall state after a
	/// long press.
	/// </summary>
	private void DisassemblyTick()
	{
		ComponentPC cpc = m_selected as ComponentPC;
		if (PCBSInput.m_action.IsDown() && cpc)
		{
			if (cpc.m_isPlaceholder)
			{
				ctrl.DoAfterLongPress(delegate
				{
					SetSelected(null);
                    m_case.OnChangePart(cpc.gameObject);
					PartInstance partInstance = cpc.GetPartInstance();
					Slot parentSlot = cpc.GetComponentInParent<Slot>();
					// Destroy is deferred to the end of the frame, so the part instance and slot
					// are read before it runs.
					UnityEngine.Object.Destroy(cpc.gameObject);
					ctrl.SetCurrentState(new InstallingPartState(m_case, m_camera, partInstance, parentSlot));
				});
			}
			else if (IsFullReservoir(cpc))
			{
				if (!cpc.m_loop.IsAnimating())
				{
					m_case.m_loops.EmptyLoop(cpc);
                    m_case.OnChangePart(null);
				}
			}
			else if (cpc.CanBeUninstalled())
			{
				ctrl.DoAfterLongPress(delegate
				{
					SetSelected(null);
                    m_case.OnChangePart(cpc.gameObject);
					ctrl.SetCurrentState(InstallingPartState.UninstallState(m_case, m_camera, cpc));
				});
			}
		}
		// A pipe can be deleted only if the component at its m_to end has no loop or a loop that
		// is not full. DestroyImmediate removes the pipe before UpdateGameStatus runs, so the
		// status no longer counts it.
		WaterPipe pipe = m_selected as WaterPipe;
		if (PCBSInput.m_action.IsDown() && pipe != null)
        {
            var comp = pipe.m_to.GetComponentInParent<ComponentPC>();
            if (!comp || comp.m_loop == null || !comp.m_loop.IsFull())
            {
                ctrl.DoAfterLongPress(delegate
                {
                    UnityEngine.Object.DestroyImmediate(pipe.gameObject);
                    m_case.UpdateGameStatus();
                });
            }
        }
	}

	/// <summary>
	/// The selection is valid only if the selected object's direct parent carries a Slot; otherwise
	/// it is cleared. A long press on an unblocked slot removes placeholders and starts
	/// InstallingPartState with the selected inventory item.
	/// </summary>
	private void AssemblyTick()
	{
		MonoBehaviour monoBehaviour = m_selected as MonoBehaviour;
		Slot slot = monoBehaviour ? monoBehaviour.transform.parent.GetComponent<Slot>() : null;
		if (!slot)
		{
			SetSelected(null);
		}
		if (PCBSInput.m_action.IsDown() && slot && !slot.blocked)
		{
			ctrl.DoAfterLongPress(delegate
			{
				ClearPlaceholders();
                ctrl.SetCurrentState(new InstallingPartState(m_case, m_camera, ctrl.selectedItem, slot));
			});
		}
	}

	/// <summary>
	/// A long press on a candidate connector hands control to ConnectCableState. PipingTick below
	/// does the same for water connectors with ConnectPipeState.
	/// </summary>
	private void CablingTick()
	{
		PowerConnector connector = m_selected as PowerConnector;
        if (connector && PCBSInput.m_action.IsDown())
        {
            ctrl.DoAfterLongPress(delegate
            {
                ctrl.SetCurrentState(new ConnectCableState(m_case, m_camera, connector));
            });
        }
	}

    private void PipingTick()
    {
        WaterConnector connector = m_selected as WaterConnector;
        if (connector && PCBSInput.m_action.IsDown())
        {
            ctrl.DoAfterLongPress(delegate
            {
                ctrl.SetCurrentState(new ConnectPipeState(m_case, m_camera, connector));
            });
        }
    }

	/// <summary>
	/// Does nothing without a case. Otherwise it returns to ASSEMBLY, drops the selected item and
	/// opens the inventory.
	/// </summary>
	private void AssemblyButtonClicked()
	{
		if (m_case)
		{
			SetAssemblyMode();
			ctrl.selectedItem = null;
			ctrl.SetCurrentState(new InventoryState(m_case));
		}
	}

    private void SetAssemblyMode()
    {
        m_mode = Mode.ASSEMBLY;
        WorkshopUI.m_workingOnPC.SetMode(m_mode);
    }

    /// <summary>
    /// Disassembly, cabling and piping clear the selected inventory item, so tool and placeholder
    /// logic tied to it stops. SetAssemblyMode keeps the item.
    /// </summary>
    private void SetDisassemblyMode()
    {
        m_mode = Mode.DISASSEMBLY;
        WorkshopUI.m_workingOnPC.SetMode(m_mode);
        ctrl.selectedItem = null;
    }

    private void SetCablingMode()
    {
        m_mode = Mode.CABLING;
        WorkshopUI.m_workingOnPC.SetMode(m_mode);
        ctrl.selectedItem = null;
    }

    private void SetPipingMode()
    {
        m_mode = Mode.PIPING;
        WorkshopUI.m_workingOnPC.SetMode(m_mode);
        ctrl.selectedItem = null;
    }

    /// <summary>
    /// Opens the inventory on the category for the current mode: cables for CABLING, pipes for
    /// PIPING, and the default category otherwise.
    /// </summary>
    private void OnCurrentItemClicked()
    {
        ctrl.SetCurrentState(new InventoryState(m_case));
        if (m_mode == Mode.CABLING)
        {
            WorkshopUI.m_inventory.SetCategory(PartDesc.ShopCategory.Cables);
        }
		else if(m_mode == Mode.PIPING)
		{
			WorkshopUI.m_inventory.SetCategory(PartDesc.ShopCategory.Pipes);
		}
    }

	private void OnSecondaryItemClicked()
	{
		ctrl.SetCurrentState(new InventoryState(m_case));
		WorkshopUI.m_inventory.SetCategory(PartDesc.ShopCategory.PipeConnectors);
	}

    /// <summary>
    /// The refresh is deferred by two HandleInput calls rather than done at once; see
    /// m_clearInFrames.
    /// </summary>
    private void OnPinChange()
    {
        m_clearInFrames = 2;
    }

    /// <summary>
    /// The order here matters. Input and UI are restored and the buttons bound first. The starting
    /// mode is then chosen: s_switchToCabling first, then the selected item's type, and with no
    /// item, fresh ASSEMBLY becomes cabling under verbose tutorial controls and disassembly
    /// otherwise. The highlight flags are reset afterwards, so the next HandleInput applies
    /// highlighting for the chosen mode.
    /// </summary>
    public override void OnStateEnter()
	{
        base.OnStateEnter();
        BlockInput(false);
        HideUI(false);
        ShowDefaultInteractions();
        Pin.s_onPinChange += OnPinChange;
        // The m_onClick assignments replace any earlier handler. The Unity onClick listeners below
        // are added and must be removed in OnStateExit, or they would stack up on each entry.
        WorkshopUI.m_workingOnPC.assemblyModeButton.m_onClick = AssemblyButtonClicked;
        WorkshopUI.m_workingOnPC.assemblyModeButton.SetKey(PCBSInput.m_assemblyMode);
        WorkshopUI.m_workingOnPC.disassemblyModeButton.m_onClick = SetDisassemblyMode;
        WorkshopUI.m_workingOnPC.disassemblyModeButton.SetKey(PCBSInput.m_disassemblyMode);
        WorkshopUI.m_workingOnPC.cablingModeButton.m_onClick = SetCablingMode;
        WorkshopUI.m_workingOnPC.cablingModeButton.SetKey(PCBSInput.m_cablingMode);
        WorkshopUI.m_workingOnPC.pipingModeButton.m_onClick = SetPipingMode;
        WorkshopUI.m_workingOnPC.pipingModeButton.SetKey(PCBSInput.m_pipingMode);
        WorkshopUI.m_workingOnPC.powerOnButton.m_onClick = PowerClicked;
        WorkshopUI.m_workingOnPC.powerOnButton.SetKey(PCBSInput.m_power);

        WorkshopUI.m_workingOnPC.currentItemButton.onClick.AddListener(OnCurrentItemClicked);
        WorkshopUI.m_workingOnPC.secondaryItemButton.onClick.AddListener(OnSecondaryItemClicked);

        WorkshopUI.m_workingOnPC.pipingModeButton.gameObject.SetActive(CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.WaterShop));

        if (s_switchToCabling)
        {
            s_switchToCabling = false;
            SetCablingMode();
        }
        
		if (ctrl.selectedItem != null)
        {
            if (ctrl.selectedItem.GetPart().m_type == PartDesc.Type.PIPES)
            {
                GameController.Get().SetPipeType(ctrl.selectedItem.GetPart());
                SetPipingMode();
            }
            else if (ctrl.selectedItem.GetPart().m_type == PartDesc.Type.PIPE_CONNECTORS)
            {
                GameController.Get().SetPipeConnectorType(ctrl.selectedItem.GetPart());
                SetPipingMode();
            }
            else if (ctrl.selectedItem.GetPart().m_type == PartDesc.Type.CABLE)
            {
                GameController.Get().SetCableType(ctrl.selectedItem.GetPart());
                SetCablingMode();
            }
            else
            {
                SetAssemblyMode();

                // Tools and tool upgrades get no placeholders. Other parts start the spawn
                // coroutine on the working-on-PC UI object, and ClearPlaceholders stops it there.
                if(ctrl.selectedItem.GetPart().m_type != PartDesc.Type.TOOL
                        && ctrl.selectedItem.GetPart().m_type != PartDesc.Type.TOOL_UPGRADE)
                    m_placeholderCoroutine = WorkshopUI.m_workingOnPC.StartCoroutine(PopulatePlaceholders(new PartInstance(ctrl.selectedItem.GetPartId())));
            }
        }
        else if(m_mode == Mode.ASSEMBLY)
        {
            if (Tutorial.ShowVerboseControls())
            {
                SetCablingMode();
            }
			else
			{
				SetDisassemblyMode();
			}
        }

		m_startedCablingMode = false;
		m_startedPipingMode = false;
        UpdateCaseOpen();
        WorkshopController.Get().RebakeReflections();
        Tutorial.OnEnterWorkState(m_case);
    }

    /// <summary>
    /// Undoes OnStateEnter: removes the listeners and the pin handler, stops looping sounds, turns
    /// off both highlight kinds, destroys placeholders and drops the hovered computer.
    /// </summary>
    public override void OnStateExit()
    {
        base.OnStateExit();

        WorkshopUI.m_workingOnPC.currentItemButton.onClick.RemoveListener(OnCurrentItemClicked);
        WorkshopUI.m_workingOnPC.secondaryItemButton.onClick.RemoveListener(OnSecondaryItemClicked);

        if (m_compressedAirSfx)
        {
            m_compressedAirSfx.Stop();
        }
        if (m_cleanDeskSfx)
        {
            m_cleanDeskSfx.Stop();
        }

        Pin.s_onPinChange -= OnPinChange;
        HighlightPowerConnectors(false);
        HighlightWaterConnectors(false);
        ClearPlaceholders();
        SetInteractable(null);
    }

	/// <summary>
	/// The case counts as open if it is an open bench, or if any misc slot is not blocking, or if
	/// some case Pin outside any slot, named Panel, is open.
	/// </summary>
	private void UpdateCaseOpen()
	{
		m_caseOpen = false;
        if (m_case)
        {
            if (m_case.IsOpenBench())
            {
                m_caseOpen = true;
            }
            else
            {
                foreach (Slot s in m_case.miscSlots)
                {
                    if (!s.IsBlocking())
                    {
                        m_caseOpen = true;
                        break;
                    }
                }
            }
            if (!m_caseOpen)
            {
                foreach (Pin pin in m_case.GetComponentsInChildren<Pin>())
                {
                    if (pin.GetComponentInParent<Slot>() == null && pin.m_uiName == PinName.Panel && pin.IsOpen())
                    {
                        m_caseOpen = true;
                        break;
                    }
                }
            }
        }
	}

	/// <summary>
	/// Does nothing in hard mode. It covers every power connector on the whole workstation, not
	/// just those in the case, and resets the cannot-connect mark first. With on true, connectors
	/// passing FilterSelectable are highlighted. A rejected connector is still highlighted, marked
	/// cannot-connect, if it is a candidate whose component is unconnected.
	/// </summary>
	private void HighlightPowerConnectors(bool on)
	{
        if (m_case && !CareerStatus.IsHardMode())
        {
            PowerConnector[] connectors = m_case .GetComponentInParent<WorkStation>().GetComponentsInChildren<PowerConnector>();
            foreach (PowerConnector connector in connectors)
            {
                connector.SetCannotConnect(false);
                bool highlight = on;
                if (highlight && !FilterSelectable(connector))
                {
                    highlight = false;
                    if (IsPowerConnectorCandidate(connector))
                    {
                        ComponentPC pc = connector.GetComponentInParent<ComponentPC>();
                        if (pc && !pc.IsConnected())
                        {
                            highlight = true;
                            connector.SetCannotConnect(true);
                        }
                    }
                }
                connector.SetHighlighted(highlight);
            }
        }
	}

    /// <summary>
    /// Does nothing in hard mode. Only unconnected water connectors inside the case have their
    /// highlight changed.
    /// </summary>
    private void HighlightWaterConnectors(bool on)
    {
        if (m_case && !CareerStatus.IsHardMode())
        {
            WaterConnector[] connectors = m_case.GetComponentsInChildren<WaterConnector>();
            foreach (WaterConnector connector in connectors)
            {
				if(!connector.IsConnected())
		            connector.SetHighlighted(on);
            }
        }
    }

    /// <summary>
    /// Chooses the tooltip by target type first, then by mode. CLEAN sets nothing here because
    /// VacuumTick manages its own tooltip.
    /// </summary>
    protected override void SetToolTip(ISelectable selectable)
    {
        if(selectable == null)
            return;

        if(selectable as PowerButton != null)
        {
            ToolTips.Set((m_case.IsRunning() ? ScriptLocalization.WorkingOnPC.POWER_OFF_COMPUTER : ScriptLocalization.WorkingOnPC.POWER_ON_COMPUTER), m_case);
        }
        else if(selectable as IPin != null)
        {
            IPin pin = selectable as IPin;
            ToolTips.Set(string.Format(pin.IsOpen() ? ScriptLocalization.WorkingOnPC.Close : ScriptLocalization.WorkingOnPC.Open, pin.GetUIName()), m_case);
        }
        else if(m_mode == Mode.THERMAL_PASTE)
        {
            ComponentPC cpc = selectable as ComponentPC;
            ToolTips.Set(ScriptLocalization.WorkingOnPC.APPLY_PASTE, cpc, cpc.GetPartInstance().GetPart().m_uiName, ScriptLocalization.PartTypes.Thermal_Paste_Function); 
        }
        else if(m_mode == Mode.CLEAN)
        {
        }
        else if(selectable as Plug)
        {
            PartInstanceContainer cont = (selectable as Plug).GetComponentInParent<PartInstanceContainer>();
            ToolTips.SetComponent(ScriptLocalization.WorkingOnPC.Unplug, cont);
        }
        else if(m_mode == Mode.DISASSEMBLY)
        {
            ComponentPC cpc = selectable as ComponentPC;
            if (cpc)
            {
                PartInstanceContainer cont = cpc.GetComponent<PartInstanceContainer>();
                // The message follows the DisassemblyTick branches: Install for a placeholder,
                // Empty for a full reservoir, Remove otherwise.
                string message = cpc.m_isPlaceholder ? ScriptLocalization.WorkingOnPC.Install :
                    (IsFullReservoir(cpc) ? ScriptLocalization.WorkingOnPC.Empty : ScriptLocalization.WorkingOnPC.Remove);
                ToolTips.SetComponent(message, cont);
            }
        }
        else if(m_mode == Mode.ASSEMBLY)
        {
            PartInstanceContainer cont = (selectable as MonoBehaviour).GetComponent<PartInstanceContainer>();
            ToolTips.SetComponent(ScriptLocalization.WorkingOnPC.Install, cont);
        }
        else if(m_mode == Mode.CABLING)
        {
            PartInstanceContainer cont = (selectable as MonoBehaviour).GetComponentInParent<PartInstanceContainer>();
            if (cont)
            {
                ToolTips.SetComponent(ScriptLocalization.WorkingOnPC.Connect, cont);
            }
        }

    }

    /// <summary>
    /// True only for a reservoir part whose loop exists and reports full. A null component gives
    /// false.
    /// </summary>
    private bool IsFullReservoir(ComponentPC comp)
    {
        return comp && comp.GetPartInstance().GetPart().m_type == PartDesc.Type.RESERVOIR
            && comp.m_loop != null && comp.m_loop.IsFull();
    }

	/// <summary>
	/// Spawns at most one placeholder per frame, yielding only after slots that can take the item.
	/// GPU and reservoir parts also need the slot's fit check. The busy indicator appears once 0.5
	/// s have passed, and progress is slotIndex/(slots−1); with 5 slots, index 2 gives 0.5. If
	/// nothing was placed, a no-slots warning names the part.
	/// </summary>
	private IEnumerator PopulatePlaceholders(PartInstance part)
	{
		if (!m_case)
		{
			yield break;
		}
		m_placeholderPopulating = true;
		float start = Time.timeSinceLevelLoad;
		Slot[] allSlots = m_case.GetComponentsInChildren<Slot>();
		for (int slotIndex = 0; slotIndex < allSlots.Length; slotIndex++)
		{
			Slot slot = allSlots[slotIndex];
			if (slot.CanFillWithCurrentItem())
			{
				int childrenStart = slot.transform.childCount;
                try
                {
                    GameObject prefab = PartsDatabase.GetPrefab(part.GetPartId());
                    if (prefab)
                    {
                        ComponentPC cpcPrefab = prefab.GetComponent<ComponentPC>();
                        if (cpcPrefab)
                        {
                            bool add = true;
                            if (part.GetPart().m_type == PartDesc.Type.GPU && !slot.CanInstallGPU(cpcPrefab))
                            {
                                add = false;
                            }
                            if (part.GetPart().m_type == PartDesc.Type.RESERVOIR)
                            {
                                PartDescReservoir reservoir = part.GetPart() as PartDescReservoir;
                                if (reservoir != null && !slot.CanInstallReservoir(reservoir))
                                {
                                    add = false;
                                }
                            }
                            if (add)
                            {
                                cpcPrefab = slot.InstantiatePlaceholderPart(new PartInstance(part.GetPartId()));
                                if (part.GetPart().m_type == PartDesc.Type.USB_DRIVE)
                                {
                                    cpcPrefab.SetHighlighted(true);
                                }
                                m_placeHolderAddComponent.Add(cpcPrefab.gameObject);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    Debug.LogError(e);
                    // On failure, the first child added after the count recorded before the
                    // attempt is destroyed, so a half-built placeholder does not stay in the slot.
                    if (slot.transform.childCount > childrenStart)
                    {
                        GameObject.DestroyImmediate(slot.transform.GetChild(childrenStart).gameObject);
                    }
                }
				WorkshopUI.m_workingOnPC.busyWait.SetActive(Time.timeSinceLevelLoad - start > 0.5f);
				WorkshopUI.m_workingOnPC.busyProgress.SetProgress((float)slotIndex / (float)(allSlots.Length - 1));
				yield return null;
			}
		}
		if (m_placeHolderAddComponent.Count == 0)
		{
			WorkshopUI.m_workingOnPC.noSpaceWarning.SetActive(true);
			WorkshopUI.m_workingOnPC.noSpaceWarning.GetComponentInChildren<Text>().text = string.Format(ScriptLocalization.InWorldActions.NO_SLOTS, part.GetPart().m_uiName);
		}
		WorkshopUI.m_workingOnPC.busyWait.SetActive(false);
		m_placeholderPopulating = false;
		yield break;
	}

	private void ClearPlaceholders()
    {
        // The coroutine is stopped first so it cannot add placeholders after the list is emptied.
        // The selection is cleared because it may point at a placeholder about to be destroyed.
        if (m_placeholderCoroutine != null)
        {
            WorkshopUI.m_workingOnPC.StopCoroutine(m_placeholderCoroutine);
            m_placeholderCoroutine = null;
        }
        if (m_placeHolderAddComponent.Count > 0)
        {
            SetSelected(null);
        }
		foreach (GameObject placeholder in m_placeHolderAddComponent)
		{
			UnityEngine.Object.DestroyImmediate(placeholder);
		}
		m_placeHolderAddComponent.Clear();
		WorkshopUI.m_workingOnPC.noSpaceWarning.SetActive(false);
		WorkshopUI.m_workingOnPC.busyWait.SetActive(false);
		m_placeholderPopulating = false;
	}

    /// <summary>
    /// Same-value calls return early. Otherwise the old target is deselected, the new one selected
    /// and its interactions shown, and a null target restores the default camera-control info.
    /// </summary>
    private void SetInteractable(IInteractable interactable)
    {
        if (m_interactable == interactable)
        {
            return;
        }
        if (m_interactable != null)
        {
            m_interactable.SetSelected(false);
        }
        m_interactable = interactable;
        if (m_interactable != null)
        {
            m_interactable.SetSelected(true);
            m_interactions = m_interactable.GetInteractions();
            CommonUI.ShowWorldInteractionInfo(m_interactions);
        }
        else
        {
            ShowDefaultInteractions();
        }
    }

    private void ShowDefaultInteractions()
    {
        m_interactions = new List<WorldInteraction>();
        if (Tutorial.ShowVerboseControls())
        {
            WorldInteraction.AddCameraControls(m_interactions);
        }
        CommonUI.ShowWorldInteractionInfo(m_interactions);
    }

    /// <summary>
    /// The flag blocks only the mode keys in HandleInput. Selection, ticks and the inventory key
    /// keep working.
    /// </summary>
    public override void BlockInput(bool block)
    {
        m_isInputBlocked = block;
    }

    public override void HideUI(bool hide)
    {
		var ui = WorkshopUI.m_workingOnPC;
		if (ui != null)
			ui.gameObject.SetActive(!hide);
    }

    /// <summary>
    /// Picks the first hit within 1 unit that carries a ClickToCleanObject, and clears the previous
    /// tooltip when the target changes. While held, the sponge sound plays and the owner's
    /// cleanliness rises by 0.25 per second, about 0.0042 per frame at 60 fps.
    /// </summary>
    private void EsportsCleanDeskTick(Ray mouseRay)
    {
		RaycastHit[] hits = Physics.RaycastAll(mouseRay, 1f);
		ClickToCleanObject clickToCleanObject = null;
        
		if (hits.Length > 0)
		{
			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];
				clickToCleanObject = hit.collider.gameObject.GetComponent<ClickToCleanObject>();
				if (clickToCleanObject != null)
					break;
			}
		}

		if (clickToCleanObject != m_prevClickToClean)
		{
			ToolTips.Clear(m_prevClickToClean);
			m_prevClickToClean = clickToCleanObject;
		}

		if (clickToCleanObject != null)
		{
			ToolTips.Set("PartTypes/SpongeFunction".Localized(true), clickToCleanObject);
		}
		
		if (PCBSInput.m_action.IsHeld())
		{
			m_cleanDeskSfx =
				SoundPlayer.Get().PlaySoundContinouslyAtSource(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_useSponge, m_workStation.transform);

			if (clickToCleanObject != null)
			{
				clickToCleanObject.GetOwner()
					.UpdateCleanliness(Time.deltaTime * 0.25f);
			}
		}
		else
		{
			if (m_cleanDeskSfx)
			{
				m_cleanDeskSfx.Stop();
			}
		}
    }
}
