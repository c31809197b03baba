/*
 * Fills a storage card for one saved computer: the case icon and name, then an optional job row
 * and one row per standalone non-case part. Rows run down the card and continue in a second column
 * from half its width. PickUp leaves the screen whether or not the workshop allowed the pickup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StoredPC : MonoBehaviour
{
	public Image m_caseImage;
	public Text m_caseName;
	public GameObject m_componentArea;
	public StoredComponent m_smallPrefab;
	public StoredComponent m_midPrefab;
	public GameObject m_emptyMessage;

	private ComputerSave m_computer;
	
	public void Init( ComputerSave computer )
	{
		m_computer = computer;

		if( computer.caseID != null )
		{
			m_caseImage.sprite = PartsDatabase.GetProductIcon( computer.caseID.GetPart() );
			m_caseName.text = computer.caseID.GetPart().m_uiName;
		}

		var jobID = computer.m_status.jobID;
		// Only parts with no m_subPart get a row, and the case is left out.
		var components = computer.GetAllParts().Where( x => x != null && x.GetPart().m_subPart == null && x.GetPart().m_type != PartDesc.Type.CASE );
		var count = components.Count();

		// The empty message depends on parts alone; the job row is counted only after this.
		m_emptyMessage.SetActive( count == 0 );

		if( jobID > 0 )
		{
			count ++;
		}

		// More than five rows, the job row included, switches to the smaller prefab.
		var component = count > 5 ? m_smallPrefab : m_midPrefab;

		// row height
		var height = ((RectTransform)component.transform).rect.height;
		var area = ((RectTransform)m_componentArea.transform).rect;

		// With an area 300 high and rows 40 high, nSlots = floor(300 / 41) = 7 and space = (300 -
		// 280) / 9, about 2.2.
		var nSlots = Mathf.Floor( area.height / ( height + 1f ) );

		var space = ( area.height - height * nSlots ) / ( nSlots + 2 );

		var pos = new Vector2( 0, -space );




		if( jobID > 0 )
		{
			var job = CareerStatus.Get().GetJob( jobID );
			var ui = Instantiate( component, m_componentArea.transform );
			ui.Init( job );
			((RectTransform)ui.transform).anchoredPosition = pos;

			pos.y -= height + space;
		}




		// pack them into the card
		bool goneBonkers = false;
		foreach( var component2 in components )
		{
			var ui = Instantiate( component, m_componentArea.transform );
			ui.Init( component2.GetPart() );
			((RectTransform)ui.transform).anchoredPosition = pos;
			pos.y -= height + space;

			// The first overflow starts the second column; a row overflowing that column is hidden
			// and packing stops.
			if( pos.y < -( area.height - height ) )
			{
				if( goneBonkers )
				{
					ui.gameObject.SetActive( false );
					break;
				}
				
				pos.x = ((RectTransform)m_componentArea.transform).rect.width / 2f;
				pos.y = -space;
				goneBonkers = true;
			}
		}
	}

	public void PickUp()
	{
		var workshop = WorkshopController.Get();
		if( workshop.CanPickUp() )
		{
			workshop.slsys.PickupComputerFromStorage( m_computer );
		}
		GameController.Get().GoToPreviousState();
	}
}
