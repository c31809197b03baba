/*
 * Runs the desktop of a simulated computer. OnStartup reads the saved list of installed programs
 * and lays out desktop icons in columns, including user files stored as "name.kind". It then
 * applies the wallpaper and subscribes to email events. OnShutdown closes every window and
 * destroys the icons and the per-file descriptors. Launch turns an OSProgramDesc into a window
 * under this transform, adds it to the task bar and charges its memory to the computer simulation,
 * and CloseWindow reverses all three. Stacking order follows sibling order, so raising a window
 * means moving it to the end, with the task bar kept after it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using ElraTor;
using PCBS.FileExplorer;

public class OS : MonoBehaviour
{
    public WindowFrame m_framePrefab;
    public ProgramIcon m_programIconPrefab;
    public TaskBar m_taskBar;
    public StartMenu m_startMenuPrefab;
    public Image m_desktop;
    public float m_taskbarHeight = 50f;
    public OSProgramDesc m_userAppDesc;
    public Sprite m_exeIcon;
    public Sprite m_imageIcon;
    public Sprite m_docIcon;
    /// <summary>
    /// Taken in Awake from the sprite set on m_desktop; used whenever no wallpaper is named or the
    /// named one fails to load.
    /// </summary>
    private Sprite m_defaultDesktop;

    private List<ProgramIcon> m_icons = new List<ProgramIcon>();
    /// <summary>
    /// Descriptors cloned from m_userAppDesc for each user file at startup; they are instances, so
    /// OnShutdown destroys them.
    /// </summary>
    private List<OSProgramDesc> m_userDescs = new List<OSProgramDesc>();

    private GraphicRaycaster m_rayCaster;

    private StartMenu m_startMenu;

    public event System.Action m_gainFocus;

    //Computer
    ComputerSave m_computer;
    //Sound
    SoundPlayer m_soundPlayer;
    private AudioSource m_startUpSound;

    /// <summary>
    /// Copy of the saved program ids taken in OnStartup; the start menu and OnDebugInstallAll check
    /// against this copy, not the live save array.
    /// </summary>
    private string[] m_programsInstalled;

    /// <summary>
    /// Position of the next desktop icon, reset in OnStartup and advanced by AddProgramIcon.
    /// </summary>
    private float m_nextIconX;
    private float m_nextIconY;

    private Rect m_desktopRect;

    /// <summary>
    /// Vertical step between icons and the margin from the desktop's top and bottom; m_iconSpacingX
    /// is the step between columns.
    /// </summary>
    private const float m_iconSpacing = 100f;
    private const float m_iconSpacingX = 120;

    private void Awake()
    {
        m_soundPlayer = SoundPlayer.Get();
        m_rayCaster = GetComponentInParent<GraphicRaycaster>();
        m_defaultDesktop = m_desktop.sprite;
    }

    public void OnGainFocus()
    {
        if (m_gainFocus != null)
            m_gainFocus();
    }

    private void Update()
    {
        //Register mouse click on a window.
        if (PCBSInput.m_action.IsDown())
        {
            BringClickedWindowToFront();
        }
    }

    private void BringClickedWindowToFront()
    {
        // Only the first raycast result is used as the clicked element.
        List<RaycastResult> rrs = m_rayCaster.Raycast(InputModule.GetLocalCursorPos());
        if (rrs.Count > 0)
        {

            var hit = rrs[0];
            GameObject clicked = hit.gameObject;

            //Close start menu only if it's open and we don't click in the start menu.
            if(m_startMenu != null && !clicked.transform.IsChildOf(m_startMenu.transform))
            {
                CloseStartMenu();
            }

            // deselect icons
            DeselectIconsExcept(clicked.GetComponentInParent<ProgramIcon>());

            m_soundPlayer.PlaySoundAtSource(m_soundPlayer.m_mouseClickSounds, transform);

            //Bring clicked window to front.
            WindowFrame wf = clicked.GetComponentInParent<WindowFrame>();
            if (wf != null)
            {
                BringToFront(wf);
            }
        }
    }

    public void Launch(OSProgramDesc desc)
    {
        CloseStartMenu();
        DeselectIconsExcept(null);

        // With the debug flag set, the add-program entry installs every program instead of opening
        // a window.
        if(DebugVars.s_installAllApps && desc.m_id == "ADDPROGRAM")
        {
            OnDebugInstallAll();
            return;
        }

        // In the esports mode, a PC that fails the program's minimum specs gets the error app
        // instead, so the running check below looks for the error window.
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            if (!string.IsNullOrEmpty(desc.m_minSpecs))
            {
                var requirements = CareerDesc.GetProgramRequirements(desc.m_minSpecs);
                if(!requirements.Assess(m_computer))
                {
                    Debug.LogWarning("OS:Launch:The PC specs cannot run this software: " + desc.m_id);
                    desc = PartsDatabase.GetProgram("ERROR_APP");
                }
            }
        }


        //Look if app is running already.
        for (int i = 0; i < transform.childCount; i++)
        {
            WindowFrame wf = transform.GetChild(i).GetComponent<WindowFrame>();
            // Matching is by descriptor reference, so launching a program that is already open
            // shows and raises its window instead of opening a second one.
            if (wf && wf.GetProgramDesc() == desc)
            {
                wf.OnTaskBar();
                BringToFront(wf);
                return;
            }
        }

        WindowFrame newWF;
        // A panel prefab that carries its own WindowFrame becomes the window itself; otherwise the
        // generic frame prefab is created and a copy of the panel is placed inside it further
        // down.
        bool noFrame = desc.m_panel.GetComponent<WindowFrame>();
        if (noFrame)
        {
            GameObject prog = (GameObject)GameObject.Instantiate(desc.m_panel);
            newWF = prog.GetComponent<WindowFrame>();
        }
        else
        {
            newWF = GameObject.Instantiate(m_framePrefab);
        }

        newWF.Init(desc, noFrame);
        GameObject newWindow = newWF.gameObject;

        m_taskBar.AddProgram(desc, newWF);

        RectTransform nr = (newWindow.transform as RectTransform);
        nr.SetParent(transform,false);
        nr.anchorMin = new Vector2(0,0);
        nr.anchorMax = new Vector2(1,1);

        Rect desktopRect = (transform as RectTransform).rect;
        int screenOffset = 150;
        // With the anchors stretched, the window comes out initWidth by initHeight, 150 from the
        // left and 50 below the top. For example, on a 1000x600 desktop with a 400x300 program,
        // offsetMin is (150, 250) and offsetMax is (-450, -50).
        nr.offsetMin = new Vector2(screenOffset,-50f + desktopRect.height - desc.m_initHeight);
        nr.offsetMax = new Vector2(-desktopRect.width + desc.m_initWidth+screenOffset,-50f);

        if (!noFrame)
        {
            GameObject g = GameObject.Instantiate(desc.m_panel.gameObject);
            g.transform.SetParent(nr,false);
        }

        if (newWF != null)
        {
            BringToFront(newWF);
        }
        // CloseWindow releases the same m_gbMem, so launches and closes must stay paired.
        GetComponentInParent<VirtualComputer>().GetComputerSim().AllocateMemory(desc.m_gbMem);
    }

    public void CloseWindow(WindowFrame wf)
    {
        GetComponentInParent<VirtualComputer>().GetComputerSim().AllocateMemory(-wf.GetProgramDesc().m_gbMem);
        m_taskBar.OnClose(wf);
        Destroy(wf.gameObject);
    }

    public void BringToFront(WindowFrame wf)
    {
        wf.transform.SetAsLastSibling();
        // The task bar is moved to the end again so a raised window never covers it.
        m_taskBar.transform.SetAsLastSibling();
    }

    public bool IsRunning(string id)
    {
        // Searches all descendants, not only direct children.
        return GetComponentsInChildren<WindowFrame>().Any(x => x.GetProgramDesc().m_id == id);
    }

    public void OnOpenStartMenu()
    {
        // Opening the menu while it is already open closes it.
        if (m_startMenu)
        {
            CloseStartMenu();
            return;
        }
        m_startMenu = Instantiate(m_startMenuPrefab);
        m_startMenu.transform.SetParent(m_taskBar.transform,false);

        foreach (OSProgramDesc prog in PartsDatabase.GetAllPrograms())
        {
            // Array.Find returns null when no id matches, so only programs in the startup copy are
            // listed.
            if (Array.Find<string>(m_programsInstalled, p => p == prog.m_id) != null)
            {
                m_startMenu.AddItem(prog);
            }
        }
    }

    /// <summary>
    /// Adds an icon and an id for each program missing from the startup copy, writes the longer
    /// list back to the save, and flags the workstation slot to refresh its status.
    /// </summary>
    public void OnDebugInstallAll()
    {
        ComputerSoftware soft = m_computer.m_software;
        List<string> programs = new List<string>(soft.m_programs);
        foreach(OSProgramDesc prog in PartsDatabase.GetAllPrograms())
        {
            if (Array.Find<string>(m_programsInstalled, p => p == prog.m_id) == null)
            {
                AddProgramIcon(prog);
                programs.Add(prog.m_id);
            }
        }

        soft.m_programs = programs.ToArray();
        WorkStation station = GetComponentInParent<WorkStation>();
        if(station)
        {
            station.m_slot.updateStatus = true;
        }
    }

    private void CloseStartMenu()
    {
        if (m_startMenu != null)
        {
            Destroy(m_startMenu.gameObject);
            m_startMenu = null;
        }
    }

    public Motherboard GetMotherboard()
    {
        WorkStation ws = GetComponentInParent<WorkStation>();
        if (ws != null)
        {
            return ws.GetMotherboard();
        }
        return null;
    }

    public void OnShutdown()
    {
        if (m_startUpSound)
            m_startUpSound.Stop();
        // Destroy is deferred until the end of the frame, so childCount and the indices stay
        // stable while this loop closes windows.
        for(int i = 0; i < transform.childCount; i++)
        {
            WindowFrame wf = transform.GetChild(i).GetComponent<WindowFrame>();

            if (wf != null)
                CloseWindow(wf);
        }
        foreach(ProgramIcon pi in m_icons)
            Destroy(pi.gameObject);
        m_icons.Clear();
        foreach (OSProgramDesc pi in m_userDescs)
            Destroy(pi);
        m_userDescs.Clear();

        CloseStartMenu();
    }
    
    public void OnStartup(ComputerSave computer,bool _playStartUpSounds = true)
    {
        m_computer = computer;

        // The start-up sound plays only when booting more than five seconds after the scene
        // loaded.
        if (Time.timeSinceLevelLoad > 5.0f)
        {
            if (_playStartUpSounds)
                m_startUpSound = m_soundPlayer.PlaySoundAtSource(m_soundPlayer.m_osStartSound, transform);
        }

        computer.m_status.bootedToOS = true;

        if (GetComponentInParent<WorkStation>())
            GetComponentInParent<WorkStation>().GetComponentInChildren<Case>().UpdateGameStatus();

        // Cloned, so later changes to the save's array do not change this list.
        m_programsInstalled = (string[])m_computer.m_software.m_programs.Clone();
        m_desktopRect = (transform as RectTransform).rect;
        m_nextIconX = m_iconSpacing;
        m_nextIconY = m_desktopRect.height - m_iconSpacing;
        // First throws if the database has no ADDPROGRAM entry. That entry is skipped in the loop
        // and added last so it ends the icon layout.
        OSProgramDesc addprog = PartsDatabase.GetAllPrograms().First(p => p.m_id == "ADDPROGRAM");
        foreach (OSProgramDesc prog in PartsDatabase.GetAllPrograms())
        {
            //Always have the add program.
            if (ReferenceEquals(prog,addprog))
            {
                continue;
            }

            if (Array.Find<string>(m_programsInstalled, p => p == prog.m_id) != null)
            {
                AddProgramIcon(prog);
            }
        }
        foreach (string s in m_programsInstalled)
        {
            //check for userFiles
            int dotIndex = s.IndexOf('.');
            if(dotIndex != -1)
            {
                string[] fileWords = s.Split('.');
                OSProgramDesc userprog = Instantiate<OSProgramDesc>(m_userAppDesc, transform);
                userprog.m_id = fileWords[0];
                switch (fileWords[1])
                {
                    case "image":
                        userprog.m_icon = m_imageIcon;
                        break;
                    case "doc":
                        userprog.m_icon = m_docIcon;
                        break;
                    case "exe":
                        userprog.m_icon = m_exeIcon;
                        break;
                }
                AddProgramIcon(userprog);
                m_userDescs.Add(userprog);
            }
        }

        //After all other program icons have been added
        //Add program must be last.
        AddProgramIcon(addprog);

        SetWallpaper(computer.m_software.m_wallpaper, computer.m_software.m_preserveWallpaperAspect);

        m_taskBar.transform.SetAsLastSibling();

        // Paired with RemoveEmailListener in OnDestroy.
        CareerStatus.Get().RegisterEmailListener(OnNewEmail);


    }

    /// <summary>
    /// Icons fill a column downward and then start a new one. For example, with a 600-high desktop
    /// the first column takes y = 500, 400, 300, 200 and 100; after that, y would fall below the
    /// margin, so x grows by 120 and y returns to 500.
    /// </summary>
    private void AddProgramIcon(OSProgramDesc prog)
    {
        ProgramIcon icon = Instantiate(m_programIconPrefab);
        icon.Init(prog, true);
        icon.transform.SetParent(transform,false);

        icon.transform.localPosition = new Vector3(m_nextIconX,m_nextIconY);
        m_icons.Add(icon);
        
        m_nextIconY -= m_iconSpacing;
        if(m_nextIconY-m_iconSpacing < 0)
        {
            m_nextIconX += m_iconSpacingX;
            m_nextIconY = m_desktopRect.height - m_iconSpacing;
        }
    }
    
    private void OnDestroy()
    {
        CareerStatus.Get().RemoveEmailListener(OnNewEmail);
    }

    void OnNewEmail(IEmail email,bool newlyGenerated)
    {
        if (SoundPlayer.Get())
        {
            // Only newly generated emails make a sound, and in esports mode phone jobs stay
            // silent.
            if (newlyGenerated)
            {
                bool Play = true;
                //For Esports, don't play for phone jobs
                if (GameController.IsEsportsDLC())
                {
                    ElraTor.EsportsJob job = email as ElraTor.EsportsJob;
                    if (job != null && job.IsPhoneJob())
                    {
                        Play = false;
                    }
                }
                if (Play)
                {
                    SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_newEmailSound, transform);
                }
            }
        }
    }

    private void DeselectIconsExcept(ProgramIcon except)
    {
        foreach (var icon in m_icons)
        {
            if (icon != except)
            {
                icon.OnLoseFocus();
            }
        }
    }

    /// <summary>
    /// Returns an entry in the "name.kind" form that OnStartup parses. About 20% of results are an
    /// exe named after a random program requirement, 40% an image and 40% a doc.
    /// </summary>
    public static string GenerateRandomUserFile()
    {
        var rand = UnityEngine.Random.Range(0, 100);
        if (rand < 20)
        {
            return "WillItRun/" + CareerDesc.GetProgramRequirements().Values.ChooseRandom().m_name + ".exe" ;

        }
        else if (rand < 60)
        {
            return GetRandomTerm("OSProgramName/Image_") + ".image";
        }
        else
        {
            return GetRandomTerm("OSProgramName/Doc_") + ".doc";
        }
    }

    /// <summary>
    /// Counts how many numbered terms localize to a non-empty string. For example, if stem1 to
    /// stem3 exist, count stops at 4 and Random.Range(1, 4) picks 1, 2 or 3.
    /// </summary>
    static string GetRandomTerm(string stem)
    {
        int count = 1;
        while (!string.IsNullOrEmpty((stem + count).Localized(false)))
        {
            count++;
        }

        return stem + UnityEngine.Random.Range(1, count);
    }

    /// <summary>
    /// Resolves in this order: the special user-wallpaper token, an existing file, an existing
    /// directory treated as a workshop item, then a Resources path. An empty or null name gives the
    /// default.
    /// </summary>
    public Sprite GetWallPaperSprite(string wallpaper)
    {
        if (wallpaper == "USER_WALLPAPER")
        {
            return GetUserWallpaper();
        }
        else if (!string.IsNullOrEmpty(wallpaper))
        {
            if (Tools.FileExists(wallpaper))
                return GetFileWallpaper(wallpaper);
            else if (Tools.DirectoryExists(wallpaper))
                return GetWorkshopWallpaper(wallpaper);
            else
                return Resources.Load<Sprite>(wallpaper);
        }

        return m_defaultDesktop;
    }

    Sprite GetUserWallpaper()
    {
        Texture2D tex = UserWallPaper.Get();
        if (tex)
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        else
            return null;
    }

    Sprite GetFileWallpaper(string wallpaper)
    {
        return Tools.LoadSpriteFromFilePath(wallpaper);
    }

    Sprite GetWorkshopWallpaper(string wallpaper)
    {
        Texture2D tex = SteamWorkshopWallpaper.Get(wallpaper);
        if (tex)
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        else
            return null;
    }

    public void SetWallpaper(string wallpaper, bool preserveAspect = false)
    {
        Sprite wallpaperSprite = GetWallPaperSprite(wallpaper);

        // A failed load falls back to the default sprite, yet the name and flag are still written
        // to the save below.
        m_desktop.sprite = wallpaperSprite ? wallpaperSprite : m_defaultDesktop;

        if (wallpaperSprite)
        {
            // The user's own wallpaper always keeps its aspect; with an empty name, preserveAspect
            // is left as it was.
            if (wallpaper == "USER_WALLPAPER")
            {
                m_desktop.preserveAspect = true;
            }
            else if (!string.IsNullOrEmpty(wallpaper))
            {
                m_desktop.preserveAspect = preserveAspect;
            }
        }
        m_computer.m_software.m_wallpaper = wallpaper;
        m_computer.m_software.m_preserveWallpaperAspect = preserveAspect;
    }

    /// <summary>
    /// A null sprite shows the default but leaves the saved wallpaper unchanged.
    /// </summary>
    public void SetCustomWallpaper(Sprite custom, string path, bool preserveAspect)
    {
        if (custom != null)
        {
            m_desktop.preserveAspect = preserveAspect;
            m_desktop.sprite = custom;
            m_computer.m_software.m_wallpaper = path;
            m_computer.m_software.m_preserveWallpaperAspect = preserveAspect;
        }
        else
        {
            m_desktop.sprite = m_defaultDesktop;
        }
    }
}
