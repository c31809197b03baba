/*
 * Shows an inspected part's name, an optional use button, and one callout label per HBPCPartLabel
 * under the part. Init can run repeatedly and rebuilds the labels each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HBPCInspectionUI : MonoBehaviour 
{
	public Button 	m_use;
	public Text 	m_name;
	public HBPCInspectionLabel m_labelPrefab;
	private PartInstance m_partInstance;
	private VisualInventory m_visualInventory;
	private List<HBPCInspectionLabel> m_labels = new List<HBPCInspectionLabel>();	
	public void Init( ComponentPC part, bool canUse)
	{
		// The click listener and inventory lookup are set up only while m_visualInventory is still
		// unset, so OnUse is not added twice.
		if( !m_visualInventory)
		{
			m_use.onClick.AddListener( OnUse);
			m_visualInventory = FindObjectOfType<VisualInventory>();
		}
		m_partInstance = part.GetPartInstance();
		m_name.text = m_partInstance.GetPart().m_uiName;
		m_use.gameObject.SetActive( canUse);
		foreach( HBPCInspectionLabel label in m_labels)
		{
			Destroy( label.gameObject);
		}
		m_labels.Clear();
		HBPCPartLabel[] partLabels = part.GetComponentsInChildren<HBPCPartLabel>();
		foreach( HBPCPartLabel label in partLabels)
		{
			m_labels.Add(m_labelPrefab.Instantiate( label, m_visualInventory.m_camera, transform));
		}
	}
	void OnUse()
	{
        GameController.Get().selectedItem = m_partInstance;
		m_visualInventory.RemovePart( m_partInstance);
		// After handing the part to the game controller, two previous states are stepped back.
		GameController.Get().GoToPreviousState();
		GameController.Get().GoToPreviousState();
	}
}
