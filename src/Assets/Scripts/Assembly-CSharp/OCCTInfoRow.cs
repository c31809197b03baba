/*
 * Rows for the system-info panel. Each Instantiate method is called on the prefab and returns a
 * configured copy under the parent: a name and info pair, a bold column header, or a live row
 * whose Update compares a current value with a base value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OCCTInfoRow : MonoBehaviour
{
	public UnityEngine.UI.Text m_name;
	public UnityEngine.UI.Text m_info;
	public UnityEngine.UI.Text m_current;
	public UnityEngine.UI.Text m_base;
	public UnityEngine.UI.Text m_overclock;
	private Func<int> m_valueFn;
	private Func<int, string> m_stringifyFn;
	private int m_baseValue;

	public OCCTInfoRow InstantiateInfo(UnityEngine.Transform parent, string name, string info)
	{
		OCCTInfoRow row = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		row.m_name.text = name;
		row.m_info.text = info;
		row.SetSingleInfo(true);
		return row;
	}

	/// <summary>
	/// The base value is formatted once here; the current value and the percentage are recomputed
	/// every frame in Update.
	/// </summary>
	public OCCTInfoRow InstantiateValues(UnityEngine.Transform parent, string name, Func<int> valueFn, int baseValue, Func<int, string> stringifyFn)
	{
		OCCTInfoRow row = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		row.m_name.text = name;
		row.m_valueFn = valueFn;
		row.m_stringifyFn = stringifyFn;
		row.m_base.text = stringifyFn(baseValue);
		row.m_baseValue = baseValue;
		row.SetSingleInfo(false);
		return row;
	}

	public OCCTInfoRow InstantiateHeader(UnityEngine.Transform parent, string current, string baseval, string overclock)
	{
		OCCTInfoRow row = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		// Header rows hide the name cell and have no value function, so Update leaves them
		// unchanged.
		row.m_name.gameObject.SetActive(false);
		row.m_current.text = "<b>" + current + "</b>";
		row.m_base.text = "<b>" + baseval + "</b>";
		row.m_overclock.text = "<b>" + overclock + "</b>";
		row.SetSingleInfo(false);
		return row;
	}

	private void Update()
	{
		if (this.m_valueFn != null)
		{
			int currentValue = this.m_valueFn();
			this.m_current.text = this.m_stringifyFn(currentValue);
			// Current value as a percentage of base, to one decimal, e.g. 4200 against a 3600 base
			// gives 116.7%. Because the division is in floats, a zero base yields infinity or NaN
			// instead of an exception.
			this.m_overclock.text = ((float)currentValue * 100f / (float)this.m_baseValue).ToString("N1") + "%";
		}
	}

	/// <summary>
	/// A single-info row shows only the info text; other rows show the current, base and overclock
	/// columns.
	/// </summary>
	private void SetSingleInfo(bool single)
	{
		this.m_info.gameObject.SetActive(single);
		this.m_current.gameObject.SetActive(!single);
		this.m_base.gameObject.SetActive(!single);
		this.m_overclock.gameObject.SetActive(!single);
	}
}
