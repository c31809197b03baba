/*
 * Each LateUpdate, and in edit mode too, sets its RectTransform's height to the sum of its listed
 * children's heights; ForceRefresh does the same on demand.
 */
using UnityEngine;

namespace ElraTor
{
	[ExecuteAlways]
	public class UIMatchHeightOfChildren : MonoBehaviour
	{
		public void ForceRefresh()
		{
			this.Refresh();
		}

		private void Refresh()
		{
			if (this.m_rectTransform == null)
			{
				return;
			}
			float totalHeight = 0f;
			for (int i = 0; i < this.m_children.Length; i++)
			{
				// Null or inactive children are skipped, so heights 40 and 60 plus an inactive 30
				// give 100.
				if (!(this.m_children[i] == null) && this.m_children[i].gameObject.activeInHierarchy)
				{
					totalHeight += this.m_children[i].sizeDelta.y;
				}
			}
			Vector2 sizeDelta = this.m_rectTransform.sizeDelta;
			sizeDelta.y = totalHeight;
			this.m_rectTransform.sizeDelta = sizeDelta;
		}

		public void LateUpdate()
		{
			this.Refresh();
		}

		public RectTransform m_rectTransform;

		public RectTransform[] m_children;
	}
}
