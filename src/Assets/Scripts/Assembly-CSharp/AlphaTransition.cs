/*
 * Fades a CanvasGroup in about one second after SetVisible asks for it, and fades it out and
 * deactivates the object when asked to hide. m_timer moves up or down by m_dTimer each frame, and
 * alpha follows the last 0.1 of that range.
 */
using UnityEngine;

public class AlphaTransition : MonoBehaviour
{
	private CanvasGroup m_group;

	private float m_timer;

	private float m_dTimer;

	private const float m_appearDelay = 1f;

	private const float m_appearDuration = 0.1f;

	private MonoBehaviour m_focus;

	public void Awake()
	{
		m_group = GetComponent<CanvasGroup>();
		m_group.alpha = 0f;
		base.gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		m_group.alpha = 0f;
	}

	public void Update()
	{
		// A zero rate means no transition is running. A rate of +1 is showing and -1 is hiding.
		if (m_dTimer != 0f)
		{
			m_timer += Time.deltaTime * m_dTimer;
			// While hiding, the object switches itself off once the timer passes 0, about one
			// second after alpha reached 0.
			if (m_timer < 0f)
			{
				m_dTimer = 0f;
				m_timer = 0f;
				base.gameObject.SetActive(false);
			}
			else if (m_timer > 1f + m_appearDuration)
			{
				m_dTimer = 0f;
				m_group.alpha = 1f;
				m_timer = 1f + m_appearDuration;
			}
			else
			{
				// Alpha stays 0 for the first second, then ramps up over 0.1 s. For example, timer
				// 1.05 gives alpha 0.5.
				m_group.alpha = Mathf.Clamp((m_timer - 1f) / m_appearDuration, 0f, 1f);
			}
		}
	}

	public void SetVisible(MonoBehaviour focus)
	{
		m_focus = focus;
		// The group is shown only for a non-null focus while the game's UI is showing. Any other
		// call starts hiding.
		if (focus != null && GameController.Get().isUIShowing)
		{
			m_dTimer = 1f;
			base.gameObject.SetActive(true);
		}
		else
		{
			m_dTimer = -1f;
		}
	}

	public bool VisibleFor(MonoBehaviour focus)
	{
		return m_focus == focus;
	}

	public void SkipTransition()
	{
		// Stops the timer where it is without moving it to its end value.
		m_group.alpha = 1f;
		m_dTimer = 0f;
	}
}
