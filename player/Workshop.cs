using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElraTor;
using PCBS;
using UnityEngine;
using UnityEngine.UI;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    internal static partial class Scenes
    {
        // The layer of the things the player can use in the world (WalkingState's ray looks for it).
        const int InteractableLayer = 8;

        // The app each program's window holds, with its buttons wired as the app's prefab has them (a program not named
        // here or in Apps.cs gets an empty window).
        static readonly Dictionary<string, System.Action<GameObject>> s_apps = MoreApps(new Dictionary<string, System.Action<GameObject>>
        {
            ["EMAIL"] = panel => Add<EmailApp>(panel, app =>
            {
                app.m_rowPrefab = EmailRow("Prefabs/EmailRow");
                app.m_pane = Add<EmailPane>("pane", panel.transform, pane =>
                {
                    pane.m_panePrefab = EmailRow("Prefabs/EmailContents");
                    pane.m_positiveButton = Button("positive", pane.transform, pane.OnClickPositive);
                    pane.m_negativeButton = Button("negative", pane.transform, pane.OnClickNegative);
                });
            }),
            ["ADDPROGRAM"] = panel => Add<AddProgramApp>(panel, app =>
            {
                app.m_addButton = Button("add", panel.transform, null, "Add Programs");
                app.m_addButton.onClick.AddPersistentListener(app, nameof(app.SetMode), true);
                app.m_removeButton = Button("remove", panel.transform, null, "Remove Programs");
                app.m_removeButton.onClick.AddPersistentListener(app, nameof(app.SetMode), false);
                app.programIconPrefab = Icon("Prefabs/ListIcon");
                // The install popup: what is being done to which program, and its progress bar
                app.m_installPopup = Obj("installPopup", panel.transform, false);
                app.m_actionName = Text("actionName", app.m_installPopup.transform);
                app.m_installProgramName = Text("installProgramName", app.m_installPopup.transform);
                app.m_installProgress = Add<Image>("installProgress", app.m_installPopup.transform);
                app.m_restartPopup = Obj("restartPopup", panel.transform, false);
                Text("restart", app.m_restartPopup.transform, "Restart now?");
                Button("restartYes", app.m_restartPopup.transform, app.OnRestartYes, "Yes");
                Button("restartNo", app.m_restartPopup.transform, app.OnRestartNo, "No");
            }),
        });

        // An e-mail's row: its subject first (a click on it opens the e-mail).
        static EmailRow EmailRow(string path)
        {
            return Prefab<EmailRow>(path, row =>
            {
                row.m_title = Text("title", row.transform);
                row.m_from = Text("from", row.transform);
                row.m_date = Text("date", row.transform);
                row.m_body = Text("body", row.transform);
                ((RectTransform)row.transform).sizeDelta = new Vector2(400, 50);
                OnClick(Add<Button>(row.gameObject), row.OnClick);
            });
        }

        // A program's icon (a double click runs it).
        static ProgramIcon Icon(string path)
        {
            return Prefab<ProgramIcon>(path, icon =>
            {
                icon.m_text = Text("name", icon.transform);
                OnClick(Add<Button>(icon.gameObject), icon.OnClick);
            });
        }

        // A workshop: the career's tables and managers, the player, the HUD and the workshop's UI, the desk PC, the
        // bench, the whiteboard, the shelf, the cupboard, the door and the delivery bench. `mode` is the game mode the
        // scene starts in (LevelLoadPersistency sets it once loaded).
        static WorkshopController Workshop(GameMode mode, System.Action world = null, bool esports = false)
        {
            GameObject root = Obj("Workshop");
            Add<GameController>(root, g => g.m_gameMode = mode);
            Add<PartsDatabase>(root, p =>
            {
                p.m_designConstants = Resources.Load<TextAsset>("DesignConstants");
                p.m_kudosLevelData = Resources.Load<TextAsset>("KudosLevels");
                p.m_html = Tables("Parts");
                p.m_sliBridges = Table("SLIBridges");
                World(() => p.m_placeholderPrefabs = PartPrefabs.Generic());
                PartPrefabs.Pipes(p);
                p.m_categoryIcons = new Sprite[25];
                p.m_categoryColours = new Color[25];
                p.m_cableDescs = new[] { PartPrefabs.AnyCable(root.transform) };
                p.m_programContainer = Obj("programs", root.transform);
                foreach (string id in new[] { "ADDPROGRAM", "EMAIL" }.Concat(ProgramIds(p.m_html)).Concat(s_apps.Keys).Distinct())
                {
                    Add<OSProgramDesc>(id, p.m_programContainer.transform, d =>
                    {
                        d.m_id = id;
                        d.m_gbMem = 0.5f;
                        d.m_installTime = 2;
                        d.m_canBeUninstalled = id != "ADDPROGRAM";
                        d.m_panel = Prefab("Prefabs/Apps/" + id, panel =>
                        {
                            if (s_apps.TryGetValue(id, out System.Action<GameObject> app))
                            {
                                app(panel);
                            }
                        });
                    });
                }
                if (esports)
                {
                    EsportsGames(p.m_programContainer.transform);
                }
            });
            Add<Achievements>(root, a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            CareerDesc career = Add<CareerDesc>(root, c =>
            {
                c.m_preBuildData = Resources.Load<TextAsset>("PreBuilds");
                c.m_furnitureData = Resources.Load<TextAsset>("Furniture");
                c.m_storyJobData = Table("StoryJobs");
                c.m_randomJobData = Table("RandomJobs");
                c.m_objectiveData = Table("Objectives");
                c.m_randomObjectiveData = Table("RandomObjectives");
                c.m_programRequirementsData = Table("ProgramRequirements");
                if (esports)
                {
                    c.m_storyJobData = Table("Esports/StoryJobs");
                    c.m_randomJobData = Table("Esports/RandomJobs");
                    c.m_additionalObjectives = Table("Esports/Objectives");
                }
                c.m_jobIcons = new Sprite[System.Enum.GetValues(typeof(JobDesc.Type)).Length];
            });
            Add<CareerStatus>(root, s => s.m_career = career);
            Add<SaveLoadSystem>(root, s =>
            {
                s.savingText = Text("saving", root.transform, "Saving...").gameObject;
                s.savingText.SetActive(false);
            });
            Add<NotesAppCloud>(root, n =>
            {
                n.m_defaultNoteTitle = "NotesApp/DefaultNoteTitle";
                n.m_defaultNoteText = "NotesApp/DefaultNoteText";
                n.m_noteColours = new List<NotesAppCloud.NamedColour> { new NotesAppCloud.NamedColour { name = "Yellow", colour = Color.yellow } };
            });
            Add<FreebuildConfig>(root, f => f.m_computers = new[] { "client_1", "client_2", "client_3" });
            PlayerController player = Player();
            WorkshopController ctrl = Add<WorkshopController>(root, w =>
            {
                Set(w, "m_playerController", player);
                w.m_postItPrefab = Prefab<PostIt>("Prefabs/PostIt");
            });
            Controller(root);
            GameObject credits = WorkshopUI();
            Hud(ui =>
            {
                Add<SaveLoadMenu>("saveMenu", ui, SaveLoadMenu);
                PauseMenu(ui);
                if (world == null)
                {
                    Add<PlayerStatus>("playerStatus", ui);
                }
            }, credits);
            World(world ?? WorldObjects);
            Activate();
            PartPrefabs.RegisterParts();
            return ctrl;
        }

        // Every table of a Resources folder (the parts tables are one per part type).
        static TextAsset[] Tables(string folder)
        {
            string dir = Path.Combine(Host.DataDirectory, "Resources", folder);
            return !Directory.Exists(dir) ? new TextAsset[0] : Directory.GetFiles(dir, "*.html").OrderBy(f => f, System.StringComparer.Ordinal)
                .Select(f => Resources.Load<TextAsset>(folder + "/" + Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        // A table, or an empty one while its file is not there.
        static TextAsset Table(string name)
        {
            return Resources.Load<TextAsset>(name) ?? new TextAsset("<table><tr><td>Id</td></tr></table>");
        }

        // The ids of the Program parts of the parts tables.
        static IEnumerable<string> ProgramIds(TextAsset[] tables)
        {
            return PartsColumn(tables, "Program", "ID");
        }

        // A column of the parts tables' rows of one part type (null: of every type).
        static IEnumerable<string> PartsColumn(TextAsset[] tables, string partType, string column)
        {
            foreach (TextAsset table in tables)
            {
                HTMLTableReader reader = new HTMLTableReader(table);
                int type = reader.m_columns.IndexOf("Part Type"), id = reader.m_columns.IndexOf(column);
                while (type >= 0 && id >= 0 && reader.NextRow())
                {
                    if (partType == null || reader.GetColumn(type) == partType)
                    {
                        yield return reader.GetColumn(id);
                    }
                }
            }
        }

        static PlayerController Player()
        {
            return Add<PlayerController>("Player", null, p =>
            {
                p.gameObject.AddComponent<CharacterController>();
                Walk walk = p.gameObject.AddComponent<Walk>();
                Camera camera = Obj("camera", p.transform).AddComponent<Camera>();
                camera.tag = "MainCamera";
                walk.cam = camera.transform;
                Set(p, "m_movement", walk);
                Set(p, "m_camera", camera);
                Set(p, "m_cameraFade", camera.gameObject.AddComponent<CameraFade>());
                Set(p, "m_mouseLook", p.gameObject.AddComponent<MouseLook>());
            });
        }

        static void PauseMenu(Transform parent)
        {
            Add<InGameMenu>("pauseMenu", parent, m =>
            {
                m.gameObject.SetActive(false);
                m.resumeButton = Button("resume", m.transform, null, "Resume");
                m.toolOptionsButton = Button("toolOptions", m.transform, null, "Tool Options");
                m.saveGameButton = Button("save", m.transform, null, "Save");
                m.freebuildOptionsButton = Button("freebuildOptions", m.transform, null, "Free Build Options");
                m.changeWorkshopButton = Button("changeWorkshop", m.transform, null, "Change Workshop");
                m.mainMenuButton = Button("mainMenu", m.transform, null, "Main Menu");
                m.dlcDifficultyButton = Button("difficulty", m.transform, null, "Difficulty");
                m.context = Add<MenuContext>("context", m.transform, c =>
                {
                    c.options = Button("options", c.transform, null, "Options");
                    c.exit = Button("exit", c.transform, null, "Exit");
                });
            });
        }

        // The workshop's screens, which WorkshopUI finds among its children.
        static GameObject WorkshopUI()
        {
            GameObject credits = null;
            Add<WorkshopUI>("WorkshopUI", null, ui =>
            {
                Transform t = ui.transform;
                Inventory(t);
                foreach (System.Type panel in new[] { typeof(JobResult), typeof(PCStats), typeof(Storage), typeof(Manifest), typeof(RenameCompany),
                    typeof(FreebuildOptions), typeof(WorkingOnPC), typeof(DifficultySettingsMenu) })
                {
                    GameObject go = Obj(panel.Name, t, false);
                    Fill(go.AddComponent(panel));
                }
                // The invoice's OK; a tool upgrade's row is a toggle, and the reset button is labelled
                JobResult result = t.GetComponentInChildren<JobResult>(true);
                Button("ok", result.transform, result.OnOK, "OK");
                FreebuildOptions tools = t.GetComponentInChildren<FreebuildOptions>(true);
                Toggle toggle = tools.m_toolPrefab.gameObject.AddComponent<Toggle>();
                toggle.targetGraphic = Add<Image>("background", toggle.transform);
                toggle.graphic = Add<Image>("checkmark", toggle.transform);
                tools.m_resetPrefab.GetComponentInChildren<Text>(true).text = I2.Loc.ScriptLocalization.OptionsMenu.ResetWorkshop;
                // The bench's warning that a part has nowhere to go, in words
                Text("text", t.GetComponentInChildren<WorkingOnPC>(true).noSpaceWarning.transform);
                Add<JobStatus>("JobStatus", t, j =>
                {
                    j.gameObject.AddComponent<CanvasGroup>();
                    // The tabs: their labels are the texts of two buttons
                    j.m_objectiveTabText = Button("objectivesTab", j.transform, j.ShowObjectives, "Objectives").GetComponentInChildren<Text>(true);
                    j.m_partsTabText = Button("partsTab", j.transform, j.ShowParts, "Parts").GetComponentInChildren<Text>(true);
                });
                Add<DaySummary>("daySummary", t, d =>
                {
                    d.gameObject.SetActive(false);
                    d.m_initialButtons = Obj("initialButtons", d.transform);
                    d.m_subsequentButtons = Obj("subsequentButtons", d.transform);
                    d.m_advancing = Obj("advancing", d.transform, false);
                    Button("endDay", d.m_initialButtons.transform, d.OnEndDay, "End Day");
                    Button("skipWork", d.m_subsequentButtons.transform, d.OnSkipWork, "Skip Work");
                    Button("startWork", d.m_subsequentButtons.transform, d.OnStartWork, "Start Work");
                });
                WorkshopPanels(t);
                credits = Credits(t);
            });
            return credits;
        }

        static void Inventory(Transform parent)
        {
            Add<Inventory>("inventory", parent, inv =>
            {
                // The panel and its tabs show while the inventory is open
                inv.inventory = Obj("panel", inv.transform, false);
                Transform panel = inv.inventory.transform;
                // The category bar and the item cards are made while the panel is hidden, so they are not under it; they
                // show with it
                inv.categories = Obj("categories", inv.transform).transform;
                ShownWith(inv.categories.gameObject, inv.inventory);
                inv.caseSpecificOnly = Add<Toggle>("caseSpecificOnly", panel);
                inv.searchBar = Add<InputField>("searchBar", panel);
                inv.message = Text("message", panel);
                inv.m_searchFiltersPanelBlocker = Obj("searchFiltersPanelBlocker", panel, false).transform;
                inv.m_searchFiltersButton = Add<SearchFiltersButton>("searchFilters", panel, b => b.m_button = Add<Button>(b.gameObject));
                inv.m_searchFiltersPanel = Add<SearchFiltersPanel>("searchFiltersPanel", panel, f => f.gameObject.SetActive(false));
                inv.m_itemInfo = Obj("itemInfo", panel);
                inv.m_infoImage = Add<Image>("infoImage", inv.m_itemInfo.transform);
                inv.m_infoText = Text("infoText", inv.m_itemInfo.transform);
                inv.m_infoSell = Button("infoSell", inv.m_itemInfo.transform, null, "Sell");
                inv.m_infoPrice = Text("infoPrice", inv.m_itemInfo.transform);
                inv.m_panelSwitcher = Add<InventoryPanelSwitcher>("panelSwitcher", panel, s =>
                {
                    s.gameObject.AddComponent<ToggleGroup>();
                    s.m_inventoryPanelData = new InventoryPanelSwitcher.PanelData { toggle = Add<Toggle>("inventoryTab", s.transform), panelRoot = (RectTransform)Obj("inventoryRoot", panel).transform };
                    s.m_notesPanelData = new InventoryPanelSwitcher.PanelData { toggle = Add<Toggle>("notesTab", s.transform), panelRoot = (RectTransform)Obj("notesRoot", panel).transform };
                });
                inv.m_itemList = Add<ScrollRect>("items", inv.transform);
                ShownWith(inv.m_itemList.gameObject, inv.inventory);
                inv.m_itemList.content = (RectTransform)Obj("content", inv.m_itemList.transform).transform;
                inv.m_itemList.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 100);
                inv.itemDisplayPrefab = Prefab<ItemDisplay>("Prefabs/ItemDisplay").gameObject;
                inv.categoryButtonPrefab = Prefab<Button>("Prefabs/CategoryButton", b => Text("Text", b.transform));
                inv.m_tabs = Add<TabContainer>("tabs", inv.inventory.transform, tabs => tabs.m_tabs = new[] { PartDesc.ShopID.PartsShop, PartDesc.ShopID.WaterShop, PartDesc.ShopID.PeripheralShop }.Select(id =>
                {
                    InventoryTab tab = Add<InventoryTab>(id.ToString(), tabs.transform, x => x.m_shopID = id);
                    tab.gameObject.AddComponent<Button>();
                    return tab;
                }).ToArray());
                InventoryTabs(inv);
            });
        }

        // The workshop's world: what the player can look at and use.
        static void WorldObjects()
        {
            // The desk PC: its bench slot (the office PC is put on it at the start), the monitor with its OS, and the
            // camera the player looks through at it.
            WorkStation desk = Add<WorkStation>("deskPC", null, w =>
            {
                w.m_benchID = (PerifBenchID)1;
                w.m_slot = Interactable(Add<BenchSlot>("slot", w.transform, s => s.m_type = BenchSlot.Type.SHOP_COMPUTER));
                PcMonitor("monitor", w.transform);
            });
            desk.transform.position = new Vector3(-3f, 0f, 3f);
            // The workbenches, each built as its furniture: the game fills the benches in the order of their roots' names,
            // so theirs come before the delivery bench and the desk.
            string[] ids = { "WORKBENCH", "WORKBENCH_1", "WORKBENCH_2" };
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                WorkStation target = Workbench("bench" + (i + 1), (PerifBenchID)(i + 2));
                target.transform.position = new Vector3(2f * i, 0f, 4f);
                Interactable(Add<BuildFurniture>(id == "WORKBENCH" ? "workbench" : id.ToLowerInvariant().Replace("_", ""), null, f =>
                {
                    f.m_furnitureId = id;
                    f.m_target = target.gameObject;
                    f.m_visuals = Obj("visuals", target.transform);
                })).transform.position = target.transform.position;
            }
            Bench("deliveryBench", BenchSlot.Type.DELIVERY).transform.parent.position = new Vector3(4f, 0f, -4f);
            GameObject board = Obj("whiteboard");
            for (int i = 0; i < 4; i++)
            {
                Interactable(Add<PostItSlot>("postIt" + (i + 1), board.transform));
            }
            // PC Bay's post-its, shown once PC Bay is unlocked: one put on a bench puts its PC up for auction
            GameObject pcBay = Resources.FindObjectsOfTypeAll<WorkshopController>().Last().m_pcBayPostIts = Obj("pcBayPostIts", board.transform, false);
            Interactable(Add<PostItSlot>("pcBay", pcBay.transform, s => s.m_isAuctionSlot = true));
            Interactable(Add<InWorldInventory>("shelf"));
            Interactable(Add<Cupboard>("cupboard"));
            Interactable(Add<DeliveryBox>("deliveryBox"));
            Interactable(Add<WorkshopDoor>("door", null, d => d.m_entryPoint = Obj("entryPoint", d.transform).transform));
            Interactable(Add<LightSwitch>("lightSwitch", null, l => l.m_objectsToHide = new GameObject[0]));
            Props();
        }

        // A workbench (or a work station of the kind T): its bench slot with the camera that orbits the PC on it, and its
        // monitor.
        static WorkStation Workbench(string name, PerifBenchID id)
        {
            return Workbench<WorkStation>(name, id);
        }

        static T Workbench<T>(string name, PerifBenchID id) where T : WorkStation
        {
            return Add<T>(name, null, w =>
            {
                w.m_benchID = id;
                w.m_slot = Bench("bench", BenchSlot.Type.WORKBENCH, w.transform);
                w.m_slot.orbitCamera = Obj("orbitCamera", w.transform, false).AddComponent<Camera>();
                w.m_slot.orbitCamera.nearClipPlane = 0.01f;
                w.m_slot.orbitCamera.gameObject.AddComponent<CameraOrbit>();
                PcMonitor("monitor" + name.Substring(name.Length - 1), w.transform);
                // Its keyboard and mouse (the plain ones of the parts tables), which can be swapped for others
                w.m_peripheralSlots = new PeripheralSlot[]
                {
                    Interactable(Add<KeyboardPerifSlot>("keyboard", w.transform, k => Set(k, "m_peripheralToSpawnPath", "Prefabs/Keyboard"))),
                    Interactable(Add<MousePerifSlot>("mouse", w.transform, m => Set(m, "m_peripheralToSpawnPath", "Prefabs/Mouse"))),
                };
            });
        }

        // A PC's monitor in the world: the player looks at it through its camera.
        static void PcMonitor(string name, Transform parent)
        {
            Add<InteractableComputer>(name, parent, m =>
            {
                Interactable(m);
                m.m_pcCamera = Obj("camera", m.transform);
                m.m_pcCamera.AddComponent<Camera>();
                Ui(() => Monitor(m.transform));
            });
        }

        // A bench (its slot, and the post-it locator beside it).
        static BenchSlot Bench(string name, BenchSlot.Type type, Transform parent = null)
        {
            GameObject root = Obj(name, parent);
            return Interactable(Add<BenchSlot>("slot", root.transform, s =>
            {
                s.m_type = type;
                s.m_postItLocator = Interactable(Add<PostItSlot>("postIt", root.transform));
                // Where the player stands to work at it (the e-mail's Go to workbench takes them there)
                s.PlayerResetPosition = Obj("playerResetPosition", root.transform);
            }));
        }

        // Something the player uses in the world: on the interactable layer, with a collider for the crosshair's ray.
        static T Interactable<T>(T c) where T : Component
        {
            c.gameObject.layer = InteractableLayer;
            if (!c.GetComponent<Collider>())
            {
                c.gameObject.AddComponent<BoxCollider>();
            }
            return c;
        }

        // A PC's monitor: the VirtualComputer with its BIOS, install, loading and blue screens, and the OS with its
        // desktop, task bar and the prefabs of its windows and icons.
        static VirtualComputer Monitor(Transform parent)
        {
            GameObject monitor = Obj("screen", parent);
            monitor.AddComponent<Canvas>();
            monitor.AddComponent<GraphicRaycaster>();
            return Add<VirtualComputer>(monitor, vc =>
            {
                // The start-up screen with the board maker's splash, and the BIOS messages drawn over it and shown with it
                // (beside it, so that their key icons find their labels while it is hidden)
                vc.m_biosStartUp = Obj("biosStartUp", monitor.transform);
                vc.m_biosImage = Add<Image>("biosImage", vc.m_biosStartUp.transform);
                vc.m_biosError = Text("biosError", monitor.transform);
                ShownWith(vc.m_biosError.gameObject, vc.m_biosStartUp);
                // A BIOS for each board maker of the parts tables: its tabs, its settings (a row each: the setting's name,
                // its value, and buttons to raise, lower or run it), the PC's stats and the prompt
                foreach (string maker in PartsColumn(Tables("Parts"), "Motherboard", "Manufacturer").Distinct())
                {
                    Add<Bios>(Obj("bios " + maker, monitor.transform, false), b =>
                    {
                        b.m_manufacturer = maker;
                        b.m_settingsContainer = Obj("settings", Add<ScrollRect>("settingsList", b.transform).transform);
                        b.m_settingPrefab = Prefab<BiosSetting>("Prefabs/BiosSetting", row =>
                        {
                            row.m_name = Text("name", row.transform);
                            row.m_plus = Button("plus", row.transform, null, "+");
                            row.m_minus = Button("minus", row.transform, null, "-");
                            row.m_click = Button("click", row.transform, null, "Select");
                        });
                        b.m_prompt = Obj("prompt", b.transform);
                        b.m_promptText = Text("promptText", b.m_prompt.transform);
                        b.m_promptYes = Button("promptYes", b.m_prompt.transform, null, "Yes");
                        b.m_promptNo = Button("promptNo", b.m_prompt.transform, null, "No");
                    });
                }
                vc.m_os = Add<OS>("OS", monitor.transform, os =>
                {
                    ((RectTransform)os.transform).sizeDelta = new Vector2(1920, 1080);
                    os.m_desktop = Add<Image>("desktop", os.transform);
                    os.m_userAppDesc = Prefab<OSProgramDesc>("Prefabs/UserApp", d => d.m_panel = Prefab("Prefabs/UserFileViewer"));
                    os.m_framePrefab = Prefab<WindowFrame>("Prefabs/WindowFrame", f =>
                    {
                        f.m_title = Text("title", f.transform);
                        Button("close", f.transform, f.OnClose, "Close");
                        Button("minimise", f.transform, f.OnMinimise, "Minimise");
                        Button("maximise", f.transform, f.OnMaximise, "Maximise");
                    });
                    os.m_programIconPrefab = Icon("Prefabs/ProgramIcon");
                    os.m_taskBar = Add<TaskBar>("taskBar", os.transform, bar => bar.m_itemPrefab = Prefab<TaskBarItem>("Prefabs/TaskBarItem", item =>
                    {
                        item.m_name = Text("name", item.transform);
                        OnClick(Add<Button>(item.gameObject), item.OnClick);
                    }));
                    // The start button and menu, the desktop's pictures
                    StartButton(os);
                });
            });
        }

        // The How To Build A PC tutorial: a workshop without the career's world, the tutorial's bench, camera and
        // parts table, its UI, and its steps (one per check-list text of the language file).
        static void HowToBuild()
        {
            Workshop(GameMode.UNDETERMINED, () =>
            {
                Add<VisualInventory>("visualInventory", null, v =>
                {
                    v.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 1f);
                    v.m_camera = Obj("camera", v.transform, false).AddComponent<Camera>();
                    v.m_lights = Obj("lights", v.transform);
                });
                WorkStation bench = Add<WorkStation>("bench", null, w =>
                {
                    w.m_benchID = (PerifBenchID)2;
                    w.m_rotator = Obj("rotator", w.transform).transform;
                    // The bench's sockets for the keyboard, mouse, screen and mains, and the screen's cable to the graphics card
                    foreach (string id in new[] { "KEYBOARD", "MOUSE", "HDMI", "POWER" })
                    {
                        PartPrefabs.Connector(w.transform, id, PowerConnector.Type.END);
                    }
                    Add<global::Cable>("cable HDMI", w.transform, c =>
                    {
                        Set(c, "originPoints", new List<string> { "HDMI1" });
                        Set(c, "endPoints", new List<string> { "HDMI" });
                    });
                });
                Camera camera = Obj("camera", bench.transform).AddComponent<Camera>();
                camera.nearClipPlane = 0.01f;
                camera.gameObject.AddComponent<CameraOrbit>();
                Add<HowToBuildAPC>("HowToBuildAPC", null, h =>
                {
                    h.m_slot = bench;
                    h.m_camera = camera;
                    h.m_initialCameraPosition = Obj("initial", h.transform).transform;
                    h.m_initialCameraPosition.position = new Vector3(0f, 0.3f, -0.6f);
                    h.m_finalCameraPosition = Obj("final", h.transform).transform;
                    h.m_finalCameraPosition.position = new Vector3(0f, 0.5f, -1f);
                    // The tutorial's own parts (the tables' *_HTBAPC rows)
                    string[] parts = PartIds().Where(id => id.EndsWith("_HTBAPC")).ToArray();
                    h.m_caseID = parts.FirstOrDefault(id => id.StartsWith("Case_"));
                    h.m_partIDs = parts.Where(id => id != h.m_caseID).ToArray();
                    h.m_steps = new[]
                    {
                        Step(HowToBuildAPC.HBPCStepType.MESSAGE, "INTRO"), Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_PSU", "PSU"),
                        Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_MB", "MB"), Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_CPU", "CPU"),
                        Step(HowToBuildAPC.HBPCStepType.THERMAL_PASTE, "APPLY_THERMAL_PASTE"), Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_CPU_COOLER", "Cooler"),
                        Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_RAM", "RAM"), Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_GPU", "PCI"),
                        Step(HowToBuildAPC.HBPCStepType.INSTALL, "INSTALL_HDD", "3.5bay"), Step(HowToBuildAPC.HBPCStepType.TURN_ON, "TURN_ON_PC"),
                    };
                });
            });
            // The tutorial is no career: its scene holds no career status once built (the inventory, enabled as it is built,
            // reads its tabs' unlocks from one)
            Object.DestroyImmediate(Object.FindObjectOfType<CareerStatus>());
            Add<HBPCUI>("HBPCUI", null, ui =>
            {
                Add<HBPCInstallUI>("install", ui.transform, i => i.m_installButton = Button("installButton", i.transform, null, "Install"));
                Add<HBPCInspectionUI>("inspection", ui.transform, i => i.gameObject.AddComponent<GraphicRaycaster>());
                Add<HBPCCheckList>("checkList", ui.transform, c => c.m_itemPrefab = Prefab<HBPCCheckListItem>("Prefabs/CheckListItem", item =>
                    item.m_background = new[] { Obj("incomplete", item.transform), Obj("current", item.transform), Obj("complete", item.transform) }));
                Add<TutorialUI>("message", ui.transform, m => Button("ok", m.transform, m.Dismiss, "OK"));
            });
            Activate();
        }

        static HowToBuildAPC.HBPCStep Step(HowToBuildAPC.HBPCStepType type, string message, string slotType = null)
        {
            return new HowToBuildAPC.HBPCStep { m_type = type, m_message = "HBPC/" + message, m_slotType = slotType };
        }

        // The ids of the parts tables.
        static IEnumerable<string> PartIds()
        {
            return PartsColumn(Tables("Parts"), null, "ID");
        }

        // An eSports workshop (Workshop_DLC1_Starter and the add-on's other workshops): a workshop whose story object
        // holds the add-on's tables, and the phone, timer, fades and onboarding its story drives.
        static void EsportsWorkshop()
        {
            Workshop(GameMode.UNDETERMINED, () =>
            {
                WorldObjects();
                EsportsDeliveryBenches();
                Add<EsportsSpawnPosition>("spawn");
                Ui(() => Story());
            }, true);
        }

        // The arena of match days: backstage as the eSports workshop (where the players' PCs arrive), the story object,
        // the stage's workstations and the arena's manager.
        static void Arena()
        {
            Workshop(GameMode.UNDETERMINED, () =>
            {
                WorldObjects();
                EsportsDeliveryBenches();
                Add<ArenaManager>("ArenaManager");
                Add<EsportsSpawnPosition>("spawn", null, p => Set(p, "m_spawnType", EsportsSpawnPosition.SpawnPosType.ARENA));
                Ui(() => Story());
            }, true);
        }

        static void Story()
        {
            Add<GenericAssetWrangler>("Assets");
            Add<EsportsStoryDLC>("EsportsStoryDLC", null, story =>
            {
                GameObject go = story.gameObject;
                Set(story, "m_games", Add<EsportsGames>(go, x => Set(x, "m_eSportsGamesDataFile", Table("Esports/Games"))));
                Set(story, "m_competitors", Add<EsportsCompetitors>(go, x => Set(x, "m_competitorData", Table("Esports/Competitors"))));
                Set(story, "m_teams", Add<EsportsTeams>(go, x => Set(x, "m_teamData", Table("Esports/Teams"))));
                Set(story, "m_events", Add<EsportsEvents>(go, x => Set(x, "m_eSportsEventsDataFile", Table("Esports/Events"))));
                Set(story, "m_storyScheduler", Add<StoryScheduler>(go, x => Set(x, "m_storyScheduleTextAsset", Table("Esports/StorySchedule"))));
                Set(story, "m_conversations", Add<MobilePhoneConversationManager>(go, x => Set(x, "m_conversationData", Table("Esports/Conversations"))));
                Set(story, "m_sponsors", Add<EsportsSponsors>(go, x => Set(x, "m_sponsorData", Table("Esports/Sponsors"))));
                Set(story, "m_cheatBuy", Add<ESportsCheatBuy>(go, x => Set(x, "m_CheatBuyFile", Table("Esports/CheatBuy"))));
                Set(story, "m_scoring", Add<EsportsPlayerScoring>(go));
                Set(story, "m_constants", Add<EsportsConstantValues>(go));
                Set(story, "m_screenFade", Add<ScreenFadeManager>("screenFade", go.transform));
                Set(story, "m_jobTimer", Add<JobTimer>("jobTimer", go.transform));
                Set(story, "m_onboardingManager", Add<OnboardingManager>("onboarding", go.transform));
                Set(story, "m_phoneController", Add<PhoneController>("phone", go.transform));
                // The add-on's soundtrack: blank tracks
                Set(story, "m_eSportsMusicManager", Add<ESportsMusicManager>("music", go.transform, m =>
                    Set(m, "m_tunes", Enumerable.Range(0, 4).Select(i => AudioClip.Create("EsportsTrack" + i, 44100, 1, 44100, false)).ToList())));
                Set(story, "m_stageWorkstations", new ExtendedWorkStation[0]);
                Set(story, "m_additionalAudio", Add<EsportsAdditionalAudio>(go, a =>
                {
                    Transform sound = Obj("sound", a.transform).transform;
                    Obj("source", sound).AddComponent<AudioSource>();
                    foreach (var field in typeof(EsportsAdditionalAudio).GetFields().Where(f => f.FieldType == typeof(Transform)))
                    {
                        field.SetValue(a, sound);
                    }
                }));
                Set(story, "m_debugSceneConfig", Add<ESportsSceneConfig>(go));
            });
        }
    }
}
