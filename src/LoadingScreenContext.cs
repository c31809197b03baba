/*
 * Shows a full-screen loading overlay while a scene loads asynchronously. LoadScene turns the
 * visuals on and starts LoadASync, which blocks input, fades the background in over 1.5 seconds
 * through FadeGroup, waits for the load, then fades background, logo and fan out and hides
 * everything again. m_loading is true for the whole coroutine, and Update spins the fan while it
 * is.
 */
using PCBS;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenContext : MonoBehaviour
{
	private const float TRANSITION_DURATION = 1.5f;

	[SerializeField]
	private CareerID m_id;

	[SerializeField]
	private Image m_background;

	[SerializeField]
	private Image m_fan;

	[SerializeField]
	private Image m_fanBack;

	[SerializeField]
	private GameObject m_logoParent;

	[SerializeField]
	private Image m_logo;

	[SerializeField]
	private GameObject m_overlay;

	[Header("Fading transition")]
	[SerializeField]
	private float m_fadeTime;

	[SerializeField]
	private Image[] m_imagesToFade;

	private bool m_loading;

	private void Awake()
	{
		SetAllActive(active: false);
	}

	public CareerID GetID()
	{
		return m_id;
	}

	private void SetAllActive(bool active)
	{
		m_background.gameObject.SetActive(active);
		m_fan.gameObject.SetActive(active);
		m_fanBack.gameObject.SetActive(active);
		m_logoParent.SetActive(active);
		// The overlay is optional; the other four references must be assigned.
		if (m_overlay != null)
		{
			m_overlay.SetActive(active);
		}
	}

	private void StartFadeTransition()
	{
		for (int i = 0; i < m_imagesToFade.Length; i++)
		{
			UIUtils.CrossFadeAlphaFixed(m_imagesToFade[i], fadeIn: true, m_fadeTime);
		}
	}

	public void LoadScene(string scene, bool isWorkshopScene)
	{
		m_loading = true;
		SetAllActive(active: true);
		MenuContext menuContext = Object.FindObjectOfType<MenuContext>();
		if (menuContext)
		{
			menuContext.m_logo.SetActive(value: false);
		}
		StartCoroutine(LoadASync(scene, isWorkshopScene));
	}

	private IEnumerator FadeGroup(float from, float to, float duration)
	{
		// Fading up touches only the background, so logo and fan stay at full alpha; fading down
		// fades them with it. t grows by unscaled frame time over duration, so with 1.5 s at 60
		// fps it rises about 0.011 per frame and ends after roughly 90 frames, even while time is
		// paused.
		SetAlpha(from, to > from);
		float t = 0f;
		while (t < 1f)
		{
			yield return new WaitForEndOfFrame();
			t += Time.unscaledDeltaTime / duration;
			SetAlpha(from + t * (to - from), to > from);
		}
		// t usually overshoots 1, so the exact end value is set last.
		SetAlpha(to, to > from);
	}

	private IEnumerator LoadASync(string scene, bool isWorkshopScene)
	{
		EventSystem.current.SetSelectedGameObject((GameObject)null);
		yield return null;
		PCBSInput.m_isInputEnabled = false;
		yield return FadeGroup(0f, 1f, TRANSITION_DURATION);
		if (isWorkshopScene)
		{
			// For workshop scenes the scene argument is ignored and the name comes from
			// WorkshopManager.
			string workshopToLoad = Singleton<WorkshopManager>.Instance.WorkshopToLoad;
			AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(workshopToLoad);
			while (!asyncLoad.isDone)
			{
				yield return null;
			}
		}
		else
		{
			AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene);
			while (!asyncLoad.isDone)
			{
				yield return null;
			}
		}
		if (GameController.IsElratorDLC())
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		yield return FadeGroup(1f, 0f, TRANSITION_DURATION);
		m_loading = false;
		PCBSInput.m_isInputEnabled = true;
		SetAllActive(active: false);
		// The fade-out left these at zero and the fade-in raises only the background, so they are
		// reset here or the next load would show them invisible.
		SetImageAlpha(m_logo, 1f);
		SetImageAlpha(m_fan, 1f);
		SetImageAlpha(m_fanBack, 1f);
	}

	private void Update()
	{
		if (m_loading)
		{
			m_fan.transform.eulerAngles += new Vector3(0f, 0f, 360f * Time.unscaledDeltaTime);
		}
	}

	private void SetAlpha(float a, bool fadeUp)
	{
		Color color = new Color(1f, 1f, 1f, a);
		m_background.color = color;
		if (!fadeUp)
		{
			SetImageAlpha(m_logo, a);
			SetImageAlpha(m_fan, a);
			SetImageAlpha(m_fanBack, a);
		}
	}

	private void SetImageAlpha(Image image, float a)
	{
		Color color = image.color;
		color.a = a;
		image.color = color;
	}
}
