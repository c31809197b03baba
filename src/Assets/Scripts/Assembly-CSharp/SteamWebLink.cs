/*
 * Registers VisitURL as the click handler of the Button on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamWebLink : MonoBehaviour
{
	public string m_url;

	private void Awake()
	{
		Button component = GetComponent<Button>();
		component.onClick.AddListener(VisitURL);
	}

	private void VisitURL()
	{
    }
}
