/*
 * Turns sorted numeric filter values into a min/max dropdown pair whose options are evenly spaced
 * bounds rather than the filter texts. Initialize picks a step, builds the bounds, marks which
 * bounds would select no value, maps the active range onto bounds and fills both lists. A dropdown
 * change maps the chosen bound back to FromIndex or ToIndex on the base class and notifies the
 * owning panel. Item-created callbacks grey out bounds that select nothing.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SearchFilterRangeFixedIntervals : SearchFilterRange
{
	/// <summary>
	/// Text colour and font style for dropdown items made non-selectable because their bound
	/// selects no filter value.
	/// </summary>
	public Color m_disableItemColor;
	public FontStyle m_disableItemFontStyle;

	// Filters must be sorted by value to ensure correct positioning of filters in search
	List<float> m_filterValues;

	// Step of intervals between two consequtive filter values
	// e.g. if step is 0.5 then interval may be [0, 0.5], [1, 1.5], ...
	float m_step;

	/// <summary>
	/// isEmptyInMin is cleared only when some filter value lies in [value, value + step), and
	/// isEmptyInMax only when one lies in (value - step, value].
	/// </summary>
	struct IntervalInfo
	{
		public float value;         // start value of interval
		public bool isEmptyInMin;   // is there no filters less than interval start
		public bool isEmptyInMax;   // is there no filters greater than interval start
	}
	// List of intervals between Min and Max filter values
	List<IntervalInfo> m_intervals;
	// Index of origin in m_intervals
	int m_fromInterval;
	// Index of end in m_intervals
	int m_toInterval;
	// Does value changed events must be processed
	bool m_processValueChangedEvent;
	// Used to search for non-selectable items in dropdowns: number of item being created
	int m_itemBeingCreated;

	public void Initialize (SearchFiltersPanel owningPanel, string category, List<SearchFilters.FilterInfo> filterInfos, List<float> allowedSteps)
	{
		m_owningPanel = owningPanel;
		Category = category;
		Filters = filterInfos.Select(x => x.text).ToList();
		m_filterValues = filterInfos.Select(x => x.value).ToList();

		// Find which values are active now
		FromIndex = filterInfos.FindIndex(x => x.active);
		if (FromIndex == -1) FromIndex = 0;
		ToIndex = filterInfos.FindLastIndex(x => x.active);
		if (ToIndex == -1) ToIndex = Filters.Count - 1;

		// First try to find interval using minimal possible step
		m_intervals = new List<IntervalInfo>();
		// Tries the steps in list order and keeps the first that gives more than two bounds, or
		// else the last step. With values 3, 7, 12 and step 5 the bounds are 0, 5, 10, 15.
		int i = 0;
		bool done = false;
		while (!done)
		{
			m_step = allowedSteps[i];
			GenerateIntervals();
			if (m_intervals.Count > 2 || i >= allowedSteps.Count - 1)
			{
				done = true;
			}
			else
			{
				++i;
			}
		}

		// And determine intervals emptiness
		DetermineIntervalsEmptiness();

		// Find from and to intervals
		m_fromInterval = m_intervals.Count - 1;
		// Picks the highest bound not above the minimum filter value, and the loop below picks the
		// lowest bound not below the maximum. With minimum 7 and maximum 12 these are 5 and 15.
		while (m_fromInterval > 0)
		{
			var info = m_intervals[m_fromInterval];
			if (info.value <= m_filterValues[FromIndex])
			{
				break;
			}
			--m_fromInterval;
		}
		m_toInterval = 0;
		while (m_toInterval < m_intervals.Count - 1)
		{
			var info = m_intervals[m_toInterval];
			if (info.value >= m_filterValues[ToIndex])
			{
				break;
			}
			++m_toInterval;
		}

		(m_fromDropdown as CustomisableDropdown).OnDropdownListCreated += OnDropdownListCreated;
		(m_fromDropdown as CustomisableDropdown).OnItemCreated += OnFromDropdownItemCreated;
		(m_toDropdown as CustomisableDropdown).OnDropdownListCreated += OnDropdownListCreated;
		(m_toDropdown as CustomisableDropdown).OnItemCreated += OnToDropdownItemCreated;

		// m_initialized is set only after the first fill, so the panel is not notified during
		// setup.
		PopulateDropdowns();
		m_initialized = true;
	}

	void GenerateIntervals()
	{
		m_intervals.Clear();
		// The minimum is rounded down and the maximum rounded up to the step, so m_filterValues
		// must be non-empty and sorted ascending.
		var left = Mathf.Floor(m_filterValues[0] / m_step) * m_step;
		var right = Mathf.Ceil(m_filterValues[m_filterValues.Count - 1] / m_step) * m_step;
		for (var value = left; value <= right; value += m_step)
		{
			m_intervals.Add(new IntervalInfo() { value = value, isEmptyInMin = true, isEmptyInMax = true });
		}
	}

	void DetermineIntervalsEmptiness()
	{
		foreach (var value in m_filterValues)
		{
			var mathValue = (float)value;
			var left = Mathf.Floor(m_filterValues[0] / m_step) * m_step;
			var relativeValue = mathValue - left;
			int index, index2;
			// Floor and ceiling pick the bound below and the bound above. Value 7 with step 5
			// gives 1.4, which marks bound 5 usable as minimum and bound 10 usable as maximum.
			index = Mathf.Clamp(Mathf.FloorToInt(relativeValue / m_step), 0, m_intervals.Count - 1);
			index2 = Mathf.Clamp(Mathf.CeilToInt(relativeValue / m_step), 0, m_intervals.Count - 1);
			var info = m_intervals[index];
			info.isEmptyInMin = false;
			m_intervals[index] = info;
			info = m_intervals[index2];
			info.isEmptyInMax = false;
			m_intervals[index2] = info;
		}
	}

	void PopulateDropdowns()
	{
		// The minimum list ends at the current maximum bound and the maximum list starts at the
		// current minimum bound, so a crossed range cannot be chosen.
		PopulateDropdown(m_fromDropdown, ScriptLocalization.ShopProp.Min, 0, m_toInterval, m_fromInterval);
		PopulateDropdown(m_toDropdown, ScriptLocalization.ShopProp.Max, m_fromInterval, m_intervals.Count - 1, m_toInterval);
	}

	void PopulateDropdown(Dropdown dropdown, string minMaxLabel, int firstInterval, int lastInterval, int selectedInterval)
	{
		dropdown.ClearOptions();
		dropdown.options.Add(new Dropdown.OptionData(minMaxLabel));
		for (var i = firstInterval; i <= lastInterval; ++i)
		{
			dropdown.options.Add(new Dropdown.OptionData(m_intervals[i].value.ToString()));
		}
		// Setting value raises the change event; the cleared flag makes the handlers ignore it
		// instead of repopulating again.
		m_processValueChangedEvent = false;
		dropdown.value = selectedInterval - firstInterval + 1;
		m_processValueChangedEvent = true;
		dropdown.RefreshShownValue();
	}

	public void OnFromValueChanged()
	{
		if (m_processValueChangedEvent)
		{
			// The label option means the lowest bound. FromIndex becomes the first value at or
			// above the bound, or the value count if there is none.
			m_fromInterval = m_fromDropdown.value != 0 ? m_fromDropdown.value - 1 : 0;
			FromIndex = 0;
			while (FromIndex < m_filterValues.Count)
			{
				if (m_filterValues[FromIndex] >= m_intervals[m_fromInterval].value)
					break;
				FromIndex += 1;
			}
			PopulateDropdowns();
			if (m_initialized)
			{
				m_owningPanel.OnFilterRangeChanged(this);
			}
		}
	}

	public void OnToValueChanged()
	{
		if (m_processValueChangedEvent)
		{
			// The label option means the top bound, and other options are offset by
			// m_fromInterval. ToIndex becomes the last value at or below the bound, or -1.
			m_toInterval = m_toDropdown.value != 0 ? m_toDropdown.value - 1 + m_fromInterval : m_intervals.Count - 1;
			ToIndex = m_filterValues.Count - 1;
			while (ToIndex >= 0)
			{
				if (m_filterValues[ToIndex] <= m_intervals[m_toInterval].value)
					break;
				ToIndex -= 1;
			}
			PopulateDropdowns();
			if (m_initialized)
			{
				m_owningPanel.OnFilterRangeChanged(this);
			}
		}
	}

	void OnDropdownListCreated(CustomisableDropdown dropdown, GameObject dropdownList)
	{
		m_itemBeingCreated = 0;
	}

	void OnFromDropdownItemCreated(CustomisableDropdown dropdown, Toggle itemToggle, Text itemText, Image itemImage)
	{
		OnDropdownItemCreated(dropdown, itemToggle, itemText, itemImage, 0, true);
	}

	void OnToDropdownItemCreated(CustomisableDropdown dropdown, Toggle itemToggle, Text itemText, Image itemImage)
	{
		OnDropdownItemCreated(dropdown, itemToggle, itemText, itemImage, m_fromInterval, false);
	}

	void OnDropdownItemCreated(CustomisableDropdown dropdown, Toggle itemToggle, Text itemText, Image itemImage,
		int firstIntervalInDropdown, bool isFromDropdown)
	{
		// Actually, first item is the text field, hence -1
		if (m_itemBeingCreated > 0)
		{
			// Created items are counted in order, so item n maps to bound n +
			// firstIntervalInDropdown - 1, as in PopulateDropdown.
			IntervalInfo info = m_intervals[m_itemBeingCreated + firstIntervalInDropdown - 1];
			var emptyInterval = isFromDropdown ? info.isEmptyInMin : info.isEmptyInMax;
			if (emptyInterval)
			{
				itemToggle.interactable = false;
				var colors = itemToggle.colors;
				// The normal colour is copied into the disabled colour so the background stays
				// unchanged and only the text marks the item.
				colors.disabledColor = colors.normalColor;
				itemToggle.colors = colors;
				itemText.color = m_disableItemColor;
				itemText.fontStyle = m_disableItemFontStyle;
			}
		}
		++m_itemBeingCreated;

	}
}
