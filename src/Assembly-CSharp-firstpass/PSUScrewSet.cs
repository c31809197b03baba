/*
 * A MonoBehaviour tagging a screw set with the PSUSize it fits.
 */
using UnityEngine;

public class PSUScrewSet : MonoBehaviour
{
	public PSUSize m_forPSU;
}
