/*
 * Hosts the notes app. Awake takes the shared note store from the workshop controller and hides
 * the message box; Start creates the welcome note once and picks the board or compact view.
 */
using UnityEngine;

public class NotesApp : MonoBehaviour
{
	private enum ViewType	{ Board, Compact }

	public Transform			m_boardView;
	public Transform			m_compactView;
	public NotesAppMessageBox	m_messageBox;


	public NotesAppMessageBox MessageBox	{ get { return m_messageBox; } }
	public NotesAppCloud Cloud	{ get; private set; }


	private WindowFrame m_windowFrame;


    public void Awake()
    {
		Cloud = WorkshopController.Get().NotesAppCloud;
		m_messageBox.gameObject.SetActive(false);
	}

    public void Start()
	{
		if (!Cloud.WelcomeNoteCreated)
		{
			Cloud.CreateWelcomeNote();
		}

		m_windowFrame = GetComponentInParent<WindowFrame>();

		if (m_windowFrame != null)
		{
			m_windowFrame.OnSizeChanged += OnWindowSizeChanged;

			ChangeViewAccordingToWindowState();
		}
		else
		{
			ChangeView(ViewType.Board);
		}
    }

	private void ChangeView(ViewType viewType)
	{
		m_boardView.gameObject.SetActive(viewType == ViewType.Board);
		m_compactView.gameObject.SetActive(viewType == ViewType.Compact);
	}

	/// <summary>
	/// A maximised window shows the board and any other non-minimised size shows the compact view.
	/// While the window is minimised the current view stays.
	/// </summary>
	private void ChangeViewAccordingToWindowState()
	{
		if (!m_windowFrame.IsMinimised)
		{
			ViewType viewType = m_windowFrame.IsMaximised ? ViewType.Board : ViewType.Compact;
			ChangeView(viewType);
		}
	}

	private void OnWindowSizeChanged()
	{
		ChangeViewAccordingToWindowState();
	}
}
