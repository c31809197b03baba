/*
 * Drives the main menu: Start wires the buttons, finds the options and load menus under the HUD
 * and applies the active MenuContext's colour and buttons. Career, free-build and tutorial choices
 * push a UI state through GameController, show a confirmation MessageBox first, or start a load.
 * The tutorial path takes a screenshot before handing the scene to LoadingScreenManager.
 */
using I2.Loc;
using PCBS;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public Button freePlay;

	public Button howToBuildAPC;

	public Button showUpdates;

	public UnityEngine.SceneManagement.Scene freePlayScene;

	public GameObject mainMenu;

	public OptionsMenu optionsMenu;

	public GameObject menuCanvas;

	public GameObject hud;

	public GameObject continueOptions;

	public GameObject socialGlobal;

	public GameObject socialChina;

	public MenuContext m_context;

	public SaveLoadMenu loadMenu;

	public WorkshopSelectionMenu workshopSelectionMenu;

	[SerializeField]
	private Text[] m_textsAffectedByColorTheme;

	[SerializeField]
	private Image[] m_imagesAffectedByColorTheme;

	private void Start()
	{
		GameController.Get().SetCurrentState(new UIState(base.gameObject, delegate
		{
		}));
		optionsMenu = hud.GetComponentInChildren<OptionsMenu>(includeInactive: true);
		loadMenu = hud.GetComponentInChildren<SaveLoadMenu>(includeInactive: true);
		string saveDir = SaveLoadSystem.s_saveDir;
		if (!Directory.Exists(saveDir))
		{
			Directory.CreateDirectory(saveDir);
		}
		freePlay.onClick.AddListener(PlayFree);
		howToBuildAPC.onClick.AddListener(PlayHowToBuildAPC);
		showUpdates.gameObject.SetActive(value: false);
		InitContext();
		// The invalid-saves popup appears while the stored count is below 7; its callback writes
		// 7, so once dismissed it is not shown on later starts.
		if (SaveLoadSystem.s_invalidSaveGamesExist && PlayerPrefs.GetInt("ShownInvalidDialogue", 0) < 7)
		{
			MessageBox.Show(ScriptLocalization.Menu.InvalidSavesPopupTitle, ScriptLocalization.Menu.InvalidSavesPopup, delegate
			{
				PlayerPrefs.SetInt("ShownInvalidDialogue", 7);
			}, twoButtons: false, null);
		}
		CacheResources.ClearCache();
	}

	private void OnEnable()
	{
		// Clears any screenshot kept from an earlier tutorial launch;
		// TakeScreenshotAndLoadHowToBuildAPC sets it again.
		Singleton<LevelLoadPersistency>.Instance.MainMenuScreenshot = null;
		RefreshSocialUI();
	}

	public void SetContext(MenuContext context)
	{
		m_context = context;
		// Each call adds further listeners to the given context's buttons and recolours the themed
		// texts and images.
		InitContext();
	}

	private void InitContext()
	{
		if (m_context != null)
		{
			m_context.options.onClick.AddListener(ShowOptions);
			m_context.exit.onClick.AddListener(ExitGame);
			SetColorTheme(m_context.m_colorTheme);
		}
	}

	private void SetColorTheme(Color newColor)
	{
		for (int i = 0; i < m_textsAffectedByColorTheme.Length; i++)
		{
			// Null entries in either array are skipped.
			if (m_textsAffectedByColorTheme[i] != null)
			{
				m_textsAffectedByColorTheme[i].color = newColor;
			}
		}
		for (int j = 0; j < m_imagesAffectedByColorTheme.Length; j++)
		{
			if (m_imagesAffectedByColorTheme[j] != null)
			{
				m_imagesAffectedByColorTheme[j].color = newColor;
			}
		}
	}

	public void PlayCareer(GameMode gameMode, bool hard)
	{
		LevelLoadPersistency lLP = Singleton<LevelLoadPersistency>.Instance;
		string warning = string.Empty;
		// The difficulty flag is stored before any prompt, so it is in place whichever path starts
		// the game.
		lLP.startHardCareer = hard;
		if (hard)
		{
			warning = ScriptLocalization.Menu.HardModeWarning;
		}
		lLP.startStoryDLC = false;
		// An existing autosave for this mode and difficulty adds the new-game warning; with hard
		// mode both warnings join with a blank line, e.g. HardModeWarning + "\n\n" +
		// NewGameWarning.
		string autoSavePath = SaveLoadSystem.s_saveDir + "/" + SaveLoadSystem.GetAutoSaveFileName(gameMode, hard);
		if (File.Exists(autoSavePath))
		{
			if (!string.IsNullOrEmpty(warning))
			{
				warning += "\n\n";
			}
			warning += ScriptLocalization.Menu.NewGameWarning;
		}
		bool chooseWorkshop = WorkshopManager.IsSwapActive;
		// The esports DLC always starts in its starter workshop with the story flag set, and skips
		// workshop selection even when swapping is active.
		if (gameMode == GameMode.DLC_ESPORTS)
		{
			Singleton<WorkshopManager>.Instance.WorkshopToLoad = "Workshop_DLC1_Starter";
			lLP.startStoryDLC = true;
			chooseWorkshop = false;
		}
		if (chooseWorkshop)
		{
			workshopSelectionMenu.Init(WorkshopSelectionMenu.Mode.CareerNewGame);
			// With a warning, the selection menu opens only after the player confirms the
			// two-button box; declining runs no callback.
			if (!string.IsNullOrEmpty(warning))
			{
				MessageBox.Show(string.Empty, warning, delegate
				{
					GameController.Get().SetCurrentState(new UIState(workshopSelectionMenu.gameObject, delegate
					{
						workshopSelectionMenu.OnBack();
					}));
				}, twoButtons: true, null);
			}
			else
			{
				GameController.Get().SetCurrentState(new UIState(workshopSelectionMenu.gameObject, delegate
				{
					workshopSelectionMenu.OnBack();
				}));
			}
		}
		else if (!string.IsNullOrEmpty(warning))
		{
			MessageBox.Show(string.Empty, warning, delegate
			{
				lLP.StartNewGame(false);
			}, twoButtons: true, null);
		}
		else
		{
			lLP.StartNewGame(false);
		}
	}

	public void ShowLoadMenu(GameMode gameMode)
	{
		GameController.Get().SetCurrentState(new UIState(loadMenu.gameObject, null));
		loadMenu.Open(gameMode, forSave: false);
	}

	public void ContinueCareer(GameMode gameMode)
	{
		// Takes the first save whose header mode matches, in the order GetSaveGames returns them.
		SaveLoadSystem.SaveGameInfo saveGameInfo = Enumerable.FirstOrDefault(SaveLoadSystem.GetSaveGames(), (SaveLoadSystem.SaveGameInfo x) => x.m_header.m_gameMode == gameMode);
		if (saveGameInfo != null)
		{
			Singleton<LevelLoadPersistency>.Instance.LoadGameFromDir(saveGameInfo.m_info.Name, saveGameInfo.m_header.m_scene);
		}
		else
		{
			UnityEngine.Debug.LogError("Can't find any game to load");
		}
	}

	private void PlayHowToBuildAPC()
	{
		// -1 makes LoadingScreenManager use its default loading screen.
		Singleton<CareerModeManager>.Instance.CareerModeToLoad = -1;
		StartCoroutine(TakeScreenshotAndLoadHowToBuildAPC());
	}

	private void PlayFree()
	{
		Singleton<CareerModeManager>.Instance.CareerModeToLoad = -1;
		// Without workshop swapping this only resets the career mode.
		if (WorkshopManager.IsSwapActive)
		{
			workshopSelectionMenu.Init(WorkshopSelectionMenu.Mode.FreeBuild);
			GameController.Get().SetCurrentState(new UIState(workshopSelectionMenu.gameObject, delegate
			{
				workshopSelectionMenu.OnBack();
			}));
		}
	}

	private void ShowOptions()
	{
		// Options open only while the main menu object is itself active.
		if (base.gameObject.activeSelf)
		{
			GameController.Get().SetCurrentState(new UIState(optionsMenu.gameObject, delegate
			{
				optionsMenu.OnBack(showCredits: false);
			}));
		}
	}

	private void ExitGame()
	{
		Application.Quit();
	}

	private IEnumerator TakeScreenshotAndLoadHowToBuildAPC()
	{
		// Waiting for end of frame lets the frame finish rendering before the capture.
		yield return new WaitForEndOfFrame();
		Singleton<LevelLoadPersistency>.Instance.MainMenuScreenshot = HiResScreenShots.CaptureScreenshotToTexture2D();
		string sceneName = "HowToBuildAPC_V2".ToString();
		Singleton<LoadingScreenManager>.Instance.LoadScene(sceneName, isWorkshopScene: false);
	}

	private void RefreshSocialUI()
	{
		// Region code CN shows the China social panel and hides the global one; any other region
		// does the reverse.
		bool active = LocalizationManager.CurrentRegionCode == "CN";
		socialGlobal.SetActive(!active);
		socialChina.SetActive(active);
	}
}
