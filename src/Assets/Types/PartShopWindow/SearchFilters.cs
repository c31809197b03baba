using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Collection of filters for part search
/// </summary>
public class SearchFilters
{
	/// <summary>
	/// A filter sits in at most one of these collections. The methods move it between them, and a
	/// category is dropped once its set empties.
	/// </summary>
	Dictionary<string, HashSet<string>> m_activeFilterCollection = new Dictionary<string, HashSet<string>>();
	Dictionary<string, HashSet<string>> m_inactiveFilterCollection = new Dictionary<string, HashSet<string>>();

	public SearchFilters()
	{
	}

	public bool ContainsFilters
	{
		get
		{
			return m_activeFilterCollection.Count != 0 || m_inactiveFilterCollection.Count != 0;
		}
	}

	public bool ContainsActiveFilters
	{
		get
		{
			return m_activeFilterCollection.Count != 0;
		}
	}

	/// <summary>
	/// Clears the collection
	/// </summary>
	public void Clear()
	{
		m_activeFilterCollection.Clear();
		m_inactiveFilterCollection.Clear();
	}

	/// <summary>
	/// Adds the specified filter as inactive if it doesn't already exist
	/// </summary>
	public void AddFilter(string category, string filter)
	{
		// An already active filter stays active. A repeated inactive one is absorbed by the
		// HashSet.
		if (!CollectionContainsFilter(m_activeFilterCollection, category, filter))
		{
			AddFilterToCollection(m_inactiveFilterCollection, category, filter);
		}
	}

	/// <summary>
	/// Adds new filters as inactive from the specified part description
	/// </summary>
	public void AddFiltersFromPartDesc(PartDesc partDesc)
	{
		List<string> props = partDesc.GetFilterProps();
		// Props are flat category/value pairs. For example, ["Type","ATX","Size","Mid"] adds
		// (Type, ATX) and (Size, Mid). A trailing odd element is ignored.
		for (int propIdx = 1; propIdx < props.Count; propIdx += 2)
		{
			AddFilter(props[propIdx - 1], props[propIdx]);
		}
	}

	/// <summary>
	/// Adds new filters as inactive from the specified part instance
	/// </summary>
	public void AddFiltersFromPartInstance(PartInstance partInstance)
	{
		List<string> props = partInstance.GetFilterProps();
		for (int propIdx = 1; propIdx < props.Count; propIdx += 2)
		{
			AddFilter(props[propIdx - 1], props[propIdx]);
		}
	}

	[Flags]
	public enum AddFiltersFlags
	{
		ActiveFilters = 0x1,
		InactiveFilters = 0x2,
		AllFilters = 0x3
	}

	/// <summary>
	/// Adds filters from the specified collection, keeping their active state
	/// </summary>
	public void AddFiltersFrom(SearchFilters other, AddFiltersFlags flags)
	{
		// The state from other wins: a filter active there becomes active here even if it was
		// inactive.
		if ((flags & AddFiltersFlags.ActiveFilters) != 0)
		{
			foreach (var pair in other.m_activeFilterCollection)
			{
				var category = pair.Key;
				var filters = pair.Value;
				foreach (var filter in filters)
				{
					RemoveFilterFromCollection(m_inactiveFilterCollection, category, filter);
					AddFilterToCollection(m_activeFilterCollection, category, filter);
				}
			}
		}
		if ((flags & AddFiltersFlags.InactiveFilters) != 0)
		{
			foreach (var pair in other.m_inactiveFilterCollection)
			{
				var category = pair.Key;
				var filters = pair.Value;
				foreach (var filter in filters)
				{
					RemoveFilterFromCollection(m_activeFilterCollection, category, filter);
					AddFilterToCollection(m_inactiveFilterCollection, category, filter);
				}
			}
		}
	}

	/// <summary>
	/// Sets the filter active or inactive in its collection, if it is present there.
	/// </summary>
	public void SetFilterActive(string category, string filter, bool active)
	{
		if (active)
		{
			if (CollectionContainsFilter(m_inactiveFilterCollection, category, filter))
			{
				RemoveFilterFromCollection(m_inactiveFilterCollection, category, filter);
				AddFilterToCollection(m_activeFilterCollection, category, filter);
			}
		}
		else
		{
			if (CollectionContainsFilter(m_activeFilterCollection, category, filter))
			{
				RemoveFilterFromCollection(m_activeFilterCollection, category, filter);
				AddFilterToCollection(m_inactiveFilterCollection, category, filter);
			}
		}
	}

	/// <summary>
	/// Set new filters active as in specified collection, leaving existing unchanged
	/// </summary>
	public void SetFiltersActiveAsIn(SearchFilters other)
	{
		// Only filters already present here change state, because SetFilterActive ignores filters
		// that are in neither collection.
		foreach (var pair in other.m_activeFilterCollection)
		{
			var category = pair.Key;
			var filters = pair.Value;
			foreach (var filter in filters)
			{
				SetFilterActive(category, filter, true);
			}
		}
		foreach (var pair in other.m_inactiveFilterCollection)
		{
			var category = pair.Key;
			var filters = pair.Value;
			foreach (var filter in filters)
			{
				SetFilterActive(category, filter, false);
			}
		}
	}

	static void AddFilterToCollection(Dictionary<string, HashSet<string>> filterCollection, string category, string filter)
	{
		HashSet<string> filters;
		if (!filterCollection.TryGetValue(category, out filters))
		{
			filters = new HashSet<string>();
			filterCollection.Add(category, filters);
		}
		filters.Add(filter);
	}

	static void RemoveFilterFromCollection(Dictionary<string, HashSet<string>> filterCollection, string category, string filter)
	{
		HashSet<string> filters;
		if (filterCollection.TryGetValue(category, out filters))
		{
			filters.Remove(filter);
			// An empty category left behind would make IncludesProps reject every part and keep
			// ContainsActiveFilters true.
			if (filters.Count == 0)
			{
				filterCollection.Remove(category);
			}
		}
	}

	bool CollectionContainsFilter(Dictionary<string, HashSet<string>> filterCollection, string category, string filter)
	{
		bool result = false;
		HashSet<string> filters;
		if (filterCollection.TryGetValue(category, out filters))
		{
			result = filters.Contains(filter);
		}
		return result;
	}

	/// <summary>
	/// Removes filters, which will cause no parts to be displayed at all, from inactive collection
	/// </summary>
	public void RemoveDeadEndFilters<T>(IEnumerable<T> parts) where T : IFilterPropsOwner
	{
		// Dead end filters detection is done by removing one filter one by one
		// and run search trough parts. It can be probably optimized, though it is not clear how.
		if (m_activeFilterCollection.Count > 0)
		{
			// Removals are collected and applied after the loop, because
			// m_inactiveFilterCollection is being enumerated.
			var badPairs = new List<KeyValuePair<string, string>>();
			foreach (var pair in m_inactiveFilterCollection)
			{
				var category = pair.Key;
				var filters = pair.Value;

				// First temporary disable active filters of this category
				HashSet<string> activeFilters;
				HashSet<string> deactivatedFilters = null;
				if (m_activeFilterCollection.TryGetValue(category, out activeFilters))
				{
					deactivatedFilters = new HashSet<string>(activeFilters);
					m_activeFilterCollection.Remove(category);
				}

				// Then make only this filter active and see, if there is any parts in this category
				foreach (var filter in filters)
				{
					AddFilterToCollection(m_activeFilterCollection, category, filter);

					bool hasPart = false;
					foreach (var part in parts)
					{
						var props = part.GetFilterProps();
						if (IncludesProps(props))
						{
							hasPart = true;
							break;
						}
					}
					if (!hasPart)
					{
						badPairs.Add(new KeyValuePair<string, string>(category, filter));
					}

					// Removing the only filter also drops the category entry, so the Add below
					// does not hit an existing key.
					RemoveFilterFromCollection(m_activeFilterCollection, category, filter);
				}

				// Return disabled filters
				if (deactivatedFilters != null)
				{
					m_activeFilterCollection.Add(category, deactivatedFilters);
				}
			}
			foreach (var pair in badPairs)
			{
				RemoveFilterFromCollection(m_inactiveFilterCollection, pair.Key, pair.Value);
			}
		}
	}

	public bool IncludesPart<T>(T part) where T: IFilterPropsOwner
	{
		var props = part.GetFilterProps();
		return IncludesProps(props);
	}

	bool IncludesProps(List<string> props)
	{
		// Filters within a category are alternatives, and every active category must match. With
		// no active filters, every part is included.
		bool includes = true;
		foreach (var activeCategoryPair in m_activeFilterCollection)
		{
			var activeCategory = activeCategoryPair.Key;
			var activeFilters = activeCategoryPair.Value;
			bool partContainsCategory = false;
			foreach (var activeFilter in activeFilters)
			{
				if (ContainsProp(props, activeCategory, activeFilter))
				{
					partContainsCategory = true;
					break;
				}
			}
			if (!partContainsCategory)
			{
				includes = false;
				break;
			}
		}
		return includes;
	}

	bool ContainsProp(List<string> props, string propCategory, string propValue)
	{
		bool containsProp = false;
		for (int propIndex = 1; propIndex < props.Count; propIndex += 2)
		{
			// Ordinal comparison, so category and value must match exactly, including case.
			if (string.Equals(propCategory, props[propIndex - 1], StringComparison.Ordinal) &&
				string.Equals(propValue, props[propIndex], StringComparison.Ordinal))
			{
				containsProp = true;
				break;
			}
		}
		return containsProp;
	}

	/// <summary>
	/// Information about single category of filter collection
	/// </summary>
	public struct CategoryInfo
	{
		// Category name
		public string name;
		// Filters in this category
		public List<FilterInfo> filters;
	}

	/// <summary>
	/// Information about single filter of filter collection
	/// </summary>
	public struct FilterInfo
	{
		// Filter text
		public string text;
		// Numeric value, which will be extracted from filter text, if possible, negative infinity otherwise
		public float value;
		// Is filter active at the moment
		public bool active;
	}

	/// <summary>
	/// Creates a list of categories with list of filters each, which are currently in collection.
	/// </summary>
	public List<CategoryInfo> ToCategoryInfoList()
	{
		// Categories come from both collections without duplicates, ordered by CategoryComparer.
		var categories = m_activeFilterCollection.Select(x => x.Key).Union(m_inactiveFilterCollection.Select(x => x.Key)).
			OrderBy(x => x, new CategoryComparer()).Select(x => new CategoryInfo() { name = x, filters = new List<FilterInfo>() }).ToList();
		foreach (var category in categories)
		{
			HashSet<string> filterSet;
			if (m_activeFilterCollection.TryGetValue(category.name, out filterSet))
			{
				// Texts that cannot be parsed get negative infinity, which CompareFilterInfos
				// treats as non-numeric.
				category.filters.AddRange(filterSet.Select(x => new FilterInfo() { text = x, value = ParseValueWithUnits(x, float.NegativeInfinity), active = true }));
			}
			if (m_inactiveFilterCollection.TryGetValue(category.name, out filterSet))
			{
				category.filters.AddRange(filterSet.Select(x => new FilterInfo() { text = x, value = ParseValueWithUnits(x, float.NegativeInfinity), active = false }));
			}
			category.filters.Sort(CompareFilterInfos);
		}
		return categories;
	}

	int CompareFilterInfos(FilterInfo a, FilterInfo b)
	{
		int result;
		// Two numeric values compare by value. If either is non-numeric, both compare by text.
		if (!float.IsNegativeInfinity(a.value) && !float.IsNegativeInfinity(b.value))
		{
			if (a.value == b.value)
			{
				result = 0;
			}
			else
			{
				result = a.value < b.value ? -1 : 1;
			}
		}
		else
		{
			result = StringComparer.InvariantCulture.Compare(a.text, b.text);
		}
		return result;
	}

	/// <summary>
	/// Try to parse value with potential units (like "16 GB") and returns default value on failure
	/// </summary>
	float ParseValueWithUnits(string input, float defaultValue)
	{
		float value;
		if (!TryParseValueWithUnits(input, out value))
		{
			value = defaultValue;
		}

		return value;
	}

	/// <summary>
	/// Try to parse value with potential units (like "16 GB")
	/// </summary>
	bool TryParseValueWithUnits(string input, out float value)
	{
		bool success = false;
		// Accepts a leading number with an optional decimal part and optional units after
		// whitespace. Any text after the units is ignored. "2 TB" gives 2048 and "512 GB" gives
		// 512, so TB and GB share one scale. Other units leave the number unchanged.
		var pattern = @"^\s*(?<value>\d+(\.\d+)?)(\s+(?<units>\S+))?";
		var match = Regex.Match(input, pattern);
		if (match.Success)
		{
			// Invariant culture makes "." the decimal separator whatever the user's locale.
			value = float.Parse(match.Groups["value"].Value, System.Globalization.NumberStyles.Number,
				System.Globalization.CultureInfo.InvariantCulture);

			float multiplier = 1;
			if (match.Groups["units"].Success)
			{
				switch (match.Groups["units"].Value)
				{
				case "TB":
					multiplier = 1024;
					break;
				default:
					multiplier = 1;
					break;
				}
			}
			value *= multiplier;

			success = true;
		}
		else if (float.TryParse(input,
				System.Globalization.NumberStyles.Currency,
				System.Globalization.CultureInfo.InvariantCulture, out value))
		{
			success = true;
		}
		else
		{
			value = 0;
			success = false;
		}
		return success;
	}

	/// <summary>
	/// Listed categories sort first, in list order. Unlisted ones sort after them by
	/// InvariantCulture.
	/// </summary>
	class CategoryComparer : Comparer<string>
	{
		/// <summary>
		/// Localized names are read once, when CategoryComparer is first used.
		/// </summary>
		static List<string> PreferentialCategories = new List<string>(new string[]
		{
			ScriptLocalization.Inventory.Condition,
			ScriptLocalization.ShopProp.Price,
			ScriptLocalization.ShopProp.ChipsetBrand,
			ScriptLocalization.ShopProp.ChipsetSeries,
			ScriptLocalization.ShopProp.CpuSeries,
			ScriptLocalization.ShopProp.Manufacturer,
			ScriptLocalization.Lighting.COLOUR,
			ScriptLocalization.ShopProp.Type,
			ScriptLocalization.ShopProp.CPU_Socket, ScriptLocalization.ShopProp.Fan_Socket, ScriptLocalization.ShopProp.MB_Socket,
			ScriptLocalization.ShopProp.CPU_Freq, ScriptLocalization.ShopProp.RAM_Freq, ScriptLocalization.HWInfo.Frequency,
			ScriptLocalization.ShopProp.CPU_Cores,
			ScriptLocalization.ShopProp.Wattage, ScriptLocalization.ShopProp.Length, ScriptLocalization.ShopProp.Size, ScriptLocalization.ShopProp.Case_Size, ScriptLocalization.ShopProp.Fan_Size, ScriptLocalization.ShopProp.HDD_Size, ScriptLocalization.ShopProp.MB_Size, ScriptLocalization.ShopProp.RAM_Size,
			ScriptLocalization.ShopProp.Lighting, ScriptLocalization.ShopProp.AirFlow, ScriptLocalization.ShopProp.EffectiveAirflow,
			ScriptLocalization.ShopProp.Height,
			ScriptLocalization.ShopProp.RAM_Type, ScriptLocalization.Bios.RAM_Speed, ScriptLocalization.ShopProp.Max_RAM_Speed,
			ScriptLocalization.ShopProp.MultiGPU, ScriptLocalization.ShopProp.Chipset,
			ScriptLocalization.ShopProp.GPU_VRAM, ScriptLocalization.ShopProp.GPU_CoreFreq, ScriptLocalization.ShopProp.GPU_MemFreq,
			ScriptLocalization.ShopProp.SSD_Speed,
			ScriptLocalization.ShopProp.Case_Motherboard, ScriptLocalization.ShopProp.CPU_Fan_Height, ScriptLocalization.ShopProp.GPU_Length, ScriptLocalization.ShopProp.PSU_Length, ScriptLocalization.ShopProp.Max_Radiator_Fans,
			ScriptLocalization.ShopProp.PSUSize
		});
		
		public override int Compare(string a, string b)
		{
			int result;
			var aIndex = PreferentialCategories.IndexOf(a);
			var bIndex = PreferentialCategories.IndexOf(b);
			if (aIndex != -1 && bIndex != -1)
			{
				if (aIndex < bIndex)
				{
					result = -1;
				}
				else if (aIndex > bIndex)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			else if (aIndex != -1 && bIndex == -1)
			{
				result = -1;
			}
			else if (aIndex == -1 && bIndex != -1)
			{
				result = 1;
			}
			else
			{
				result = StringComparer.InvariantCulture.Compare(a, b);
			}
			return result;
		}
	}
}
