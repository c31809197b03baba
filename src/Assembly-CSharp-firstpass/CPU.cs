/*
 * Shows a CPU's thermal paste in one of three looks: none, an unspread blob, or a spread layer.
 * SetThermalPasteState sets applied or not and clears any spread; SpreadThermalPaste then turns an
 * applied blob into the layer, and each change reapplies visibility.
 */
using UnityEngine;

public class CPU : MonoBehaviour
{
	// The blob of paste as applied, and the layer it becomes once a cooler presses on it.
	public GameObject m_thermalPaste;
	public GameObject m_thermalPasteSpread;

	bool m_thermalPasteApplied;
	bool m_thermalPasteIsSpread;

	void Awake()
	{
		UpdateThermalPaste();
	}

	public bool IsThermalPasteApplied()
	{
		return m_thermalPasteApplied;
	}

	public void SetThermalPasteState(bool applied)
	{
		m_thermalPasteApplied = applied;
		m_thermalPasteIsSpread = false;
		UpdateThermalPaste();
	}

	public void SpreadThermalPaste()
	{
		// Spreading needs paste and takes effect once. Later calls do nothing until
		// SetThermalPasteState clears the spread again.
		if (!m_thermalPasteApplied || m_thermalPasteIsSpread)
		{
			return;
		}
		m_thermalPasteIsSpread = true;
		UpdateThermalPaste();
	}

	void UpdateThermalPaste()
	{
		if (m_thermalPaste)
		{
			m_thermalPaste.SetActive(m_thermalPasteApplied && !m_thermalPasteIsSpread);
		}
		if (m_thermalPasteSpread)
		{
			m_thermalPasteSpread.SetActive(m_thermalPasteApplied && m_thermalPasteIsSpread);
		}
	}
}
