/*
 * Debug helper whose Awake frees and shows the mouse cursor and whose public handlers load a named
 * scene through the loading screen manager.
 */
using PCBS;
using UnityEngine;

namespace ElraTor
{
	public class ElraTorDebugLoadWorkshop : MonoBehaviour
	{
		private void Awake()
		{
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		private void LoadWorkshopByID(int _id)
		{
			WorkshopManager.WorkshopData workshopData;
			bool workshopByID = Singleton<WorkshopManager>.Instance.GetWorkshopByID(_id, out workshopData);
			// An unknown id loads nothing; for a found workshop, its scene name is stored as the
			// one to load before a new game starts.
			if (!workshopByID)
			{
				return;
			}
			Singleton<WorkshopManager>.Instance.WorkshopToLoad = workshopData.sceneName;
			LevelLoadPersistency instance = Singleton<LevelLoadPersistency>.Instance;
			instance.StartNewGame(false);
		}

		private void LoadSceneByName(string _name)
		{
			Singleton<LoadingScreenManager>.Instance.LoadScene(_name, false);
		}

		public void OnNextWorkshop()
		{
			this.LoadSceneByName(this.m_nextSceneName);
		}

		public void OnUniqueWorkshop()
		{
			this.LoadSceneByName(this.m_uniqueSceneName);
		}

		public string m_nextSceneName;

		public string m_uniqueSceneName;
	}
}
