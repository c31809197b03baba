/*
 * Ranking list of the GPUs and CPUs available in the shop. Each category sits under a heading and
 * is ordered by quality, and a search box highlights matches and steps through them. RefreshList
 * builds m_rows in display order, UpdateSeach filters them into m_resultRows, and SelectResult
 * scrolls to and highlights the chosen result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RankApp : MonoBehaviour
{
	public UnityEngine.UI.ScrollRect m_scrollRect;
	public RankAppRow m_rowPrefab;
	public RankAppHeading m_headingPrefab;
	public UnityEngine.UI.InputField m_search;
	public UnityEngine.UI.Text m_resultCount;
	public UnityEngine.GameObject m_results;
	private int m_resultIndex;
	/// <summary>
	/// All ranked rows in on-screen order, GPUs first and then CPUs, so search results follow the
	/// screen.
	/// </summary>
	private List<RankAppRow> m_rows;
	private List<RankAppRow> m_resultRows;

	private void Start()
	{
		this.RefreshList();
		this.m_search.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(this.UpdateSeach));
	}

	private void RefreshList()
	{
		foreach (object child in this.m_scrollRect.content)
		{
			UnityEngine.Object.Destroy(((UnityEngine.Transform)child).gameObject);
		}
		this.m_rows = new List<RankAppRow>();
		// The queries are deferred, so they are evaluated again each time AddCategory enumerates
		// them, calling IsAvailableInShop again.
		IEnumerable<PartDesc> gpuParts = from x in PartsDatabase.GetAllParts()
		where (x.m_type == PartDesc.Type.GPU || x.m_type == PartDesc.Type.WATER_COOLED_GPU) && CareerStatus.Get().IsAvailableInShop(x)
		select x;
		IEnumerable<PartDesc> cpuParts = from x in PartsDatabase.GetAllParts()
		where x.m_type == PartDesc.Type.CPU && CareerStatus.Get().IsAvailableInShop(x)
		select x;
		this.AddCategory(gpuParts, I2.Loc.ScriptLocalization.ShopApp.GPU);
		this.AddCategory(cpuParts, I2.Loc.ScriptLocalization.ShopApp.CPU);
		this.UpdateSeach(string.Empty);
	}

	private void AddCategory(IEnumerable<PartDesc> parts, string title)
	{
		this.m_headingPrefab.Instantiate(this.m_scrollRect.content.transform, title);
		// The highest quality in the category, scaled by 100, is passed to every row as
		// medianQuality. For example, qualities of 0.9 and 0.75 pass 90, with row scores of 90 and
		// 75.
		int medianQuality = (int)(parts.Max((PartDesc x) => x.GetQuality()) * 100f);
		// Ranks start at 1 and follow descending quality; OrderBy is stable, so ties keep their
		// database order.
		int rank = 1;
		foreach (PartDesc partDesc in from x in parts
		orderby x.GetQuality() descending
		select x)
		{
			this.m_rows.Add(this.m_rowPrefab.Instantiate(this.m_scrollRect.content.transform, partDesc, (int)(partDesc.GetQuality() * 100f), rank++, medianQuality));
		}
	}

	private void UpdateSeach(string search)
	{
		// An empty search hides the results panel and leaves no matches, so the counter shows 0 /
		// 0.
		bool hasSearch = !string.IsNullOrEmpty(search);
		this.m_results.SetActive(hasSearch);
		this.m_resultRows = new List<RankAppRow>();
		foreach (RankAppRow rankAppRow in this.m_rows)
		{
			bool isMatch = hasSearch && rankAppRow.GetPart().MatchSearch(search);
			// Every row is unhighlighted first; SelectResult then highlights only the chosen
			// match.
			rankAppRow.SetHighlighted(false);
			if (isMatch)
			{
				this.m_resultRows.Add(rankAppRow);
			}
		}
		this.SelectResult(0);
	}

	private void SelectResult(int resultIndex)
	{
		if (this.m_resultRows.Count == 0)
		{
			this.m_resultCount.text = "0 / 0";
			return;
		}
		// Wraps the index, e.g. with 3 results, -1 becomes 2 and 3 becomes 0. This handles indexes
		// down to minus the result count.
		this.m_resultIndex = (resultIndex + this.m_resultRows.Count) % this.m_resultRows.Count;
		this.m_scrollRect.ScrollTo(this.m_resultRows[this.m_resultIndex].gameObject);
		this.m_resultCount.text = string.Format("{0} / {1}", this.m_resultIndex + 1, this.m_resultRows.Count);
		for (int i = 0; i < this.m_resultRows.Count; i++)
		{
			this.m_resultRows[i].SetHighlighted(i == this.m_resultIndex);
		}
	}

	/// <summary>
	/// Moves relative to the current result, wrapping at either end.
	/// </summary>
	public void ChangeResult(int offset)
	{
		this.SelectResult(this.m_resultIndex + offset);
	}
}
