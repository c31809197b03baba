using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TMPro;

/// <summary>
/// Full editor for one note. It animates between the preview's rectangle and the open layout, and
/// hides when closed.
/// </summary>
public class NotesAppNoteEditor : MonoBehaviour
{
  public Image        m_outsideArea;
  public RectTransform m_noteContainer;
  public TMP_InputField m_titleInput;
  public TMP_InputField m_textInput;
  public Image        m_background;
  public CanvasGroup  m_canvasGroup;
  public float        m_animationDuration;

  NotesAppNote        m_note;
  bool                m_initialized;

  // animation state
  enum AnimationId
  {
    Opening,
    Closing
  }

  struct AnimationKeyframe
  {
    public Vector3        centerPosition;
    public float          width;
    public float          height;
    public float          outsideAlpha;
  }

  /// <summary>
  /// Keyframes store rectangle centres. This offset turns a centre into the localPosition to
  /// assign.
  /// </summary>
  Vector3               m_noteContainerCenterToPivotOffset;

  RectTransform         m_notePreviewRectTransform;
  AnimationKeyframe     m_closedAnimationKeyframe;
  AnimationKeyframe     m_openAnimationKeyframe;

  // properties

  public NotesAppNote Note
  {
    get
    {
      return m_note;
    }
  }

  public NotesAppBoardView OwningBoard { get; set; }

  // methods

  public void Start()
  {
    // grab opening animation keyframe
    GrabAnimationKeyframe(m_textInput.transform as RectTransform, m_outsideArea.color.a, out m_openAnimationKeyframe);

    // initialize offset center position to pivot position vector
    Vector3[] noteContainerCornerPositions = new Vector3[4];
    m_noteContainer.GetLocalCorners(noteContainerCornerPositions);
    m_noteContainerCenterToPivotOffset = m_noteContainer.localPosition - (noteContainerCornerPositions[0] + noteContainerCornerPositions[2]) / 2.0f;

    // listen to tab use in text input
    m_textInput.onValidateInput += NotesAppTextInputValidator.ValidateAllExceptTab;

    // mark as initialized
    m_initialized = true;
  }

  public void OnDisable()
  {
    // stop all coroutines
    StopAllCoroutines();
  }

  public void Update()
  {
    if (Input.GetKeyDown(KeyCode.Tab))
    {
      NavigateToOtherInputField();
    }
  }

  public void OpenAnimated(NotesAppNote note, RectTransform notePreviewRectTransform)
  {
    // store inputs
    m_note = note;
    m_titleInput.text = note.Title;
    m_textInput.text = note.Text;
    NotesAppCloud cloud = OwningBoard.NotesApp.Cloud;
    m_background.color = cloud.m_noteColours[cloud.FindColourIndexByName(note.ColourName, 0)].colour;

    // store closed animation keyframe
    m_notePreviewRectTransform = notePreviewRectTransform;
    // Closed state uses the preview's current rectangle with the outside area fully transparent.
    GrabAnimationKeyframe(notePreviewRectTransform, 0.0f, out m_closedAnimationKeyframe);

    // show the note editor
    gameObject.SetActive(true);

    // start opening animation
    StartCoroutine(CoPlayOpeningAnimation());
  }

  /// <summary>
  /// Re-measured because the preview may have moved while the editor was open.
  /// </summary>
  public void CloseAnimated(System.Action animationFinishedAction)
  {
    // store closed animation keyframe
    GrabAnimationKeyframe(m_notePreviewRectTransform, 0.0f, out m_closedAnimationKeyframe);

    // start closing animation - close will be called when the animation is finished
    StartCoroutine(CoPlayClosingAnimation(animationFinishedAction));
  }

  public void CloseImmediately()
  {
    // hide the note editor
    gameObject.SetActive(false);
  }

  public void SaveChanges()
  {
    m_note.Title  = m_titleInput.text;
    m_note.Text   = m_textInput.text;
  }

  IEnumerator CoPlayOpeningAnimation()
  {
    // hide the scrollbar
    m_textInput.verticalScrollbar.gameObject.SetActive(false);

    // make sure we're at the start the first time we open, since we can't always predict the size of the scrollbar on the first frame - it takes an additional frame for the scrollbar to appear
    if (!m_initialized)
    {
      // m_initialized is false only before Start has run, i.e. on the very first open. The hidden
      // frame also lets Start capture the open keyframe before it is used below.
      m_canvasGroup.alpha = 0.0f;
      yield return null;
      m_canvasGroup.alpha = 1.0f;
    }

    // play animation
    yield return StartCoroutine(CoPlayAnimation(m_closedAnimationKeyframe, m_openAnimationKeyframe));

    // update the scrollbar visibility
    UpdateScrollbarVisibility();

    // select the text input
    m_textInput.ActivateInputField();
  }

  IEnumerator CoPlayClosingAnimation(System.Action animationFinishedAction)
  {
    // hide the scrollbar
    m_textInput.verticalScrollbar.gameObject.SetActive(false);

    // play animation
    yield return StartCoroutine(CoPlayAnimation(m_openAnimationKeyframe, m_closedAnimationKeyframe));

    // hide the note editor
    gameObject.SetActive(false);

    // enable background preview
    if (animationFinishedAction != null)
      animationFinishedAction();
  }

  IEnumerator CoPlayAnimation(AnimationKeyframe fromKeyframe, AnimationKeyframe toKeyframe)
  {
    // only activate animation if there's a valid duration
    if (m_animationDuration > 0.0f)
    {
      // Blocks input into the editor while it is moving.
      m_canvasGroup.interactable = false;

      float timer = 0.0f;
      bool keepPlaying = true;
      bool lastIteration = false;

      while (keepPlaying)
      {
        // For example, duration 0.4 and timer 0.2 give 0.5, and smoothstep of 0.5 is 0.5. The
        // ratio is capped at 1, so overshooting the timer never goes past the target.
        float lambda = Mathf.SmoothStep(0.0f, 1.0f, Mathf.Min(timer / m_animationDuration, 1.0f));

        // update animation keyframe
        Vector3 centerPosition = Vector3.Lerp(fromKeyframe.centerPosition, toKeyframe.centerPosition, lambda);
        float width = Mathf.Lerp(fromKeyframe.width, toKeyframe.width, lambda);
        float height = Mathf.Lerp(fromKeyframe.height, toKeyframe.height, lambda);
        float alpha = Mathf.Lerp(fromKeyframe.outsideAlpha, toKeyframe.outsideAlpha, lambda);

        // apply to ui
        m_noteContainer.localPosition = centerPosition + m_noteContainerCenterToPivotOffset;
        m_noteContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        m_noteContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        Color outsideAreaColor = m_outsideArea.color;
        outsideAreaColor.a = alpha;
        m_outsideArea.color = outsideAreaColor;

        yield return null;

        // keep playing while we're not done sampling final state
        if (lastIteration)
        {
          keepPlaying = false;
        }
        else
        {
          // Unscaled time, so the animation still plays while time scale is zero.
          timer += Time.unscaledDeltaTime;
          // Once the timer reaches the duration, one more pass runs with lambda 1, so the exact
          // end state is applied before the loop stops.
          lastIteration = timer >= m_animationDuration;
        }
      }

      m_canvasGroup.interactable = true;
    }
  }

  void UpdateScrollbarVisibility()
  {
    // check if content size is larger than the visible viewport, indicating a scrollbar is required
    bool needsScrollbar = m_textInput.textComponent.preferredHeight > m_textInput.textViewport.rect.height;
    m_textInput.verticalScrollbar.gameObject.SetActive(needsScrollbar);
  }

  void NavigateToOtherInputField()
  {
    GameObject currentGameobject = EventSystem.current.currentSelectedGameObject;
    Selectable currentSelectable = (currentGameobject != null) ? currentGameobject.GetComponent<Selectable>() : null;
    // No selection or the body goes to the title. The title goes to the body.
    Selectable nextSelectable = (currentSelectable == null) ? m_titleInput : ((currentSelectable == m_titleInput) ? m_textInput : m_titleInput);
    if (nextSelectable != null)
      nextSelectable.Select();
  }

  void GrabAnimationKeyframe(RectTransform rectTransform, float outsideAlpha, out AnimationKeyframe animationKeyframe)
  {
    // grab corners
    Vector3[] worldCornerPositions = new Vector3[4];
    // Corners come back as bottom-left, top-left, top-right, bottom-right. Width therefore uses
    // corners 0 to 3 and height uses 0 to 1.
    rectTransform.GetWorldCorners(worldCornerPositions);
    // Converted into the container's parent space, the same space as its localPosition.
    for (int i = 0; i < 4; i++)
      worldCornerPositions[i] = m_noteContainer.transform.parent.InverseTransformPoint(worldCornerPositions[i]);

    // keyframe center position
    animationKeyframe.centerPosition  = (worldCornerPositions[0] + worldCornerPositions[2]) / 2.0f;

    // keyframe width and height
    animationKeyframe.width           = Vector3.Distance(worldCornerPositions[0], worldCornerPositions[3]);
    animationKeyframe.height          = Vector3.Distance(worldCornerPositions[0], worldCornerPositions[1]);

    animationKeyframe.outsideAlpha    = outsideAlpha;
  }

  public void OnTextChanged()
  {
    UpdateScrollbarVisibility();
  }

  public void OnOutsideAreaClicked()
  {
    OwningBoard.CloseNoteEditor(true, true);
  }
}
