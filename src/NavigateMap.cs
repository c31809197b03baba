using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This Selectable subclass acts quite differently than usual Unity one. Normaly, elements on bottom left part of the screen didn't have any navigation at all.
/// Now they have full horizontal and vertical navigation depending of how you specify the Rows in the Inspector.
/// The Rows variable is a list of SelectableListWrapper. Each row has to be added in order.
/// The rows can have different number of elements depending of if you want a row not to be selectable at all.
/// </summary>
public class NavigateMap : CustomNavigation
{
	public bool m_stopAtHorizontalBoundaries = true;
	public List<SelectableListWrapper> m_rows = new List<SelectableListWrapper>();

	private Selectable[][] m_current;

	public override void UpdateNavigation()
	{
		//remove all ineligible elements
		m_current = new Selectable[m_rows.Count][];
		for (int i = 0; i < m_rows.Count; i++)
		{
			// Ineligible entries are dropped first, then empty rows are dropped, so vertical moves
			// skip rows with nothing selectable.
			m_current[i] = m_rows[i].m_list.Where(IsEligible).ToArray();
		}

		//Remove all empty rows
		m_current = m_current.Where(x => x.Length > 0).ToArray();
		for (int i = 0; i < m_current.Length; i++)
		{
			for (int j = 0; j < m_current[i].Length; j++)
			{
				m_current[i][j].navigation = new Navigation
				{
					mode = Navigation.Mode.Explicit,
					selectOnLeft = (j <= 0 ? (m_stopAtHorizontalBoundaries ? null : navigation.selectOnLeft) : m_current[i][j - 1]),
					selectOnRight = (j >= (m_current[i].Length - 1) ? (m_stopAtHorizontalBoundaries ? null : navigation.selectOnRight) : m_current[i][j + 1]),
					selectOnUp = (i <= 0 ? navigation.selectOnUp : m_current[i - 1][0]),
					selectOnDown = (i >= (m_current.Length - 1) ? navigation.selectOnDown : m_current[i + 1][0]),
				};
			}
		}

		//set top & bottom, to allow for outside navigation
		m_top = m_current.Length <= 0 ? navigation.selectOnDown : m_current[0][0];
		m_bottom = m_current.Length <= 0 ? navigation.selectOnUp : m_current[m_current.Length - 1][0];
	}
}

/// <summary>
/// Unity does not serialize nested lists directly, so each row is wrapped to make it editable in
/// the Inspector.
/// </summary>
[System.Serializable]
public class SelectableListWrapper
{
	public List<Selectable> m_list = new List<Selectable>();
	public int Count { get { return m_list.Count; } }
	public Selectable this[int key] { get { return m_list[key]; } set { m_list[key] = value;} }
}
