/*
 * Shows notes as columns of stacked preview cards and lets the user add, edit, delete and
 * drag-reorder them. The preview list must stay in the same order as the store's note list,
 * because store indices are used directly on it while dragging. Each change made here is applied
 * to the store, laid out again and announced with this app as the source. Changes announced by
 * other sources rebuild every preview. Only one note is edited at a time, and its preview is
 * hidden while the editor is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotesAppBoardView : MonoBehaviour
{
	public float				m_minColumnWidth;
	public float				m_verticalSeparation;
	public float				m_positionAnimationDuration;
	public RectTransform		m_noteGridContent;
	public NotesAppNotePreview	m_notePreviewPrefab;
	public Button				m_addNoteButton;
	public Button				m_binButton;
	public NotesAppNoteEditor	m_noteEditor;


	public NotesApp NotesApp	{ get { return m_notesApp; } }


	private bool				m_initialised;
	private NotesApp			m_notesApp;
	private bool				m_deleteModeEnabled;
	private NotesAppNotePreview	m_notePreviewBeingEdited;
	private List<NotesAppNotePreview>	m_notePreviews = new List<NotesAppNotePreview>();
	private int					m_numColumns;
	private float				m_columnWidth;
	private int					m_previousIndexDuringDrag;


	/// <summary>
	/// The app and editor links are set on the first enable only. Every enable then rebuilds the
	/// previews, leaves delete mode, hides the editor and subscribes to store changes; OnDisable
	/// removes that subscription.
	/// </summary>
	public void OnEnable()
	{
		if (!m_initialised)
		{
			m_notesApp	= GetComponentInParent<NotesApp>();
			m_noteEditor.OwningBoard = this;

			m_initialised = true;
		}

		RefreshNotePreviews();
		EnableDeleteMode(false);
		UpdateBinButton();
		m_noteEditor.gameObject.SetActive(false);

		m_notesApp.Cloud.OnNotesChanged += OnNotesChanged;
	}

	public void OnDisable()
	{
		m_notesApp.Cloud.OnNotesChanged -= OnNotesChanged;

		if (m_notePreviewBeingEdited != null) // Defends against scenario where the Workshop page is quit while notes are being edited.
		{
			CloseNoteEditor(true, false);
		}
	}

	private NotesAppNotePreview CreateNote()
	{
		NotesAppNote				note			= m_notesApp.Cloud.CreateNote();
		NotesAppNotePreview			notePreview		= CreateNotePreview(note);

		return notePreview;
	}

	private NotesAppNotePreview CreateNotePreview(NotesAppNote note)
	{
		NotesAppNotePreview	notePreview	= Instantiate<NotesAppNotePreview>(m_notePreviewPrefab, m_noteGridContent);

		notePreview.OwningBoard = this;
		notePreview.Note		= note;

		m_notePreviews.Add(notePreview);

		notePreview.Height		= notePreview.DesiredHeight;

		return notePreview;
	}

	private void DeleteNote(NotesAppNotePreview notePreview)
	{
		m_notesApp.Cloud.RemoveNote(notePreview.Note);

		DeleteNotePreview(notePreview);
	}

	private void DeleteNotePreview(NotesAppNotePreview notePreview)
	{
        m_notePreviews.Remove(notePreview);
		Destroy(notePreview.gameObject);
    }

	private void EnableDeleteMode(bool enable)
	{
		m_deleteModeEnabled = enable;

		foreach (NotesAppNotePreview notePreview in m_notePreviews)
		{
			notePreview.ShowDeleteIcon(enable);
		}

		m_addNoteButton.interactable = !enable;
	}

	/// <summary>
	/// Removes previews from the end until none are left, then creates one for each stored note in
	/// store order and places them without animation.
	/// </summary>
	private void RefreshNotePreviews()
	{
		while (m_notePreviews.Count > 0)
		{
			NotesAppNotePreview notePreview = m_notePreviews[m_notePreviews.Count - 1];
			DeleteNotePreview(notePreview);
		}

		if ((m_notesApp.Cloud != null) && (m_notesApp.Cloud.Notes != null))
		{
			for (int i = 0; i < m_notesApp.Cloud.Notes.Count; i++)
			{
				NotesAppNote	note		= m_notesApp.Cloud.Notes[i];
				NotesAppNotePreview	notePreview	= CreateNotePreview(note);
			}

			ArrangeNotePreviews(false);
		}
	}

	private void UpdateBinButton()
	{
		m_binButton.interactable = (m_notePreviews.Count > 0);
	}

	/// <summary>
	/// The column count is how many minimum-width columns fit, at least 1, and the width is split
	/// evenly between them. Notes are dealt out round-robin, and each column stacks downward from
	/// -separation. For example, width 700 and minimum 200 give 3 columns of about 233.3, and note
	/// 4 goes in column 1 below note 1. The content height becomes the deepest column's total.
	/// </summary>
	private void ArrangeNotePreviews(bool animated)
	{
		m_numColumns	= Mathf.Max(Mathf.FloorToInt(m_noteGridContent.rect.width / m_minColumnWidth), 1);
		m_columnWidth	= m_noteGridContent.rect.width / m_numColumns;

		float[] currentYPerColumn = new float[m_numColumns];

		for (int iColumn = 0; iColumn < m_numColumns; iColumn++)
		{
			currentYPerColumn[iColumn] = -m_verticalSeparation;
		}

		for (int iNote = 0; iNote < m_notePreviews.Count; iNote++)
		{
			NotesAppNotePreview	notePreview	= m_notePreviews[iNote];
			int					column		= iNote % m_numColumns;

			Vector2	targetPosition;

			targetPosition.x	= (column * m_columnWidth) + (m_columnWidth * 0.5f);
			targetPosition.y	= currentYPerColumn[column];

			currentYPerColumn[column] -= notePreview.Height + m_verticalSeparation;

			float	animationDuration	= (!animated) ? 0.0f : m_positionAnimationDuration;
			notePreview.MoveTo(targetPosition, animationDuration);
		}

		Vector2	contentSizeDelta	= m_noteGridContent.sizeDelta;
		contentSizeDelta.y = 0.0f;
		foreach (var	height	in	currentYPerColumn)
		{
			float	value = height;
			if (-value > contentSizeDelta.y)
			{
				contentSizeDelta.y = -value;
			}
		}
		m_noteGridContent.sizeDelta	= contentSizeDelta;
	}

	/// <summary>
	/// Maps a position to the index a dragged note should take. The column comes from x, clamped
	/// into range. Columns to the left of Count % columns hold one extra row. Starting from the
	/// column's top index, the index steps one row down while the position lies below that note's
	/// bottom, and stops at the column's last note. For example, with 7 notes, 3 columns and x in
	/// column 2, the candidates are indices 2 and 5.
	/// </summary>
	private int DetermineNoteIndexAt(Vector3 position)
	{
		// Determine the target column.
		int		targetColumn		= Mathf.Clamp(Mathf.FloorToInt(position.x / m_columnWidth), 0, m_numColumns - 1);

		// Determine the end row or "height" of the grid. The bottom end
		// of the columns will not be aligned if the target column doesn't
		// contain a note that would make the aligned. The end row can have
		// at most 1 item less in all columns.
		int		numContainingColumns	= m_notePreviews.Count % m_numColumns;
		int		gridHeight				= (m_notePreviews.Count / m_numColumns) + ((targetColumn < numContainingColumns) ? 1 : 0);

		// Trap cases in which no notes exist yet. This means the target
		// column has moved back by one, and the grid height will be 1.
		if (gridHeight == 0)
		{
			// This case occurs when there are fewer notes than columns and x falls in an empty
			// column. With 2 notes and 3 columns, column 2 becomes column 1 with height 1.
			targetColumn	= numContainingColumns - 1;
			gridHeight		= (m_notePreviews.Count / m_numColumns) + ((targetColumn < numContainingColumns) ? 1 : 0);
		}

		// The minimum index in the target column will always be the index
		// of the target column. Increasing the index by multiples of the
		// number of columns will traverse the target column in a top to
		// bottom fashion. The maximum index will be the last note with a
		// row offset that's equivalent to the grid height.

		int minTargetColumnIndex	= targetColumn;
		int	maxTargetColumnIndex	= targetColumn + ((gridHeight - 1) * m_numColumns);

		// Search for the note ahead of which the note should be placed.

		int targetIndex = minTargetColumnIndex;
		while ((position.y < m_notePreviews[targetIndex].DesiredBottom.y) && (targetIndex < maxTargetColumnIndex))
		{
			targetIndex += m_numColumns;
		}

		return	targetIndex;
	}
	
	public void OpenNoteEditor(NotesAppNotePreview notePreview)
	{
		m_notePreviewBeingEdited		= notePreview;
		m_notePreviewBeingEdited.Visible	= false;

		m_noteEditor.OpenAnimated(notePreview.Note, notePreview.transform as RectTransform);
	}

	/// <summary>
	/// Saving writes the editor back, notifies the store, and resizes the edited preview before
	/// laying the grid out again. In both cases the preview is shown again and the reference is
	/// cleared, after the close animation when animated.
	/// </summary>
	public void CloseNoteEditor(bool saveChanges, bool animated)
	{
		if (saveChanges)
		{
			m_noteEditor.SaveChanges();

			NotesApp.Cloud.NotifyNotesChanged(NotesApp);

			if (m_notePreviewBeingEdited != null)
			{
				m_notePreviewBeingEdited.OnNoteChanged();
				m_notePreviewBeingEdited.Height	= m_notePreviewBeingEdited.DesiredHeight;
				ArrangeNotePreviews(true);
			}
		}

		if (animated)
		{
			m_noteEditor.CloseAnimated(() =>
			{
				m_notePreviewBeingEdited.Visible	= true;
				m_notePreviewBeingEdited			= null;
			});
		}
		else
		{
			m_noteEditor.CloseImmediately();

			m_notePreviewBeingEdited.Visible	= true;
			m_notePreviewBeingEdited		= null;
		}
	}

	/// <summary>
	/// Dragging is refused in delete mode; otherwise the previous index is reset for the new drag.
	/// </summary>
	public bool RequestNotePreviewBeginDrag()
	{
		bool	result = false;
		
		if (!m_deleteModeEnabled)
		{
			result = true;

			m_previousIndexDuringDrag	= -1;
		}

		return	result;
	}

    public void OnAddNoteButtonClicked()
    {
        NotesAppNotePreview notePreview	= CreateNote();
		ArrangeNotePreviews(true);
		UpdateBinButton();

		NotesApp.Cloud.NotifyNotesChanged(NotesApp);

		OpenNoteEditor(notePreview);
	}

    public void OnBinButtonClicked()
    {
        EnableDeleteMode(!m_deleteModeEnabled);
    }

	/// <summary>
	/// In delete mode a click asks for confirmation. Confirming deletes the note from the store and
	/// the grid, lays the grid out again and notifies. Either answer leaves delete mode.
	/// </summary>
	public void OnNotePreviewClicked(NotesAppNotePreview notePreview)
	{
		if (m_deleteModeEnabled)
		{
			NotesApp.MessageBox.Show(
				 I2.Loc.ScriptLocalization.NotesApp.DeleteNoteConfirmation_Body,
				() =>
			{
				DeleteNote(notePreview);
				ArrangeNotePreviews(true);
				UpdateBinButton();
				EnableDeleteMode(false);

				NotesApp.Cloud.NotifyNotesChanged(NotesApp);
			},
			() =>
			{
				EnableDeleteMode(false);
			});
        }
		else
		{
			OpenNoteEditor(notePreview);
		}
	}

	/// <summary>
	/// Moves the note in the store and in the preview list when its centre maps to a new index. A
	/// target equal to the index just left is skipped, so a note hovering at a boundary does not
	/// swap back on every drag event. For example, dragging note 0 over index 2 moves it there and
	/// remembers 0.
	/// </summary>
	public void OnNotePreviewDragged(NotesAppNotePreview notePreview)
	{
		int	noteIndex	= NotesApp.Cloud.FindNoteIndex(notePreview.Note);
		int	targetIndex	= DetermineNoteIndexAt(notePreview.Center);

		if ((targetIndex != noteIndex) && (targetIndex != m_previousIndexDuringDrag))
		{
			NotesApp.Cloud.ChangeNoteIndex(noteIndex, targetIndex);

			m_notePreviews.RemoveAt(noteIndex);
			m_notePreviews.Insert(targetIndex, notePreview);

			ArrangeNotePreviews(true);

			m_previousIndexDuringDrag = noteIndex;

			NotesApp.Cloud.NotifyNotesChanged(NotesApp);
		}
	}

	/// <summary>
	/// Changes made here are already shown, so only other sources, including null from loading or
	/// the welcome note, rebuild the grid.
	/// </summary>
	public void OnNotesChanged(NotesApp source)
	{
		if (source != m_notesApp)
		{
			RefreshNotePreviews();
		}
	}
}
