/*
 * Each LateUpdate, disables the main camera while any cut-scene camera is enabled and active in
 * the hierarchy, and re-enables it once none is.
 */
using UnityEngine;

namespace ElraTor
{
	public class ArenaCameraManager : MonoBehaviour
	{
		private void LateUpdate()
		{
			bool anyCutSceneCameraActive = false;
			for (int i = 0; i < this.m_cutSceneCameras.Length; i++)
			{
				if (this.m_cutSceneCameras[i].isActiveAndEnabled && this.m_cutSceneCameras[i].gameObject.activeInHierarchy)
				{
					anyCutSceneCameraActive = true;
					break;
				}
			}
			this.m_mainCamera.enabled = !anyCutSceneCameraActive;
		}

		[SerializeField]
		private Camera m_mainCamera;

		[SerializeField]
		private Camera[] m_cutSceneCameras;
	}
}
