/*
 * Scene-wide singleton that owns the UI state stack, per-frame input, the active camera, the
 * tutorial queue, pause flags and a few cached part choices. SetCurrentState exits the current
 * state and pushes it onto a stack. GoToPreviousState exits and destroys the current state and
 * pops the previous one. Both transitions first run OnStateChange, which cancels a pending long
 * press and marks the frame as changed. Update clears that mark, ticks the current state, then
 * turns menu or exit presses into GoBack, which does nothing in a frame where the state already
 * changed. It also supplies a shared raycast-hit comparer that orders hits by distance but lets a
 * tiny collider win over a nearby larger one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PCBS;
using Rewired;
using ElraTor;

public class GameController : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key under which Awake stores the running build's version.
	/// </summary>
	public static string s_AppVersionKey = "ApplicationVersion";

	// Singleton
	public static GameController instance = null;

    public const float kOldScale = 0.2f;
    public const int kRaycastSize = 20;
    public const string s_VSyncPref = "VSync";

    private static CompareRaycastHits m_compareRaycastHits = null;
    /// <summary>
    /// Ordering for raycast hits, nearest first, except in one case. When both colliders have
    /// bounds size squared under 0.15, at least one is under 0.01, and the hit points are within
    /// 0.1 units (squared distance under 0.01), the smaller collider goes first. This lets small
    /// parts be picked over what they sit on.
    /// </summary>
    public class CompareRaycastHits : IComparer<RaycastHit>
    {
        public CompareRaycastHits()
        {
        }

        public int Compare(RaycastHit hit1, RaycastHit hit2)
        {
            m_hit1SqrMagnitude = hit1.collider.bounds.size.sqrMagnitude;
			m_hit2SqrMagnitude = hit2.collider.bounds.size.sqrMagnitude;
            
            if (m_hit1SqrMagnitude < m_maxColSize && m_hit2SqrMagnitude < m_maxColSize)
            {
                if (m_hit1SqrMagnitude < m_smallColSize || m_hit2SqrMagnitude < m_smallColSize)
                {
                    m_offsetColDist = hit1.point - hit2.point;
                    if (m_offsetColDist.sqrMagnitude < m_maxCloseColDist)
                    {
                        // Example: hit1 bounds 0.1, hit2 bounds 0.005, points 0.05 apart (squared
                        // 0.0025). Then hit2 sorts first (returns 1) even if it is farther, unless
                        // hit2 is CPU-related or a part that cannot be uninstalled; in that case
                        // distance decides.
                        if (m_hit1SqrMagnitude > m_hit2SqrMagnitude)
                        {
                            if (IsCPU(hit2.collider) == false)
                            {
                                m_componentPC = hit2.collider.GetComponent<ComponentPC>();
                                // A collider without ComponentPC, or with one that can be
                                // uninstalled, may take priority. A fixed part falls through to
                                // distance ordering.
                                if (m_componentPC == null || m_componentPC.CanBeUninstalled())
                                {
                                    return 1;
                                }
                            }
                        }
                        else if (m_hit1SqrMagnitude < m_hit2SqrMagnitude)
                        {
                            if (IsCPU(hit1.collider) == false)
                            {
                                m_componentPC = hit1.collider.GetComponent<ComponentPC>();
                                if (m_componentPC == null || m_componentPC.CanBeUninstalled())
                                {
                                    return -1;
                                }
                            }
                        }
                    }
                }
            }

            // Fallback for every other case: ascending hit distance, with equal distances
            // comparing as 0.
            if (hit1.distance > hit2.distance)
            {
                return 1;
            }
            else if (hit1.distance < hit2.distance)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A collider counts as CPU if it carries a CPU component or a pin named CPUShield or
        /// CPUHandle. Such colliders never win by size.
        /// </summary>
        bool IsCPU(Collider collider)
        {
            if (collider.GetComponent<CPU>() != null)
            {
                return true;
            }
            else
            {
				m_pinPC = collider.GetComponent<CPin>();
                if (m_pinPC != null)
                {
					if (m_pinPC.m_uiName == PinName.CPUShield || m_pinPC.m_uiName == PinName.CPUHandle)
                    {
                        return true;
                    }                    
                }
            }
            return false;
        }
    } // end of CompareRaycastHits

    /// <summary>
    /// Lazily creates one comparer shared by every caller. It has no fields of its own but writes
    /// GameController's static scratch fields on each Compare.
    /// </summary>
    public static CompareRaycastHits CompareRayHits
    {
		get
		{
            if (m_compareRaycastHits == null)
            {
                m_compareRaycastHits = new CompareRaycastHits();
            }
            return m_compareRaycastHits;
		}
	}

    /// <summary>
    /// Checked only by PauseGame. SetPaused and UnpauseGame set the flag regardless.
    /// </summary>
    public bool allowPause = true;

    [HideInInspector]
	public bool paused;

    /// <summary>
    /// Lowest frame-rate target ApplyVSync will set.
    /// </summary>
    const int ktargetFrameRate = 120;

    /// <summary>
    /// Handle of the running long-press coroutine, kept so OnStateChange can stop it.
    /// </summary>
    Coroutine m_longPress = null;
	public Image loadIndicator;

    public GameMode m_gameMode;
    public SoundPlayer m_soundPlayer;

    public string m_applicationVersion
    {
        get;
        private set;
    }

    public bool BackInputButtonEnabled
    {
        get;
        set;
    }
    
    public void ShowDebugMenu()
	{
        UIState state = new UIState(CommonUI.debugMenu.gameObject);
        state.SetBackButton( false );
        SetCurrentState(state);
	}

	PartDesc m_cableType = null;
	/// <summary>
	/// Caches the first CABLE part in the parts database on first use. First throws if none exists.
	/// SetCableType replaces the cached value.
	/// </summary>
	public PartDesc GetCableType()
	{
		if (m_cableType == null)
		{
			m_cableType = PartsDatabase.GetAllParts().First((PartDesc x) => { return x.m_type == PartDesc.Type.CABLE; });
		}
		return m_cableType;
	}

    public void SetCableType(PartDesc cableType)
    {
        m_cableType = cableType;
    }

    PartDesc m_pipeType = null;
    /// <summary>
    /// Defaults to the part WC_PIPE_FLEXIBLE_CLEAR until SetPipeType chooses another.
    /// </summary>
    public PartDesc GetPipeType()
    {
        if ( m_pipeType == null )
        {
            m_pipeType = PartsDatabase.GetDesc("WC_PIPE_FLEXIBLE_CLEAR");
        }
        return m_pipeType;
    }

    public void SetPipeType( PartDesc pipeType )
    {
        m_pipeType = pipeType;
    }

    PartDesc m_pipeConnectorType = null;
    /// <summary>
    /// Prefers the first pipe connector held in the career inventory and falls back to the first
    /// one in the parts database. The choice is cached until SetPipeConnectorType replaces it.
    /// </summary>
    public PartDesc GetPipeConnectorType()
    {
        if ( m_pipeConnectorType == null )
        {
            PartInstance connector = CareerStatus.Get().GetInventory().FirstOrDefault( ( PartInstance x ) => { return x.GetPart().m_type == PartDesc.Type.PIPE_CONNECTORS; } );
            m_pipeConnectorType = connector != null ? connector.GetPart() : PartsDatabase.GetAllParts().First( ( PartDesc x ) => { return x.m_type == PartDesc.Type.PIPE_CONNECTORS; } );
        }
        return m_pipeConnectorType;
    }

    public void SetPipeConnectorType( PartDesc pipeConnectorType )
    {
        m_pipeConnectorType = pipeConnectorType;
    }

    /// <summary>
    /// Set by OnStateChange and cleared at the start of each Update, so it is true only after a
    /// state change during the current frame.
    /// </summary>
    bool m_newState = false;
	/// <summary>
	/// Does nothing in a frame where the state already changed, so one input cannot open a state
	/// and back out of it at once. Otherwise the current state may consume the exit through
	/// HandleExit. If it does not, or _ignoreHandleExit is set, the previous state is restored when
	/// one exists.
	/// </summary>
	void GoBackInternal( bool _ignoreHandleExit = false )
	{
		if (!m_newState && m_currentState != null)
		{
			if (!_ignoreHandleExit && m_currentState.HandleExit())
			{
				//Nothing else to do
			}
			else if (m_previousState.Count > 0)
			{
				GoToPreviousState();
			}
		}
    }

    void GoBack()
    {
        GoBackInternal(false);
    }

    public void GoBackExternal()
    {
        GoBack();
    }

    // Goes back to the previous state, IGNORING the HandleExit() of the state we are currently in!
    public void ForceGoBackExternal()
    {
        // Clearing the flag lets a forced back work even right after a state change in this frame.
        m_newState = false;
        GoBackInternal(true);
    }

    bool m_usingFreeCam = false;
    /// <summary>
    /// Switching on activates freeCam and then makes SetCamera ignore requests. Switching off only
    /// clears the flag, so freeCam stays active until the next SetCamera call picks another camera.
    /// </summary>
    public void ToggleFreeCam(Camera freeCam)
    {
        if (m_usingFreeCam)
        {
            m_usingFreeCam = false;
        }
        else
        {
            SetCamera(freeCam);
            m_usingFreeCam = true;
        }
    }

	Camera m_activeCamera = null;
	public void SetCamera( Camera newCamera )
	{
        //Do nothing if we are using the free cam and tries to switch
        if(m_usingFreeCam)
        {
            return;
        }

		// Keeps one camera GameObject active: the old one is deactivated before the new one is
		// activated. Setting the same camera again does nothing.
		if (m_activeCamera != newCamera)
		{
			if (m_activeCamera)
			{
				m_activeCamera.gameObject.SetActive (false);
			}
			
			m_activeCamera = newCamera;
			m_activeCamera.gameObject.SetActive (true);
		}
	}

    void LateUpdate()
    {
        if (m_currentState != null)
        {
            m_currentState.LateTick();
        }
    }

	/// <summary>
	/// UI roots registered through AddUI. SetUIShowing and CursorOverUI act only on these.
	/// </summary>
	List<GameObject> ui = new List<GameObject>();
	[HideInInspector]
	public bool isUIShowing = true;
	public void SetUIShowing(bool showUI)
	{
		isUIShowing = showUI;
		foreach( GameObject g in ui )
			g.SetActive(showUI);
	}
	
	public void AddUI(GameObject uiroot)
	{
		ui.Add(uiroot);
	}

    public void ShowSaveMenu()
	{
		CommonUI.saveMenu.Open(m_gameMode, true);
        SetCurrentState(new UIState(CommonUI.saveMenu.gameObject, () => { CommonUI.saveMenu.OnBack(); }));
	}

    /// <summary>
    /// Runs act only if the action input stays held for the whole hold time. The coroutine handle
    /// is kept so a state change can cancel it.
    /// </summary>
    public void DoAfterLongPress(System.Action act)
    {
		m_longPress = StartCoroutine(DoOnLongPressCR(act));
    }

    IEnumerator DoOnLongPressCR(System.Action act)
    {
		// Hold time in seconds: 0.3 normally, or almost none with DebugVars.s_fastWork.
		float duration = DebugVars.s_fastWork? 0.001f : 0.3f;
		// The current state's input and UI stay blocked each frame while the button is held.
		// Releasing early leaves duration above zero, so act is skipped.
		while (PCBSInput.m_action.IsHeld() && duration >= 0.0f)
        {
            m_currentState.BlockInput( true );
            m_currentState.HideUI( true );
			duration -= Time.smoothDeltaTime;
			// Fill starts at 1 - 2 * 0.3 = 0.4 and reaches 1 as duration hits 0. For example,
			// after 0.1 s the duration is 0.2 and the fill is 0.6.
			loadIndicator.fillAmount = 1.0f - 2.0f * duration;
			yield return new WaitForEndOfFrame();
        }
        loadIndicator.fillAmount = 0.0f;
        // Only a hold that used up the whole duration runs act. The extra yield waits a frame
        // before input and UI are restored.
        if (duration <= 0.0f)
		{
			act();
			yield return null;
		}
        m_currentState.BlockInput( false );
        m_currentState.HideUI( false );
    }

	public void ToggleOptions()
	{
        SetCurrentState(new UIState(CommonUI.optionsMenu.gameObject, () => { CommonUI.optionsMenu.OnBack(false); }));
	}
	
	/// <summary>
	/// Career mode asks first, since unsaved progress is lost, and loads the menu scene only from
	/// the message box callback. Other modes load it at once; esports first flags its story as
	/// quitting.
	/// </summary>
	public void GoToMainMenu()
	{
		if (m_gameMode == GameMode.CAREER)
        {
			MessageBox.Show (string.Empty, I2.Loc.ScriptLocalization.Menu.UnsavedProgressLost, () => {
				SceneManager.LoadScene ("Menu_V2");
			}, true, null, null);
		}
        else
        {
            if (m_gameMode == GameMode.DLC_ESPORTS)
            {
                EsportsStoryDLC.Instance.SetQuitting(true);
            }
            SceneManager.LoadScene("Menu_V2");
        }
	}

	public void OpenWorkshopSelection()
	{
		CommonUI.workshopSelectionMenu.Init(WorkshopSelectionMenu.Mode.PauseMenu);
        SetCurrentState(new UIState(CommonUI.workshopSelectionMenu.gameObject, () => { CommonUI.workshopSelectionMenu.OnBack(); }));
	}

	public void ExitGame()
	{
		if (m_gameMode == GameMode.CAREER)
		{
			WorkshopController.Get().slsys.AutoSave(); // Added because of end will crash issue, as player can exit the game without going back to the main menu or closing the game.
		}
		Application.Quit();
    }

	/// <summary>
	/// Returns the singleton set by the first Awake, or null before any GameController has woken.
	/// </summary>
	public static GameController Get()
	{
		return GameController.instance;
	}

    public PartInstance selectedItem
    {
        get
        {
            return _selectedItem;
        }
        set
        {
            _selectedItem = value;
        }
    }
	/// <summary>
	/// States to return to, most recent on top. The current state is never in it.
	/// </summary>
	Stack<State> m_previousState = new Stack<State>();
	State m_currentState = null;
	/// <summary>
	/// Exits and pushes the current state so GoToPreviousState can return to it, then enters the
	/// new one. The shared back button is shown only if the new state asks for it. Passing null
	/// leaves no current state.
	/// </summary>
	public void SetCurrentState( State state )
	{
        OnStateChange();

		if ( m_currentState != null )
		{
			m_currentState.OnStateExit();
			m_previousState.Push(m_currentState);
		}

		m_currentState = state;
		if ( m_currentState != null )
		{
			m_currentState.OnStateEnter();
            if (CommonUI.backButton)
            {
                CommonUI.backButton.gameObject.SetActive(m_currentState.ShowExitButton());
            }
		}
            
	}

	/// <summary>
	/// The clear runs after SetCurrentState has pushed the old state, so that state is discarded
	/// too and back has nothing to return to.
	/// </summary>
	public void SetCurrentStateAndClearPrevious( State state )
	{
		SetCurrentState(state);
		m_previousState.Clear();
	}

	/// <summary>
	/// Puts a state beneath the current one without entering it, so the next back goes there.
	/// </summary>
	public void InsertPreviousState( State state )
	{
		m_previousState.Push(state);
	}

	/// <summary>
	/// Unlike SetCurrentState, the state being left is destroyed, not kept. The stack must not be
	/// empty, because Stack.Pop throws InvalidOperationException. GoBackInternal checks this, and
	/// direct callers must check it too.
	/// </summary>
	public void GoToPreviousState()
	{
        OnStateChange();

		if ( m_currentState != null ) 
		{
            m_currentState.OnStateExit();
            m_currentState.OnStateDestroy();
        }

        State tmp = m_previousState.Pop();
		m_currentState = tmp;
	
        if ( m_currentState != null ) 
		{
			m_currentState.OnStateEnter();
            if (CommonUI.backButton)
            {
                CommonUI.backButton.gameObject.SetActive(m_currentState.ShowExitButton());
            }
        }
	}

	/// <summary>
	/// Runs before every transition. It cancels a pending long press and resets its indicator, then
	/// clears tooltips and world prompts. Finally it marks the frame as changed, so GoBackInternal
	/// ignores back requests until the next Update.
	/// </summary>
	void OnStateChange()
	{
        if (m_longPress != null)
        {
            StopCoroutine(m_longPress);
            loadIndicator.fillAmount = 0.0f;
        }
		ToolTips.Clear ();
		CommonUI.MoveWorldInteractionPrompts (false);

        m_newState = true;
    }

    public PCBS.GameState GetCurrentGameState()
	{
        if (m_currentState != null)
        {
			return m_currentState.GetState();
		}
		return PCBS.GameState.None;
	}

    public State GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically()
    {
        return m_currentState;
    }

    /// <summary>
    /// Searches only the stacked previous states, not the current one.
    /// </summary>
    public bool IsStateInStack(PCBS.GameState _checkState)
	{
		var enumerator = m_previousState.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var state = enumerator.Current;
			if (state.GetState() == _checkState)
			{
				return true;
			}
		}
		return false;
	}

    public void PauseGame()
    {
        if (allowPause)
        {
            paused = true;
        }
    }

    public void UnpauseGame()
    {
        paused = false;
    }

    public bool GetPaused()
    {
        return paused;
    }

    public void SetPaused(bool setTo)
    {
        paused = setTo;
    }

    public bool IsLightsOn { get; set; }

    #region Tutorial
    List<GameTutorial> m_tutorial = new List<GameTutorial>();
    bool m_stoppedTutorial = false;

    /// <summary>
    /// Queues a tutorial; nothing is shown until ShowWaitingTutorial runs.
    /// </summary>
    public void ShowTutorial(GameTutorial tutId)
    {
        m_tutorial.Add(tutId);
    }

    public void StopTutorial()
    {
        m_stoppedTutorial = true;
    }

    /// <summary>
    /// Drains the queue from the front. The first tutorial accepted by CareerStatus (or any, when
    /// there is none) becomes the current state and the loop stops, leaving later entries queued.
    /// Rejected entries are removed unshown, as is every entry while tutorials are stopped, in hard
    /// mode or in esports mode.
    /// </summary>
    public void ShowWaitingTutorial()
    {
        while ( m_tutorial.Count > 0 )
        {
            GameTutorial tutId = m_tutorial[0];
            m_tutorial.RemoveAt(0);

            if (!CareerStatus.Get() || CareerStatus.Get().CheckTutorial(tutId))
            {
                if (!m_stoppedTutorial && !CareerStatus.IsHardMode() && m_gameMode != GameMode.DLC_ESPORTS)
                {
                    CommonUI.tutorialUI.Init(GameTutorialTools.TutorialToString[tutId]);
                    var state = new UIState(CommonUI.tutorialUI.gameObject);
                    state.SetBackButton(false);
                    SetCurrentState(state);
                    break;
                }
            }
        }
    }
    #endregion

	[SerializeField] bool m_CollisionsEnabled;
	/// <summary>
	/// Thresholds for CompareRaycastHits, all compared with squared values: 0.15 and 0.01 for
	/// bounds size, 0.01 for hit-point separation (0.1 units).
	/// </summary>
	const float m_maxColSize = 0.15f;
    const float m_smallColSize = 0.01f;
    const float m_maxCloseColDist = 0.01f;
    /// <summary>
    /// Static scratch values that every CompareRaycastHits.Compare call overwrites.
    /// </summary>
    static Vector3 m_offsetColDist = Vector3.zero;
    static float m_hit1SqrMagnitude = 0.0f;
    static float m_hit2SqrMagnitude = 0.0f;
    static ComponentPC m_componentPC = null;
    static CPin m_pinPC = null;
	public bool CollisionsEnabled
	{
		get { return m_CollisionsEnabled; }
		set { m_CollisionsEnabled = value; }
	}
      
    /// <summary>
    /// Targets the display refresh rate when it is above 120, else 120: a 144 Hz screen gives 144,
    /// a 60 Hz screen 120. The VSync count comes from PlayerPrefs and defaults to 1.
    /// </summary>
    public static void ApplyVSync()
    {
        if(Screen.currentResolution.refreshRate > ktargetFrameRate)
        {
            Application.targetFrameRate = Screen.currentResolution.refreshRate;
        }
        else
        {
            Application.targetFrameRate = ktargetFrameRate;
        }


        QualitySettings.vSyncCount = PlayerPrefs.GetInt(s_VSyncPref, 1);
    }

	/// <summary>
	/// Only the first instance becomes the singleton; later ones still run, but Get() returns the
	/// first. The version is recorded on every Awake.
	/// </summary>
	private void Awake()
	{
        if (GameController.instance == null)
	    {
	        GameController.instance = this;
        }
        UpdateApplicationVersion();
    }
    /// <summary>
    /// Back button clicks go through GoBack, so they follow the same once-per-state-change rule as
    /// keyboard and controller input.
    /// </summary>
    void Start()
    {
        m_soundPlayer = GetComponent<SoundPlayer>();
        selectedItem = null;

        PCBSInput.ReadPrefs();
        ApplyVSync();

        BackInputButtonEnabled = true;

        //Add the back button function to the one in this slave
        if (CommonUI.backButton)
        {
            CommonUI.backButton.onClick.AddListener(GoBack);
        }
    }

    /// <summary>
    /// Clears m_newState before ticking, so a state change made by Tick blocks this frame's back
    /// input. Input is read only while the game has focus. A back press also brings hidden UI back.
    /// </summary>
    void Update()
	{
        //Reset flag each frame
        m_newState = false;

        PCBSInput.Update();

        if (m_currentState != null)
        {
            m_currentState.Tick();
        }
        if (UnityExt.GameHasFocus())
        {
			if(BackInputButtonEnabled)
			{
				if (PCBSInput.m_menu.IsDown() || PCBSInput.m_exit.IsDown())
				{
					GoBack();
	                SetUIShowing( true );
				}
			}
            if (PCBSInput.m_hideUI.IsDown())
			{
				SetUIShowing( !isUIShowing );
			}
		}
	}

    /// <summary>
    /// Keeps the long-press indicator at the cursor, or on the crosshair when the cursor is hidden.
    /// Skipped while UI is hidden.
    /// </summary>
    void OnGUI()
    {
        if (!isUIShowing)
        {
            return;
        }
        //this is hacky, I don't know when slave is guaranteed to have been inited so just polling here
        //Also I want to have this around for use in controller mode as well
        if (loadIndicator)
        {
			if (InputModule.IsCursorVisible())
			{
				loadIndicator.transform.position = InputModule.GetLocalCursorPos();
			}
			else
			{
				loadIndicator.transform.position = CommonUI.s_instance.crosshairTexture.transform.position;
			}
        }
    }

    /// <summary>
    /// True when a graphic raycast at the cursor hits anything on a canvas that is a direct child
    /// of a registered UI root.
    /// </summary>
    public bool CursorOverUI()
    {
        foreach (var g in ui)
        {
            if (CursorOverUI(g))
            {
                return true;
            }
        }
        return false;
    }

    bool CursorOverUI(GameObject go)
    {
        foreach (var canvas in GetCanvases(go))
        {
            GraphicRaycaster graphic = canvas.GetComponent<GraphicRaycaster>();
            if (graphic && graphic.Raycast(InputModule.GetLocalCursorPos()).Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Yields Canvas components only from go's direct children, not from go itself or deeper
    /// descendants.
    /// </summary>
    IEnumerable<Canvas> GetCanvases(GameObject go)
    {
        foreach (Transform t in go.transform)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas)
            {
                yield return canvas;
            }
        }
    }

    // Store the version number of this build to PlayerPrefs
    private void UpdateApplicationVersion()
    {
        m_applicationVersion = Application.version;
		PlayerPrefs.SetString ( s_AppVersionKey, m_applicationVersion );
    }

    private PartInstance _selectedItem;

    public static bool IsEsportsDLC()
    {
        return Get().m_gameMode == GameMode.DLC_ESPORTS;
    }

    public static bool IsElratorDLC()
    {
        return IsEsportsDLC(); //do not remove this function because of compatibility with new esports version
    }
}
