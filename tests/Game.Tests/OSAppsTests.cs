/*
 * Builds a small workshop scene in code and drives the in-game OS apps through it with xUnit
 * facts. StartCareer creates the career objects and one program description per requested app, and
 * a caller-supplied builder fills that app's panel prefab. BootOffice then builds the office
 * monitor and powers it straight into the OS; Office does both steps. Each fact opens its app with
 * Launch, a double-click on the desktop icon, then steps the host's frames and checks the app's UI
 * and the career or PC state it changes. Most objects are created inactive and switched on once
 * their fields are set, and private fields are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.SceneData;

namespace Game.Tests
{
    // The in-game OS and its apps on the office PC, which boots into the OS of the "office" prebuild.
    public class OSAppsTests
    {
        /// <summary>
        /// Sets the active state before parenting. `if (parent)` uses Unity's object truth test, so
        /// a null parent leaves the object at the scene root. Passing false to SetParent keeps the
        /// local position, rotation and scale as they are instead of recomputing them against the
        /// parent.
        /// </summary>
        static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.SetActive(active);
            if (parent)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>
        /// Makes an always-active child object carrying one component; this is how every UI piece
        /// an app references gets built. Its lifecycle starts as soon as its parent hierarchy is
        /// active, so parents built inactive delay it until they are switched on.
        /// </summary>
        static T Ui<T>(string name, Transform parent) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        // A prefab asset (out of the scene, no lifecycle) that Instantiate copies into the scene.
        static GameObject Prefab(string name)
        {
            // The RectTransform is added at creation, so every panel, row and item prefab has a
            // rect from the start. The object is registered under "Prefabs/" plus its name and
            // then set active, so copies that Instantiate makes from it start active as well.
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            Resources.Register("Prefabs/" + name, go);
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Adds the component to the registered prefab and returns it, so callers can wire its
        /// fields before any copy is made. Copies made later carry those field values with them.
        /// </summary>
        static T Prefab<T>(string name) where T : Component
        {
            return Prefab(name).AddComponent<T>();
        }

        // Slots as a model serialises them (its lists empty, not missing).
        static void AddSlots(GameObject prefab, Slot.SlotType type, int count, string partType = null)
        {
            // Each slot is a child named after its type and index, for example STORAGE0, or RAM0
            // and RAM1 for a count of 2. Every collection field is set to an empty list or array,
            // never left null, matching how a saved model comes out.
            for (int i = 0; i < count; i++)
            {
                Slot slot = Ui<Slot>(type.ToString() + i, prefab.transform);
                slot.m_slotType = type;
                slot.partType = partType;
                slot.blockedBy = new List<CBlocker>();
                slot.headOnlyBlockedBy = new List<CBlocker>();
                slot.fillSlots = new CBlocker[0];
                slot.closePins = new CPin[0];
                slot.blockedByConnectorIds = new string[0];
            }
        }

        // The generic part models the prebuilds are made of: a case with a drive bay, a board with a PCI slot and two RAM slots.
        static string[] PartPrefabs()
        {
            // The shared "Part" prefab backs every part type that has no model of its own. The
            // case model gets one storage slot of part type "3.5bay". The board gets one PCI slot
            // and two RAM slots, which the Will It Run fact later fills or empties through
            // pciSlots and ramSlots.
            Prefab("Part").AddComponent<ComponentPC>();
            GameObject caseModel = Prefab("Case");
            caseModel.AddComponent<Case>();
            AddSlots(caseModel, Slot.SlotType.STORAGE, 1, "3.5bay");
            GameObject board = Prefab("Motherboard");
            board.AddComponent<ComponentPC>();
            board.AddComponent<Motherboard>();
            AddSlots(board, Slot.SlotType.PCI, 1);
            AddSlots(board, Slot.SlotType.RAM, 2);
            CacheResources.ClearCache();

            // The table has one path per name in PartDesc.s_typeNames and is indexed by the Type
            // enum's value. Every entry starts at the generic part, and only CASE and MOTHERBOARD
            // are redirected. Those two enum values must therefore be below the table's length, or
            // the assignments throw IndexOutOfRangeException.
            string[] paths = Enumerable.Repeat("Prefabs/Part", PartDesc.s_typeNames.Length).ToArray();
            paths[(int)PartDesc.Type.CASE] = "Prefabs/Case";
            paths[(int)PartDesc.Type.MOTHERBOARD] = "Prefabs/Motherboard";
            return paths;
        }

        // The sound player of the scene, every sound one source.
        static void MakeSoundPlayer()
        {
            // The player stays inactive until the loop below has filled its fields, so its
            // start-up runs with them set. GetFields() with no flags returns only public fields.
            // Each public field of type Transform is pointed at the one "Sound" object holding a
            // single AudioSource, so any sound the player looks up resolves to that source.
            SoundPlayer player = Obj("SoundPlayer", null, false).AddComponent<SoundPlayer>();
            Transform sound = Obj("Sound", player.transform).transform;
            Ui<AudioSource>("Source", sound);
            foreach (var field in typeof(SoundPlayer).GetFields().Where(f => f.FieldType == typeof(Transform)))
            {
                field.SetValue(player, sound);
            }
            player.gameObject.SetActive(true);
        }

        /// <summary>
        /// Holds the handles the facts work through. StartCareer fills status only; vc, os, pc and
        /// sim stay null until BootOffice runs, so calling Launch before booting fails on the null
        /// os.
        /// </summary>
        internal class Scene
        {
            public CareerStatus status;
            public VirtualComputer vc;
            public OS os;
            public ComputerSave pc;
            public ComputerSim sim;
        }

        // The workshop scene's career objects (as CareerTests sets them up) with the shipped parts and prebuilds, and the programs of the OS:
        // one OSProgramDesc per app, its panel a prefab that `panels` builds. The frames start a classic career, with the
        // shipped story jobs when `storyJobs` is set (else no job comes, so that the inbox holds only e-mails). No random
        // jobs: their PCs must load into a whole model, which the placeholder models here are not.
        internal static Scene StartCareer(Dictionary<string, Action<GameObject>> panels, bool storyJobs = false)
        {
            // Host.Reset and a fixed seed for Unity's global random sequence start each career
            // from the same state. That is what lets facts assert exact figures such as the 3DMark
            // score and the seeded reviews' order.
            Host.Reset();
            UnityEngine.Random.InitState(1);
            Scene s = new Scene();
            // The workshop object stays inactive while each component on it gets its data. Its
            // components' Awake and OnEnable calls then see the finished setup when
            // SetActive(true) runs further down.
            GameObject scene = Obj("Workshop", null, false);
            scene.AddComponent<GameController>().m_gameMode = GameMode.CAREER;

            PartsDatabase parts = scene.AddComponent<PartsDatabase>();
            ShippedParts(parts);
            parts.m_placeholderPrefabs = PartPrefabs();
            // Both arrays hold 25 default entries: null sprites and transparent black colours.
            parts.m_categoryIcons = new Sprite[25];
            parts.m_categoryColours = new Color[25];
            parts.m_programContainer = Obj("Programs", scene.transform);
            // ADDPROGRAM comes first and Distinct drops a repeat. A caller that also passes
            // "ADDPROGRAM" with a builder therefore gets one description, whose panel that builder
            // fills. The descriptions become children of "Programs" in this order: ADDPROGRAM
            // first, then the dictionary's keys.
            foreach (string id in new[] { "ADDPROGRAM" }.Concat(panels.Keys).Distinct())
            {
                OSProgramDesc desc = Ui<OSProgramDesc>(id, parts.m_programContainer.transform);
                desc.m_id = id;
                // Each description gets its own panel prefab named "Panel_" plus its id, for
                // example "Panel_NOTEPAD", which the first fact finds inside the opened window by
                // that prefix. Only ADDPROGRAM is marked as not uninstallable. That is why the
                // remove list in the Add/Remove Programs fact shows NOTESAPP and RANK but never
                // ADDPROGRAM.
                desc.m_panel = Prefab("Panel_" + id);
                desc.m_gbMem = 0.5f;
                desc.m_canBeUninstalled = id != "ADDPROGRAM";
                // Ids without a builder keep a bare panel, which is enough for facts that only
                // open, minimise and close windows.
                if (panels.TryGetValue(id, out Action<GameObject> build))
                {
                    build(desc.m_panel);
                }
            }

            scene.AddComponent<Achievements>().m_achievementDesc = Resources.Load<TextAsset>("Achievements");

            CareerDesc career = scene.AddComponent<CareerDesc>();
            career.m_preBuildData = Resources.Load<TextAsset>("PreBuilds");
            career.m_furnitureData = Resources.Load<TextAsset>("Furniture");
            career.m_storyJobData = storyJobs ? Resources.Load<TextAsset>("StoryJobs") : new TextAsset(Table("Id"));
            career.m_randomJobData = new TextAsset(Table("Id"));
            career.m_objectiveData = Resources.Load<TextAsset>("Objectives");
            career.m_randomObjectiveData = Resources.Load<TextAsset>("RandomObjectives");
            career.m_programRequirementsData = Resources.Load<TextAsset>("ProgramRequirements");

            s.status = scene.AddComponent<CareerStatus>();
            s.status.m_career = career;
            scene.AddComponent<SaveLoadSystem>();
            NotesAppCloud notes = scene.AddComponent<NotesAppCloud>();
            notes.m_defaultNoteTitle = "NotesApp/NEW_NOTE";
            // The colour order matters to the notes fact: a new note takes "Yellow" at index 0,
            // and "Blue" is found at index 1.
            notes.m_noteColours = new List<NotesAppCloud.NamedColour> { new NotesAppCloud.NamedColour { name = "Yellow", colour = Color.yellow }, new NotesAppCloud.NamedColour { name = "Blue", colour = Color.blue } };
            scene.AddComponent<WorkshopController>();
            scene.SetActive(true);
            MakeSoundPlayer();

            // These resets run after activation and before three frames are stepped, so the career
            // objects finish starting up before the handles are returned. The share of offers that
            // are PCs is set to 0.
            Achievements.ResetAll();
            CareerConstants.s_percentageOffersPCs = 0;
            Host.Frames(3);
            return s;
        }

        // The office PC's monitor: the VirtualComputer with its screens and the OS with its desktop, task bar and the
        // prefabs of its windows and icons. Powered on straight into the OS, as a bench slot that is already on does.
        internal static void BootOffice(Scene s)
        {
            // The monitor is built inactive. Its canvas and the VirtualComputer go on the monitor
            // object, and the BIOS, installing, loading and blue-screen screens are plain
            // children. The OS object gets a 1920 × 1080 RectTransform as its screen.
            GameObject monitor = Obj("Monitor", null, false);
            monitor.AddComponent<Canvas>();
            VirtualComputer vc = monitor.AddComponent<VirtualComputer>();
            vc.m_biosStartUp = Obj("Bios", monitor.transform);
            vc.m_osInstalling = Obj("Installing", monitor.transform);
            vc.m_osLoading = Obj("Loading", monitor.transform);
            vc.m_blueScreenOfDeath = Obj("BSOD", monitor.transform);
            vc.m_biosImage = Ui<Image>("BiosImage", vc.m_biosStartUp.transform);
            vc.m_biosError = Ui<Text>("BiosError", vc.m_biosStartUp.transform);

            OS os = vc.m_os = Obj("OS", monitor.transform).AddComponent<OS>();
            RectTransform screen = os.gameObject.AddComponent<RectTransform>();
            screen.sizeDelta = new Vector2(1920, 1080);
            os.m_desktop = Ui<Image>("Desktop", os.transform);
            // This 4 × 4 sprite is only the image the desktop starts with. The wallpaper fact
            // checks which sprite replaces it once the PC's own wallpaper is applied at boot.
            os.m_desktop.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            os.m_userAppDesc = Prefab<OSProgramDesc>("UserApp");
            os.m_userAppDesc.m_panel = Prefab("UserFileViewer");

            os.m_taskBar = Ui<TaskBar>("TaskBar", os.transform);
            os.m_taskBar.m_time = Ui<Text>("Time", os.m_taskBar.transform);
            os.m_taskBar.m_scrollView = Ui<ScrollRect>("Running", os.m_taskBar.transform);
            os.m_taskBar.m_scrollView.content = Ui<RectTransform>("Content", os.m_taskBar.m_scrollView.transform);
            // One copy of this item goes into the task bar's scroll view content per running
            // program. That content is where the first fact counts TaskBarItem components: one
            // after NOTEPAD, two with PAINT, one again after NOTEPAD closes.
            TaskBarItem item = os.m_taskBar.m_itemPrefab = Prefab<TaskBarItem>("TaskBarItem");
            item.m_name = Ui<Text>("Name", item.transform);
            item.m_icon = Ui<Image>("Icon", item.transform);
            item.m_badge = Ui<ProgramBadge>("Badge", item.transform);
            item.m_badge.gameObject.AddComponent<Image>();

            ProgramIcon icon = os.m_programIconPrefab = IconPrefab("ProgramIcon");
            WindowFrame frame = os.m_framePrefab = Prefab<WindowFrame>("WindowFrame");
            frame.m_title = Ui<Text>("Title", frame.transform);
            frame.m_icon = Ui<Image>("Icon", frame.transform);
            os.m_startMenuPrefab = Prefab<StartMenu>("StartMenu");

            // After activation, JumpStraightToOS(true) brings the monitor up in the OS without
            // stepping through the BIOS or loading screens. One frame later the computer save and
            // its simulation are taken from the VirtualComputer; the facts change and read the PC
            // through these two handles.
            monitor.SetActive(true);
            vc.JumpStraightToOS(true);
            Host.Frame();
            s.vc = vc;
            s.os = os;
            s.pc = vc.GetComputer();
            s.sim = vc.GetComputerSim();
        }

        /// <summary>
        /// Serves both the desktop's program icons and the list icons of Add/Remove Programs. The
        /// badge gets an Image because the e-mail fact reads the badge's Image.enabled to see
        /// whether the icon is flagged.
        /// </summary>
        static ProgramIcon IconPrefab(string name)
        {
            ProgramIcon icon = Prefab<ProgramIcon>(name);
            icon.m_text = Ui<Text>("Text", icon.transform);
            icon.m_image = Ui<Image>("Image", icon.transform);
            icon.m_highlight = Obj("Highlight", icon.transform);
            icon.m_badge = Ui<ProgramBadge>("Badge", icon.transform);
            icon.m_badge.gameObject.AddComponent<Image>();
            return icon;
        }

        /// <summary>
        /// The usual start for app facts: a career with no story jobs, then the office PC booted to
        /// its desktop.
        /// </summary>
        internal static Scene Office(Dictionary<string, Action<GameObject>> panels)
        {
            Scene s = StartCareer(panels);
            BootOffice(s);
            return s;
        }

        // The desktop icons of the installed programs (not the user's files), in their order.
        static ProgramIcon[] ProgramIcons(Scene s)
        {
            // Keeps only the icons whose private m_desc is among PartsDatabase.GetAllPrograms(),
            // in hierarchy order. Contains compares the boxed field value with default equality,
            // so an icon with a null or any other description is dropped.
            return s.os.GetComponentsInChildren<ProgramIcon>().Where(x => PartsDatabase.GetAllPrograms().Contains(Field(x, "m_desc"))).ToArray();
        }

        static object Field(object target, string name)
        {
            // Looks up an instance field, public or not, by its exact name on the runtime type.
            // GetField returns null for an unknown name, so a misspelt name throws
            // NullReferenceException here. Private fields declared on a base class are not found
            // this way.
            return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        // Double-clicks the program's desktop icon and returns the app's window.
        static WindowFrame Launch(Scene s, string id)
        {
            // Finds the one desktop icon whose description is the very object
            // PartsDatabase.GetProgram(id) returns; Single throws if there are none or several.
            // Two OnClick calls one frame apart act as a double-click. The closing Single throws
            // unless exactly one window of that program exists, and a second launch relies on
            // that.
            ProgramIcon icon = s.os.GetComponentsInChildren<ProgramIcon>().Single(x => ReferenceEquals(Field(x, "m_desc"), PartsDatabase.GetProgram(id)));
            icon.OnClick();
            Host.Frame();
            icon.OnClick();
            Host.Frame();
            return s.os.GetComponentsInChildren<WindowFrame>().Single(x => x.GetProgramDesc().m_id == id);
        }

        // The office PC boots to a desktop with an icon per installed program (Add Programs last); a double-click
        // opens the program's window with a task bar entry and its memory, a second launch only brings it back, and closing frees it.
        [Fact]
        public void DesktopIconsOpenOneWindowPerProgramWithItsTaskBarEntryAndMemory()
        {
            // Both panels are left empty; this fact only needs windows, icons and memory use.
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["NOTEPAD"] = p => { }, ["PAINT"] = p => { } });

            Assert.True(s.vc.InOS());
            Assert.True(s.pc.m_status.bootedToOS);
            ProgramIcon[] icons = ProgramIcons(s);
            // ADDPROGRAM comes last on the desktop even though StartCareer creates its description
            // first.
            Assert.Equal(new[] { "NOTEPAD", "PAINT", "ADDPROGRAM" }, icons.Select(x => ((OSProgramDesc)Field(x, "m_desc")).m_id));

            ProgramIcon notepad = icons[0];
            // One click only highlights the icon. A second click 40 frames later is too slow to
            // count as a double-click, so still no window opens.
            notepad.OnClick();
            Assert.True(notepad.m_highlight.activeSelf);
            Assert.Empty(s.os.GetComponentsInChildren<WindowFrame>());
            Host.Frames(40);
            notepad.OnClick();
            Assert.Empty(s.os.GetComponentsInChildren<WindowFrame>());

            // The idle figure is read before any program runs. Each later reading comes 600 frames
            // after a launch or close, so the simulated memory use has time to move.
            float idle = s.sim.GetPhysicalUsage();
            WindowFrame window = Launch(s, "NOTEPAD");
            // The window holds exactly one copy of the program's panel prefab, matched by prefix
            // because Instantiate appends "(Clone)" to a copy's name.
            Assert.Single(window.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Panel_NOTEPAD"));
            Assert.Single(s.os.m_taskBar.m_scrollView.content.GetComponentsInChildren<TaskBarItem>());
            Assert.True(s.os.IsRunning("NOTEPAD"));
            Host.Frames(600);
            float running = s.sim.GetPhysicalUsage();
            Assert.True(running > idle);

            // A minimised window comes back when the program is launched again, and no second
            // window appears.
            window.OnMinimise();
            Assert.True(window.IsMinimised);
            Launch(s, "NOTEPAD");
            Assert.False(window.IsMinimised);
            Assert.Single(s.os.GetComponentsInChildren<WindowFrame>());

            Launch(s, "PAINT");
            Assert.Equal(2, s.os.m_taskBar.m_scrollView.content.GetComponentsInChildren<TaskBarItem>().Length);
            Host.Frames(600);
            float both = s.sim.GetPhysicalUsage();
            Assert.True(both > running);
            // One frame is stepped after OnClose before IsRunning and the task bar are checked.
            // Another 600 frames later, usage must fall below the figure taken with both programs
            // open.
            window.OnClose();
            Host.Frame();
            Assert.False(s.os.IsRunning("NOTEPAD"));
            Assert.Single(s.os.m_taskBar.m_scrollView.content.GetComponentsInChildren<TaskBarItem>());
            Host.Frames(600);
            Assert.True(s.sim.GetPhysicalUsage() < both);
        }

        /// <summary>
        /// Searches inactive children too, so an app's hidden pages count. Single throws unless
        /// exactly one component of that type sits under root, so a reopened app must have replaced
        /// the old one.
        /// </summary>
        static T Find<T>(Component root) where T : Component
        {
            return root.GetComponentsInChildren<T>(true).Single();
        }

        static void Build3DMark(GameObject panel)
        {
            // The start, benchmarking and results pages are siblings under the panel. The score
            // texts, GPU/CPU lines and system-info grid sit on the results page; the video player
            // and the FPS, frame and time texts sit on the benchmarking page. The app's HW monitor
            // starts inactive and gets no rows or columns.
            ThreedMarkApp app = panel.AddComponent<ThreedMarkApp>();
            app.m_startPage = Obj("Start", panel.transform);
            app.m_benchmarkingPage = Obj("Benchmarking", panel.transform);
            app.m_resultsPage = Obj("Results", panel.transform);
            app.m_score = new[] { Ui<Text>("Score", app.m_resultsPage.transform) };
            app.m_gpuScore = Ui<Text>("GpuScore", app.m_resultsPage.transform);
            app.m_gpuTest1 = Ui<Text>("GpuTest1", app.m_resultsPage.transform);
            app.m_gpuTest2 = Ui<Text>("GpuTest2", app.m_resultsPage.transform);
            app.m_cpuScore = Ui<Text>("CpuScore", app.m_resultsPage.transform);
            app.m_cpuTest = Ui<Text>("CpuTest", app.m_resultsPage.transform);
            app.m_gpu = Ui<Text>("Gpu", app.m_resultsPage.transform);
            app.m_gpu2 = Ui<Text>("Gpu2", app.m_resultsPage.transform);
            app.m_cpu = Ui<Text>("Cpu", app.m_resultsPage.transform);
            app.m_time = Ui<Text>("Time", app.m_resultsPage.transform);
            app.m_gpu2Container = Obj("Gpu2Container", app.m_resultsPage.transform);
            app.m_hwMonitor = Obj("HWMonitor", panel.transform, false).AddComponent<HWMonitor>();
            // Three 2-second clips: the CPU test and the two GPU tests
            app.m_videos = app.m_lowVideos = Enumerable.Range(0, 3).Select(i => new UnityEngine.Video.VideoClip { length = 2 }).ToArray();
            app.m_videoPlayer = Ui<UnityEngine.Video.VideoPlayer>("Video", app.m_benchmarkingPage.transform);
            app.m_benchmarkFPS = Ui<Text>("FPS", app.m_benchmarkingPage.transform);
            app.m_benchmarkFrame = Ui<Text>("Frame", app.m_benchmarkingPage.transform);
            app.m_benchmarkTime = Ui<Text>("Time", app.m_benchmarkingPage.transform);
            app.m_benchmarkPlaybackImage = Ui<RawImage>("Playback", app.m_benchmarkingPage.transform);
            // The system-info grid is a private field, so it is set by reflection.
            SetField(app, "m_systemInfoGrid", Ui<GridLayoutGroup>("SystemInfo", app.m_resultsPage.transform));
        }

        static void SetField(object target, string name, object value)
        {
            // Counterpart of Field, with the same lookup rules: an unknown name throws
            // NullReferenceException. SetValue throws ArgumentException when the value's type
            // doesn't fit the field.
            target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }

        // 3DMark runs its CPU test and two GPU tests under load, then shows the PC's score and records it on the PC;
        // the score weighs the GPU tests 85% and the CPU test 15%, and skipping the video goes back without a result.
        [Fact]
        public void ThreeDMarkRunsItsTestsUnderLoadAndRecordsTheScore()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["THREEDMARK"] = Build3DMark });
            ThreedMarkApp app = Find<ThreedMarkApp>(Launch(s, "THREEDMARK"));
            Assert.True(app.m_startPage.activeSelf);

            // 30 frames into the first run, the benchmarking page is up and has been moved under
            // the OS's own transform, out of the window. Skipping the video brings back the start
            // page within 5 frames, and ranBenchMark stays false.
            app.OnRun();
            Host.Frames(30);
            Assert.True(app.m_benchmarkingPage.activeSelf);
            Assert.Same(s.os.transform, app.m_benchmarkingPage.transform.parent);
            app.SkipVideo();
            Host.Frames(5);
            Assert.True(app.m_startPage.activeSelf);
            Assert.False(s.pc.m_status.ranBenchMark);

            // Idle wattage is read with nothing running. 150 frames into a full run, the draw must
            // be more than 30 above it.
            float idle = s.sim.GetWattage();
            app.OnRun();
            Host.Frames(150);
            Assert.True(s.sim.GetWattage() > idle + 30);
            // Each clip plays at the test's frame rate: 2 s at 34, 30 and 15 FPS of 60 take about 16 s
            Host.Frames(60 * 12);
            // 150 + 720 = 870 frames have passed since OnRun, 14.5 s at 60 frames a second, short
            // of the clips' total (2·60/34 + 2·60/30 + 2·60/15 ≈ 3.5 + 4 + 8 = 15.5 s), so the
            // page is still up. 360 frames more bring it to 1230 frames, 20.5 s, and the results
            // show.
            Assert.True(app.m_benchmarkingPage.activeSelf);
            Host.Frames(60 * 6);
            Assert.True(app.m_resultsPage.activeSelf);

            // The slow GPU's tests run at 30 and 15 FPS (GPU score 3279), the slow CPU's at 34.1 FPS (CPU score 10171)
            Assert.Equal(3649, s.pc.Get3dMarkScore());
            // The expected score fits a weighted harmonic mean of the two scores: 1 / (0.85 / 3279
            // + 0.15 / 10171) ≈ 3649.9, cut to 3649. A plain weighted average, 0.85 × 3279 + 0.15
            // × 10171 ≈ 4313, would not match. The PC's stored last result and its current score
            // agree.
            Assert.Equal(3649, s.pc.m_status.lastBenchMark);
            Assert.True(s.pc.m_status.ranBenchMark && s.pc.m_status.benchMarkIsCurrent);
            // In the custom format "## ###" the space is a literal, so 3649 prints as "3 649"; the
            // CPU score 10171 likewise shows as "10 171". The second GPU's container stays hidden
            // on this one-GPU PC.
            Assert.Equal(3649.ToString("## ###"), app.m_score[0].text);
            Assert.Equal("10 171", app.m_cpuScore.text);
            Assert.False(app.m_gpu2Container.activeSelf);
            // 300 frames after the results appear, the wattage is back within 1 of idle, so the
            // benchmark's load has ended.
            Host.Frames(300);
            Assert.True(s.sim.GetWattage() < idle + 1);
        }

        static void BuildGPUTuner(GameObject panel)
        {
            // The slider window starts empty, and the tuner fills it with copies of the param
            // prefab. The fact reads each copy's name, value text and slider.
            GPUTuner tuner = panel.AddComponent<GPUTuner>();
            tuner.m_sliderWindow = Obj("Sliders", panel.transform).transform;
            tuner.m_clockSpeedText = Ui<Text>("Clock", panel.transform);
            tuner.m_memSpeedText = Ui<Text>("Mem", panel.transform);
            tuner.m_voltageText = Ui<Text>("Voltage", panel.transform);
            GPUTunerParam param = tuner.m_tunerParamPrefab = Prefab<GPUTunerParam>("GPUTunerParam");
            param.m_name = Ui<Text>("Name", param.transform);
            param.m_value = Ui<Text>("Value", param.transform);
            param.m_slider = Ui<Slider>("Slider", param.transform);
        }

        // The GPU tuner's sliders start at the BIOS settings; Apply writes the core clock, memory clock and voltage to
        // the BIOS (and the GPU tests speed up), Reset puts the GPU's stock settings back.
        [Fact]
        public void GpuTunerAppliesItsSlidersToTheBiosAndResetRestoresStock()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["GPUTUNER"] = BuildGPUTuner });
            GPUTuner tuner = Find<GPUTuner>(Launch(s, "GPUTUNER"));
            BiosConfig bios = s.pc.GetBiosConfig();
            Slider[] sliders = tuner.m_sliderWindow.GetComponentsInChildren<Slider>();
            // Sliders come in the order voltage percent, core clock, memory clock, matching the
            // names checked next. They start at the stock values 100, 1000 and 5000, which are
            // also the BIOS values.
            Assert.Equal(new[] { 100f, 1000f, 5000f }, sliders.Select(x => x.value));
            Assert.Equal(new[] { "CORE VOLTAGE", "CORE CLOCK", "MEMORY CLOCK" }, tuner.m_sliderWindow.GetComponentsInChildren<GPUTunerParam>().Select(x => x.m_name.text));
            // The clock can go 25% of the overclock range past the GPU's maximum, rounded to 100 MHz
            Assert.Equal(600f, sliders[1].minValue);
            Assert.Equal(1400f, sliders[1].maxValue);
            float stockTest = s.pc.Get3dMarkGPUTestScore(1);

            // Moving the sliders alone leaves the BIOS core clock at 1000. The clock row's text
            // already shows the offset from stock, though: 1150 − 1000 = +150.
            sliders[0].value = 105;
            sliders[1].value = 1150;
            sliders[2].value = 5500;
            Assert.Equal(1000, bios.m_gpuClock);
            Assert.StartsWith("+150", tuner.m_sliderWindow.GetComponentsInChildren<GPUTunerParam>()[1].m_value.text);
            // OnApply writes all three slider values to the BIOS, and GPU test 1 then scores above
            // its stock figure.
            tuner.OnApply();
            Assert.Equal(1150, bios.m_gpuClock);
            Assert.Equal(5500, bios.m_gpuMemClock);
            Assert.Equal(105, bios.m_gpuVoltagePercent);
            Assert.True(s.pc.Get3dMarkGPUTestScore(1) > stockTest);

            // OnReset moves the sliders and the BIOS back to 100, 1000 and 5000. GPU test 1's
            // score then equals the stock figure exactly, not just approximately.
            tuner.OnReset();
            Assert.Equal(new[] { 100f, 1000f, 5000f }, sliders.Select(x => x.value));
            Assert.Equal(1000, bios.m_gpuClock);
            Assert.Equal(5000, bios.m_gpuMemClock);
            Assert.Equal(100, bios.m_gpuVoltagePercent);
            Assert.Equal(stockTest, s.pc.Get3dMarkGPUTestScore(1));
        }

        static void BuildHWMonitor(GameObject panel)
        {
            // Three column containers and a row prefab; the monitor places copies of the row
            // across the columns.
            HWMonitor monitor = panel.AddComponent<HWMonitor>();
            monitor.m_rowContainer = Enumerable.Range(0, 3).Select(i => Obj("Column" + i, panel.transform).transform).ToArray();
            HWInfoRow row = monitor.m_rowPrefab = Prefab<HWInfoRow>("HWInfoRow");
            row.m_name = Ui<Text>("Name", row.transform);
            row.m_value = Ui<Text>("Value", row.transform);
        }

        // HW Monitor shows a temperature per CPU core and per GPU, the wattage and the PSU's maximum, spread over its
        // columns, and the values follow the running PC.
        [Fact]
        public void HWMonitorShowsCoreAndGpuTemperaturesAndWattageFollowingThePc()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["HWINFO"] = BuildHWMonitor });
            HWMonitor monitor = Find<HWMonitor>(Launch(s, "HWINFO"));

            // 2 cores, 1 GPU and 3 more rows: 6 counters, 2 a column
            Assert.Equal(new[] { 2, 2, 1 }, monitor.m_rowContainer.Select(c => c.childCount));
            // Rows come back in hierarchy order, column by column. Indices 0 and 1 are the two
            // cores, index 3 is the wattage and index 4 is the PSU's maximum, whose text starts
            // with "650".
            HWInfoRow[] rows = monitor.GetComponentsInChildren<HWInfoRow>();
            Assert.Equal("Core #0", rows[0].m_name.text);
            Assert.Equal("Core #1", rows[1].m_name.text);
            Assert.StartsWith("650", rows[4].m_value.text);
            // The wattage text starts with GetWattage truncated to an integer, so a draw of 87.9
            // would read from "87".
            Assert.StartsWith(((int)s.sim.GetWattage()).ToString(), rows[3].m_value.text);

            string idle = rows[3].m_value.text;
            // Loading the CPU and stepping 30 frames changes the wattage text, and it still starts
            // with the new truncated GetWattage.
            s.sim.SetCPULoad(true);
            Host.Frames(30, 1f);
            Assert.NotEqual(idle, rows[3].m_value.text);
            Assert.StartsWith(((int)s.sim.GetWattage()).ToString(), rows[3].m_value.text);
        }

        static void BuildVirusScan(GameObject panel)
        {
            // Four background and four icon sprites, all null. The button, its text, the message,
            // the progress bar and its fill are the parts the fact watches.
            VirusScanApp app = panel.AddComponent<VirusScanApp>();
            app.m_backgrounds = new Sprite[4];
            app.m_icons = new Sprite[4];
            app.m_title = Ui<Text>("Title", panel.transform);
            app.m_message = Ui<Text>("Message", panel.transform);
            app.m_background = Ui<Image>("Background", panel.transform);
            app.m_icon = Ui<Image>("Icon", panel.transform);
            app.m_button = Ui<Button>("Button", panel.transform);
            app.m_buttonText = Ui<Text>("ButtonText", app.m_button.transform);
            app.m_progressBar = Obj("ProgressBar", panel.transform);
            app.m_progress = Ui<Image>("Progress", app.m_progressBar.transform);
        }

        // A scan goes through the PC's files; on an infected PC it finds threats and a second press cleans them,
        // which clears the software's need for a scan; a clean PC comes out clean at once.
        [Fact]
        public void VirusScanFindsThreatsOnAnInfectedPcAndCleaningClearsItsNeedForAScan()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["VIRUSSCAN"] = BuildVirusScan });
            // The PC is marked as needing a scan before the app opens, so the first scan finds
            // threats.
            s.pc.m_software.m_needsScan = true;
            VirusScanApp app = Find<VirusScanApp>(Launch(s, "VIRUSSCAN"));
            Assert.True(app.m_button.gameObject.activeSelf);

            // After 10 frames the scan is under way: progress bar shown, button hidden, message
            // counting files. 600 frames later it has ended with threats found and the button
            // back, and the PC still needs a scan until the next press.
            app.OnStart();
            Host.Frames(10);
            Assert.True(app.m_progressBar.activeSelf);
            Assert.False(app.m_button.gameObject.activeSelf);
            Assert.StartsWith("Files scanned: ", app.m_message.text);
            Host.Frames(600);
            Assert.False(app.m_progressBar.activeSelf);
            Assert.True(app.m_button.gameObject.activeSelf);
            Assert.Contains("Threats found: ", app.m_message.text);
            Assert.True(s.pc.m_software.m_needsScan);

            // The second press cleans at once, with no frame stepped: the need for a scan is
            // cleared and the button hidden.
            app.OnStart();
            Assert.False(s.pc.m_software.m_needsScan);
            Assert.False(app.m_button.gameObject.activeSelf);

            app.m_button.gameObject.SetActive(true);
            Find<WindowFrame>(s.os).OnClose();
            Host.Frame();
            // Reopening makes a fresh panel copy. On the now clean PC, a scan ends within 600
            // frames with the button hidden and no scan needed.
            app = Find<VirusScanApp>(Launch(s, "VIRUSSCAN"));
            app.OnStart();
            Host.Frames(600);
            Assert.False(app.m_button.gameObject.activeSelf);
            Assert.False(s.pc.m_software.m_needsScan);
        }

        static void BuildWillItRun(GameObject panel)
        {
            // The menu page holds the scrolling program list. The result page holds the result
            // columns, the spec tabs and the game name. Rows, columns and tabs are prefabs copied
            // per program, per category and per spec.
            WillItRunApp app = panel.AddComponent<WillItRunApp>();
            app.m_menuPage = Obj("Menu", panel.transform);
            app.m_resultPage = Obj("Result", panel.transform);
            app.m_programs = Ui<ScrollRect>("Programs", app.m_menuPage.transform);
            app.m_programs.content = Ui<RectTransform>("Content", app.m_programs.transform);
            ProgramRow row = app.m_programPrefab = Prefab<ProgramRow>("ProgramRow");
            row.m_name = Ui<Text>("Name", row.transform);
            app.m_results = Obj("Results", app.m_resultPage.transform).transform;
            ResultColumn column = app.m_resultPrefab = Prefab<ResultColumn>("ResultColumn");
            column.m_result = Ui<Text>("Result", column.transform);
            column.m_needs = Ui<Text>("Needs", column.transform);
            column.m_got = Ui<Text>("Got", column.transform);
            column.m_no = Ui<Image>("No", column.transform);
            column.m_yes = Ui<Image>("Yes", column.transform);
            app.m_tabContainer = Obj("Tabs", app.m_resultPage.transform).transform;
            WillItRunTab tab = app.m_tabPrefab = Prefab<WillItRunTab>("WillItRunTab");
            tab.m_name = Ui<Text>("Name", tab.transform);
            tab.m_no = Ui<Image>("No", tab.transform);
            tab.m_yes = Ui<Image>("Yes", tab.transform);
            tab.m_selected = Obj("Selected", tab.transform);
            app.m_gameName = Ui<Text>("GameName", app.m_resultPage.transform);
        }

        static bool[] Passes(Component root)
        {
            // One flag per result column in hierarchy order, true where the column's yes image is
            // active.
            return root.GetComponentsInChildren<ResultColumn>().Select(c => c.m_yes.gameObject.activeSelf).ToArray();
        }

        // Will It Run lists each program of the shipped table once, by name; a program's page has a tab per spec
        // (minimum, recommended) that passes only when RAM, VRAM, storage, CPU and GPU all meet it, and each category shows
        // whether this PC (the office PC: slow CPU and GPU, 16 GB of RAM, a 1000 GB disk) meets it.
        [Fact]
        public void WillItRunAssessesThePcAgainstEachSpecOfAProgram()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["WILL_IT_RUN"] = BuildWillItRun });
            WillItRunApp app = Find<WillItRunApp>(Launch(s, "WILL_IT_RUN"));
            ProgramRow[] rows = app.m_programs.content.GetComponentsInChildren<ProgramRow>();
            // One row per program, in alphabetical order, so rows[4] is "Space Raiders".
            Assert.Equal(new[] { "Kingdoms at War", "Lane Legends", "Orbit Strike", "Photo Studio", "Space Raiders", "Turbo Karts", "Turbo Racer", "Video Editor" },
                rows.Select(r => r.m_name.text));

            rows[4].OnClick();
            Host.Frame();
            Assert.True(app.m_resultPage.activeSelf && !app.m_menuPage.activeSelf);
            Assert.Equal("Space Raiders", app.m_gameName.text);
            WillItRunTab[] tabs = app.m_tabContainer.GetComponentsInChildren<WillItRunTab>();
            // The minimum-spec tab passes and the recommended one fails. The minimum tab is
            // selected first, and all five of its categories pass.
            Assert.Equal(new[] { true, false }, tabs.Select(t => t.m_yes.gameObject.activeSelf));
            Assert.True(tabs[0].m_selected.activeSelf && !tabs[1].m_selected.activeSelf);
            Assert.Equal(new[] { true, true, true, true, true }, Passes(app.m_results));

            // Recommended: the fast GPU's 8 GB and its speed, the fast CPU; 16 GB of RAM and 50 GB of disk are enough
            tabs[1].OnClick();
            Host.Frame();
            Assert.True(tabs[1].m_selected.activeSelf);
            // On the recommended tab only two of the five categories pass; the comment above names
            // RAM and storage as the ones the office PC meets.
            Assert.Equal(new[] { true, false, true, false, false }, Passes(app.m_results));

            // Assess reads the PC save directly. With the fast GPU and CPU fitted, the whole
            // recommended spec passes. Each later change then knocks out categories: emptying the
            // second RAM slot fails RAM and so the whole spec, a broken CPU fails the CPU
            // category, and an empty PCI slot fails both VRAM and GPU.
            ProgramRequirementsDesc rec = CareerDesc.GetProgramRequirements("SPACE_RAIDERS_rec");
            s.pc.pciSlots[0] = new PartInstance("GPU_FAST");
            s.pc.cpuID = new PartInstance("CPU_FAST");
            Assert.True(rec.Assess(s.pc));
            s.pc.ramSlots[1] = null;
            Assert.False(rec.Assess(s.pc, ProgramRequirementsDesc.Category.RAM) || rec.Assess(s.pc));
            s.pc.cpuID.SetBroken();
            Assert.False(rec.Assess(s.pc, ProgramRequirementsDesc.Category.CPU));
            s.pc.pciSlots[0] = null;
            Assert.False(rec.Assess(s.pc, ProgramRequirementsDesc.Category.VRAM) || rec.Assess(s.pc, ProgramRequirementsDesc.Category.GPU));
        }

        static void BuildRankApp(GameObject panel)
        {
            // A scrolling list of rank rows with section headings, plus the search field, the "n /
            // m" result count and the results box that holds it.
            RankApp app = panel.AddComponent<RankApp>();
            app.m_scrollRect = Ui<ScrollRect>("List", panel.transform);
            app.m_scrollRect.content = Ui<RectTransform>("Content", app.m_scrollRect.transform);
            RankAppRow row = app.m_rowPrefab = Prefab<RankAppRow>("RankAppRow");
            row.m_rank = Ui<Text>("Rank", row.transform);
            row.m_name = Ui<Text>("Name", row.transform);
            row.m_score = Ui<Text>("Score", row.transform);
            row.m_scoreBar = Ui<Image>("Bar", row.transform);
            row.m_highlight = Obj("Highlight", row.transform);
            app.m_headingPrefab = Prefab<RankAppHeading>("RankAppHeading");
            app.m_headingPrefab.m_title = Ui<Text>("Title", app.m_headingPrefab.transform);
            app.m_search = Ui<InputField>("Search", panel.transform);
            app.m_resultCount = Ui<Text>("Count", panel.transform);
            app.m_results = Obj("Results", panel.transform);
        }

        // The rank app ranks the GPUs, then the CPUs, that the shop sells at the player's level by their test score,
        // each bar against the best; a search highlights its matches one at a time.
        [Fact]
        public void RankAppRanksTheShopsGpusAndCpusByScoreAndSearchHighlightsMatches()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["RANK"] = BuildRankApp });
            RankApp app = Find<RankApp>(Launch(s, "RANK"));
            RankAppRow[] rows = app.m_scrollRect.content.GetComponentsInChildren<RankAppRow>();
            // GPUs come first, then CPUs. Ranks restart at 1 in each group, best score first.
            Assert.Equal(new[] { "GPU_FAST", "GPU_SLOW", "CPU_FAST", "CPU_SLOW" }, rows.Select(r => r.GetPart().m_id));
            Assert.Equal(new[] { "1", "2", "1", "2" }, rows.Select(r => r.m_rank.text));
            // The score text is the part's quality × 100 cut to an integer; a quality of 0.5, for
            // example, would show "50".
            Assert.Equal(((int)(PartsDatabase.GetDesc("GPU_SLOW").GetQuality() * 100)).ToString(), rows[1].m_score.text);
            // The best row of each group fills its bar completely, and the others show their score
            // as a fraction of it.
            Assert.Equal(1f, rows[0].m_scoreBar.fillAmount);
            // Test scores 88 and 30 FPS
            Assert.Equal(30 / 88f, rows[1].m_scoreBar.fillAmount, 2);
            // Without a search, the results box is hidden.
            Assert.False(app.m_results.activeSelf);

            // Setting the search text updates the app at once, with no frame stepped: two matches,
            // the first highlighted. ChangeResult(1) steps to the second and then wraps back to
            // the first, giving "2 / 2" and then "1 / 2". A text that matches nothing shows "0 /
            // 0".
            app.m_search.text = "gx";
            Assert.True(app.m_results.activeSelf);
            Assert.Equal("1 / 2", app.m_resultCount.text);
            Assert.Equal(new[] { true, false, false, false }, rows.Select(r => r.m_highlight.activeSelf));
            app.ChangeResult(1);
            Assert.Equal("2 / 2", app.m_resultCount.text);
            Assert.Equal(new[] { false, true, false, false }, rows.Select(r => r.m_highlight.activeSelf));
            app.ChangeResult(1);
            Assert.Equal("1 / 2", app.m_resultCount.text);
            app.m_search.text = "nothing";
            Assert.Equal("0 / 0", app.m_resultCount.text);

            // A part of a higher level joins the ranking once the player reaches it
            s.status.AddKudos(250);
            // Closing and relaunching builds a fresh list after the kudos; CPU_LATER is now the
            // first CPU row, ranked above the others.
            Find<WindowFrame>(s.os).OnClose();
            Host.Frame();
            app = Find<RankApp>(Launch(s, "RANK"));
            Assert.Equal("CPU_LATER", app.m_scrollRect.content.GetComponentsInChildren<RankAppRow>().First(r => r.GetPart().m_type == PartDesc.Type.CPU).GetPart().m_id);
        }

        static void BuildNotes(GameObject panel)
        {
            // A board view and a compact view under the panel, plus the message box.
            NotesApp app = panel.AddComponent<NotesApp>();
            app.m_boardView = Obj("Board", panel.transform).transform;
            app.m_compactView = Obj("Compact", panel.transform).transform;
            app.m_messageBox = Ui<NotesAppMessageBox>("MessageBox", panel.transform);
        }

        // The notes app writes its welcome note only the first time, shows the board when its window is maximised and
        // the compact view otherwise; the workshop's notes cloud adds notes in the first colour, moves and removes them.
        [Fact]
        public void NotesAppWelcomesOnceFollowsItsWindowAndTheCloudKeepsTheNotesInOrder()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["NOTESAPP"] = BuildNotes });
            // The cloud belongs to the workshop, not to the app, so notes outlive the window. The
            // handler counts OnNotesChanged events.
            NotesAppCloud cloud = WorkshopController.Get().NotesAppCloud;
            Assert.False(cloud.WelcomeNoteCreated);
            int changes = 0;
            cloud.OnNotesChanged += source => changes++;

            // The first launch writes exactly one note, the welcome note, and raises exactly one
            // change.
            WindowFrame window = Launch(s, "NOTESAPP");
            NotesApp app = Find<NotesApp>(window);
            Assert.True(cloud.WelcomeNoteCreated);
            NotesAppNote welcome = Assert.Single(cloud.Notes);
            Assert.Equal(1, changes);
            // The compact view shows in the normal window. Maximising shows the board, and
            // minimising or restoring from the task bar keeps it. Maximising again returns the
            // window to normal size, and the compact view comes back.
            Assert.True(app.m_compactView.gameObject.activeSelf && !app.m_boardView.gameObject.activeSelf);
            window.OnMaximise();
            Assert.True(app.m_boardView.gameObject.activeSelf && !app.m_compactView.gameObject.activeSelf);
            window.OnMinimise();
            Assert.True(app.m_boardView.gameObject.activeSelf);
            window.OnTaskBar();
            Assert.True(app.m_boardView.gameObject.activeSelf);
            window.OnMaximise();
            Assert.True(app.m_compactView.gameObject.activeSelf);

            // After closing and relaunching, the cloud still holds one note, so the welcome note
            // is not written again.
            window.OnClose();
            Host.Frame();
            Launch(s, "NOTESAPP");
            Assert.Single(cloud.Notes);

            // New notes are appended, giving [welcome, second, third], and the third takes the
            // first colour, "Yellow". An unknown colour name such as "Pink" gives index 0.
            NotesAppNote second = cloud.CreateNote();
            NotesAppNote third = cloud.CreateNote();
            Assert.Equal("Yellow", third.ColourName);
            Assert.Equal(1, cloud.FindColourIndexByName("Blue"));
            Assert.Equal(0, cloud.FindColourIndexByName("Pink"));
            // ChangeNoteIndex(2, 0) moves the note at index 2 to the front: [third, welcome,
            // second]. A target of 3, past the last of three notes, and a source of -1 both leave
            // the order unchanged.
            cloud.ChangeNoteIndex(2, 0);
            Assert.Equal(new[] { third, welcome, second }, cloud.Notes);
            cloud.ChangeNoteIndex(0, 3);
            cloud.ChangeNoteIndex(-1, 0);
            Assert.Equal(new[] { third, welcome, second }, cloud.Notes);
            // After welcome is removed, the lookup gives -1 for it and second moves from index 2
            // to index 1.
            cloud.RemoveNote(welcome);
            Assert.Equal(-1, cloud.FindNoteIndex(welcome));
            Assert.Equal(1, cloud.FindNoteIndex(second));

            // Loading a null save with the flag set empties the notes, but the welcome-note flag
            // stays true.
            cloud.SetDataFromSaveGame(null, true);
            Assert.Empty(cloud.Notes);
            Assert.True(cloud.WelcomeNoteCreated);
        }

        static void BuildMusicPlayer(GameObject panel)
        {
            // The track list's rows each carry a toggle and a tick box. Play and pause are
            // separate buttons, and shuffle, loop and mute are toggles beside the volume slider.
            MusicPlayerApp app = panel.AddComponent<MusicPlayerApp>();
            app.m_trackList = Ui<ScrollRect>("Tracks", panel.transform);
            app.m_trackList.content = Ui<RectTransform>("Content", app.m_trackList.transform);
            MusicPlayerTrackRow row = app.m_rowPrefab = Prefab<MusicPlayerTrackRow>("TrackRow");
            row.m_trackName = Ui<Text>("Name", row.transform);
            row.m_toggle = Ui<Toggle>("Toggle", row.transform);
            row.m_tickBox = Obj("Tick", row.transform);
            app.m_trackName = Ui<Text>("TrackName", panel.transform);
            app.m_play = Ui<Button>("Play", panel.transform);
            app.m_pause = Ui<Button>("Pause", panel.transform);
            app.m_shuffle = Ui<Toggle>("Shuffle", panel.transform);
            app.m_loop = Ui<Toggle>("Loop", panel.transform);
            app.m_mute = Ui<Toggle>("Mute", panel.transform);
            app.m_volume = Ui<Slider>("Volume", panel.transform);
        }

        // The persistent music manager with its AudioSource and the soundtrack: four 2-second tracks.
        static MusicManager MakeMusicManager()
        {
            // Built inactive so that, when activated, the manager already has its AudioSource and
            // tunes. Each tune is 2 × 44100 samples, one channel, at 44100 Hz, so it lasts 2 s.
            GameObject go = Obj("Music", null, false);
            go.AddComponent<AudioSource>();
            MusicManager music = go.AddComponent<MusicManager>();
            music.m_tunes = Enumerable.Range(0, 4).Select(i => AudioClip.Create("Track" + i, 2 * 44100, 1, 44100, false)).ToArray();
            go.SetActive(true);
            return music;
        }

        // The music player drives the music manager: next and previous, the next track when one ends (the same one
        // when looping, never a disabled one), pause, mute and volume; its settings come back from PlayerPrefs.
        [Fact]
        public void MusicPlayerStepsThroughEnabledTracksLoopsMutesAndKeepsItsSettings()
        {
            // PlayerPrefs are wiped and then given the current app version, so the only music
            // settings read back later are those this fact writes. The final DeleteAll clears them
            // again for later facts.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString(GameController.s_AppVersionKey, Application.version);
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["MUSIC"] = BuildMusicPlayer });
            MusicManager music = MakeMusicManager();
            AudioSource source = music.GetComponent<AudioSource>();
            MusicPlayerApp app = Find<MusicPlayerApp>(Launch(s, "MUSIC"));
            Assert.Equal(4, app.m_trackList.content.childCount);
            // Once the player is open, the manager is playing, and the source's clip is the tune
            // at the playhead.
            Assert.True(source.isPlaying);
            Assert.Same(music.m_tunes[music.GetPlayhead()], source.clip);

            // The track text is numbered from 1, so index 0 reads "1.  - " and index 1 reads "2.
            // - ". Two OnPrev calls from index 1 go to 0 and then wrap to 3, the last of four.
            music.PlayTrack(MusicManager.MusicSource.SoundTrack, 0);
            Assert.Equal("1.  - ", app.m_trackName.text);
            app.OnNext();
            Assert.Same(music.m_tunes[1], source.clip);
            Assert.Equal("2.  - ", app.m_trackName.text);
            app.OnPrev();
            app.OnPrev();
            Assert.Equal(3, music.GetPlayhead());

            // Track 0 is switched off in the list: the end of track 3 goes on to track 1
            MusicPlayerTrackRow first = app.m_trackList.content.GetComponentsInChildren<MusicPlayerTrackRow>()[0];
            // Unticking track 0 and calling OnToggle disables it. 150 frames is 2.5 s at 60 frames
            // a second, more than one 2-s track, so track 3 ends and play skips 0 to land on 1.
            first.m_toggle.isOn = false;
            first.OnToggle();
            Host.Frames(150);
            Assert.Equal(1, music.GetPlayhead());
            Assert.True(source.isPlaying);

            // With looping on, the end of track 1 during the next 150 frames starts track 1 again
            // rather than moving on.
            app.m_loop.isOn = true;
            app.Loop();
            Host.Frames(150);
            Assert.Equal(1, music.GetPlayhead());
            Assert.True(source.isPlaying);

            // Pausing stops both the manager and the source and shows the play button in place of
            // pause. The source stays silent over the next 150 frames, and pressing again resumes.
            app.OnPlayPause();
            Assert.False(music.IsPlaying() || source.isPlaying);
            Assert.True(app.m_play.gameObject.activeSelf && !app.m_pause.gameObject.activeSelf);
            Host.Frames(150);
            Assert.False(source.isPlaying);
            app.OnPlayPause();
            Assert.True(source.isPlaying);

            // A volume of 0.5 goes straight to the source. Muting drops the source and the slider
            // to 0, while the manager keeps 0.5 as its volume, as the restored manager below
            // shows.
            app.m_volume.value = 0.5f;
            app.SetVolume();
            Assert.Equal(0.5f, source.volume);
            app.m_mute.isOn = true;
            app.Mute();
            Assert.Equal(0f, source.volume);
            Assert.Equal(0f, app.m_volume.value);
            app.m_shuffle.isOn = true;
            app.Shuffle();

            // A new session's manager: muted, shuffling, looping, track 0 still off, back on track 1
            UnityEngine.Object.DestroyImmediate(music.gameObject);
            // A new manager reads its settings back from PlayerPrefs: muted, shuffling and
            // looping, volume 0.5 with the source at 0, track 0 disabled and the playhead on 1.
            music = MakeMusicManager();
            Assert.True(music.m_mute && music.IsShuffle() && music.IsLoop());
            Assert.Equal(0.5f, music.m_volume);
            Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
            Assert.False(music.IsTrackEnabled(MusicManager.MusicSource.SoundTrack, 0));
            Assert.Equal(1, music.GetPlayhead());
            // Twenty shuffled steps never land on the disabled track 0.
            for (int i = 0; i < 20; i++)
            {
                music.Next();
                Assert.NotEqual(0, music.GetPlayhead());
            }
            PlayerPrefs.DeleteAll();
        }

        // The wallpaper app offers the PC's own wallpaper, the default one and the prebuilds' wallpapers, each once
        // (an option without a picture is hidden); choosing one shows it on the desktop and keeps it in the PC's software,
        // so the next boot shows it too; a custom picture keeps its path and aspect setting.
        [Fact]
        public void WallpaperAppSetsTheDesktopAndThePcKeepsItAcrossBoots()
        {
            // The career starts and both wallpapers are registered before the office boots, so the
            // PC's own wallpaper is shown on the first desktop.
            Scene s = StartCareer(new Dictionary<string, Action<GameObject>> { ["WALLPAPER"] = BuildWallpaperApp });
            Sprite office = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            Sprite beach = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            Resources.Register("Wallpapers/Office", office);
            Resources.Register("Wallpapers/Beach", beach);
            BootOffice(s);
            Assert.Same(office, s.os.m_desktop.sprite);

            SelectWallpaperApp app = Find<SelectWallpaperApp>(Launch(s, "WALLPAPER"));
            // Eight items counting hidden ones; three are active, at indices 0, 1 and 3. The
            // clicks below show that index 3 is the beach picture and index 1 the default
            // wallpaper.
            DefaultWallpaperAppItem[] items = app.GetComponentsInChildren<DefaultWallpaperAppItem>(true);
            Assert.Equal(8, items.Length);
            Assert.Equal(new[] { true, true, false, true, false, false, false, false }, items.Select(x => x.gameObject.activeSelf));

            // Choosing the beach shows its sprite and stores its resource path in the PC's
            // software. Choosing the default shows the OS's private default sprite and stores an
            // empty path.
            items[3].OnClick();
            Assert.Same(beach, s.os.m_desktop.sprite);
            Assert.Equal("Wallpapers/Beach", s.pc.m_software.m_wallpaper);
            items[1].OnClick();
            Assert.Same(Field(s.os, "m_defaultDesktop"), s.os.m_desktop.sprite);
            Assert.Equal(string.Empty, s.pc.m_software.m_wallpaper);

            // With the beach chosen again, the PC shuts down and a frame passes. The OS is then
            // reactivated and started with the same save, and the desktop shows the beach from the
            // software record alone.
            items[3].OnClick();
            s.vc.Shutdown(false);
            Host.Frame();
            s.os.gameObject.SetActive(true);
            s.os.OnStartup(s.pc, false);
            Assert.Same(beach, s.os.m_desktop.sprite);

            // A custom picture puts its sprite, its file path and its aspect flag into both the
            // desktop image and the PC's software.
            Sprite custom = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            s.os.SetCustomWallpaper(custom, "/home/me/cat.png", true);
            Assert.Same(custom, s.os.m_desktop.sprite);
            Assert.True(s.os.m_desktop.preserveAspect);
            Assert.Equal("/home/me/cat.png", s.pc.m_software.m_wallpaper);
            Assert.True(s.pc.m_software.m_preserveWallpaperAspect);
        }

        static void BuildWallpaperApp(GameObject panel)
        {
            // Every field of the app and its item is private, so all are set by reflection, and
            // each name must match exactly or SetField throws. Tabs and action buttons get
            // Buttons; layouts get plain objects.
            SelectWallpaperApp app = panel.AddComponent<SelectWallpaperApp>();
            DefaultWallpaperAppItem item = Prefab<DefaultWallpaperAppItem>("WallpaperItem");
            SetField(item, "m_image", Ui<Image>("Image", item.transform));
            SetField(app, "m_itemPrefab", item);
            SetField(app, "m_tabsContainer", Obj("Tabs", panel.transform).transform);
            foreach (string tab in new[] { "m_clientWallpaperTab", "m_customWallpaperTab", "m_workshopWallpaperTab", "m_applyCustomWallpaperButton", "m_uploadToWorkshopButton" })
            {
                SetField(app, tab, Ui<Button>(tab, panel.transform));
            }
            foreach (string layout in new[] { "m_workshopWallpaperTabParent", "m_clientWallpaperLayout", "m_customWallpaperLayout", "m_workshopWallpaperLayout", "m_uploadWorkshopLayout" })
            {
                SetField(app, layout, Obj(layout, panel.transform));
            }
            SetField(app, "m_clientWallpaperContainer", Obj("Clients", panel.transform).transform);
            SetField(app, "m_customWallpaperPreview", Ui<Image>("Preview", panel.transform));
            SetField(app, "m_preserveAspect", Ui<Toggle>("PreserveAspect", panel.transform));
            SetField(app, "m_currentFilePath", Ui<Text>("Path", panel.transform));
        }

        /// <summary>
        /// Sized 400 × 50. Used for both the inbox rows and the reading pane's contents, so the
        /// pane's copy is an EmailRow too.
        /// </summary>
        static EmailRow EmailRowPrefab(string name)
        {
            EmailRow row = Prefab<EmailRow>(name);
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 50);
            row.m_body = Ui<Text>("Body", row.transform);
            row.m_from = Ui<Text>("From", row.transform);
            row.m_title = Ui<Text>("Title", row.transform);
            row.m_date = Ui<Text>("Date", row.transform);
            row.m_image = Ui<Image>("Image", row.transform);
            row.m_new = new[] { Ui<Image>("New", row.transform) };
            row.m_selectHighlight = Obj("Selected", row.transform);
            row.m_jobHighlight = Obj("Job", row.transform);
            return row;
        }

        static void BuildEmail(GameObject panel)
        {
            EmailApp app = panel.AddComponent<EmailApp>();
            app.m_rowPrefab = EmailRowPrefab("EmailRow");
            app.m_inbox = Ui<ScrollRect>("Inbox", panel.transform);
            app.m_inbox.content = Ui<RectTransform>("Content", app.m_inbox.transform);
            EmailPane pane = app.m_pane = Ui<EmailPane>("Pane", panel.transform);
            pane.m_pane = Ui<ScrollRect>("Reading", pane.transform);
            pane.m_pane.content = Ui<RectTransform>("Content", pane.m_pane.transform);
            pane.m_panePrefab = EmailRowPrefab("EmailContents");
            pane.m_positiveButton = Ui<Button>("Positive", pane.transform);
            // Each pane button gets a child Text, which the fact reads for the button's label, for
            // example "Pay $2,500".
            Ui<Text>("Text", pane.m_positiveButton.transform);
            pane.m_negativeButton = Ui<Button>("Negative", pane.transform);
            Ui<Text>("Text", pane.m_negativeButton.transform);
        }

        static EmailRow[] Rows(EmailApp app)
        {
            // Looks only in the inbox's content, so the EmailRow copy shown in the reading pane is
            // not counted.
            return app.m_inbox.content.GetComponentsInChildren<EmailRow>();
        }

        // The e-mail app lists the inbox, newest first, opens one (marking it read, which clears the desktop badge),
        // adds e-mails as they arrive, and the open e-mail's button carries out its action: a share offer that is paid leaves the inbox.
        [Fact]
        public void EmailAppListsTheInboxReadsAnEmailAndItsButtonCarriesOutTheOffer()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["EMAIL"] = BuildEmail });
            // The e-mail icon is found before launch. One frame later its badge is shown with its
            // Image enabled.
            ProgramIcon icon = ProgramIcons(s).Single(x => ((OSProgramDesc)Field(x, "m_desc")).m_id == "EMAIL");
            Host.Frame();
            Assert.True(icon.m_badge.gameObject.activeSelf && icon.m_badge.GetComponent<Image>().enabled);

            EmailApp app = Find<EmailApp>(Launch(s, "EMAIL"));
            // Opening the app selects the welcome e-mail, which marks it read and hides its new
            // marker. It offers no action, so the positive button stays hidden. A frame later the
            // badge's Image is off.
            EmailRow welcome = Assert.Single(Rows(app));
            Assert.True(welcome.m_selectHighlight.activeSelf);
            Assert.False(welcome.GetEmail().IsUnread());
Assert.False(welcome.m_new[0].gameObject.activeSelf);
            Assert.False(app.m_pane.m_positiveButton.gameObject.activeSelf);
            Host.Frame();
            Assert.False(icon.m_badge.GetComponent<Image>().enabled);

            // Level 2: the level-up e-mail, the reviews e-mail, a teaser and the first share offer arrive
            s.status.AddKudos(150);
            // One frame after the kudos, the open inbox holds 5 rows, the welcome e-mail plus four
            // arrivals, and the badge's Image is enabled again.
            Host.Frame();
            EmailRow[] rows = Rows(app);
            Assert.Equal(5, rows.Length);
            Assert.True(icon.m_badge.GetComponent<Image>().enabled);
            // Newest first: the welcome e-mail drops to the bottom
            Assert.Equal(rows.Min(r => r.GetComponent<RectTransform>().offsetMin.y), welcome.GetComponent<RectTransform>().offsetMin.y);
            // Rows are placed by offsetMin.y. The welcome row has the lowest value and no other
            // row shares it, so it sits alone at the bottom.
            Assert.True(rows.Count(r => r.GetComponent<RectTransform>().offsetMin.y == welcome.GetComponent<RectTransform>().offsetMin.y) == 1);
            EmailRow offer = rows.Single(r => r.GetEmail() is ShareOfferMessage);
            Assert.True(offer.m_new[0].gameObject.activeSelf);

            // Clicking the offer moves the selection to it. Only the positive button shows,
            // labelled with the price.
            offer.OnClick();
            Assert.True(offer.m_selectHighlight.activeSelf && !welcome.m_selectHighlight.activeSelf);
            Assert.True(app.m_pane.m_positiveButton.gameObject.activeSelf);
            Assert.False(app.m_pane.m_negativeButton.gameObject.activeSelf);
            Assert.Equal("Pay $2,500", app.m_pane.m_positiveButton.GetComponentInChildren<Text>().text);
            int cash = s.status.GetCash();
            // Paying takes $2,500 and gives 10 shares. A frame later the offer's row is gone and
            // exactly one row is still selected.
            app.m_pane.OnClickPositive();
            Assert.Equal(cash - 2500, s.status.GetCash());
            Assert.Equal(10, s.status.GetShares());
            Host.Frame();
            Assert.DoesNotContain(Rows(app), r => r.GetEmail() is ShareOfferMessage);
            Assert.Single(Rows(app), r => r.m_selectHighlight.activeSelf);
        }

        static void BuildAddPrograms(GameObject panel)
        {
            // The message, add and remove buttons, the program list that holds list-icon copies,
            // and the install and restart popups with the action name, program name and progress
            // fill.
            AddProgramApp app = panel.AddComponent<AddProgramApp>();
            app.m_message = Ui<Text>("Message", panel.transform);
            app.m_addButton = Ui<Button>("Add", panel.transform);
            app.m_removeButton = Ui<Button>("Remove", panel.transform);
            app.m_programList = Ui<ScrollRect>("Programs", panel.transform);
            app.m_programList.content = Ui<RectTransform>("Content", app.m_programList.transform);
            app.programIconPrefab = IconPrefab("ListIcon");
            app.m_installPopup = Obj("InstallPopup", panel.transform);
            app.m_restartPopup = Obj("RestartPopup", panel.transform);
            app.m_actionName = Ui<Text>("Action", app.m_installPopup.transform);
            app.m_installProgramName = Ui<Text>("Program", app.m_installPopup.transform);
            app.m_installProgress = Ui<Image>("Progress", app.m_installPopup.transform);
        }

        static string[] Listed(AddProgramApp app)
        {
            // Ids of the list's icons in list order, read from each icon's private description.
            return app.m_programList.content.GetComponentsInChildren<ProgramIcon>().Select(x => ((OSProgramDesc)Field(x, "m_desc")).m_id).ToArray();
        }

        static void DoubleClick(ProgramIcon icon)
        {
            // The same double-click as Launch, without looking for a window. No frame follows the
            // second click, so callers step frames themselves.
            icon.OnClick();
            Host.Frame();
            icon.OnClick();
        }

        // Add/Remove Programs removes an installed program; adding needs the USB drive and lists only the programs
        // the player owns that aren't installed; either way the PC's program list changes and a restart is offered.
        [Fact]
        public void AddRemoveProgramsChangesTheInstalledProgramsOfOwnedOnesWithTheUsbDrive()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["ADDPROGRAM"] = BuildAddPrograms, ["NOTESAPP"] = p => { }, ["RANK"] = p => { } });
            // On opening, the list is empty, a message shows and the add button is off.
            AddProgramApp app = Find<AddProgramApp>(Launch(s, "ADDPROGRAM"));
            Assert.Empty(Listed(app));
            Assert.True(app.m_message.gameObject.activeSelf);
            Assert.False(app.m_addButton.interactable);

            // SetMode(false) lists what can be removed: NOTESAPP and RANK, but not ADDPROGRAM,
            // whose description can't be uninstalled. Double-clicking RANK at index 1 opens the
            // install popup; 30 s of frames later RANK is gone from the PC's programs, NOTESAPP
            // remains, and the restart popup replaces the install popup.
            app.SetMode(false);
            Assert.Equal(new[] { "NOTESAPP", "RANK" }, Listed(app));
            DoubleClick(app.m_programList.content.GetComponentsInChildren<ProgramIcon>()[1]);
            Assert.True(app.m_installPopup.activeSelf);
            Host.Frames(60 * 30);
            Assert.True(app.m_restartPopup.activeSelf && !app.m_installPopup.activeSelf);
            Assert.DoesNotContain("RANK", s.pc.m_software.m_programs);
            Assert.Contains("NOTESAPP", s.pc.m_software.m_programs);
            // Declining the restart closes the popup, and after a frame the list is rebuilt
            // without RANK.
            app.OnRestartNo();
            Assert.False(app.m_restartPopup.activeSelf);
            Host.Frame();
            Assert.Equal(new[] { "NOTESAPP" }, Listed(app));

            // Adding: no USB drive, then nothing owned to add, then the bought program
            app.SetMode(true);
            // SetMode(true) lists what can be added, and each mode switch needs a frame before the
            // list is read. Without a USB drive nothing is listed. With the drive fitted but
            // nothing owned, the list is still empty and the message shows. Once RANK is in the
            // inventory it is listed and the message hides.
            Host.Frame();
            Assert.Empty(Listed(app));
            s.pc.usbSlots = new[] { new PartInstance("USBDrive") };
            app.SetMode(true);
            Host.Frame();
            Assert.Empty(Listed(app));
            Assert.True(app.m_message.gameObject.activeSelf);
            s.status.AddItemToInventory(new PartInstance("RANK"));
            app.SetMode(true);
            Host.Frame();
            Assert.Equal(new[] { "RANK" }, Listed(app));
            Assert.False(app.m_message.gameObject.activeSelf);
            // Installing RANK takes longer than removing it was given: after 60 s of frames the
            // restart popup shows and RANK is back in the PC's programs.
            DoubleClick(app.m_programList.content.GetComponentsInChildren<ProgramIcon>()[0]);
            Host.Frames(60 * 60);
            Assert.True(app.m_restartPopup.activeSelf);
            Assert.Contains("RANK", s.pc.m_software.m_programs);
        }

        static void BuildOCCT(GameObject panel)
        {
            // Status and duration texts, on and off buttons, sensor rows and graphs, the
            // system-info rows, the CPU and GPU tabs, and the infinite and automatic test buttons.
            OCCTApp app = panel.AddComponent<OCCTApp>();
            app.m_status = Ui<Text>("Status", panel.transform);
            app.m_duration = Ui<Text>("Duration", panel.transform);
            app.m_on = Ui<Button>("On", panel.transform);
            app.m_off = Ui<Button>("Off", panel.transform);
            app.m_sensorValues = Obj("Sensors", panel.transform).transform;
            OCCTSensorRow row = app.m_sensorRowPrefab = Prefab<OCCTSensorRow>("SensorRow");
            row.m_name = Ui<Text>("Name", row.transform);
            row.m_value = Ui<Text>("Value", row.transform);
            row.m_min = Ui<Text>("Min", row.transform);
            row.m_max = Ui<Text>("Max", row.transform);
            app.m_sensorGraph = Obj("Graphs", panel.transform).transform;
            app.m_sensorGraphPrefab = Prefab<OCCTSensorGraph>("SensorGraph");
            app.m_sensorGraphPrefab.m_material = new Material((Shader)null);
            app.m_systemInfo = Obj("SystemInfo", panel.transform).transform;
            app.m_cpuTab = Ui<Button>("CpuTab", panel.transform);
            app.m_gpuTab = Ui<Button>("GpuTab", panel.transform);
            OCCTInfoRow info = app.m_infoRowPrefab = Prefab<OCCTInfoRow>("InfoRow");
            info.m_name = Ui<Text>("Name", info.transform);
            info.m_info = Ui<Text>("Info", info.transform);
            info.m_current = Ui<Text>("Current", info.transform);
            info.m_base = Ui<Text>("Base", info.transform);
            info.m_overclock = Ui<Text>("Overclock", info.transform);
            app.m_infinite = Ui<Button>("Infinite", panel.transform);
            app.m_automatic = Ui<Button>("Automatic", panel.transform);
        }

        // OCCT's automatic test waits 5 s, loads the CPU and GPU for 20 s and marks the PC as tested once it has run
        // long enough; stopping it early drops the load without the mark. Its sensors follow the PC and the CPU tab its clocks.
        [Fact]
        public void OcctLoadsThePcForTwentySecondsAndMarksItTestedUnlessStopped()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["OCCT"] = BuildOCCT });
            OCCTApp app = Find<OCCTApp>(Launch(s, "OCCT"));
            // Four sensor rows and three graphs. The third row, at index 2, is the GPU's
            // temperature.
            Assert.Equal(4, app.m_sensorValues.childCount);
            Assert.Equal(3, app.m_sensorGraph.childCount);
            Assert.Equal("GPU #0 temperature", app.m_sensorValues.GetChild(2).GetComponent<OCCTSensorRow>().m_name.text);
            Host.Frame();
            // After a frame, system-info row 3 is the CPU clock, at 100.0% of stock. Ten seconds
            // of frames then let the wattage settle before the idle reading.
            OCCTInfoRow cpuClock = app.m_systemInfo.GetComponentsInChildren<OCCTInfoRow>()[3];
            Assert.Equal("100.0%", cpuClock.m_overclock.text);
            Host.Frames(60 * 10);
            float idle = s.sim.GetWattage();

            // OnOn disables the On button. 4 s in, the draw is still within 1 of idle, inside the
            // 5-s wait; by 10 s it is more than 30 above. OnOff re-enables On, the draw falls back
            // within 10 s, and the PC is not marked as tested.
            app.OnOn();
            Assert.False(app.m_on.interactable);
            Host.Frames(60 * 4);
            Assert.True(s.sim.GetWattage() < idle + 1);
            Host.Frames(60 * 6);
            Assert.True(s.sim.GetWattage() > idle + 30);
            app.OnOff();
            Assert.True(app.m_on.interactable);
            Host.Frames(60 * 10);
            Assert.True(s.sim.GetWattage() < idle + 1);
            Assert.False(s.pc.m_status.ranOCCT);

            // Wait and load take 5 + 20 = 25 s. At 20 s there is no mark yet, by 27 s the PC is
            // marked, and by 32 s On is enabled again and the draw is back near idle.
            app.OnOn();
            Host.Frames(60 * 20);
            Assert.False(s.pc.m_status.ranOCCT);
            Host.Frames(60 * 7);
            Assert.True(s.pc.m_status.ranOCCT);
            Host.Frames(60 * 5);
            Assert.True(app.m_on.interactable);
            Assert.True(s.sim.GetWattage() < idle + 1);

            // Changing the CPU multiplier changes the clock row to 110.0% on the next frame.
            s.pc.GetBiosConfig().ChangeCPUMultiplier(3);
            Host.Frame();
            Assert.Equal("110.0%", cpuClock.m_overclock.text);
        }

        static CalendarWidget MakeCalendar()
        {
            // The widget is inactive while the day and item prefabs and the seven weekday texts
            // are wired, then activated. The day prefab carries a Button whose interactable flag
            // the calendar fact reads.
            CalendarWidget widget = Obj("Calendar", null, false).AddComponent<CalendarWidget>();
            widget.m_calendarContainer = Obj("Days", widget.transform).transform;
            CalendarDay day = widget.m_calendarCellPrefab = Prefab<CalendarDay>("CalendarDay");
            day.gameObject.AddComponent<Button>();
            day.m_day = Ui<Text>("Day", day.transform);
            day.m_events = Ui<ScrollRect>("Events", day.transform);
            day.m_events.content = Ui<RectTransform>("Content", day.m_events.transform);
            day.m_itemPrefab = Prefab<CalendarItem>("CalendarItem");
            day.m_itemPrefab.m_backing = Ui<Image>("Backing", day.m_itemPrefab.transform);
            day.m_itemPrefab.m_text = Ui<Text>("Text", day.m_itemPrefab.transform);
            day.m_dayOff = Ui<Image>("DayOff", day.transform);
            day.m_today = Obj("Today", day.transform);
            day.m_backing = Ui<Image>("Backing", day.transform);
            widget.m_monthYear = Ui<Text>("MonthYear", widget.transform);
            widget.m_dayOfWeek = Enumerable.Range(0, 7).Select(i => Ui<Text>("DayOfWeek" + i, widget.transform)).ToArray();
            widget.gameObject.SetActive(true);
            return widget;
        }

        static CalendarDay[] Cells(CalendarWidget widget)
        {
            // Cells in grid order, Sunday first in each row of seven.
            return widget.m_calendarContainer.GetComponentsInChildren<CalendarDay>();
        }

        // The calendar shows five weeks around the focused month from Sunday, today marked, weekends off and the
        // month's bills; it pages by month, and the end of a day moves today on.
        [Fact]
        public void CalendarShowsTheMonthWithTodayWeekendsAndBillsAndFollowsTheDays()
        {
            // No apps are needed; the calendar widget lives outside the OS.
            Scene s = StartCareer(new Dictionary<string, Action<GameObject>>());
            CalendarWidget widget = MakeCalendar();
            Host.Frame();

            CalendarDay[] cells = Cells(widget);
            // 35 cells, five rows of seven days.
            Assert.Equal(35, cells.Length);
            Assert.Equal("January 2018", widget.m_monthYear.text);
            Assert.Equal("Sunday", widget.m_dayOfWeek[0].text);
            // 1 January 2018 is a Monday: the grid starts on Sunday 31 December
            Assert.Equal(new[] { "31", "1", "2" }, cells.Take(3).Select(c => c.m_day.text));
            // Today is cell 1, 1 January. Cells 0 and 6, the first row's Sunday and Saturday, are
            // marked off.
            Assert.Equal(1, Array.FindIndex(cells, c => c.m_today.activeSelf));
            Assert.Equal(new[] { true, false, false, false, false, false, true }, cells.Take(7).Select(c => c.m_dayOff.gameObject.activeSelf));
            // Exactly one item starts with "Rent", and its amount is the starting rent as ToCash
            // formats it.
            CalendarItem rent = cells.SelectMany(c => c.GetComponentsInChildren<CalendarItem>()).Single(i => i.m_text.text.StartsWith("Rent"));
            Assert.Equal("Rent " + CareerConstants.s_startingRent.ToCash(), rent.m_text.text);
            // The leading 31 December cell is not interactable.
            Assert.False(cells[0].GetComponent<Button>().interactable);

            // 1 February 2018 is a Thursday, so February's grid starts on Sunday 28 January and
            // its first cell reads "28". ChangeMonth(-1) goes back to January.
            widget.ChangeMonth(1);
            Host.Frame();
            Assert.Equal("February 2018", widget.m_monthYear.text);
            Assert.Equal("28", Cells(widget)[0].m_day.text);
            widget.ChangeMonth(-1);
            Host.Frame();
            Assert.Equal("January 2018", widget.m_monthYear.text);

            // The widget pages to February and then the day advances. Today becomes day 1 and the
            // widget returns to January, with today at cell 2 (2 January), and cell 1's day number
            // turns red.
            widget.ChangeMonth(1);
            s.status.StartCoroutine(s.status.AdvanceDay());
            Host.Frames(10);
            Assert.Equal(1, s.status.GetToday());
            Assert.Equal("January 2018", widget.m_monthYear.text);
            Assert.Equal(2, Array.FindIndex(Cells(widget), c => c.m_today.activeSelf));
            Assert.Equal(Color.red, Cells(widget)[1].m_day.color);
        }

        static StarRating Stars(string name, Transform parent)
        {
            // Five star images under one rating, whose fill amounts the review facts compare with
            // Fills.
            StarRating stars = Ui<StarRating>(name, parent);
            stars.m_stars = Enumerable.Range(0, 5).Select(i => Ui<Image>("Star" + i, stars.transform)).ToArray();
            return stars;
        }

        static void BuildReviews(GameObject panel)
        {
            // The container starts with a "Heading" child, so review entries follow it in the
            // hierarchy. Each entry has its date, sender, star rating, body and avatar; the three
            // avatar sprites are null.
            ReviewApp app = panel.AddComponent<ReviewApp>();
            app.m_companyName = Ui<Text>("Company", panel.transform);
            app.m_path = Ui<Text>("Path", panel.transform);
            app.m_nReviews = Ui<Text>("NReviews", panel.transform);
            app.m_starRating = Stars("Rating", panel.transform);
            app.m_reviewContainer = Obj("Reviews", panel.transform).transform;
            Obj("Heading", app.m_reviewContainer);
            ReviewEntry entry = app.m_reviewPrefab = Prefab<ReviewEntry>("ReviewEntry");
            entry.m_date = Ui<Text>("Date", entry.transform);
            entry.m_from = Ui<Text>("From", entry.transform);
            entry.m_rating = Stars("Rating", entry.transform);
            entry.m_body = Ui<Text>("Body", entry.transform);
            entry.m_avatar = Ui<Image>("Avatar", entry.transform);
            entry.m_avatars = new Sprite[3];
        }

        // A star rating's fill per star: full stars, the part-filled one, empty ones (a star's fill runs between its margins).
        static float[] Fills(float rating)
        {
            // Margin 0.185 on each side leaves 1 − 0.37 = 0.63 for the star itself. For 3.5:
            // clamped parts 1, 1, 1, 0.5, 0 give 0.815, 0.815, 0.815, 0.5, 0.185.
            return Enumerable.Range(0, 5).Select(i => Mathf.Clamp01(rating - i) * (1 - 2 * 0.185f) + 0.185f).ToArray();
        }

        // The Bongle reviews page shows the business's star rating over the last reviews and the reviews themselves,
        // latest first (a new career has the seed reviews of its language file), and a collected job's review appears on
        // it at once.
        [Fact]
        public void ReviewsPageShowsTheStarRatingAndACollectedJobsReview()
        {
            // The kudos are added after the career starts but before the office boots.
            Scene s = JobTests.Start(new Dictionary<string, Action<GameObject>> { ["BONGLE"] = BuildReviews });
            s.status.AddKudos(150);
            BootOffice(s);
            ReviewApp app = Find<ReviewApp>(Launch(s, "BONGLE"));
            Assert.Equal("PC Fixers", app.m_companyName.text);
            Assert.Equal("www.bongle.com/PC Fixers/reviews", app.m_path.text);
            Assert.Equal("Based on the last " + CareerConstants.s_numberReviewsForStarRating + " reviews", app.m_nReviews.text);
            string[] seeded = { "They found the fault the big shops missed.", "Good work on my upgrade. Would come back.",
                "Took a while, but the machine runs quieter than ever.", "Fixed my PC the same day. Friendly and fair on price." };
            Assert.Equal(seeded, app.m_reviewContainer.GetComponentsInChildren<ReviewEntry>().Select(x => x.m_body.text));
            // Their stars: 4, 4, 3 and 3
            Assert.Equal(3.5f, s.status.GetStarRating());
            // 3.5 is (4 + 4 + 3 + 3) / 4, and the page's stars fill as Fills(3.5) gives.
            Assert.Equal(Fills(3.5f), app.m_starRating.m_stars.Select(x => x.fillAmount));

            // The VIRUS job goes through its whole cycle in order: read, accepted, delivered,
            // fixed, completion updated, collected. One frame later its review heads the page,
            // above the four seeded ones.
            Job virus = JobTests.JobFor(s.status, "VIRUS");
            virus.OnRead();
            virus.OnPositiveAction();
            JobTests.Fix(JobTests.Deliver(virus));
            virus.UpdateCompletion();
            virus.OnCollected();
            Host.Frame();

            ReviewEntry[] reviews = app.m_reviewContainer.GetComponentsInChildren<ReviewEntry>();
            Assert.Equal(seeded, reviews.Skip(1).Select(x => x.m_body.text));
            ReviewEntry review = reviews[0];
            Assert.Equal("Sam", review.m_from.text);
            Assert.Equal("Clean as a whistle.", review.m_body.text);
            // Four full stars and an empty one; the rating takes in the job's four stars
            Assert.Equal(Fills(4f), review.m_rating.m_stars.Select(x => x.fillAmount));
            // With the job's four stars the rating is (4 + 4 + 3 + 3 + 4) / 5 = 3.6, checked to 4
            // decimals. The fills are compared within 1e-4 because float sums of 3.6 don't come
            // out exact.
            Assert.Equal(3.6f, s.status.GetStarRating(), 4);
            Assert.Equal(Fills(3.6f), app.m_starRating.m_stars.Select(x => x.fillAmount), (a, b) => Math.Abs(a - b) < 1e-4f);
        }

        static T ShopItem<T>(string name) where T : BaseShopItem
        {
            // Name, product image and description, shared by the buy items and the auction prefab;
            // callers add the rest.
            T item = Prefab<T>(name);
            item.m_name = Ui<Text>("Name", item.transform);
            item.m_productImage = Ui<Image>("Image", item.transform);
            item.m_desc = Ui<Text>("Desc", item.transform);
            return item;
        }

        static void BuildPCBay(GameObject panel)
        {
            // The buy page holds the buy list, and the message page its text. The sell list and
            // the item-info page stand beside them. The auction prefab carries both PCBayAuction
            // and AuctionStatus on one object, and its action button has a child Text.
            PCBayApp app = panel.AddComponent<PCBayApp>();
            app.m_buyPage = Obj("BuyPage", panel.transform);
            app.m_messagePage = Obj("MessagePage", panel.transform);
            app.m_messageText = Ui<Text>("Message", app.m_messagePage.transform);
            app.m_balance = Ui<Text>("Balance", panel.transform);
            app.m_buyItems = Ui<ScrollRect>("BuyItems", app.m_buyPage.transform);
            app.m_buyItems.content = Ui<RectTransform>("Content", app.m_buyItems.transform);
            app.m_sellItems = Ui<ScrollRect>("SellItems", panel.transform);
            app.m_sellItems.content = Ui<RectTransform>("Content", app.m_sellItems.transform);
            app.m_buyButton = Ui<Button>("Buy", panel.transform);
            app.m_sellButton = Ui<Button>("Sell", panel.transform);
            app.m_buyItemPrefab = ShopItem<PCBayItem>("PCBayItem");
            app.m_buyItemPrefab.m_price = Ui<Text>("Price", app.m_buyItemPrefab.transform);
            app.m_buyItemPrefab.m_delivery = Ui<Text>("Delivery", app.m_buyItemPrefab.transform);
            app.m_itemInfoPage = Ui<PCBayItem>("ItemInfo", panel.transform);
            app.m_itemInfoPage.m_name = Ui<Text>("Name", app.m_itemInfoPage.transform);
            app.m_itemInfoPage.m_productImage = Ui<Image>("Image", app.m_itemInfoPage.transform);
            app.m_itemInfoPage.m_desc = Ui<Text>("Desc", app.m_itemInfoPage.transform);
            app.m_itemInfoPage.m_price = Ui<Text>("Price", app.m_itemInfoPage.transform);
            PCBayAuction auction = app.m_auctionStatusPrefab = ShopItem<PCBayAuction>("PCBayAuction");
            AuctionStatus status = auction.gameObject.AddComponent<AuctionStatus>();
            status.m_currentBid = Ui<Text>("Bid", auction.transform);
            status.m_currentBids = Ui<Text>("Bids", auction.transform);
            status.m_remaining = Ui<Text>("Remaining", auction.transform);
            status.m_action = Ui<Button>("Action", auction.transform);
            Ui<Text>("Text", status.m_action.transform);
        }

        // PCBay lists today's offers (which marks them seen); buying one pays for it, takes it off the list and books
        // its delivery in its working days, unless the bank refuses; the sell tab shows the player's auctions and removes one.
        [Fact]
        public void PCBayBuysTodaysOffersForDeliveryAndShowsTheAuctions()
        {
            Scene s = Office(new Dictionary<string, Action<GameObject>> { ["PCBAY"] = BuildPCBay });
            // Opening the app marks today's offers as seen, and there is one item per offer.
            Assert.False(s.status.HaveTodaysOffersBeenSeen());
            PCBayApp app = Find<PCBayApp>(Launch(s, "PCBAY"));
            Assert.True(s.status.HaveTodaysOffersBeenSeen());
            PCBayItem[] items = app.m_buyItems.content.GetComponentsInChildren<PCBayItem>();
            Assert.Equal(CareerConstants.s_numberOffers, items.Length);
            Assert.Equal(s.status.GetCash().ToCash(), app.m_balance.text);

            // The first offer is the one shown at items[0]. Buying it takes its cost and updates
            // the balance text, removes it from today's offers and from the list (counted with
            // inactive items), and shows the delivery message. It also books a calendar event
            // named after the part on the day m_delivery working days after day 0.
            Offer offer = s.status.GetTodaysOffers().First();
            int cash = s.status.GetCash();
            items[0].OnAddToCart();
            Host.Frame();
            Assert.Equal(cash - offer.m_cost, s.status.GetCash());
            Assert.Equal((cash - offer.m_cost).ToCash(), app.m_balance.text);
            Assert.DoesNotContain(offer, s.status.GetTodaysOffers());
            Assert.Equal(CareerConstants.s_numberOffers - 1, app.m_buyItems.content.GetComponentsInChildren<PCBayItem>(true).Length);
            Assert.True(app.m_messagePage.activeSelf);
            Assert.Equal("Delivery in " + offer.m_delivery + " working days", app.m_messageText.text);
            int day = s.status.GetCalendar().GetWorkingDaysAfter(0, offer.m_delivery);
            Assert.Single(s.status.GetCalendar().GetEventsOnDay(day), e => e.GetDescription() == "Delivery: " + PartsDatabase.GetDesc(offer.m_id).m_uiName);

            // A frozen account can't buy
            Offer next = s.status.GetTodaysOffers().First();
            // A spend 1600 beyond the current cash is accepted. After OnBack, buying the new first
            // item fails and that offer stays on the list.
            Assert.True(s.status.SpendCash(s.status.GetCash() + 1600, true));
            app.OnBack();
            app.m_buyItems.content.GetComponentsInChildren<PCBayItem>()[0].OnAddToCart();
            Assert.Contains(next, s.status.GetTodaysOffers());

            // The sell tab starts with the message page shown. Starting an auction for a GPU put
            // into the inventory and refreshing gives one AuctionStatus, and the message page
            // hides. With its bold tags stripped, the remaining text reads s_daysForAuction days
            // left. Its action removes the auction after a frame.
            app.OnSell();
            Assert.True(app.m_sellItems.gameObject.activeSelf && app.m_messagePage.activeSelf);
            PartInstance gpu = new PartInstance("GPU_FAST");
            s.status.AddItemToInventory(gpu);
            s.status.StartAuction(gpu);
            app.UpdateForSell();
            AuctionStatus auction = Assert.Single(app.m_sellItems.content.GetComponentsInChildren<AuctionStatus>());
            Assert.False(app.m_messagePage.activeSelf);
            Assert.Equal(CareerConstants.s_daysForAuction + " days left", auction.m_remaining.text.Replace("<b>", "").Replace("</b>", ""));
            auction.m_action.onClick.Invoke();
            Host.Frame();
            Assert.Empty(s.status.GetAuctions());
            Assert.Empty(app.m_sellItems.content.GetComponentsInChildren<AuctionStatus>());
        }

        static T Make<T>(string name, Action<T> setup, Transform parent = null) where T : Component
        {
            // Created inactive and activated only after setup, so the component's Awake and
            // OnEnable see the fields setup filled.
            GameObject go = Obj(name, parent, false);
            T component = go.AddComponent<T>();
            setup(component);
            go.SetActive(true);
            return component;
        }

        // The workshop door's day summary shows today; ending the day shows the "advancing" screen, puts the player
        // back at the door, holds the input and runs CareerStatus.AdvanceDay. (The day's closing autosave needs the workshop's
        // save scene, which is not in the repo, so the summary's return to its buttons is not reached.)
        [Fact]
        public void DaySummaryEndsTheDayFromTheDoor()
        {
            Scene s = StartCareer(new Dictionary<string, Action<GameObject>>());
            // Tooltips and the HUD's back button come first, then an inactive saving text on the
            // workshop's save system. The player gets a CharacterController, movement, mouse look
            // and a camera, and is handed to the workshop controller by reflection.
            Make<ToolTips>("ToolTips", t => t.m_toolTip = Obj("ToolTip", t.transform));
            Make<CommonUI>("HUD", ui => ui._backButton = Ui<Button>("Back", ui.transform));
            WorkshopController.Get().slsys.savingText = Obj("Saving", null, false);
            PlayerController player = Make<PlayerController>("Player", p =>
            {
                p.gameObject.AddComponent<CharacterController>();
                SetField(p, "m_movement", p.gameObject.AddComponent<Walk>());
                SetField(p, "m_mouseLook", p.gameObject.AddComponent<MouseLook>());
                SetField(p, "m_camera", Ui<Camera>("Camera", p.transform));
            });
            SetField(WorkshopController.Get(), "m_playerController", player);
            // The door's entry point sits at (3, 0, 4), where ending the day must put the player.
            // The tutorial is stopped first.
            WorkshopDoor door = Make<WorkshopDoor>("Door", d => d.m_entryPoint = Obj("Entry", d.transform).transform);
            door.m_entryPoint.position = new Vector3(3, 0, 4);
            GameController.Get().StopTutorial();

            // Its day prefab is the cell prefab of a fresh calendar. The advancing screen starts
            // inactive, and there are no next-day buttons or texts. The summary is switched off
            // again before the frame, so Activate is what shows it.
            DaySummary summary = Make<DaySummary>("DaySummary", d =>
            {
                d.m_dayPrefab = MakeCalendar().m_calendarCellPrefab;
                d.m_dayContainer = Obj("Today", d.transform).transform;
                d.m_initialButtons = Obj("Initial", d.transform);
                d.m_subsequentButtons = Obj("Subsequent", d.transform);
                d.m_advancing = Obj("Advancing", d.transform, false);
                d.m_nextDayButtons = new Button[0];
                d.m_nextDayText = new I2.Loc.Localize[0];
            });
            summary.gameObject.SetActive(false);
            Host.Frame();

            try
            {
                // Activate shows the initial buttons, and its single day cell shows "1".
                summary.Activate();
                Assert.True(summary.gameObject.activeSelf);
                Assert.True(summary.m_initialButtons.activeSelf && !summary.m_subsequentButtons.activeSelf);
                Assert.Equal("1", summary.m_dayContainer.GetComponentInChildren<CalendarDay>().m_day.text);

                // After OnEndDay and one frame: the advancing screen and the saving text show,
                // input is off, and the player stands at the door's entry point. Ten frames later,
                // day 1 has begun.
                summary.OnEndDay();
                Host.Frame();
                Assert.True(summary.m_advancing.activeSelf);
                Assert.True(WorkshopController.Get().slsys.savingText.activeSelf);
                Assert.False(PCBSInput.m_isInputEnabled);
                Assert.Equal(new Vector3(3, 0, 4), player.transform.position);
                Host.Frames(10);
                Assert.Equal(1, s.status.GetToday());
            }
            finally
            {
                // m_isInputEnabled is static, so finally turns input back on even when an
                // assertion fails. Without this, later facts would start with input held.
                PCBSInput.m_isInputEnabled = true;
            }
        }
    }
}
