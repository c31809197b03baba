/*
 * Opens m_url through the operating system's default handler when the Button on this object is
 * clicked.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class WebLink : MonoBehaviour
{
	public string m_url;

	private void Awake()
	{
		Button component = GetComponent<Button>();
		component.onClick.AddListener(VisitURL);
	}

	private void VisitURL()
	{
		Process.Start(m_url);
	}
}
