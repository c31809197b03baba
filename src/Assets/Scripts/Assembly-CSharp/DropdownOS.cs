/*
 * A Dropdown whose popup is shown under the enclosing OS object instead of on its own canvas.
 * CreateDropdownList strips the list's Canvas, raycaster and item scripts and remembers it.
 * CreateBlocker then builds a transparent full-area click catcher under the OS transform and moves
 * the list into it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownOS : Dropdown
{
	private GameObject m_dropDown;

	protected override GameObject CreateBlocker(Canvas rootCanvas)
	{
		GameObject gameObject = new GameObject("Blocker");
		// Layer 5 is Unity's built-in UI layer.
		gameObject.layer = 5;
		RectTransform rectTransform = gameObject.AddComponent<RectTransform>();
		rectTransform.SetParent(GetComponentInParent<OS>().transform, false);
		rectTransform.anchorMin = Vector3.zero;
		rectTransform.anchorMax = Vector3.one;
		rectTransform.sizeDelta = Vector2.zero;
		gameObject.AddComponent<Image>().color = Color.clear;
		// A click anywhere on the blocker closes the dropdown.
		gameObject.AddComponent<Button>().onClick.AddListener(base.Hide);
		// Uses the list stored by CreateDropdownList, so the list must be created before the
		// blocker. Positions are kept in world space.
		m_dropDown.transform.SetParent(gameObject.transform, true);
		return gameObject;
	}

	protected override GameObject CreateDropdownList(GameObject template)
	{
		GameObject gameObject = base.CreateDropdownList(template);
		DropdownItem[] componentsInChildren = gameObject.GetComponentsInChildren<DropdownItem>(true);
		foreach (DropdownItem dropdownItem in componentsInChildren)
		{
			Object.Destroy(dropdownItem);
		}
		// The raycaster goes first because it requires the Canvas. Removal is immediate so the
		// Canvas can be removed right after.
		Object.DestroyImmediate(gameObject.GetComponent<GraphicRaycaster>());
		Object.DestroyImmediate(gameObject.GetComponent<Canvas>());
		m_dropDown = gameObject;
		return gameObject;
	}
}
