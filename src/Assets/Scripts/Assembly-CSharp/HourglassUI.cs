/*
 * Splits one progress value between two fill images, draining the top image as the bottom one
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class HourglassUI : MonoBehaviour
{
	[SerializeField]
	private Image m_top;

	[SerializeField]
	private Image m_bottom;

	public void SetProgress(float t)
	{
		// For example, t 0.25 gives top 0.75 and bottom 0.25.
		m_top.fillAmount = 1f - t;
		m_bottom.fillAmount = t;
	}
}
