/*
 * Checkbox row for one filter value within a category, which reports toggle changes to its owning
 * panel once initialized.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchFilterCheckbox : MonoBehaviour
{
    public Toggle m_toggle;
    public Text m_label;

    public string FilterCategory { get; private set; }
    public string FilterValue { get; private set; }

    private SearchFiltersPanel m_owningPanel;

    private bool m_initialized;

    public void Initialize(SearchFiltersPanel owningPanel, string filterCategory, string filterValue, bool filterActive)
    {
        m_owningPanel = owningPanel;
        FilterCategory = filterCategory;
        FilterValue = filterValue;
        m_label.text = filterValue;
        // If setting isOn raises the toggle's change handler, nothing is reported yet, because
        // m_initialized only becomes true on the next line.
        m_toggle.isOn = filterActive;

        m_initialized = true;
    }

    public void SetChecked(bool check)
    {
        m_toggle.isOn = check;
    }

    public void OnCheckboxValueChanged(bool newValue)
    {
        if (m_initialized)
        {
            m_owningPanel.OnFilterCheckboxChanged(this, newValue);
        }
    }
}
