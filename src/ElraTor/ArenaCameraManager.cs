using UnityEngine;

namespace ElraTor
{
	public class ArenaCameraManager : MonoBehaviour
	{
		private void LateUpdate()
		{
			bool flag = false;
			for (int i = 0; i < this.m_cutSceneCameras.Length; i++)
			{
				if (this.m_cutSceneCameras[i].isActiveAndEnabled && this.m_cutSceneCameras[i].gameObject.activeInHierarchy)
				{
					flag = true;
					break;
				}
			}
			this.m_mainCamera.enabled = !flag;
		}

		[SerializeField]
		private Camera m_mainCamera;

		[SerializeField]
		private Camera[] m_cutSceneCameras;
	}
}
