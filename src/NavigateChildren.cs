using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create graph based on all eligible children
/// All eligible children will be positioned vertically (line-style)
/// </summary>
public class NavigateChildren : CustomNavigation
{
	public override void UpdateNavigation()
	{
		//Store the new up and down responses
		Selectable onUp = navigation.selectOnUp;
		Selectable onDown = navigation.selectOnDown;
		// m_top stays equal to onDown until the first eligible child is found.
		m_top = onDown;
		m_bottom = onDown;

		// GetComponentsInChildren also returns this object, so it is filtered out.
		Selectable[] comps = GetComponentsInChildren<Selectable>().Where(x => x != this && IsEligible(x)).ToArray();

		for (int i = 0; i < comps.Length; i++)
		{
			// Example with children A, B, C: A's up is this control's up, A's down is B, and C's
			// down is this control's down.
			comps[i].navigation = new Navigation
			{
				mode = Navigation.Mode.Explicit,
				selectOnUp = onUp,
				selectOnDown = (i < comps.Length - 1 ? comps[i + 1] : onDown)
			};

			onUp = comps[i];
			if (m_top == onDown)
			{
				m_top = onUp;
			}
			m_bottom = onUp;
		}
	}
}
