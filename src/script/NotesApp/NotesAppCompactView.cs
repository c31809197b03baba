using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TMPro;

using I2.Loc;

/// <summary>
/// Shows one note at a time, with previous and next navigation over the shared notes list.
/// </summary>
public class NotesAppCompactView : MonoBehaviour
{
  public Image                    m_noteBackground;
  public TMP_InputField           m_noteTitle;
  public TMP_InputField           m_noteText;
  public NotesAppColourSelector   m_noteColourSelector;

  public Button                   m_navigatePrevious;
  public Button                   m_navigateNext;

  public Text                     m_noteCount;
  public Button                   m_addNote;
  public Button                   m_deleteNote;

  bool                            m_initialised;
  NotesApp                        m_notesApp;
  int                             m_currentNote;

  // methods

  public void Start()
  {
    // Tab characters are rejected in the body. Update uses the Tab key to switch between the two
    // fields instead.
    m_noteText.onValidateInput += NotesAppTextInputValidator.ValidateAllExceptTab;
  }
  
  public void OnEnable()
  {
    // OnEnable runs on every activation. Without this guard the colour listener would be added
    // again each time.
    if (!m_initialised)
    {
      // grab the notes application up the hierarchy
      m_notesApp = GetComponentInParent<NotesApp>();

      // initialise the colour selector
      m_noteColourSelector.Initialize(m_notesApp.Cloud.m_noteColours, 0);
      m_noteColourSelector.OnColourChanged += OnNoteColourChanged;

      // mark as initialized
      m_initialised = true;
    }

    // ensure that the current index is valid
    m_currentNote = Mathf.Clamp(m_currentNote, 0, m_notesApp.Cloud.Notes.Count - 1);

    // update our ui
    UpdateNoteUI();
    // With no notes the clamp above ends at -1 (bounds 0 and -1). This hides the note fields and
    // disables both navigation buttons.
    UpdateNavigationUI();
    UpdateActionUI();

    // request the scrollbar visibility update until after first frame, since TMP apparently needs to be updated first, otherwise it uses wrong width
    StartCoroutine(CoUpdateNoteTextScrollbarVisibilityDelayed());

    // subscribe to title / content changes
    m_notesApp.Cloud.OnNotesChanged += OnNotesChanged;
  }

  /// <summary>
  /// Mirrors the subscription in OnEnable, so a disabled view receives no change callbacks.
  /// </summary>
  public void OnDisable()
  {
    // unsubscribe from title / content changes
    m_notesApp.Cloud.OnNotesChanged -= OnNotesChanged;
  }

  public void Update()
  {
    if (Input.GetKeyDown(KeyCode.Tab))
    {
      NavigateToOtherInputField();
    }
  }

  void UpdateNoteUI()
  {
    // Out-of-range indices, including -1 when the list is empty, take the hidden branch.
    if (m_currentNote >= 0 && m_currentNote < m_notesApp.Cloud.Notes.Count)
    {
      // drg out note to display
      NotesAppNote note = m_notesApp.Cloud.Notes[m_currentNote];

      // find the index of the colour of the note
      int noteColourIndex = m_notesApp.Cloud.FindColourIndexByName(note.ColourName, 0);

      // update the note background colour
      m_noteBackground.color = m_notesApp.Cloud.m_noteColours[noteColourIndex].colour;
      m_noteColourSelector.SelectColourByIndex(noteColourIndex);
      m_noteColourSelector.gameObject.SetActive(true);

      // update the title and content
      m_noteTitle.text = note.Title;
      m_noteTitle.gameObject.SetActive(true);
      m_noteText.text = note.Text;
      m_noteText.gameObject.SetActive(true);
    }
    else
    {
      m_noteBackground.color = Color.clear;
      m_noteColourSelector.gameObject.SetActive(false);

      m_noteTitle.gameObject.SetActive(false);
      m_noteText.gameObject.SetActive(false);
    }
  }

  void UpdateNoteTextScrollbarVisibility()
  {
    // check if content size is larger than the visible viewport, indicating a scrollbar is required
    bool needsScrollbar = m_noteText.textComponent.preferredHeight > m_noteText.textViewport.rect.height;
    m_noteText.verticalScrollbar.gameObject.SetActive(needsScrollbar);
  }

  IEnumerator CoUpdateNoteTextScrollbarVisibilityDelayed()
  {
    // Waits one frame so the text has been laid out before its height is compared.
    yield return null;
    UpdateNoteTextScrollbarVisibility();
  }

  void UpdateNavigationUI()
  {
    // For example, the third of five notes shows "3/5". An empty list shows "--/--".
    m_noteCount.text                 = (m_notesApp.Cloud.Notes.Count > 0) ? string.Format("{0}/{1}", m_currentNote + 1, m_notesApp.Cloud.Notes.Count) : "--/--";
    m_navigatePrevious.interactable  = m_currentNote > 0;
    // With an index of -1 and no notes this compares -1 < -1, so next stays disabled.
    m_navigateNext.interactable      = m_currentNote < m_notesApp.Cloud.Notes.Count - 1;
  }

  void UpdateActionUI()
  {
    // delete note button is disabled when notebook is empty
    m_deleteNote.enabled = m_notesApp.Cloud.Notes.Count > 0;
  }

  void NavigateToOtherInputField()
  {
    GameObject currentGameobject = EventSystem.current.currentSelectedGameObject;
    Selectable currentSelectable = (currentGameobject != null) ? currentGameobject.GetComponent<Selectable>() : null;

    Selectable nextSelectable;
    // Tab toggles between title and body. Focus anywhere else, or none, goes to the title.
    if (currentSelectable == m_noteTitle)
      nextSelectable = m_noteText;
    else if (currentSelectable == m_noteText)
      nextSelectable = m_noteTitle;
    else
      nextSelectable = m_noteTitle;

    if (nextSelectable != null)
      nextSelectable.Select();
  }

  public void OnNoteTitleChanged()
  {
    if (m_currentNote >= 0 && m_currentNote < m_notesApp.Cloud.Notes.Count)
    {
      // store the changed title
      NotesAppNote note = m_notesApp.Cloud.Notes[m_currentNote];
      note.Title = m_noteTitle.text;
      // Passes this app as the source, so OnNotesChanged here skips its own notification.
      m_notesApp.Cloud.NotifyNotesChanged(m_notesApp);
    }
  }

  public void OnNoteTextChanged()
  {
    if (m_currentNote >= 0 && m_currentNote < m_notesApp.Cloud.Notes.Count)
    {
      // store the changed text
      NotesAppNote note = m_notesApp.Cloud.Notes[m_currentNote];
      note.Text = m_noteText.text;
      // Re-measured on each edit, since the text length decides whether the scrollbar is needed.
      UpdateNoteTextScrollbarVisibility();
      m_notesApp.Cloud.NotifyNotesChanged(m_notesApp);
    }
  }

  public void OnNoteColourChanged(NotesAppCloud.NamedColour namedColour)
  {
    if (m_currentNote >= 0 && m_currentNote < m_notesApp.Cloud.Notes.Count)
    {
      NotesAppNote note = m_notesApp.Cloud.Notes[m_currentNote];
      note.ColourName = namedColour.name;

      // Reapplies the background colour and moves the checkmark to the chosen colour.
      UpdateNoteUI();
      m_notesApp.Cloud.NotifyNotesChanged(m_notesApp);
    }
  }

  public void OnNavigatePreviousClicked()
  {
    m_currentNote = Mathf.Max(m_currentNote - 1, 0);
    UpdateNoteUI();
    UpdateNavigationUI();
  }

  public void OnNavigateNextClicked()
  {
    // Max keeps lastIndex at 0 for an empty list. From -1 the index then becomes 0, which still
    // takes the hidden branch.
    int lastIndex = Mathf.Max(m_notesApp.Cloud.Notes.Count - 1, 0);
    m_currentNote = Mathf.Min(m_currentNote + 1, lastIndex);
    UpdateNoteUI();
    UpdateNavigationUI();
  }

  public void OnAddNoteClicked()
  {
    m_notesApp.Cloud.CreateNote();
    // The last list entry becomes the current note.
    m_currentNote = m_notesApp.Cloud.Notes.Count - 1;
    UpdateNoteUI();
    UpdateNavigationUI();
    UpdateActionUI();
    m_notesApp.Cloud.NotifyNotesChanged(m_notesApp);
  }

  public void OnDeleteNoteClicked()
  {
    // Deletion only runs if the user confirms. Declining does nothing.
    m_notesApp.MessageBox.Show(ScriptLocalization.NotesApp.DeleteNoteConfirmation_Body,
      () =>
      {
        // remove the active note
        m_notesApp.Cloud.RemoveNoteAt(m_currentNote);

        // select the note to the left, if it exists
        m_currentNote = (m_notesApp.Cloud.Notes.Count > 0) ? Mathf.Min(m_currentNote, m_notesApp.Cloud.Notes.Count - 1) : 0;

        // update our ui
        UpdateNoteUI();
        // For example, deleting index 4 of 5 notes leaves 4 and moves the index to 3. Deleting
        // index 1 keeps index 1, which is the note that followed.
        UpdateNavigationUI();
        UpdateActionUI();

        // notify other note interfaces that our data changed
        m_notesApp.Cloud.NotifyNotesChanged(m_notesApp);
      },
      null);
  }

  public void OnNotesChanged(NotesApp source)
  {
    // Changes from this app were already shown before notifying, so only changes from other
    // sources need a refresh.
    if (source != m_notesApp)
    {
      // ensure that the current index is valid
      m_currentNote = Mathf.Clamp(m_currentNote, 0, m_notesApp.Cloud.Notes.Count - 1);

      // update our ui
      UpdateNoteUI();
      UpdateNavigationUI();
      UpdateActionUI();
    }
  }
}
