using UnityEngine;
using Rewired.UI.ControlMapper;

public class DebugMenu : MonoBehaviour
{
	public FreeMovement freeCamera;
}
