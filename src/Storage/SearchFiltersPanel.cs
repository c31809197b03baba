using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SearchFiltersPanel : MonoBehaviour
{
	#region Public Methods

	public void CollapseAllCategories()
	{
		m_expandedCategories.Clear();
	}

	public void ScrollToTop()
	{
		// In a ScrollRect, a normalized vertical position of 1 is the top.
		m_scrollRect.verticalNormalizedPosition = 1;
	}

	/// <summary>
	/// Rebuilds every row from m_searchFilters on each call. Null parts shows all filters;
	/// otherwise only filters that some part can match are kept.
	/// </summary>
	public void DisplayFilters< T >( IEnumerable< T > parts ) where T : IFilterPropsOwner
	{
		// Built lazily and keyed by the localized name, so it must match the category names
		// produced by SearchFilters.
		if( m_rangedCategories == null )
		{
			InitializeRangedCategorySettings();
		}
		
		// Destroy is deferred to the end of the frame, so the old rows still sit under m_content
		// while the new ones are added.
		foreach( Transform child in m_content )
		{
			Destroy( child.gameObject );
		}

		// Get the available filters sorted by categories and filter values
		m_displayedSearchFilters.Clear();
		m_displayedSearchFilters.AddFiltersFrom( m_searchFilters, global::SearchFilters.AddFiltersFlags.AllFilters );
		// Remove "dead-end" filters
		if( parts != null )
		{
			m_displayedSearchFilters.RemoveDeadEndFilters( parts );
		}
		List < SearchFilters.CategoryInfo > sortedFilters = m_displayedSearchFilters.ToCategoryInfoList();

		foreach( var category in sortedFilters )
		{
			// Create a category header
			var header = Instantiate( m_categoryHeaderPrefab, m_content );

			// Expanded state survives rebuilds because it is keyed by category name.
			header.Initialize( this, category.name, m_expandedCategories.Contains( category.name ) );

			RangedCategorySettings rangedCategory;
			// An empty allowedSteps list selects the variable-interval control; any steps select
			// the fixed-interval control.
			if( m_rangedCategories.TryGetValue( category.name, out rangedCategory ) )
			{
				// Create a variable intervals range control
				if( rangedCategory.allowedSteps.Count == 0 )
				{
					var filterRange = Instantiate( m_variableIntervalsFilterRangePrefab, m_content );
					filterRange.Initialize( this, category.name, category.filters );

					header.AddChild( filterRange.transform );
				}
				// Create a fixed intervals range control
				else
				{
					var filterRange = Instantiate( m_fixedIntervalsFilterRangePrefab, m_content );
					filterRange.Initialize( this, category.name, category.filters, rangedCategory.allowedSteps );

					header.AddChild( filterRange.transform );
				}
			}
			else
			{
				// Create filter checkboxes
				foreach( var filter in category.filters )
				{
					var filterCheckbox = Instantiate( m_filterCheckboxPrefab, m_content );
					filterCheckbox.Initialize( this, category.name, filter.text, filter.active );

					header.AddChild( filterCheckbox.transform );
				}
			}
		}

		UpdateClearAllFiltersButton();
	}

	private void InitializeRangedCategorySettings()
	{
		m_rangedCategories = new Dictionary< string, RangedCategorySettings>();

		foreach( var range in m_listOfRangedCategorySettings )
		{
			var localizedCategoryName = I2.Loc.ScriptLocalization.Get( range.nameTerm );

			// Dictionary.Add throws on a duplicate key, so two settings whose terms localize to
			// the same name fail here.
			m_rangedCategories.Add( localizedCategoryName, range );
		}
	}

	public void Clear()
	{
		m_searchFilters.Clear();
		// PartDesc only fills the type argument; null parts displays every filter.
		DisplayFilters< PartDesc >( null );
		ScrollToTop();
	}

	public void OnCategoryExpandedStateChanged( SearchFilterCategoryHeader categoryHeader )
	{
		if( categoryHeader.Expanded )
		{
			m_expandedCategories.Add( categoryHeader.Text );
		}
		else
		{
			// HashSet ignores duplicate adds and missing removes, so repeated toggles keep one
			// entry per category.
			m_expandedCategories.Remove( categoryHeader.Text );
		}

		// Request navigation update from Custom Navigation component,
		// used for updating navigation between checkboxes when categories are collapsed in PC15 variant
		var customNavigation = m_content.GetComponent<CustomNavigation>();
		if( customNavigation != null )
		{
			customNavigation.UpdateNavigation();
		}
	}

	public void OnFilterCheckboxChanged( SearchFilterCheckbox filterCheckbox, bool active )
	{
		m_searchFilters.SetFilterActive( filterCheckbox.FilterCategory, filterCheckbox.FilterValue, active );

		UpdateClearAllFiltersButton();

		if( m_onFiltersChangedEnabled )
		{
			onFiltersChanged.Invoke();
		}
	}

	public void OnFilterRangeChanged( SearchFilterRange filterRange )
	{
		// Selecting the full range means no restriction, so every filter in the category is turned
		// off rather than on. With 7 filters, 0..6 clears the category, while 2..4 activates only
		// indices 2, 3 and 4.
		if( filterRange.FromIndex == 0 && filterRange.ToIndex == filterRange.Filters.Count - 1 )
		{
			filterRange.Filters.ForEach( ( filter ) => m_searchFilters.SetFilterActive( filterRange.Category, filter, false ) );
		}
		else
		{
			for( int index = 0; index < filterRange.Filters.Count; index++ )
			{
				// Range filter in the 0..100 Range goes like this:
				// 0 100
				// |-|-|-|-|-|-|
				// 0 1 2 3 4 5 6

				var isActive = index >= filterRange.FromIndex && index <= filterRange.ToIndex;

				m_searchFilters.SetFilterActive( filterRange.Category, filterRange.Filters[index], isActive );
			}
		}

		UpdateClearAllFiltersButton();

		// Filter changed event enabled?
		if( m_onFiltersChangedEnabled )
		{
			onFiltersChanged.Invoke();
		}
	}

	private void UpdateClearAllFiltersButton()
	{
		m_clearAllFiltersButton.interactable = m_searchFilters.ContainsActiveFilters;
	}

	// CALLED FROM UNITY.
	public void OnClearAllFiltersButtonPressed()
	{
		// Set flag that filter changed event should not be called
		this.m_onFiltersChangedEnabled = false;

		// Uncheck all checkboxes
		var filterCheckboxes = this.GetComponentsInChildren< SearchFilterCheckbox>( true );
		// Includes inactive children, so controls in collapsed categories are reset too. The
		// suppressed event means onFiltersChanged fires once at the end, not once per control.
		foreach( var filterCheckbox in filterCheckboxes )
		{
			filterCheckbox.SetChecked( false );
		}

		// Uncheck all multi notch range limits
		var filterRanges = this.GetComponentsInChildren<SearchFilterRange>( true );

		foreach( var filterRange in filterRanges )
		{
			filterRange.ClearLimits();
		}

		// Collapse expanded categories.
		// No range controls or filters must be linked to SearchFilters from this point
		CollapseAllCategories();

		// Reset flag that filter changed event should not be called and call the event manually
		this.m_onFiltersChangedEnabled = true;

		this.onFiltersChanged.Invoke();
	}

	// CALLED FROM UNITY.
	public void OnCloseRequested()
	{
		onCloseRequested.Invoke();
	}

	#endregion
	



	#region Public Properties

	public SearchFilters SearchFilters { get { return m_searchFilters; } }

	#endregion




	#region Public Fields

	// The panel scroll rect that will be scrolled to the top after new filters are displayed
	public ScrollRect m_scrollRect;
	public Transform m_content;
	public Button m_clearAllFiltersButton;

	public SearchFilterCategoryHeader m_categoryHeaderPrefab;
	public SearchFilterCheckbox m_filterCheckboxPrefab;
	[FormerlySerializedAs( "m_filterRangePrefab" )]
	public SearchFilterRangeVariableIntervals m_variableIntervalsFilterRangePrefab;
	public SearchFilterRangeFixedIntervals m_fixedIntervalsFilterRangePrefab;
	public List< RangedCategorySettings > m_listOfRangedCategorySettings;

	#endregion




	#region Public Events
	
	public UnityEvent onFiltersChanged = new UnityEvent();
	public UnityEvent onCloseRequested = new UnityEvent();

	#endregion




	#region Private Fields

	private SearchFilters m_searchFilters = new SearchFilters();
	private SearchFilters m_displayedSearchFilters = new SearchFilters();
	private Dictionary<string, RangedCategorySettings> m_rangedCategories; // category name, range controll status

	private bool m_onFiltersChangedEnabled = true;

	/// <summary>
	/// Holds category display names. Clearing it only changes which categories start expanded on
	/// the next DisplayFilters.
	/// </summary>
	private HashSet<string> m_expandedCategories = new HashSet<string>();

	#endregion




	#region Serialized Types

	[Serializable]
	public struct RangedCategorySettings
	{
		public string nameTerm; // localization
		public List<float> allowedSteps;
	}

	#endregion
}
