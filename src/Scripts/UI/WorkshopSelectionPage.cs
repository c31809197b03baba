/*
 * Shows one page of workshop buttons, scaled uniformly to fit its parent container, and fades the
 * other buttons while one is hovered. Start records the page's unscaled size in parent space and
 * scales it. Update then rescales every frame, and OnEnable rescales once more a frame later. The
 * horizontal margin left after scaling is read by the menu to space pages apart. Init and
 * Terminate pass through to every button, and the hover callbacks given to the buttons fade all
 * other buttons on enter and unfade them on exit.
 */
using System;
using System.Collections;
using UnityEngine;

namespace PCBS
{
	/// <summary>
	/// WorkshopSelectionPage class.
	/// 
	/// Manages a single UI element which displays a collection of workshop selection buttons on the workshop selection menu.
	/// </summary>
	public class WorkshopSelectionPage : MonoBehaviour
	{
		[SerializeField]
		private WorkshopSelectionButton[] m_buttons;

		private Vector2 m_ownUnscaledSize;
		private float m_horizontalMarginAfterScaling;

		private CanvasGroup m_canvasGroup;


		// Public Properties-----------------------------------
		public float HorizontalMarginAfterScaling { get { return m_horizontalMarginAfterScaling; } }
		public bool Interactable
		{
			get { return m_canvasGroup.interactable; }
			set { m_canvasGroup.interactable = value; }
		}


		// Unity's Methods-------------------------------------
		public void Start()
		{
			m_canvasGroup = GetComponent<CanvasGroup>();
		    // Measured before the first ScaleToFit, so it reflects the page at its starting scale
		    // and serves as the base for all later scaling.
		    m_ownUnscaledSize = CalculateRectTransformSize(transform as RectTransform, transform.parent);
			ScaleToFit();
		}

		public void OnEnable()
		{
			StartCoroutine(CoScaleToFitDelayed());
		}

		public void Init(Action<WorkshopSelectionButton> onWorkshopButtonClicked)
		{
			for (int i = 0; i < m_buttons.Length; i++)
			{
				m_buttons[i].Init(onWorkshopButtonClicked, OnWorkshopButtonPointerEnter, OnWorkshopButtonPointerExit);
			}
		}

		public void Terminate()
		{
			for (int i = 0; i < m_buttons.Length; i++)
			{
				m_buttons[i].Terminate();
			}
		}

		public void Update()
		{
			ScaleToFit();
		}


		// Private Methods-------------------------------------
		private Vector2 CalculateRectTransformSize(RectTransform rectTransform, Transform localSpace)
		{
		    Vector3[] corners = new Vector3[4];	//starting from the bottom left corner in a counter-clockwise direction
		    rectTransform.GetWorldCorners(corners);
		    for (int cornerIndex = 0; cornerIndex < 4; cornerIndex++)
		    {
		        // Converting to the given space makes width and height comparable with the parent
		        // container's size.
		        corners[cornerIndex] = localSpace.InverseTransformPoint(corners[cornerIndex]);
		    }

		    return new Vector2(Vector2.Distance(corners[0], corners[3]),
		                       Vector2.Distance(corners[0], corners[1]));
		}

		private void ScaleToFit()
		{
		    Vector2 screenContainerSize = CalculateRectTransformSize(transform.parent as RectTransform, transform.parent);
		    Vector2 candidateSizeDiff = screenContainerSize - m_ownUnscaledSize;
		    // Fits the axis with less spare room. With a 1600 by 900 container and an 800 by 600
		    // page, the differences are 800 and 300, so scale is 900/600 = 1.5, giving a width of
		    // 1200 and a margin of (1600 - 1200) / 2 = 200.
		    float scale = (candidateSizeDiff.x < candidateSizeDiff.y) ? (screenContainerSize.x / m_ownUnscaledSize.x)
		                                                              : (screenContainerSize.y / m_ownUnscaledSize.y);

		    transform.localScale = new Vector3(scale, scale, 1f);
			m_horizontalMarginAfterScaling = (screenContainerSize.x - m_ownUnscaledSize.x * scale) * 0.5f;
		}

		private IEnumerator CoScaleToFitDelayed()
		{
			// The canvas may not update its the value when it should, so wait
			// for one frame.
			yield return null;
			ScaleToFit();
		}

		private void OnWorkshopButtonPointerEnter(WorkshopSelectionButton enteredButton)
		{
			foreach (var button in m_buttons)
			{
				// The hovered button keeps its look while every other button fades.
				if (button != enteredButton)
				{
					button.Fade();
				}
			}
		}

		private void OnWorkshopButtonPointerExit(WorkshopSelectionButton exitedButton)
		{
			foreach (var button in m_buttons)
			{
				// Locked buttons ignore UnFade and stay faded.
				if (button != exitedButton)
				{
					button.UnFade();
				}
			}
		}
	}
}
