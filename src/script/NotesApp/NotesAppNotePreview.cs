using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Note card on the board. It handles the hover shadow, dragging and animated moves to positions
/// chosen by the board.
/// </summary>
public class NotesAppNotePreview : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
  public float                    m_extraHeight;
  public float                    m_maxHeight;
  public Image                    m_background;
  public Text                     m_title;
  public Text                     m_text;
  public RectTransform            m_deleteIcon;
  public NotesAppColourSelector   m_colourSelector;
  public Image                    m_shadow;
  public float                    m_shadowAnimationDuration;
  public Image                    m_longTextFadeOutEffect;
  public CanvasGroup              m_canvasGroup;

  enum State
  {
    Normal,
    Hover
  }

  NotesAppNote                    m_note;

  Vector3                         m_moveStartPosition;
  Vector3                         m_moveEndPosition;
  /// <summary>
  /// A negative value means no move is in progress. m_shadowTimer uses the same rule.
  /// </summary>
  float                           m_moveDuration = -1.0f;
  float                           m_moveTimer;
  
  float                           m_shadowTimer = -1.0f;
  bool                            m_shadowVisible;
  
  bool                            m_beingDragged;

  // properties

  public NotesAppNote Note
  {
    get
    {
      return m_note;
    }
    set
    {
      m_note = value;
      m_title.text = value.Title;
      m_text.text = value.Text;
      // OwningBoard must be set before Note is assigned.
      NotesAppCloud cloud = OwningBoard.NotesApp.Cloud;
      m_background.color = cloud.m_noteColours[cloud.FindColourIndexByName(value.ColourName, 0)].colour;
      m_longTextFadeOutEffect.color = m_background.color;

      DetermineLongTextFadeOutEffectVisibility();
    }
  }

  public NotesAppBoardView OwningBoard { get; set; }

  public Vector3 Position
  {
    get
    {
      return transform.localPosition;
    }
    set
    {
      transform.localPosition = value;
    }
  }

  public Vector3 Center
  {
    get
    {
      return Position + (Vector3)(transform as RectTransform).rect.center;
    }
  }

  public Vector3 DesiredPosition
  {
    get
    {
      return m_moveEndPosition;
    }
  }

  public Vector3 DesiredBottom
  {
    get
    {
      // Uses the target position rather than the current one, so layout can proceed mid-animation.
      // The result is one full rect height below DesiredPosition, at the rect's horizontal centre.
      return DesiredPosition + new Vector3((transform as RectTransform).rect.center.x, -(transform as RectTransform).rect.height, 0.0f);
    }
  }

  public bool Visible
  {
    get
    {
      // Alpha is only ever set to 0 or 1, so anything other than about 1 reads as hidden.
      return Mathf.Approximately(m_canvasGroup.alpha, 1.0f);
    }
    set
    {
      m_canvasGroup.alpha = (value == false) ? 0.0f : 1.0f;
    }
  }

  public float DesiredHeight
  {
    get
    {
      // For example, preferred height 300 plus extra 40 against a max of 250 gives 250.
      return Mathf.Min(m_text.preferredHeight + m_extraHeight, m_maxHeight);
    }
  }

  public float Height
  {
    get
    {
      return (transform as RectTransform).rect.height;
    }
    set
    {
      var outgoing = (transform as RectTransform);
      var sizeDelta = outgoing.sizeDelta;
      // sizeDelta.y equals the height only when the anchors do not stretch vertically.
      sizeDelta.y = value;
      outgoing.sizeDelta = sizeDelta;
    }
  }

  // methods

  public void Start()
  {
    // hide delete icon
    ShowDeleteIcon(false);

    // initialise the colour selector
    NotesAppCloud cloud = OwningBoard.NotesApp.Cloud;
    // OwningBoard and Note must both be set before the first frame.
    m_colourSelector.Initialize(cloud.m_noteColours, cloud.FindColourIndexByName(m_note.ColourName, 0));
    m_colourSelector.OnColourChanged += OnNoteColourChanged;

    // ensure proper initial state
    SetState(State.Normal);
  }
  
  public void OnEnable()
  {
    // ensure proper initial state
    SetState(State.Normal);
  }

  public void Update()
  {
    UpdatePosition();
    UpdateShadow();
  }

    void UpdatePosition()
    {
        //if the move duration is larger than 0 the object is meant to be moved but if being dragged move it manually
        if (m_moveDuration > 0.0f && !m_beingDragged)
        {
            m_moveTimer += Time.unscaledDeltaTime;
            if (m_moveTimer < m_moveDuration)
            {
                // For example, 0.15 into a 0.3 move gives 0.5. Smoothstep eases both ends of the
                // move.
                float lambda = m_moveTimer / m_moveDuration;
                float curvedLambda = Mathf.SmoothStep(0.0f, 1.0f, lambda);

                Position = Vector3.Lerp(m_moveStartPosition, m_moveEndPosition, curvedLambda);
            }
            else
            {
                Position = m_moveEndPosition;
                m_moveDuration = -1.0f;
            }
        }
    }

    void UpdateShadow()
    {
        //this fades the shadow alpha towards its target visibility
        //the timer is reset to 0 in SetState whenever the visibility changes
        if (m_shadowTimer >= 0.0f)
        {
            m_shadowTimer += Time.unscaledDeltaTime;

            // Showing fades alpha from 0 to 1, hiding from 1 to 0. A change mid-fade restarts from
            // the fully opposite alpha, not the current one.
            Color shadowOffColour = new Color(1.0f, 1.0f, 1.0f, (m_shadowVisible == false) ? 1.0f : 0.0f);
            Color shadowOnColour = new Color(1.0f, 1.0f, 1.0f, (m_shadowVisible == false) ? 0.0f : 1.0f);
            if (m_shadowTimer < m_shadowAnimationDuration)
            {
                m_shadow.color = Color.Lerp(shadowOffColour, shadowOnColour, m_shadowTimer / m_shadowAnimationDuration);
            }
            else
            {
                m_shadow.color = shadowOnColour;
                m_shadowTimer = -1.0f;
            }
        }
    }

    public void MoveTo(Vector3 newPosition, float animationDuration)
    {
        // move immediately to desired position if there's no animation duration
        m_moveStartPosition = Position;
        m_moveEndPosition = newPosition;

        if (animationDuration > 0.0f)
        {
            m_moveDuration = animationDuration;
            m_moveTimer = 0.0f;
        }
        else
        {
            Position = newPosition;
        }
    }

  public void ShowDeleteIcon(bool show)
  {
    m_deleteIcon.gameObject.SetActive(show);
  }

  void DetermineLongTextFadeOutEffectVisibility()
  {
    // fade out effect shows when the note has more than fits in the preview
    bool isFadeOutVisible = (m_text.preferredHeight + m_extraHeight) > m_maxHeight;
    m_longTextFadeOutEffect.gameObject.SetActive(isFadeOutVisible);
  }

  void SetState(State state)
  {
    bool shadowVisibleOld = m_shadowVisible;
    // Only an actual visibility change restarts the fade.
    m_shadowVisible = (state == State.Hover);

    if (m_shadowVisible != shadowVisibleOld)
      m_shadowTimer = 0.0f;
  }

  public void OnNoteChanged()
  {
    m_title.text = m_note.Title;
    m_text.text = m_note.Text;

    // note has been changed - may need to update the fade out effect
    DetermineLongTextFadeOutEffectVisibility();
  }

  public void OnInteractionButtonClicked()
  {
    OwningBoard.OnNotePreviewClicked(this);
  }

  public void OnNoteColourChanged(NotesAppCloud.NamedColour namedColour)
  {
    m_note.ColourName = namedColour.name;
    // Takes the colour from the selector directly, so no lookup by name is needed here.
    m_background.color = namedColour.colour;
    m_longTextFadeOutEffect.color = m_background.color;

    // update all colour samples in the other dropdowns
    OwningBoard.NotesApp.Cloud.NotifyNotesChanged(OwningBoard.NotesApp);
  }

  public void OnPointerEnter(PointerEventData pointerEventData)
  {
    // display the shadow
    SetState(State.Hover);
  }

  public void OnPointerExit(PointerEventData pointerEventData)
  {
    // hide the shadow
    SetState(State.Normal);
  }

  public void OnBeginDrag(PointerEventData pointerEventData)
  {
    // ask board if we're allowed to start dragging now (yes if no other preview is being dragged right now)
    if (OwningBoard.RequestNotePreviewBeginDrag())
    {
      // being dragging
      m_beingDragged = true;

      // move ourselves in front of others
      transform.SetAsLastSibling();
    }
  }

  public void OnDrag(PointerEventData pointerEventData)
  {
    if (m_beingDragged)
    {
      // slide the note by the mouse position
      Position += (Vector3)pointerEventData.delta;

      // move to new position and see if we need to relocate other notes to make room for our new location
      OwningBoard.OnNotePreviewDragged(this);
    }
  }

  public void OnEndDrag(PointerEventData pointerEventData)
  {
    if (m_beingDragged)
    {
      // no longer dragging
      m_beingDragged = false;

      // Animates from the drop point to the last target given to MoveTo, which may have changed
      // during the drag.
      MoveTo(m_moveEndPosition, OwningBoard.m_positionAnimationDuration);
    }
  }
}
