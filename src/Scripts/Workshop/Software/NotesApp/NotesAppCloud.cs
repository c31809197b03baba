/*
 * Holds the note list and the named note colours, and raises an event naming the app that made a
 * change, or null. Callers change the list through these methods and then call NotifyNotesChanged
 * themselves. Only loading saved data and creating the welcome note notify on their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotesAppCloud : MonoBehaviour
{
	[System.Serializable]
	public struct NamedColour
	{
		public string	name;
		public Color	colour;
	}


	public delegate void NotesChangedDelegate(NotesApp source);
	public	event	NotesChangedDelegate OnNotesChanged;


	public string					m_defaultNoteTitle;
	public string					m_defaultNoteText;
	public List<NamedColour>		m_noteColours;


	public List<NotesAppNote> Notes { get; private set; }
	public bool WelcomeNoteCreated	{ get; private set; }


	private Dictionary<string, int>	m_colourNamesToIndices;


	public void Awake()
	{
		Notes = new List<NotesAppNote>();

		// Maps each colour name to its list position; if a name repeats, the later position wins.
		m_colourNamesToIndices = new Dictionary<string, int>(m_noteColours.Count);
		for (int i = 0; i < m_noteColours.Count; i++)
		{
			m_colourNamesToIndices[m_noteColours[i].name] = i;
		}
	}

	public void SetDataFromSaveGame(List<NotesAppNote> notes, bool welcomeNoteCreated)
	{
		Notes				= notes == null ? new List<NotesAppNote>() : notes;
		WelcomeNoteCreated	= welcomeNoteCreated;
		
		NotifyNotesChanged(null);
	}

	public NotesAppNote CreateNote()
	{
		NotesAppNote	note	= new NotesAppNote();
			note.Title			= I2.Loc.ScriptLocalization.Get(m_defaultNoteTitle);
			note.Text			= I2.Loc.ScriptLocalization.Get(m_defaultNoteText);

		if (m_noteColours.Count > 0)
		{
			note.ColourName		= m_noteColours[0].name;
		}

		Notes.Add(note);

		return	note;
	}

	public void RemoveNote(NotesAppNote note)
    {
        Notes.Remove(note);
    }

    public void RemoveNoteAt(int noteIndex)
	{
		Notes.RemoveAt(noteIndex);
	}

	/// <summary>
	/// Compares notes by reference and returns -1 when the note is not found.
	/// </summary>
	public int FindNoteIndex(NotesAppNote note)
	{
		int i;
		for (i = 0; i < Notes.Count; i++)
		{
			if (Notes[i] == note)
			{
				break;
			}
		}
		if (i >= Notes.Count)
		{
			i = -1;
		}
		return i;
	}

	public void ChangeNoteIndex(int currentIndex, int newIndex)
    {
		// Out-of-range or equal indices leave the list unchanged. Removing and then inserting
		// moves the note: in [A,B,C], moving 0 to 2 gives [B,C,A].
		if ((currentIndex >= 0) && (currentIndex < Notes.Count) && (newIndex >= 0) && (newIndex < Notes.Count) && (currentIndex != newIndex))
		{
			NotesAppNote	note = Notes[currentIndex];

			Notes.RemoveAt(currentIndex);
            Notes.Insert(newIndex, note);
		}
    }

	public void CreateWelcomeNote()
	{
		CreateNote();
		WelcomeNoteCreated = true;

		NotifyNotesChanged(null);
	}

	public void NotifyNotesChanged(NotesApp source)
	{
		if (OnNotesChanged != null)
		{
			OnNotesChanged(source);
		}
	}

	/// <summary>
	/// Names that are not in the map return defaultIndex.
	/// </summary>
	public int FindColourIndexByName(string colourName, int defaultIndex = 0)
	{
		int index;
		if (!m_colourNamesToIndices.TryGetValue(colourName, out index))
		{
			index = defaultIndex;
		}
		return index;
	}
}
