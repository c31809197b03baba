/*
 * Forces an immediate layout rebuild of a UI hierarchy. It updates canvases, then recurses through
 * every descendant, children before parents, so each parent's layout groups, size fitters and
 * height matchers see sizes its children have already recalculated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
	public static class UIHelper
	{
		public static void UpdateLayout(Transform xform)
		{
			Canvas.ForceUpdateCanvases();
			UIHelper.UpdateLayout_Internal(xform);
		}

		private static void UpdateLayout_Internal(Transform xform)
		{
			// A null transform ends this branch quietly.
			if (xform == null || xform.Equals(null))
			{
				return;
			}
			for (int i = 0; i < xform.childCount; i++)
			{
				Transform child = xform.GetChild(i);
				UIHelper.UpdateLayout_Internal(child);
			}
			foreach (LayoutGroup layoutGroup in xform.GetComponents<LayoutGroup>())
			{
				layoutGroup.CalculateLayoutInputVertical();
				layoutGroup.CalculateLayoutInputHorizontal();
			}
			foreach (ContentSizeFitter contentSizeFitter in xform.GetComponents<ContentSizeFitter>())
			{
				contentSizeFitter.SetLayoutVertical();
				contentSizeFitter.SetLayoutHorizontal();
			}
			foreach (UIMatchHeightOfChildren uimatchHeightOfChildren in xform.GetComponents<UIMatchHeightOfChildren>())
			{
				uimatchHeightOfChildren.ForceRefresh();
			}
		}
	}
}
