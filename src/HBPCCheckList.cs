/*
 * Builds and updates a step checklist. Each entry is added with a type and localized text, and
 * stored in two parallel lists of items and types. Entries are ticked off through static calls
 * that act on the instance held in HBPCUI.checkListUI. After each addition or tick, the first
 * unticked entry is marked current and the later unticked ones incomplete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HBPCCheckList : MonoBehaviour
{
	public Text 	m_title;
	public Transform m_list;
	public HBPCCheckListItem m_itemPrefab;

	List<HBPCCheckListItem> m_items = new List<HBPCCheckListItem>();
 	public enum ItemType
	{
		None,
		OpenPin,
		ClosePin,
		Install,
		Uninstall,
		StandOff,
		RemoveStandOff,
		Screw,
		UnScrew,
		ThermalPaste,
		Connect,
		Inventory,
		Power
	}
	/// <summary>
	/// Stays index-aligned with m_items: AddItem appends to both lists and SetTitleAndClear clears
	/// both.
	/// </summary>
	List<ItemType> m_types = new List<ItemType>();
	/// <summary>
	/// Ticks only the first unticked entry whose type matches, then recomputes the current step
	/// even if nothing matched. It does nothing when the checklist instance is not set.
	/// </summary>
	public static void MarkDone( ItemType type)
	{
		if( HBPCUI.checkListUI)
		{
			for( int i = 0; i < HBPCUI.checkListUI.m_types.Count ; i++)
			{	
				if( Equivalent(type, HBPCUI.checkListUI.m_types[i]) 
					&& HBPCUI.checkListUI.m_items[i].m_tick.activeSelf == false)
				{				
					HBPCUI.checkListUI.m_items[i].SetState( HBPCCheckListItem.State.COMPLETE);
					break;
				}
			}
			SetNextTaskCurrent();
		}
	}

	public static void SetNextTaskCurrent()
	{
		bool isCurrentTaskSet = false;

		// Assumes HBPCUI.checkListUI is set. Ticked entries are skipped, so their COMPLETE state
		// is kept.
		for (int i = 0; i < HBPCUI.checkListUI.m_types.Count; i++)
		{

			if (HBPCUI.checkListUI.m_items[i].m_tick.activeSelf == false)
			{
				if (isCurrentTaskSet == false)
				{
					HBPCUI.checkListUI.m_items[i].SetState(HBPCCheckListItem.State.CURRENT);
					isCurrentTaskSet = true;
				}
				else
				{
					HBPCUI.checkListUI.m_items[i].SetState(HBPCCheckListItem.State.INCOMPLETE);
				}
			}
		}
	}

	/// <summary>
	/// A done action also satisfies its reverse entry, but only one way. MarkDone(Screw) can tick
	/// an UnScrew entry, while MarkDone(UnScrew) never ticks a Screw entry.
	/// </summary>
	static bool Equivalent(ItemType lhs, ItemType rhs)
	{
		if( lhs == rhs)
		{
			return true;
		}
		if( lhs == ItemType.Screw && rhs == ItemType.UnScrew)
		{
			return true;
		}
		if( lhs == ItemType.StandOff && rhs == ItemType.RemoveStandOff)
		{
			return true;
		}
		if( lhs == ItemType.OpenPin && rhs == ItemType.ClosePin)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Case parts show their own UI name; every other part shows its type name.
	/// </summary>
	public static string GetPartName( PartDesc part)
	{
		if( part.m_type == PartDesc.Type.CASE_PART)
		{
			return part.m_uiName;
		}
		return part.m_uiTypeName;
	}
	public bool HasItem( ItemType type)
	{
		for( int i = 0; i < HBPCUI.checkListUI.m_types.Count ; i++)
		{	
			if( HBPCUI.checkListUI.m_types[i] == type)
			{
				return true;
			}
		}
		return false;
	}
	public void SetTitleAndClear( string title)
	{
		HBPCUI.checkListUI.gameObject.SetActive(true);
		m_title.text = title;
		foreach (Transform child in m_list)
		{
			GameObject.Destroy( child.gameObject);
		}
		m_items.Clear();
		m_types.Clear();
	}
	public void AddItem( ItemType type, string argument, int count)
	{
		for( int i = 0; i < count; i++)
		{
			AddItem( type, argument);
		}
	}
	public void AddItem( ItemType type, string argument)
	{
		HBPCCheckListItem item = GameObject.Instantiate<HBPCCheckListItem>( m_itemPrefab, m_list);
		// The entry text comes from a localization key such as HBPC/Install, with the argument
		// placed into its format placeholder.
		string key = "HBPC/" + type.ToString();
		item.m_step.text = string.Format( key.Localized(), argument);
		m_items.Add( item);
		m_types.Add( type);
		SetNextTaskCurrent();
	}
	public void AddComponent( ItemType type, PartDesc partDesc, int count)
	{
		for( int i = 0; i < count; i++)
		{
			AddComponent( type, partDesc);
		}
	}
	public void AddComponent( ItemType type, PartDesc partDesc)
	{
		// A Screw found anywhere in the part's prefab adds a screw step, and one requiring a
		// standoff also adds a standoff step. Install orders the steps install, standoff, screw;
		// removal reverses them: uninstall, unscrew, remove standoff.
		GameObject prefab = PartsDatabase.GetPrefab( partDesc);
		Screw standoff = prefab.GetComponentInChildren<Screw>();
		if( type == ItemType.Install)
		{
			AddItem( ItemType.Install, GetPartName( partDesc));
			if( standoff && standoff.m_requiresStandOff)
			{
				AddItem( ItemType.StandOff,	string.Empty);
			}
			if( standoff)
			{
				AddItem( ItemType.Screw, string.Empty);	
			}
		} 					
		else
		{
			AddItem( ItemType.Uninstall, GetPartName( partDesc));
			if( standoff)
			{
				AddItem( ItemType.UnScrew, string.Empty);	
			}
			if( standoff && standoff.m_requiresStandOff)
			{
				AddItem( ItemType.RemoveStandOff, string.Empty);
			}
		}
	}
}
