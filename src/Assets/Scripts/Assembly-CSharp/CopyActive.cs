/*
 * Switches this object off as soon as m_source is inactive. It never switches it back on.
 */
using UnityEngine;

public class CopyActive : MonoBehaviour
{
	public GameObject m_source;

	private void Update()
	{
		if (!m_source.activeSelf)
		{
			base.gameObject.SetActive(false);
		}
	}
}
