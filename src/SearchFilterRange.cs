/*
 * Abstract base for a from/to filter over an ordered list of filter values, kept as indices;
 * derived classes set the category, the list and the dropdowns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class SearchFilterRange : MonoBehaviour
{
    public Dropdown m_fromDropdown;
    public Dropdown m_toDropdown;

    public string Category { get; protected set; }
    public List<string> Filters { get; protected set; }
    public int FromIndex { get; protected set; }
    public int ToIndex { get; protected set; }

    protected SearchFiltersPanel m_owningPanel;

    protected bool m_initialized;

    public void ClearLimits()
    {
        FromIndex = 0;
        // Clearing spans the whole list, from index 0 to the last index.
        ToIndex = Filters.Count - 1;

        if (m_initialized)
        {
            m_owningPanel.OnFilterRangeChanged(this);
        }
    }

    public void OnGUI()
    {
        // On every OnGUI call, the caption is replaced by option 0's text when the from dropdown
        // is on option 1 or the to dropdown is on its last option.
        if (m_fromDropdown.value == 1)
        {
            m_fromDropdown.captionText.text = m_fromDropdown.options[0].text;
        }

        if (m_toDropdown.value == m_toDropdown.options.Count - 1)
        {
            m_toDropdown.captionText.text = m_toDropdown.options[0].text;
        }
    }
}
