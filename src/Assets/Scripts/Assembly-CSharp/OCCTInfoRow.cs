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
		OCCTInfoRow occtinfoRow = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		occtinfoRow.m_name.text = name;
		occtinfoRow.m_info.text = info;
		occtinfoRow.SetSingleInfo(true);
		return occtinfoRow;
	}

	public OCCTInfoRow InstantiateValues(UnityEngine.Transform parent, string name, Func<int> valueFn, int baseValue, Func<int, string> stringifyFn)
	{
		OCCTInfoRow occtinfoRow = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		occtinfoRow.m_name.text = name;
		occtinfoRow.m_valueFn = valueFn;
		occtinfoRow.m_stringifyFn = stringifyFn;
		occtinfoRow.m_base.text = stringifyFn(baseValue);
		occtinfoRow.m_baseValue = baseValue;
		occtinfoRow.SetSingleInfo(false);
		return occtinfoRow;
	}

	public OCCTInfoRow InstantiateHeader(UnityEngine.Transform parent, string current, string baseval, string overclock)
	{
		OCCTInfoRow occtinfoRow = UnityEngine.Object.Instantiate<OCCTInfoRow>(this, parent);
		occtinfoRow.m_name.gameObject.SetActive(false);
		occtinfoRow.m_current.text = "<b>" + current + "</b>";
		occtinfoRow.m_base.text = "<b>" + baseval + "</b>";
		occtinfoRow.m_overclock.text = "<b>" + overclock + "</b>";
		occtinfoRow.SetSingleInfo(false);
		return occtinfoRow;
	}

	private void Update()
	{
		if (this.m_valueFn != null)
		{
			int num = this.m_valueFn();
			this.m_current.text = this.m_stringifyFn(num);
			this.m_overclock.text = ((float)num * 100f / (float)this.m_baseValue).ToString("N1") + "%";
		}
	}

	private void SetSingleInfo(bool single)
	{
		this.m_info.gameObject.SetActive(single);
		this.m_current.gameObject.SetActive(!single);
		this.m_base.gameObject.SetActive(!single);
		this.m_overclock.gameObject.SetActive(!single);
	}
}
