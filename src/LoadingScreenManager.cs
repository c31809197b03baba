/*
 * Chooses which LoadingScreenContext shows a load and hands the load to it. Awake falls back to
 * the default context, and each LoadScene hides the current one and picks by CareerModeToLoad,
 * with -1 meaning the default.
 */
using PCBS;
using UnityEngine.SceneManagement;

public class LoadingScreenManager : Singleton<LoadingScreenManager>
{
	[UnityEngine.SerializeField]
	private LoadingScreenContext m_defaultContext;

	[UnityEngine.SerializeField]
	private LoadingScreenContext[] m_contexts;

	private LoadingScreenContext m_currentContext;

	protected override void Awake()
	{
		base.Awake();
		if (!m_currentContext)
		{
			m_currentContext = m_defaultContext;
		}
		m_currentContext.gameObject.SetActive(value: true);
	}

	public void LoadScene(string scene, bool isWorkshopScene)
	{
		SetCurrentContext();
		m_currentContext.LoadScene(scene, isWorkshopScene);
	}

	private void SetCurrentContext()
	{
		m_currentContext.gameObject.SetActive(value: false);
		int careerModeToLoad = Singleton<CareerModeManager>.Instance.CareerModeToLoad;
		// If no context's ID matches, the previous current context stays in use and is
		// reactivated.
		if (careerModeToLoad != -1)
		{
			LoadingScreenContext[] contexts = m_contexts;
			foreach (LoadingScreenContext loadingScreenContext in contexts)
			{
				if (loadingScreenContext && (int)loadingScreenContext.GetID() == careerModeToLoad)
				{
					m_currentContext = loadingScreenContext;
					break;
				}
			}
		}
		else
		{
			m_currentContext = m_defaultContext;
		}
		m_currentContext.gameObject.SetActive(value: true);
	}
}
