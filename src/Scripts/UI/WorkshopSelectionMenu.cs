/*
 * Drives the workshop selection screen: a horizontal row of pages of workshop buttons scrolled one
 * page at a time, and a preview panel that animates out of a clicked button to full size. Init
 * hands the click handler to every page, sizes the page indicator and resets to the first page;
 * OnEnable positions the pages one frame later, and OnDisable terminates the pages. A click
 * switches State from selection to confirm and plays the opening animation, while Back leaves the
 * menu, closes the message box or plays the closing animation back to selection. Confirming enters
 * the workshop according to Mode, or shows a store message box when the workshop is locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using I2.Loc;
using ScriptLocalization = I2.Loc.ScriptLocalization;

namespace PCBS
{
	/// <summary>
	/// WorkshopSelectionMenu class.
	/// 
	/// Manages the UI element representing the workshop selection menu (when selecting a workshop at the start of a new career mode game).
	/// </summary>
	public class WorkshopSelectionMenu : MonoBehaviour
	{
		/// <summary>
		/// Chooses how EnterWorkshop loads the selected workshop.
		/// </summary>
		public enum Mode
		{
			CareerNewGame,
			PauseMenu,
			FreeBuild
		}

		/// <summary>
		/// Selection shows the title, page indicator and page buttons; confirm shows the preview
		/// panel instead (see SetState).
		/// </summary>
		private enum State
		{
			WorkshopSelection,
			WorkshopConfirm
		}


		[SerializeField]
		private Text m_title;

		[SerializeField]
		[FormerlySerializedAs("m_previewParent")]
		private GameObject m_previewPanel;
		[SerializeField]
		private Image m_previewImage;
		[SerializeField]
		private Image m_previewLock;

		[SerializeField]
		private GameObject m_screenContainer;

		[SerializeField]
		private Button m_previousPageButton;
		[SerializeField]
		private Button m_nextPageButton;

		[SerializeField]
		private MultiNotchIndicator m_pageIndicator;
		
		[SerializeField]
		private GameObject m_messageBox;
		[SerializeField]
		private Localize m_messageBoxText;
		[SerializeField]
		private Button m_messageBoxButtonYes;
		[SerializeField]
		private Button m_messageBoxButtonNo;
		
		/// <summary>
		/// How much of a neighbouring page stays on screen; subtracted from the page spacing in
		/// CalculatePagePositions.
		/// </summary>
		[SerializeField]
		private float m_visibleWidthOfContiguousPage;
		[SerializeField]
		private float m_pageTransitionDuration;
		/// <summary>
		/// Applied to the clicked button's rectangle, so the preview starts from, and closes back
		/// to, a slightly shifted and resized copy of the button.
		/// </summary>
		[SerializeField]
		private Vector2 m_previewClosedExtraOffset = Vector2.zero;
		[SerializeField]
		private Vector2 m_previewClosedExtraScale = Vector2.one;
		[SerializeField]
		private float m_previewAnimationDuration;

		[SerializeField]
		private List<WorkshopSelectionPage> m_pages;
		
		private State m_state;
		private Mode m_mode;
		private WorkshopManager.WorkshopData m_selectedWorkshopData;

		private int m_currentPageIndex;

		private CanvasGroup m_canvasGroup;

		// Value containing the state of the preview panel in terms of
		// position and size, which can be interpolated from for the purpose
		// of the opening/closing animation.
		struct AnimationKeyframe
		{
			public Vector3 centerPosition;
			public float width;
			public float height;
		};

		/// <summary>
		/// Captured once, on the first click; a width of zero means it has not been captured yet.
		/// </summary>
		private AnimationKeyframe m_fullSizeAnimationKeyframe;
		private AnimationKeyframe m_closedAnimationKeyframe;

		/// <summary>
		/// The animation computes where the preview image's centre should be, but moves the panel,
		/// so this world-space offset converts one into the other.
		/// </summary>
		private Vector3 m_previewImageCenterToPreviewPanelPivotOffset;
		private WorkshopSelectionButton m_buttonBeingPreviewed;


		// Unity's methods-------------------------------------
		public void Awake()
		{
			// The message box listeners are added once here, so Yes opens the store page and No
			// closes the box.
			SetLinkedMessageBox();
		}

		public void Init(Mode mode)
		{
			m_mode = mode;
			// Each Init passes through to every button's Init, which adds another click listener
			// per button.
			foreach (WorkshopSelectionPage page in m_pages) { page.Init(OnWorkshopButtonClicked); }
			m_canvasGroup = GetComponent<CanvasGroup>();
			// One notch per page.
			m_pageIndicator.Initialize(m_pages.Count);
			SetState(State.WorkshopSelection);
			m_messageBox.SetActive(false);
			m_currentPageIndex = 0;
			m_pageIndicator.SelectedNotch = m_currentPageIndex;

			// Have all pages enabled
			for (int pageIndex = 0; pageIndex < m_pages.Count; pageIndex++)
			{
				// Every page stays active; only the current one is made interactable later by
				// SetPagesInteractivity.
				var page = m_pages[pageIndex];
				page.gameObject.SetActive(true);
			}

			UpdatePageNavigationButtons();
			UpdateNavigationWithController();
		}

		public void OnEnable()
		{
			// Uses the stored index, so re-enabling the menu shows the page it was left on.
			StartCoroutine(CoPlacePagesAfterOneFrame(m_currentPageIndex));
		}

		public void OnDisable()
		{
			m_previewImage.sprite = null;	//Avoid unloading the resources more than once

			foreach (WorkshopSelectionPage page in m_pages)
			{
				// Each page unloads its buttons' sprites here.
				page.Terminate();
			}
		}

		private IEnumerator CoPlacePagesAfterOneFrame(int visiblePageIndex)
		{
			// Need to wait for one frame to let the canvas resize to its
			// final size.
			yield return null;
			// Lays out every page relative to the visible one, then lets only the current page
			// take input.
			List<Vector2> pagePositions;
			CalculatePagePositions(visiblePageIndex, out pagePositions);
			SetPagePositions(pagePositions);
			SetPagesInteractivity();
		}

		private void SetUnlinkedMessageBox()
		{
			// A single-button variant: Yes only closes the box and No is hidden.
			m_messageBoxText.Term = ScriptLocalization.Menu.SCENE_BLOCKED_NOLINK;

			m_messageBoxButtonYes.onClick.AddListener(() => CloseMessageBox());
			m_messageBoxButtonNo.gameObject.SetActive(false);
		}

		private void SetLinkedMessageBox()
		{
			m_messageBoxText.Term = ScriptLocalization.Menu.SCENE_BLOCKED_LINK;

			m_messageBoxButtonYes.onClick.AddListener(() => OpenDLCStore());
			m_messageBoxButtonNo.onClick.AddListener(() => CloseMessageBox());
		}


		// Public buttons' methods-----------------------------
		public void OnBack()
		{
			// Back in selection mode leaves the menu; in confirm mode an open message box is
			// closed first, and only otherwise is the preview closed.
			if (m_state == State.WorkshopSelection)
			{
				GameController gameController = GameController.Get();
				gameController.GoToPreviousState();
			}
			else if (m_messageBox.activeSelf)
			{
				CloseMessageBox();
			}
			else
			{
				// Reversed keyframes; passing isCloseAnimation restores the button's alpha and
				// returns to the selection state once the animation ends.
				StartCoroutine(CoPlayPreviewAnimation(m_fullSizeAnimationKeyframe, m_closedAnimationKeyframe, isCloseAnimation: true));
			}
		}

		private void UpdatePageNavigationButtons()
		{
			// With three pages and index 2, Previous is shown and Next is hidden; both are hidden
			// outside the selection state.
			m_previousPageButton.gameObject.SetActive(m_state == State.WorkshopSelection && m_currentPageIndex > 0);
			m_nextPageButton.gameObject.SetActive(m_state == State.WorkshopSelection && m_currentPageIndex < m_pages.Count - 1);
			m_pageIndicator.SelectedNotch = m_currentPageIndex;
		}

		private void UpdateNavigationWithController()
		{
			// Set navigation in the workshop selection page
			Selectable selectOnVertical = m_pages[m_currentPageIndex].GetComponent<Selectable>();

			// Set left navigation on right page navigation
			var titleNavigation = m_previousPageButton.navigation;
			titleNavigation.selectOnRight = selectOnVertical;
			m_previousPageButton.navigation = titleNavigation;

			// Set right navigation on left page navigation
			var firstNavigation = m_nextPageButton.navigation;
			firstNavigation.selectOnLeft = selectOnVertical;
			m_nextPageButton.navigation = firstNavigation;

			EventSystem.current.SetSelectedGameObject(m_pages[m_currentPageIndex].gameObject);
		}

		private void CalculatePagePositions(int visiblePageIndex, out List<Vector2> pagePositions)
		{
			// Pages step sideways by one spacing per index from the visible page. With a container
			// width of 1000, a visible width of 100 and a page margin of 50, the step is 850, so
			// for visible index 1 the pages sit at -850, 0 and 850.
			pagePositions = new List<Vector2>(m_pages.Count);

			float screenContainerWidth = CalculateScreenContainerWidth();
			for (int pageIndex = 0; pageIndex < m_pages.Count; pageIndex++)
			{
				int relativeIndex = pageIndex - visiblePageIndex;
				float visibleHorizontalOffset = screenContainerWidth - m_visibleWidthOfContiguousPage - m_pages[pageIndex].HorizontalMarginAfterScaling;
				pagePositions.Add(new Vector2(visibleHorizontalOffset * relativeIndex, 0));
			}
		}

		private void SetPagePositions(List<Vector2> pagePositions)
		{
			for (int pageIndex = 0; pageIndex < m_pages.Count; pageIndex++)
			{
				RectTransform pageTransform = m_pages[pageIndex].transform as RectTransform;
				pageTransform.anchoredPosition = pagePositions[pageIndex];
			}
		}

		private void SetPagesInteractivity()
		{
			for (int pageIndex = 0; pageIndex < m_pages.Count; pageIndex++)
			{
				// Only the page on screen accepts input; the neighbours peeking in at the edges do
				// not.
				m_pages[pageIndex].Interactable = pageIndex == m_currentPageIndex;
			}
		}

		private IEnumerator CoScrollPages(bool towardNextPage)
		{
			// The index changes before the animation, so the indicator and page buttons already
			// show the target page while the whole canvas is non-interactable to block further
			// clicks.
			int oldPageIndex = m_currentPageIndex;
			int newPageIndex = towardNextPage ? m_currentPageIndex + 1 : m_currentPageIndex - 1;
			m_currentPageIndex = newPageIndex;
			UpdatePageNavigationButtons();
			m_canvasGroup.interactable = false;

			List<Vector2> oldPagePositions;
			// Both full layouts are computed up front; each frame blends every page between them.
			CalculatePagePositions(oldPageIndex, out oldPagePositions);
			List<Vector2> newPagePositions;
			CalculatePagePositions(newPageIndex, out newPagePositions);

			// Temporarily have the new page active to make its transition.
			m_pages[newPageIndex].gameObject.SetActive(true);

			// Clears the controller selection so the highlight does not stay on a page that is
			// moving away.
			InputModule.s_instance.DeselectAll();

			float timer = 0.0f;
			RectTransform oldPageRectTransform = m_pages[oldPageIndex].transform as RectTransform;
			RectTransform newPageRectTransform = m_pages[newPageIndex].transform as RectTransform;

			// The loop exits only once timer exceeds the duration, so the final pass runs with
			// lambda clamped to 1 and every page lands exactly on its target.
			while (timer <= m_pageTransitionDuration)
			{
				timer += Time.deltaTime;

				// At the last frame, timer == m_pageTransitionDuration, and
				// the lambda variable would be set to 1, which literally means
				// that on the next frame, there won't be any transition any
				// longer since all pages are at their final position.
				// This is good for animations that stop progressing for a while
				// near the final keyframe before reaching it.
				// However, if the m_pageTransitionDuration is 0, this would be
				// problematic, since one frame in a 30 fps game is 0.0333... s,
				// which is longer that the page transition duration. This is
				// to treat that 0 case properly.
				float lambda = Mathf.Approximately(m_pageTransitionDuration, 0) ? 1.0f : Mathf.Clamp01(timer / m_pageTransitionDuration);

				for (int pageIndex = 0; pageIndex < m_pages.Count; pageIndex++)
				{
					Vector2 oldPagePosition = oldPagePositions[pageIndex];
					Vector2 newPagePosition = newPagePositions[pageIndex];
					RectTransform pageTransform = m_pages[pageIndex].transform as RectTransform;
					// SmoothStep eases each axis in and out instead of moving at a constant speed.
					pageTransform.anchoredPosition = new Vector2(Mathf.SmoothStep(oldPagePosition.x,
					                                                              newPagePosition.x,
					                                                              lambda),
					                                             Mathf.SmoothStep(oldPagePosition.y,
					                                                              newPagePosition.y,
					                                                              lambda));
				}

				// Keeps the controller highlight following the moving pages.
				InputModule.s_instance.UpdateSelectionHighlightPosition();

				yield return null;
			}

			// Input is restored only once the pages are in their final places, and only on the new
			// current page.
			SetPagesInteractivity();

			m_canvasGroup.interactable = true;

			UpdateNavigationWithController();
		}

		/// <summary>
		/// Width of the screen container measured in its parent's local space, from the bottom-left
		/// corner to the bottom-right corner.
		/// </summary>
		private float CalculateScreenContainerWidth()
		{
			Vector3[] corners = new Vector3[4];
			UnityExt.rectTransform(m_screenContainer).GetWorldCorners(corners);
			for (int cornerIndex = 0; cornerIndex < 4; cornerIndex++)
			{
				corners[cornerIndex] = m_screenContainer.transform.parent.InverseTransformPoint(corners[cornerIndex]);
			}

			return Vector3.Distance(corners[0], corners[3]);
		}

		private void GrabPreviewAnimationKeyframe(RectTransform rectTransform, out AnimationKeyframe animationKeyframe)
		{
			Vector3[] corners = new Vector3[4];	// starting from the bottom left corner in a counter-clockwise direction
			rectTransform.GetWorldCorners(corners);

			// The centre is the midpoint of opposite corners 0 and 2; width runs from corner 0 to
			// 3 and height from 0 to 1, all in world units.
			animationKeyframe.centerPosition = (corners[0] + corners[2]) / 2;
			animationKeyframe.width = Vector3.Distance(corners[0], corners[3]);
			animationKeyframe.height = Vector3.Distance(corners[0], corners[1]);
		}

		private IEnumerator CoPlayPreviewAnimation(AnimationKeyframe fromKeyframe, AnimationKeyframe toKeyframe, bool isCloseAnimation)
		{
			// The animation runs only when a positive duration is set.
			if (m_previewAnimationDuration > 0.0f)
			{
				m_canvasGroup.interactable = false;

				float timer = 0.0f;
				// After the timer reaches the duration, one more frame is drawn at lambda 1 before
				// stopping, so the panel ends exactly on the target keyframe.
				bool keepPlaying = true, lastIteration = false;

				while (keepPlaying)
				{
					float lambda = Mathf.SmoothStep(0.0f, 1.0f, Mathf.Min(timer / m_previewAnimationDuration, 1.0f));

					Vector3 centerPosition = Vector3.Lerp(fromKeyframe.centerPosition, toKeyframe.centerPosition, lambda);
					float width = Mathf.Lerp(fromKeyframe.width, toKeyframe.width, lambda);
					float height = Mathf.Lerp(fromKeyframe.height, toKeyframe.height, lambda);
					// Scale is measured against the full-size keyframe, which was captured from
					// the preview at scale 1. A 200-wide button against an 800-wide preview gives
					// a starting x scale of 0.25.
					float fullSizeWidth = (isCloseAnimation == false) ? toKeyframe.width : fromKeyframe.width;
					float fullSizeHeight = (isCloseAnimation == false) ? toKeyframe.height : fromKeyframe.height;

					Vector3 scale = new Vector3(width/fullSizeWidth, height/fullSizeHeight, 1.0f);

					// Places the image centre on the interpolated point by moving the panel pivot
					// with the stored offset.
					m_previewPanel.transform.position = centerPosition + m_previewImageCenterToPreviewPanelPivotOffset;
					m_previewPanel.transform.localScale = scale;

					InputModule.s_instance.UpdateSelectionHighlightPosition();

					yield return null;

					if (lastIteration)
					{
						keepPlaying = false;
					}
					else
					{
						// Unscaled time ignores Time.timeScale, unlike page scrolling, which uses
						// Time.deltaTime.
						timer += Time.unscaledDeltaTime;
						if (timer >= m_previewAnimationDuration)
						{
							lastIteration = true;
						}
					}
				}

				m_canvasGroup.interactable = true;

				if (isCloseAnimation)
				{
					// Shows the button again, which was hidden while its preview was open.
					m_buttonBeingPreviewed.Alpha = 1.0f;
					SetState(State.WorkshopSelection);
				}	
			}
		}

		public void OnPreviousPageClicked()
		{
			// The bounds checks keep CoScrollPages from indexing past either end of the page list.
			if (m_currentPageIndex > 0)
			{
				StartCoroutine(CoScrollPages(false));
			}
		}

		public void OnNextPageClicked()
		{
			if (m_currentPageIndex < m_pages.Count - 1)
			{
				StartCoroutine(CoScrollPages(true));
			}
		}

		public void CloseMessageBox()
		{
			m_messageBox.SetActive(false);
		}

		public void OpenDLCStore()
		{
			// Opens the store URL stored in the selected workshop's data.
			Application.OpenURL(m_selectedWorkshopData.gogURL);
		}

		public void OnConfirmWorkshop()
		{
			// An invalid workshop is a locked one; the message box opens over the preview.
			if (m_selectedWorkshopData.isValid)
			{
				EnterWorkshop(m_selectedWorkshopData);
			}
			else
			{
				m_messageBox.SetActive(true);
			}
		}

		private void EnterWorkshop(WorkshopManager.WorkshopData workshopData)
		{
			// The scene to load is recorded before any of the mode-specific loading paths run.
			Singleton<WorkshopManager>.Instance.WorkshopToLoad = workshopData.sceneName;

			var levelLoadPersistency = Singleton<LevelLoadPersistency>.Instance;

			switch (m_mode) {
			case Mode.CareerNewGame:
			   levelLoadPersistency.StartNewGame(false);
			   break;

			case Mode.PauseMenu:
				// From the pause menu, the running game is saved first and then reloaded into the
				// chosen workshop scene.
				WorkshopController.Get().slsys.SaveCurrentGame();
				Singleton<LevelLoadPersistency>.Instance.LoadCurrentGame(workshopData.sceneName);
				break;

			case Mode.FreeBuild:
            // Free build reuses the first save whose header says FREEBUILD and loads it into the
            // chosen scene; with no such save, a new game is started instead.
            var freebuildSaveGame = SaveLoadSystem.GetSaveGames().FirstOrDefault(x => x.m_header.m_gameMode == GameMode.FREEBUILD);
            if (freebuildSaveGame != null) {
					levelLoadPersistency.LoadGameFromDir(freebuildSaveGame.m_info.Name, workshopData.sceneName);
            } else {
					levelLoadPersistency.StartNewGame(true);
            }

			   break;
			}

		}

		private void OnWorkshopButtonClicked(WorkshopSelectionButton button)
		{
			// The preview reuses the button's loaded sprite, which is why OnDisable clears the
			// preview before the pages unload their sprites.
			m_selectedWorkshopData = button.WorkshopData;
			m_previewImage.sprite = button.ImageSprite;
			m_previewLock.enabled = button.IsLocked;
			SetState(State.WorkshopConfirm);

			// A default struct has width 0, so this is true only until the first capture.
			if (Mathf.Approximately(m_fullSizeAnimationKeyframe.width, 0))
			{
				// Need to grab these values when the button is first clicked after opening the menu, and only once.
				// They will be reused for all animations afterwards.
				GrabPreviewAnimationKeyframe(m_previewImage.transform as RectTransform, out m_fullSizeAnimationKeyframe);
				m_previewImageCenterToPreviewPanelPivotOffset = m_previewPanel.transform.position - m_previewImage.transform.position;
			}

			// The closed keyframe is taken from whichever button was clicked, then adjusted; an
			// extra scale of (1.2, 1.2) turns a 200 by 100 button into 240 by 120.
			GrabPreviewAnimationKeyframe(button.transform as RectTransform, out m_closedAnimationKeyframe);
			m_closedAnimationKeyframe.centerPosition += (Vector3)m_previewClosedExtraOffset;
			m_closedAnimationKeyframe.width *= m_previewClosedExtraScale.x;
			m_closedAnimationKeyframe.height *= m_previewClosedExtraScale.y;

			m_buttonBeingPreviewed = button;
			// Hiding the button makes the preview appear to grow out of it.
			m_buttonBeingPreviewed.Alpha = 0.0f;

			StartCoroutine(CoPlayPreviewAnimation(m_closedAnimationKeyframe, m_fullSizeAnimationKeyframe, isCloseAnimation: false));
		}

		private void SetState(State state)
		{
			// Every state change also refreshes the page buttons, which are hidden outside the
			// selection state.
			m_state = state;

			// Show/hide the accessory things
			m_title.gameObject.SetActive(state == State.WorkshopSelection);
			m_pageIndicator.gameObject.SetActive(state == State.WorkshopSelection);
			m_previewPanel.gameObject.SetActive(state == State.WorkshopConfirm);
			
			UpdatePageNavigationButtons();
		}
	}
}
