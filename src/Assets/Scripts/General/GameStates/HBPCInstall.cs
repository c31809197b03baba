/*
 * Sets up and runs installing a part into case slots of one type. With nothing selected, it scans
 * slots of m_slotType. If none is empty, it goes back, adding a Connect item when an installed
 * part has an unconnected connector. If the inventory holds a matching part, it shows the install
 * UI, whose button opens the inventory. Otherwise it uses empty slots' placeholder parts. With a
 * selection, it gathers up to m_numberToInstall fillable slots after skipping m_startSlot. Once it
 * has candidates, the checklist is filled once and uninstall and pin-toggle states are queued
 * around the install.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class HBPCInstall : HBPCStateBase
{
	private string m_slotType;
	private int m_numberToInstall;
	private Slot m_sampleSlot;
	private bool m_setChecklist;
	private int m_startSlot;

	public HBPCInstall(Case caseC, Camera camera, string slotType, int numberToInstall, int startSlot)
		: base(caseC, camera, HBPCCheckList.ItemType.None)
	{
		m_slotType = slotType;
		m_numberToInstall = numberToInstall;
		m_startSlot = startSlot;
		// Clearing the selection here makes OnStateEnter take the scanning branch unless an item
		// is selected before entry.
		GameController.Get().selectedItem = null;
	}

	public override PCBS.GameState GetState() { return PCBS.GameState.HBPCConnectCable; }

	public override void HandleClick(ISelectable selected)
	{
		SetSelected(null);
		ComponentPC comp = selected as ComponentPC;
		// The slot is read before the component is destroyed, since the component cannot be used
		// afterwards.
		Slot slot = comp.GetComponentInParent<Slot>();
		Object.DestroyImmediate(comp.gameObject);
		HBPCCheckList.MarkDone(HBPCCheckList.ItemType.Install);
		GameController.Get().SetCurrentState(new InstallingPartState(m_case, m_camera, GameController.Get().selectedItem, slot));
	}

	public override string GetInteractionName(ISelectable selected)
	{
		return string.Format(I2.Loc.ScriptLocalization.InWorldActions.INSTALL,
			HBPCCheckList.GetPartName(GameController.Get().selectedItem.GetPart()));
	}

	protected override void SetToolTip(ISelectable selectable)
	{
		var partContainer = (selectable as MonoBehaviour).GetComponent<PartInstanceContainer>();
		ToolTips.SetComponent(I2.Loc.ScriptLocalization.WorkingOnPC.Install, partContainer);
	}

	/// <summary>
	/// The pin and blocker lists are created only on the first call, when m_candidates is still
	/// null; later calls append to them, so callers must pass the same lists each time.
	/// </summary>
	void AddSlot(Slot slot, ref List<IPin> pins, ref List<IPin> reversepins, ref List<ComponentPC> blockers)
	{
		if (m_candidates == null)
		{
			m_candidates = new List<ISelectable>();
			pins = new List<IPin>();
			reversepins = new List<IPin>();
			blockers = new List<ComponentPC>();
		}

		// The candidate is the part already in the slot if there is one, otherwise a placeholder
		// for the selected item.
		if (slot.GetComponent())
		{
			m_candidates.Add(slot.GetComponent());
		}
		else
		{
			m_candidates.Add(slot.InstantiatePlaceholderPart(GameController.Get().selectedItem));
		}

		// A breadth-first walk over what blocks the slot. Because each blocking slot is inserted
		// at the front, deeper blockers come first: if C blocks B and B blocks the slot, the list
		// becomes [C, B].
		Queue<List<CBlocker>> queue = new Queue<List<CBlocker>>();
		queue.Enqueue(slot.blockedBy);

		while (queue.Count > 0)
		{
			List<CBlocker> list = queue.Dequeue();
			foreach (CBlocker blocker in list)
			{
				// Blockers that are not currently blocking are skipped, along with anything behind
				// them.
				if (!blocker.IsBlocking(null))
					continue;

				var slotBlocker = blocker as Slot;
				if (slotBlocker)
				{
					blockers.Insert(0, slotBlocker.GetComponent());
					queue.Enqueue(slotBlocker.blockedBy);
				}
				else if (blocker as IPin != null)
				{
					pins.Add(blocker as IPin);
					// Pins are opened in the order found and closed afterwards in reverse order.
					reversepins.Insert(0, blocker as IPin);
				}
				else if (blocker as RAMSlot != null)
				{
					// For a RAM slot, only its latches that are not already open are added.
					RAMSlot ramSlot = blocker as RAMSlot;
					var pin1 = ramSlot.pin1.GetComponent<IPin>();
					if (!pin1.IsOpen())
						pins.Add(pin1);
					var pin2 = ramSlot.pin2.GetComponent<IPin>();
					if (!pin2.IsOpen())
						pins.Add(pin2);
				}
			}
		}
	}

	public override void OnStateEnter()
	{
		List<IPin> pins = null;
		List<IPin> reversepins = null;
		List<ComponentPC> blockers = null;

		if (GameController.Get().selectedItem == null)
		{
			VisualInventory visualInventory = Object.FindObjectOfType<VisualInventory>();

			PartInstance sampleInstance = null;
			bool withoutPart = false;
			bool notConnected = false;
			string msg = string.Empty;

			foreach (var s in m_case.GetComponentsInChildren<Slot>())
			{
				if (s.partType == m_slotType)
				{
					// The first matching slot is kept as the sample, and the inventory is asked
					// for a part that fits it.
					if (sampleInstance == null)
					{
						m_sampleSlot = s;
						sampleInstance = visualInventory.GetPart(s);
					}
					if (s.GetComponent() == null)
					{
						withoutPart = true;
						// Scanning stops at the first empty slot once the inventory has a part.
						if (sampleInstance != null)
							break;

						// With no inventory part, the placeholder becomes the selected item and
						// the scan continues, so every empty slot of this type is added.
						GameController.Get().selectedItem = s.GetPlaceholderPart();
						AddSlot(s, ref pins, ref reversepins, ref blockers);
					}
					else if (s.GetComponent().GetComponentsInChildren<PowerConnector>().Any(x => !x.IsConnected()))
					{
						notConnected = true;
						msg = s.GetComponent().GetPartInstance().GetPart().m_uiTypeName;
					}
				}
			}

			if (!withoutPart)
			{
				if (notConnected)
				{
					HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Connect, msg);
				}
				GameController.Get().GoToPreviousState();
			}
			else if (sampleInstance != null)
			{
				if (!HBPCUI.checkListUI.HasItem(HBPCCheckList.ItemType.Inventory))
					HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Inventory, HBPCCheckList.GetPartName(sampleInstance.GetPart()));
				HBPCUI.installUI.gameObject.SetActive(true);
				HBPCUI.installUI.m_installButton.onClick.AddListener(GoToInventory);
				// Returns before base.OnStateEnter and the checklist, leaving the state waiting
				// for the install button.
				return;
			}
		}
		else if (m_candidates == null)
		{
			int slotSkip = m_startSlot;
			foreach (var s in m_case.GetComponentsInChildren<Slot>())
			{
				if (s.CanFillWithCurrentItem())
				{
					// Skips the first m_startSlot fillable slots; for example, a value of 1 starts
					// from the second one.
					if (slotSkip-- > 0)
						continue;

					AddSlot(s, ref pins, ref reversepins, ref blockers);
					// AddSlot adds one candidate per call, so this stops after exactly
					// m_numberToInstall slots.
					if (m_candidates.Count >= m_numberToInstall)
						break;
				}
			}
		}

		base.OnStateEnter();

		HBPCCheckList.MarkDone(HBPCCheckList.ItemType.Inventory);
		// m_setChecklist limits the checklist items and follow-up states to the first entry that
		// has candidates.
		if (m_candidates != null && !m_setChecklist)
		{
			m_setChecklist = true;
			// The items are added in the order the player performs them: uninstall, open pins,
			// install, close pins, connect, then thermal paste for CPUs.
			if (blockers.Count > 0)
			{
				HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Uninstall, HBPCCheckList.GetPartName(blockers[0].GetPartInstance().GetPart()), blockers.Count);
			}
			if (pins.Count > 0)
			{
				HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.OpenPin, pins[0].GetUIName(), pins.Count);
			}
			HBPCUI.checkListUI.AddComponent(HBPCCheckList.ItemType.Install, GameController.Get().selectedItem.GetPart(), m_candidates.Count);
			if (reversepins.Count > 0)
			{
				HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.ClosePin, reversepins[0].GetUIName(), reversepins.Count);
			}
			GameObject po = PartsDatabase.GetPrefab(GameController.Get().selectedItem.GetPart());
			if (po.GetComponentsInChildren<PowerConnector>().Length > 0)
			{
				HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Connect, GameController.Get().selectedItem.GetPart().m_uiTypeName);
			}
			if (m_slotType == "CPU")
			{
				HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.ThermalPaste, GameController.Get().selectedItem.GetPart().m_uiTypeName);
			}
			// The pin-closing state is inserted behind this one. The pin-opening and uninstall
			// states are then set current in that order, the uninstall state last.
			if (reversepins.Count > 0)
			{
				GameController.Get().InsertPreviousState(new HBPCTogglePins(m_case, m_camera, reversepins));
			}
			if (pins.Count > 0)
			{
				GameController.Get().SetCurrentState(new HBPCTogglePins(m_case, m_camera, pins));
			}
			if (blockers.Count > 0)
			{
				GameController.Get().SetCurrentState(new HBPCUninstall(m_case, m_camera, blockers));
			}
		}
	}

	public override void OnStateExit()
	{
		base.OnStateExit();
		// This matches the scanning branch, which is the only path that shows the install UI and
		// adds the listener.
		if (GameController.Get().selectedItem == null)
		{
			HBPCUI.installUI.gameObject.SetActive(false);
			HBPCUI.installUI.m_installButton.onClick.RemoveListener(GoToInventory);
		}
	}

	void GoToInventory()
	{
		GameController.Get().SetCurrentState(new HBPCInventory(m_sampleSlot));
	}
}
