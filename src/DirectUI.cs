/*
 * Keeps a chain of active UI panels for controller navigation. Enabling a panel pushes it over the
 * current one and saves that panel's focused control. Disabling it hands control back to the panel
 * it covered, or returns to cursor mode when there is none. Selection is applied at the end of a
 * frame, and only in joystick input mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Use this to call GameObject.SetActive on a canvas-attached script.
/// This will hand control of UI to DirectUI
/// </summary>
public class DirectUI : MonoBehaviour
{
	public GameObject m_firstControl;
	public bool m_rememberControl = true;

	/// <summary>
	/// The panel that currently holds control, shared by all instances.
	/// </summary>
	private static DirectUI s_currentUI;
	private DirectUI m_restoreUI;
	private GameObject m_restoreControl;

	public void OnEnable()
	{
		Activate(false);
	}

	/// <summary>
	/// With pop false, the previous panel is linked and its focus saved. With pop true, the
	/// existing link back is kept.
	/// </summary>
	void Activate(bool pop)
	{
		if (!pop)
		{
			m_restoreUI = s_currentUI;
			if (s_currentUI)
			{
				s_currentUI.m_restoreControl = EventSystem.current.currentSelectedGameObject;
			}
		}
		s_currentUI = this;
		PCBSInput.m_guiMode = PCBSInput.GuiControllerMode.DIRECT;

		// Uses m_firstControl when remembering is off or no control was saved.
		StartCoroutine(SelectAfterAFrame(!m_rememberControl || !m_restoreControl ? m_firstControl : m_restoreControl));
	}

	IEnumerator SelectAfterAFrame(GameObject obj)
	{
		yield return new WaitForEndOfFrame();

		EventSystem ev = InputModule.s_instance.GetComponent<EventSystem>();
		ev.firstSelectedGameObject = m_firstControl;
		if (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
		{
			ev.SetSelectedGameObject(obj);
		}
	}

	public void OnDisable()
	{
		if (s_currentUI == this && EventSystem.current)
		{
			m_restoreControl = EventSystem.current.currentSelectedGameObject;
		}

		if (m_restoreUI)
		{
			// An inactive previous panel is not reactivated, and s_currentUI is then left pointing
			// at this disabled panel.
			if (m_restoreUI.gameObject.activeInHierarchy)
			{
				m_restoreUI.Activate(true);
			}
		}
		else
		{
			PCBSInput.m_guiMode = PCBSInput.GuiControllerMode.CURSOR;
			s_currentUI = null;
		}

		//scroll rects must be told they're not being dragged or they won't update their selectable state
		PointerEventData endDragData = new PointerEventData(EventSystem.current);
		foreach (ScrollRect rect in GetComponentsInChildren<ScrollRect>())
		{
			rect.OnEndDrag(endDragData);
		}
	}
}

public class DirectUIAutoScrollOverride : MonoBehaviour
{
	public GameObject m_useThis;
}

public class DirectUISkipThis : MonoBehaviour
{
}
