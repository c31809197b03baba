/*
 * Holds only a serialized reference to the standard debug menu root object.
 */
using UnityEngine;

namespace ElraTor
{
	public class ElraTorDebugMenu : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_standardDebugMenuRoot;
	}
}
