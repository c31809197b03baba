/*
 * Hides the backstage root on Awake; Show then toggles it by activating or deactivating that
 * object.
 */
using UnityEngine;

namespace ElraTor
{
	public class ArenaHalfTimeBackstageAnimation : MonoBehaviour
	{
		private void Awake()
		{
			this.Show(false);
		}

		public void Show(bool _show)
		{
			this.m_root.SetActive(_show);
		}

		[SerializeField]
		private GameObject m_root;
	}
}
