/*
 * Shop page that lists the non-variant shop cases and, once one is picked, shows the shop
 * reservoirs that fit it. OnEnable rebuilds the case buttons, and the search field hides buttons
 * whose part doesn't match. A click highlights that button and starts a coroutine. The coroutine
 * builds a temporary case from a fresh save, tries each reservoir in the case's first reservoir
 * slot, and lists those that pass. Populating and m_physicalCase carry state between SelectCase
 * and the coroutine, so only one population runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ReservoirCompatibility : FauxCategoryPage
{
	public override bool ShowNewBadge()
	{
		return !CareerStatus.Get().HasVisitedReservoirCompatibility();
	}

	public override void OnActivated()
	{
		CareerStatus.Get().OnVisitedReservoirCompatibility();
	}

	private void Awake()
	{
		this.m_search.onValueChanged.AddListener(new UnityAction<string>(this.FilterCases));
	}

	private void OnEnable()
	{
		// Old buttons and their list entries are discarded so repeated enables don't duplicate
		// cases.
		this.m_caseParent.DestroyAllChildren();
		this.Cases.Clear();
		using (IEnumerator<PartDesc> enumerator = (from x in PartsDatabase.GetAllParts()
		where x.m_type == PartDesc.Type.CASE && x.m_inShop && string.IsNullOrEmpty(x.m_variantOf)
		select x).GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				PartDesc p = enumerator.Current;
				WaterShopCaseItem button = UnityEngine.Object.Instantiate<WaterShopCaseItem>(this.m_waterShopCaseItemPrefab, this.m_caseParent);
				button.Init(p, delegate()
				{
					this.SelectCase(button, p);
				});
				this.Cases.Add(button);
			}
		}
	}

	private void FilterCases(string search)
	{
		foreach (WaterShopCaseItem waterShopCaseItem in this.Cases)
		{
			waterShopCaseItem.gameObject.SetActive(waterShopCaseItem.GetPart().MatchSearch(search));
		}
	}

	private void SelectCase(WaterShopCaseItem button, PartDesc casePart)
	{
		foreach (WaterShopCaseItem waterShopCaseItem in this.Cases)
		{
			waterShopCaseItem.m_highlight.SetActive(waterShopCaseItem == button);
		}
		// A stopped coroutine never reaches its own cleanup, so its temporary case is destroyed
		// here. If the earlier run had finished, the case was already destroyed and Unity's null
		// check skips this.
		if (this.Populating != null)
		{
			base.StopCoroutine(this.Populating);
			if (this.m_physicalCase != null)
			{
				UnityEngine.Object.DestroyImmediate(this.m_physicalCase.gameObject);
			}
		}
		this.Populating = base.StartCoroutine(this.PopulateReservoirs(casePart));
	}

	private IEnumerator PopulateReservoirs(PartDesc casePart)
	{
		ComputerSave save = new ComputerSave();
		save.caseID = new PartInstance(casePart.m_id);
		Case caseC = PartsDatabase.GetPrefab(casePart).GetComponent<Case>();
		save.InitForCase(caseC);
		// A real case object is needed so compatibility and collision checks run against actual
		// slots. m_computer ties it to the fresh save.
		this.m_physicalCase = PartsDatabase.InstantiatePart(save.caseID, null).GetComponent<Case>();
		this.m_physicalCase.m_computer = save;
		this.m_physicalCase.transform.position = new Vector3(0f, 0f, -1000f);
		// Waits one frame after instantiating before the slots are read and parts are added.
		yield return null;
		this.m_reservoirParent.DestroyAllChildren();
		// Shown at once when the case has no reservoir slots. The final state is set at the end
		// from whether anything was listed.
		this.m_noneSupported.SetActive(save.reservoirSlots.Length == 0);
		bool none = true;
		Slot[] reservoirSlots = this.m_physicalCase.reservoirSlots;
		if (reservoirSlots.Length > 0)
		{
			foreach (PartDesc partDesc in from x in PartsDatabase.GetAllParts()
			where x.m_type == PartDesc.Type.RESERVOIR && x.m_inShop && string.IsNullOrEmpty(x.m_variantOf)
			select x)
			{
				string text = string.Empty;
				if (this.m_physicalCase.GetCompatiblity(partDesc, ref text) == Compatibility.COMPATIBLE)
				{
					// Each compatible candidate is written into slot 0 in turn, replacing the
					// previous one. Only the first physical slot is tested.
					save.reservoirSlots[0] = new PartInstance(partDesc.m_id);
					ComponentPC componentPC = reservoirSlots[0].InstantiatePart(save.reservoirSlots[0], false);
					// With no WorkshopController the collision check is skipped, and every
					// compatible reservoir is listed.
					if (!WorkshopController.Get() || !WorkshopController.Get().slsys.ComputerHasCollisions(this.m_physicalCase))
					{
						ShopItem shopItem = UnityEngine.Object.Instantiate<ShopItem>(this.m_shopItemPrefab, this.m_reservoirParent);
						shopItem.Init(new ShopEntry(partDesc));
						none = false;
					}
					// The test part is removed immediately so it can't collide with the next
					// candidate.
					UnityEngine.Object.DestroyImmediate(componentPC.gameObject);
				}
			}
		}
		UnityEngine.Object.DestroyImmediate(this.m_physicalCase.gameObject);
		this.m_noneSupported.SetActive(none);
	}

	[SerializeField]
	private WaterShopCaseItem m_waterShopCaseItemPrefab;

	[SerializeField]
	private Transform m_caseParent;

	[SerializeField]
	private ShopItem m_shopItemPrefab;

	[SerializeField]
	private Transform m_reservoirParent;

	[SerializeField]
	private GameObject m_noneSupported;

	[SerializeField]
	private InputField m_search;

	private List<WaterShopCaseItem> Cases = new List<WaterShopCaseItem>();

	private Coroutine Populating;

	private Case m_physicalCase;
}
