/*
 * Marker that shows one of two objects, selected or unselected, and starts unselected on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class HBPCInspectionTarget : MonoBehaviour
{
	public GameObject m_selected;
	public GameObject m_unselected;
	void Awake()
	{
		SetSelected( false);		
	}
	public void SetSelected( bool sel)
	{
		m_selected.SetActive( sel);
		m_unselected.SetActive( !sel);
	}
}
