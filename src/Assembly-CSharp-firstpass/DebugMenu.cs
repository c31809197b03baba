/*
 * A MonoBehaviour that only exposes a FreeMovement field, freeCamera.
 */
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
	public FreeMovement freeCamera;
}
