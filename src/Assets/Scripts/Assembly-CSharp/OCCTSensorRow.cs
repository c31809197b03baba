/*
 * A text row showing one sensor's current, minimum and maximum values. A coroutine started on each
 * copy refreshes it five times a second, using the value and format functions passed in by the
 * caller.
 */
using System;
using System.Collections;
using UnityEngine;

public class OCCTSensorRow : MonoBehaviour
{
	public UnityEngine.UI.Text m_name;
	public UnityEngine.UI.Text m_value;
	public UnityEngine.UI.Text m_min;
	public UnityEngine.UI.Text m_max;
	private Func<float> m_valueFn;
	private Func<float, string> m_stringifyFn;
	private float m_minValue;
	private float m_maxValue;

	public OCCTSensorRow Instantiate(UnityEngine.Transform parent, string name, UnityEngine.Color col, Func<float> valueFn, Func<float, string> stringifyFn)
	{
		OCCTSensorRow occtsensorRow = UnityEngine.Object.Instantiate<OCCTSensorRow>(this, parent);
		occtsensorRow.m_name.color = col;
		occtsensorRow.m_value.color = col;
		occtsensorRow.m_min.color = col;
		occtsensorRow.m_max.color = col;
		occtsensorRow.m_valueFn = valueFn;
		occtsensorRow.m_stringifyFn = stringifyFn;
		// StartCoroutine runs up to the first yield at once, so valueFn and stringifyFn must be
		// set before this call.
		occtsensorRow.StartCoroutine(occtsensorRow.Monitor());
		occtsensorRow.m_name.text = name;
		return occtsensorRow;
	}

	private IEnumerator Monitor()
	{
		bool first = true;
		for (;;)
		{
			float value = this.m_valueFn();
			if (first)
			{
				// The first sample seeds both extremes, so min and max never start from an
				// unrelated default.
				this.m_minValue = value;
				this.m_maxValue = value;
				first = false;
			}
			else
			{
				this.m_minValue = Mathf.Min(this.m_minValue, value);
				this.m_maxValue = Mathf.Max(this.m_maxValue, value);
			}
			this.m_value.text = this.m_stringifyFn(value);
			this.m_min.text = this.m_stringifyFn(this.m_minValue);
			this.m_max.text = this.m_stringifyFn(this.m_maxValue);
			yield return new UnityEngine.WaitForSeconds(0.2f);
		}
	}
}
