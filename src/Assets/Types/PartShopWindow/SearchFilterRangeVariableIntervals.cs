/*
 * Fills a min/max dropdown pair with the filter texts and keeps FromIndex and ToIndex on the base
 * class in step with the choices. The minimum list ends at ToIndex and the maximum list starts at
 * FromIndex, with option 0 as the label. Each change repopulates both lists and, once initialized,
 * notifies the owning panel.
 */
using I2.Loc;
using System.Linq;
using UnityEngine.UI;

public class SearchFilterRangeVariableIntervals : SearchFilterRange
{
	public void Initialize (SearchFiltersPanel owningPanel, string category, System.Collections.Generic.List<SearchFilters.FilterInfo> filterInfos)
	{
		m_owningPanel = owningPanel;
		Category = category;
		Filters = filterInfos.Select(x => x.text).ToList();

		// Find which values are active now
		FromIndex = filterInfos.FindIndex(x => x.active);
		if (FromIndex == -1) FromIndex = 0;
		ToIndex = filterInfos.FindLastIndex(x => x.active);
		if (ToIndex == -1) ToIndex = Filters.Count - 1;

		PopulateDropdowns();
		m_initialized = true;
	}

	void PopulateDropdowns()
	{
		PopulateDropdown(m_fromDropdown, ScriptLocalization.ShopProp.Min, 0, ToIndex, FromIndex);
		PopulateDropdown(m_toDropdown, ScriptLocalization.ShopProp.Max, FromIndex, Filters.Count - 1, ToIndex);
	}

	void PopulateDropdown(Dropdown dropdown, string minMaxLabel, int first, int last, int selected)
	{
		dropdown.ClearOptions();
		dropdown.options.Add(new Dropdown.OptionData(minMaxLabel));
		for (var i = first; i <= last; ++i)
		{
			dropdown.options.Add(new Dropdown.OptionData(Filters[i]));
		}
		dropdown.value = selected - first + 1;
		dropdown.RefreshShownValue();
	}

	public void OnFromValueChanged()
	{
		FromIndex = m_fromDropdown.value != 0 ? m_fromDropdown.value - 1 : 0;

		PopulateDropdowns();

		if (m_initialized)
		{
			m_owningPanel.OnFilterRangeChanged(this);
		}
	}

	public void OnToValueChanged()
	{
		// Maximum options start at FromIndex, hence the offset. The label option means the last
		// filter.
		ToIndex = m_toDropdown.value != 0 ? m_toDropdown.value - 1 + FromIndex : Filters.Count - 1;

		PopulateDropdowns();

		if (m_initialized)
		{
			m_owningPanel.OnFilterRangeChanged(this);
		}
	}
}
