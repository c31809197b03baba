using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SearchFiltersButton : MonoBehaviour
{
	#region Public Methods

	// Called externally from Unity
	public void OnButtonClicked()
	{
		ShowPanel( true );
	}

	#endregion




	#region Unity Overrides

	public void Update()
	{
		// Detect escape presses
		if( UnityExt.GameHasFocus() && PanelBlocker.gameObject.activeSelf )
		{
			// Menu or exit closes the panel only while the blocker is showing and the game has
			// focus.
			if( PCBSInput.m_menu.IsDown() || PCBSInput.m_exit.IsDown() )
			{
				ShowPanel( false );
			}
		}
	}

	#endregion




	#region Public Properties

	public Button Button { get { return m_button; } }

	/// <summary>
	/// Moves the Refresh and HidePanel listeners from the old panel to the new one, so only the
	/// current panel drives this button. Assigning the same panel again removes and then re-adds
	/// them, leaving one subscription.
	/// </summary>
	public SearchFiltersPanel Panel
	{
		get { return m_panel; }

		set
		{
			// Remove panel-related events
			if( m_panel != null )
			{
				// Remove from the previous panel
				m_panel.onFiltersChanged.RemoveListener( Refresh );
				m_panel.onCloseRequested.RemoveListener( HidePanel );
			}

			// Set panel
			m_panel = value;

			// Add panel-related events
			if( m_panel != null )
			{
				// Add to the new panel
				m_panel.onFiltersChanged.AddListener( Refresh );
				m_panel.onCloseRequested.AddListener( HidePanel );
			}

			// Refresh visuals
			Refresh();
		}
	}

	/// <summary>
	/// Must be assigned before ShowPanel or Update runs, because both dereference it.
	/// </summary>
	public Transform PanelBlocker { get; set; }

	#endregion




	#region Public Fields

	public Button m_button;

	public Image m_icon;
	public Sprite m_filtersOffSprite;
	public Sprite m_filtersOnSprite;
	public Sprite m_filtersUnavailableSprite;

	#endregion




	#region Private Fields

	private SearchFiltersPanel m_panel;

	#endregion




	#region Private Methods

	public void Refresh()
	{
		// No SearchFiltersPanel attached, no visuals to refresh
		if( Panel != null )
		{
			// Panel can be filtered
			if( Panel.SearchFilters.ContainsFilters )
			{
				// Set as interactable
				Button.interactable = true;

				// Use proper sprite for existing filters
				m_icon.sprite = Panel.SearchFilters.ContainsActiveFilters ? m_filtersOnSprite : m_filtersOffSprite;
			}
			else
			{
				// Set button to non-interactable
				Button.interactable = false;

				// Use filters unavailable sprite
				m_icon.sprite = m_filtersUnavailableSprite;
			}
		}
	}

	/// <summary>
	/// Panel must be set. The back input is disabled while the panel is open and enabled again when
	/// it hides.
	/// </summary>
	public void ShowPanel( bool show )
	{
		Panel.gameObject.SetActive( show );
		PanelBlocker.gameObject.SetActive( show );
		GameController.instance.BackInputButtonEnabled = !show;
	}

	private void HidePanel()
	{
		ShowPanel( false );
	}

	#endregion
}
