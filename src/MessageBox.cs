/*
 * Shows one shared message box as a UI state with yes/no or a single OK button, keeping the
 * callbacks until a button or OnExit resolves it. Show can also place an input icon from a Rewired
 * mapping in the body text.
 */
using System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
	public Text m_title;

	public Text m_body;

	public Button m_apply;

	public Button m_no;

	public Button m_ok;

	private Action m_yesAction;

	private Action m_noAction;

	private GameObject icon;

	public static void Show(string title, string body, Action yesAction = null, bool twoButtons = true, Action noAction = null, ActionElementMap actionElementMap = null)
	{
		MessageBox messageBox = CommonUI.messageBox;
		UIState newState = new UIState(messageBox.gameObject, delegate
		{
			messageBox.OnExit();
		});
		newState.SetBackButton(back: false);
		GameController.Get().SetCurrentState(newState);
		if (messageBox.icon != null)
		{
			// An icon from an earlier message is destroyed, so at most one exists.
			UnityEngine.Object.Destroy(messageBox.icon);
			messageBox.icon = null;
		}
		if (actionElementMap != null)
		{
			string text = "{0}";
			// An icon is made only when the body contains the {0} placeholder, which is then
			// replaced by seven spaces.
			if (body.Contains(text))
			{
				messageBox.icon = CommonUI.inputIcon.CreateForMapping(actionElementMap, messageBox.m_body.transform);
				messageBox.icon.rectTransform().anchorMin = new Vector3(0f, 1f);
				messageBox.icon.rectTransform().anchorMax = new Vector3(0f, 1f);
				int count = 7;
				body = body.Replace(text, new string(' ', count));
				messageBox.icon.transform.localScale = Vector3.one * 2f;
			}
		}
		messageBox.m_title.text = title;
		messageBox.m_body.text = body;
		messageBox.m_yesAction = yesAction;
		messageBox.m_noAction = noAction;
		messageBox.m_apply.gameObject.SetActive(twoButtons);
		messageBox.m_no.gameObject.SetActive(twoButtons);
		messageBox.m_ok.gameObject.SetActive(!twoButtons);
		if (messageBox.icon != null)
		{
			TextGenerator textGenerator = new TextGenerator(messageBox.m_body.text.Length);
			Vector2 size = messageBox.m_body.gameObject.GetComponent<RectTransform>().rect.size;
			textGenerator.Populate(messageBox.m_body.text, messageBox.m_body.GetGenerationSettings(size));
			// verts 0 and 2 are opposite corners of the first glyph quad, so their midpoint is
			// that glyph's centre in generator pixels; dividing by pixelsPerUnit converts it to
			// the body's units before the 4-unit upward offset.
			Vector2 firstCorner = new Vector2(textGenerator.verts[0].position.x, textGenerator.verts[0].position.y);
			Vector2 oppositeCorner = new Vector2(textGenerator.verts[2].position.x, textGenerator.verts[2].position.y);
			Vector3 firstCharCentre = (firstCorner + oppositeCorner) / 2f;
			(messageBox.icon.transform as RectTransform).anchoredPosition = firstCharCentre / messageBox.m_body.pixelsPerUnit + new Vector3(0f, 4f, 0f);
			(messageBox.icon.transform as RectTransform).pivot = new Vector2(0f, 0.35f);
		}
	}

	public void OnExit()
	{
		// OK is visible only in single-button mode, so exiting then counts as yes; with two
		// buttons it counts as no.
		if (m_ok.gameObject.activeSelf)
		{
			OnYes();
		}
		else
		{
			OnNo();
		}
	}

	public void OnYes()
	{
		// The box's state is left before the callback runs, so a callback that sets a new state,
		// as PlayCareer's does, sets it after this one is gone.
		GameController.Get().GoToPreviousState();
		if (m_yesAction != null)
		{
			m_yesAction();
		}
	}

	public void OnNo()
	{
		GameController.Get().GoToPreviousState();
		if (m_noAction != null)
		{
			m_noAction();
		}
	}
}
