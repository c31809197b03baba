/*
 * Deactivates its own game object as soon as Awake runs.
 */
using UnityEngine;

public class DisableOnStart : MonoBehaviour {

	void Awake () {
		gameObject.SetActive(false);
	}
}
