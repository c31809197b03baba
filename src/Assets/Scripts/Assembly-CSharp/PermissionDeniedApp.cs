/*
 * Closes the window frame that contains this app when OnClose is invoked.
 */
using UnityEngine;

public class PermissionDeniedApp : MonoBehaviour
{
	public void OnClose()
	{
		base.GetComponentInParent<WindowFrame>().OnClose();
	}
}
