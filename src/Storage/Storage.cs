/*
 * Shows every computer in the workshop's storage as a card. Populate destroys the old cards, adds
 * one StoredPC per saved computer, and shows the empty message when there are none.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storage : MonoBehaviour
{
	public GameObject storageRoomUI;
	public StoredPC computerDisplayPrefab;
	public GameObject empty;
	public RectTransform contentParent;

	public void Populate()
	{
		gameObject.SetActive( true );

		// clear all out
		foreach( Transform child in contentParent )
		{
			Destroy( child.gameObject );
		}

		var workshop = WorkshopController.Get();
		var sls = workshop.slsys;

		foreach( var computer in sls.localSaveGame.computersInStorage )
		{
			Instantiate( computerDisplayPrefab, contentParent ).Init( computer );
		}

		empty.SetActive( sls.localSaveGame.computersInStorage.Count == 0 );
	}

	public void Back()
	{
		GameController.Get().GoToPreviousState();
	}
}
