using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches between the inventory and notes panels with two toggles. It shows an attention badge
/// until the player first uses the switcher.
/// </summary>
public class InventoryPanelSwitcher : MonoBehaviour
{
	public enum Panel
	{
		Inventory,
		Notes
	}

	[System.Serializable]
	public struct PanelData
	{
		public Toggle toggle;
		public RectTransform panelRoot;
		public PCBSInput.GuiControllerMode guiControllerMode;
	}

	public PanelData m_inventoryPanelData;

	public PanelData m_notesPanelData;

	public RectTransform m_attentionBadge;


	bool m_interactedWithSwitcherNotificationEnabled = false;

	public void Start()
	{
		// Kept false during Start so the toggle callbacks fired by ShowPanel do not count as
		// player interaction and do not clear the badge.
		m_interactedWithSwitcherNotificationEnabled = false;

		// We will start with a clean slate here, making sure none of the toggles are enabled by default,
		// but then we will selectively turn the proper toggles on.

		ToggleGroup toggleGroup = GetComponent<ToggleGroup>();
		// Clearing the group first makes sure ShowPanel's change to Inventory fires its callback
		// and shows the panel.
		toggleGroup.SetAllTogglesOff();

		ShowPanel(Panel.Inventory);

		m_attentionBadge.gameObject.SetActive(!WorkshopUI.m_inventory.EverInteractedWithPanelSwitcher);

		m_interactedWithSwitcherNotificationEnabled = true;
	}

	public void ShowPanel(Panel panel)
	{
		// Exactly one toggle ends up on.
		m_inventoryPanelData.toggle.isOn = panel == Panel.Inventory;
		m_notesPanelData.toggle.isOn = panel == Panel.Notes;
	}

	void ProcessPanelToggleSwitchedOn(Toggle selectedToggle)
	{
		m_inventoryPanelData.panelRoot.gameObject.SetActive(selectedToggle == m_inventoryPanelData.toggle);
		m_notesPanelData.panelRoot.gameObject.SetActive(selectedToggle == m_notesPanelData.toggle);

	}

/// <summary>
/// Call this when the Inventory Panel toggle gets changed to (or off).
/// </summary>
	public void OnInventoryPanelToggleChanged()
	{
		// The toggle that is on cannot be clicked, so the player cannot turn off both panels.
		m_inventoryPanelData.toggle.interactable = !m_inventoryPanelData.toggle.isOn;

		if (m_inventoryPanelData.toggle.isOn)
		{
			// The toggle is on!

			// The GameController's notification system might want us to change the GuiControllerMode based on the current context.
			// We let this system define the GuiControllerMode _after_ one frame,
			// because the notification system tends to change it once a frame.

			// So we have it coded so that this is one of the last things to happen in the OnToggleChanged() call chain.
			// This way, no matter what we are actually doing here, the notification system will not override our decision of what GuiControllerMode to use.
			StartCoroutine(CoSetGuiControllerModeAfterOneFrame(m_inventoryPanelData.guiControllerMode));

			OnInteractedWithSwitcher();

			ProcessPanelToggleSwitchedOn(m_inventoryPanelData.toggle);
		}
	}

	public void OnNotesPanelToggleChanged()
	{
		m_notesPanelData.toggle.interactable = !m_notesPanelData.toggle.isOn;

		if (m_notesPanelData.toggle.isOn)
		{
			// The toggle is on!

			// The GameController's notification system might want us to change the GuiControllerMode based on the current context.
			// We let this system define the GuiControllerMode _after_ one frame,
			// because the notification system tends to change it once a frame.

			// So we have it coded so that this is one of the last things to happen in the OnToggleChanged() call chain.
			// This way, no matter what we are actually doing here, the notification system will not override our decision of what GuiControllerMode to use.
			StartCoroutine(CoSetGuiControllerModeAfterOneFrame(m_notesPanelData.guiControllerMode));

			OnInteractedWithSwitcher();

			ProcessPanelToggleSwitchedOn(m_notesPanelData.toggle);
		}
	}

	IEnumerator CoSetGuiControllerModeAfterOneFrame(PCBSInput.GuiControllerMode guiControllerMode)
	{
		// Waits one frame so this mode wins over any mode set earlier in the frame.
		yield return null;
		PCBSInput.m_guiMode = guiControllerMode;

		if (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
		{
			// Select a new gameobject to make sure that the highlight
			// visuals as correct, because of the possible change from GUI to Console input.
			var eventSystem = InputModule.s_instance.GetComponent<UnityEngine.EventSystems.EventSystem>();
			// With a joystick, reselecting the first object refreshes the highlight after the mode
			// change.
			eventSystem.SetSelectedGameObject(eventSystem.firstSelectedGameObject);
		}
	}

	void OnInteractedWithSwitcher()
	{
		if (m_interactedWithSwitcherNotificationEnabled)
		{
			m_attentionBadge.gameObject.SetActive(false);
			WorkshopUI.m_inventory.EverInteractedWithPanelSwitcher = true;
		}
	}
}
