using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create graph based on all eligible children
/// All children will be treated as elements of a list, and compared by their local positions
/// </summary>
public class NavigateGrid : CustomNavigation
{
    [Tooltip("With no selectable directly below, if there's one more row, it will select last item as 'down' navigation")]
    [SerializeField]
    private bool searchForDownSelectableAlsoDiagonally = false;

	public override void UpdateNavigation()
	{
		//store current up/down
		m_top = navigation.selectOnDown;
		// m_top starts as the down target, so the first eligible child replaces it. m_bottom ends
		// as the last eligible child.
		m_bottom = navigation.selectOnUp;

		//each child will be one index in our grid
		for (int i = 0; i < transform.childCount; i++)
		{
			Selectable sel = transform.GetChild(i).GetComponent<Selectable>();
			if (!sel)
			{
				continue;
			}

			if (!IsEligible(sel))
			{
				continue;
			}

			// Columns match on exact equality of local x and rows on exact y. The search walks
			// child order, so children must be laid out row by row.
			Selectable up = FindMatch(sel, i, -1, x => sel.transform.localPosition.x == x.transform.localPosition.x);
			Selectable down = FindMatch(sel, i, 1, x => sel.transform.localPosition.x == x.transform.localPosition.x);
			Selectable left = FindMatch(sel, i, -1, x => sel.transform.localPosition.y == x.transform.localPosition.y);
			Selectable right = FindMatch(sel, i, 1, x => sel.transform.localPosition.y == x.transform.localPosition.y);

            // If there's no 'down' navigation and searchForDownSelectableAlsoDiagonally is true, search for "last item in last row"
            if (down == null && searchForDownSelectableAlsoDiagonally)
            {
                // Only applies when the last child sits on a different row than sel.
                Transform lastChild = transform.GetChild(transform.childCount - 1);
                if (lastChild.localPosition.y != sel.transform.localPosition.y)
                {
                    down = lastChild.GetComponent<Selectable>();
                }
            }

			// Where no neighbour exists, the link passes through to this component's own
			// navigation.
			sel.navigation = new Navigation
			{
				mode = Navigation.Mode.Explicit,
				selectOnLeft = (!left ? navigation.selectOnLeft : left),
				selectOnRight = (!right ? navigation.selectOnRight : right),
				selectOnUp = (!up ? navigation.selectOnUp : up),
				selectOnDown = (!down ? navigation.selectOnDown : down),
			};

			//If we are on the edge, store as a target for external navigation
			if (m_top == navigation.selectOnDown)
			{
				m_top = sel;
			}
			m_bottom = sel;
		}
	}

	/// <summary>
	/// Steps from startId in direction dir, skipping ineligible children. Returns the nearest child
	/// that passes comparitor, or null at either end.
	/// </summary>
	public Selectable FindMatch(Selectable sel, int startId, int dir, System.Func<Selectable, bool> comparitor)
	{
		for (int i = startId + dir; i >= 0 && i < transform.childCount; i += dir)
		{
			Selectable comp = transform.GetChild(i).GetComponent<Selectable>();
			if (!IsEligible(comp))
			{
				continue;
			}

			if (comparitor(comp))
			{
				return comp;
			}
		}
		return null;
	}
}
