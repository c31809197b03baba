using UnityEngine;
using cakeslice;

public class MultiOutline : MonoBehaviour
{
	// Outlines every visible renderer of this object and its children in one colour; OFF hides them.
	public void SetColor(int color)
	{
		foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
		{
			CustomOutline outline = rend.GetComponent<CustomOutline>();
			if (!outline)
			{
				if (color == CustomOutline.OFF)
				{
					continue;
				}
				outline = rend.gameObject.AddComponent<CustomOutline>();
			}
			outline.enabled = color != CustomOutline.OFF && rend.enabled;
			if (color != CustomOutline.OFF)
			{
				outline.color = color;
			}
		}
	}
}
