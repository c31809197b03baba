/*
 * One labelled slider: it shows the absolute value in a shared text and the signed difference from
 * a base value, and reports each change through a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPUTunerParam : MonoBehaviour
{
	public Text m_name;
	public Text m_value;	
	public Slider m_slider;	

	private Text m_absValue;
	private int m_baseValue;

	public GPUTunerParam Instantiate(Transform parent, Text absValueText, string name, int baseValue, int defValue, int min, int max, 
		System.Action<int> applyFn, System.Func<int, string> stringifyFn)
	{
		var instance = (GPUTunerParam)Instantiate(this, parent);
		instance.Init(absValueText, name, baseValue, defValue, min, max, applyFn, stringifyFn);
		return instance;
	}

	private void Init(Text absValueText, string name, int baseValue, int defValue, int min, int max, System.Action<int> applyFn, System.Func<int, string> stringifyFn)
	{
		m_name.text = name.ToUpper();
		m_baseValue = baseValue;
		m_absValue = absValueText;

		m_absValue.text = stringifyFn(defValue);
		// Only a plus is added; negative differences carry their own minus, so base 1500 and value
		// 1400 show -100.
		m_value.text = (defValue < baseValue ? "" : "+") + stringifyFn(defValue - baseValue);

		// The limits are set before the value so it is not clamped by the old range, and the value
		// is set before the listener so applyFn is not called here.
		m_slider.minValue = min;
		m_slider.maxValue = max;
		m_slider.value = defValue;
		m_slider.onValueChanged.AddListener(delegate(float x)
		{			
			m_value.text = (x < m_baseValue ? "" : "+") + stringifyFn((int)x - m_baseValue);
			m_absValue.text = stringifyFn((int)x);
			applyFn((int)x);
		});				
	}	

	public void Change(int dir)
	{
		m_slider.value += dir;
	}
}
