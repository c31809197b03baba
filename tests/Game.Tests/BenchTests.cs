using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using PCBS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.SceneData;

namespace Game.Tests
{
    // Bench work (parts in and out, cables, peripherals, lighting, boot and OS install): a career workshop with one
    // work bench, a PC on it built from small part prefabs, and the bench UI the workshop scene holds.
    public class BenchTests : IDisposable
    {
        readonly System.IO.TextWriter m_oldError = Console.Error;
        readonly System.IO.StringWriter m_errors = new System.IO.StringWriter();

        public BenchTests()
        {
            // Error output is captured for the whole test, so Dispose can fail it on anything the
            // scene logged, even when every assert passed.
            Console.SetError(m_errors);
        }

        // Nothing the scene runs may log an error or throw (the stand-in's player loop logs what a behaviour throws).
        public void Dispose()
        {
            // The old writer is restored before asserting, so a failing test doesn't leave later
            // tests writing into this one's buffer.
            Console.SetError(m_oldError);
            string log = m_errors.ToString();
            // The match is on substrings, so any logged line containing "Exception: " or "Error: "
            // fails the test, whatever its source.
            Assert.False(log.Contains("Exception: ") || log.Contains("Error: "), log);
        }

        internal static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            // Active is set before parenting. An object made inactive gets its components' Awake
            // only once it is activated, which lets callers fill inspector fields first.
            go.SetActive(active);
            // The Unity object test: with no parent the object stays at the scene root.
            if (parent)
            {
                // Passing false keeps the child's local position at zero under the parent rather
                // than keeping its world position.
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        internal static T Add<T>(string name, Transform parent) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        // A prefab asset (out of the scene, no lifecycle) that Resources.Load and Instantiate hand out.
        static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            Resources.Register("Prefabs/" + name, go);
            return go;
        }

        static GameObject UiPrefab(string name)
        {
            // UI prefabs need a RectTransform from the start; a plain Transform can't be turned
            // into one later.
            GameObject go = new GameObject(name, typeof(RectTransform));
            Resources.Register("Prefabs/" + name, go);
            return go;
        }

        static ComponentPC Part(string name, string type)
        {
            GameObject go = Prefab(name);
            ComponentPC part = go.AddComponent<ComponentPC>();
            // Type must equal the partType of the slots the part should fit. The HDD's "3.5bay" is
            // what the case's bay slot takes.
            part.Type = type;
            go.AddComponent<BoxCollider>();
            go.AddComponent<MeshRenderer>();
            return part;
        }

        static void WaterPart(string name, string type)
        {
            ComponentPC part = Part(name, type);
            // The body is a 0.04 cube, so its faces sit 0.02 from the centre.
            part.GetComponent<BoxCollider>().size = new Vector3(0.04f, 0.04f, 0.04f);
            part.gameObject.AddComponent<WaterComponent>().m_capacity = 0.5f;
            // In is added before Out. The piping test treats waterConnectors[0] as the inlet and
            // [1] as the outlet, so keep this order. Both fittings sit 0.01 beyond the top or
            // bottom face and 0.01 behind the back face.
            Add<WaterConnector>("In", part.transform).transform.localPosition = new Vector3(0f, 0.03f, -0.03f);
            Add<WaterConnector>("Out", part.transform).transform.localPosition = new Vector3(0f, -0.03f, -0.03f);
        }

        static Slot AddSlot(Transform parent, Slot.SlotType type, string partType, string name = null)
        {
            // Without a name the slot is named after its type, so two slots of one type in one
            // parent need distinct names (RAM0, RAM1).
            Slot slot = Add<Slot>(name ?? type.ToString(), parent);
            slot.m_slotType = type;
            slot.partType = partType;
            // Every list and array a slot reads is set, empty rather than null, including the
            // private ones set by field name below.
            slot.blockedBy = new List<CBlocker>();
            slot.headOnlyBlockedBy = new List<CBlocker>();
            slot.fillSlots = new CBlocker[0];
            slot.closePins = new CPin[0];
            slot.blockedByConnectorIds = new string[0];
            slot.m_uninstallDirection = Slot.Direction.UP;
            // These go in by field name, so renaming the private field in Slot breaks setup at run
            // time, not at compile time.
            Set(slot, "m_dynamicBlockedBy", new List<ComponentPC>());
            Set(slot, "m_dynamicComponentCollidesWith", new List<ComponentPC>());
            Set(slot, "m_slotPinsBlockedByClosedPins", new CBlocker[0]);
            return slot;
        }

        // A connector: a START one needs a cable, an END one is where cables from parts end (PSU outputs, headers).
        static PowerConnector Connector(Transform parent, string id, PowerConnector.Type type)
        {
            PowerConnector connector = Add<PowerConnector>(id, parent);
            // The id is what cables name at their ends and what the tests look connectors up by.
            // It must match between the part's connector and the case's cable.
            connector.id = id;
            connector.m_type = type;
            connector.toHide = new Renderer[0];
            // Mesh must stay the connector's first child: Highlighted reads the outline from
            // GetChild(0).
            Add<MeshRenderer>("Mesh", connector.transform);
            return connector;
        }

        static Cable CableBetween(Transform parent, string from, string to)
        {
            Cable cable = Add<Cable>("Cable " + from + "-" + to, parent);
            // One origin and one end id per cable, taken from the case's connectors and the parts'
            // connectors.
            Set(cable, "originPoints", new List<string> { from });
            Set(cable, "endPoints", new List<string> { to });
            cable.points = new string[0];
            return cable;
        }

        static void AddLed(ComponentPC part, string name, Color colour, LEDEffect effect, bool recolour)
        {
            MeshRenderer light = Add<MeshRenderer>(name, part.transform);
            Material emissive = new Material((Shader)null) { name = name };
            // The material starts at white emission; the LED code sets the colour the LED tests
            // read back through this same shared material.
            emissive.SetColor("_EmissionColor", Color.white);
            light.sharedMaterials = new[] { emissive };
            LED led = part.gameObject.AddComponent<LED>();
            led.m_renderers = new List<Renderer> { light };
            // An empty list, so the LED affects every material on its renderers.
            led.m_onlyAffectMaterials = new Material[0];
            led.m_lightColor = colour;
            led.m_defaultEffect = effect;
            led.m_allowRecolour = recolour;
        }

        static Screw ScrewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            // Screw prefabs live under Prefabs/Screws/, not Prefabs/.
            Resources.Register("Prefabs/Screws/" + name, go);
            go.AddComponent<BoxCollider>().size = new Vector3(0.01f, 0.02f, 0.01f);
            return go.AddComponent<Screw>();
        }

        // The part models: a case with a motherboard, PSU and drive slot, a side panel held by a pin, a power button and
        // the cables that can run inside it; a motherboard screwed onto stand-offs with CPU, cooler, two RAM, PCI and USB slots.
        static void PartPrefabs()
        {
            GameObject caseModel = Part("Case", "Case").gameObject;
            caseModel.AddComponent<Case>();
            AddSlot(caseModel.transform, Slot.SlotType.MOTHERBOARD, "MB");
            AddSlot(caseModel.transform, Slot.SlotType.PSU, "PSU");
            Slot bay = AddSlot(caseModel.transform, Slot.SlotType.STORAGE, "3.5bay");
            Pin panel = Add<Pin>("SidePanel", caseModel.transform);
            // The panel is one of the bay's blockers, which is why the drive can't come out until
            // the panel is open.
            bay.blockedBy.Add(panel);
            panel.m_uiName = PinName.Panel;
            panel.rend = panel.gameObject.AddComponent<MeshRenderer>();
            panel.rotPoint = Obj("Hinge", panel.transform);
            panel.blockedBy = new CBlocker[0];
            panel.m_BlockedByOpenPins = new CBlocker[0];
            panel.m_ClosedBlockedByOpenPins = new CBlocker[0];
            PowerButton button = Add<PowerButton>("PowerButton", caseModel.transform);
            // The power switch is a START connector, so the switch itself needs a cable: PWR_SW to
            // the board's PWR_HDR.
            button.cableConnector = Connector(caseModel.transform, "PWR_SW", PowerConnector.Type.START);
            CableBetween(caseModel.transform, "007", "115");
            CableBetween(caseModel.transform, "012", "116");
            CableBetween(caseModel.transform, "0251", "117");
            CableBetween(caseModel.transform, "026", "SATA_PWR");
            CableBetween(caseModel.transform, "PWR_SW", "PWR_HDR");
            CableBetween(caseModel.transform, "028", "MB_FAN_CPU");

            ComponentPC board = Part("Motherboard", "MB");
            Motherboard motherboard = board.gameObject.AddComponent<Motherboard>();
            AddSlot(board.transform, Slot.SlotType.CPU, "CPU");
            AddSlot(board.transform, Slot.SlotType.CPU_COOLER, "Cooler");
            AddSlot(board.transform, Slot.SlotType.RAM, "RAM", "RAM0");
            // Order number 1 makes this the second RAM slot, the one a save's ramSlots[1] maps to.
            AddSlot(board.transform, Slot.SlotType.RAM, "RAM", "RAM1").slotOrderNumber = 1;
            AddSlot(board.transform, Slot.SlotType.PCI, "PCI");
            AddSlot(board.transform, Slot.SlotType.USB, "USB");
            // The board's two START connectors take the main and CPU power cables from the PSU's
            // END outputs 115 and 116.
            motherboard.mainPowerCable = Connector(board.transform, "007", PowerConnector.Type.START);
            motherboard.cpuPowerCable = Connector(board.transform, "012", PowerConnector.Type.START);
            Connector(board.transform, "PWR_HDR", PowerConnector.Type.END);
            Connector(board.transform, "MB_FAN_CPU", PowerConnector.Type.END);
            Screw standOff = ScrewPrefab("StandOff");
            // Two screws, 0.1 apart on x, each needing a stand-off. The install test expects
            // exactly two stand-offs and two screws.
            for (int i = 0; i < 2; i++)
            {
                Screw screw = Add<Screw>("Screw" + i, board.transform);
                screw.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.01f, 0.02f, 0.01f);
                screw.transform.localPosition = new Vector3(i * 0.1f, 0f, 0f);
                // The stand-off prefab from above, not a scene object: a stand-off is made from it
                // for each screw.
                screw.m_requiresStandOff = standOff;
            }

            ComponentPC cpuModel = Part("CPU", "CPU");
            CPU cpu = cpuModel.gameObject.AddComponent<CPU>();
            cpu.m_thermalPaste = Obj("Paste", cpuModel.transform);
            cpu.m_thermalPasteSpread = Obj("PasteSpread", cpuModel.transform);
            ComponentPC cooler = Part("Cooler", "Cooler");
            Connector(cooler.transform, "028", PowerConnector.Type.START);
            Part("RAM", "RAM");
            ComponentPC gpu = Part("GPU", "PCI");
            // Its fan ring flashes red; the logo is a fixed white
            AddLed(gpu, "FanRing", Color.red, LEDEffect.FLASH, true);
            AddLed(gpu, "Logo", Color.white, LEDEffect.STATIC, false);
            Connector(gpu.transform, "0251", PowerConnector.Type.START);
            Connector(gpu.transform, "HDMI1", PowerConnector.Type.START);
            ComponentPC hdd = Part("HDD", "3.5bay");
            Connector(hdd.transform, "026", PowerConnector.Type.START);
            Part("USB", "USB");
            foreach (string name in new[] { "Keyboard", "KeyboardRGB" })
            {
                Prefab(name).AddComponent<KeyboardPerif>().gameObject.AddComponent<MeshRenderer>();
            }
            Prefab("Mouse").AddComponent<MousePerif>();
            ComponentPC psu = Part("PSU", "PSU");
            // The PSU's outputs are all END connectors, where the board, CPU, GPU and disk cables
            // arrive.
            foreach (string id in new[] { "115", "116", "117", "SATA_PWR" })
            {
                Connector(psu.transform, id, PowerConnector.Type.END);
            }

            GameObject pciScrews = new GameObject("GenericPCIScrews");
            Resources.Register("CodeReferenced/GenericPCIScrews", pciScrews);
            Add<Screw>("Screw", pciScrews.transform).gameObject.AddComponent<BoxCollider>();

            // A custom water loop: the case's pipe grid, a pump-reservoir in its own slot and a CPU block, each with an in
            // and an out fitting; pipes, fittings and coolant from generic models.
            Transform grid = Obj("PipeGrid", caseModel.transform).transform;
            // The grid spans 0.48 by 0.48 by 0.24, so the reservoir slot at (0.1, 0.1, 0) lies
            // inside it.
            grid.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.48f, 0.48f, 0.24f);
            grid.gameObject.AddComponent<PipePathing>();
            AddSlot(caseModel.transform, Slot.SlotType.RESERVOIR, "Reservoir").transform.localPosition = new Vector3(0.1f, 0.1f, 0f);
            WaterPart("Reservoir", "Reservoir");
            // The CPU block takes the "Cooler" type, so it goes into the board's cooler slot in
            // place of the air cooler.
            WaterPart("CPUBlock", "Cooler");
            Prefab("Generic/WaterConnectorHighlight").AddComponent<MeshRenderer>();
            PipeDesc pipe = Prefab("Pipe").AddComponent<PipeDesc>();
            pipe.m_radius = 0.006f;
            Set(pipe, "m_material", new Material((Shader)null));
            Prefab("Fittings").AddComponent<PipeConnectorDesc>();
            Set(Prefab("Coolant").AddComponent<WaterCoolant>(), "m_material", new Material((Shader)null));

            CableVisuals visuals = Prefab("Cable").AddComponent<CableVisuals>();
            visuals.m_bundle = CableVisuals.Bundle.Sleeved;
            visuals.m_materials = Enumerable.Range(0, 17).Select(i => new Material((Shader)null)).ToArray();
            // Cleared only after every prefab is registered, so no load cached before this point
            // is handed out.
            CacheResources.ClearCache();
        }

        // Every cable the PC needs to run: power to the board, CPU, GPU and disk, the power switch and the CPU fan.
        static ComputerSave.CableSave[] s_cables =
        {
            Cable("007", "115"), Cable("012", "116"), Cable("0251", "117"), Cable("026", "SATA_PWR"), Cable("PWR_SW", "PWR_HDR"), Cable("028", "MB_FAN_CPU"),
        };

        /// <summary>
        /// From is the part's START connector id, to the END id it plugs into. For example, 0251
        /// (GPU) goes to 117 (PSU).
        /// </summary>
        static ComputerSave.CableSave Cable(string from, string to)
        {
            return new ComputerSave.CableSave { m_from = from, m_to = to };
        }

        /// <summary>
        /// A complete, cabled PC: one RAM in the first of two slots, a free USB slot, paste on the
        /// CPU. Pass fewer cables to leave a connector free.
        /// </summary>
        static ComputerSave Build(params ComputerSave.CableSave[] cables)
        {
            return new ComputerSave
            {
                caseID = new PartInstance("CASE"),
                motherboardID = new PartInstance("MB"),
                cpuID = new PartInstance("CPU_FAST"),
                cpuCoolerID = new PartInstance("COOLER"),
                thermalPasteApplied = true,
                psuID = new PartInstance("PSU"),
                ramSlots = new[] { new PartInstance("RAM"), null },
                pciSlots = new[] { new PartInstance("GPU_FAST") },
                storageSlots = new[] { new PartInstance("HDD") },
                usbSlots = new PartInstance[] { null },
                cablesInstalled = cables,
            };
        }

        internal sealed class Bench
        {
            public GameController ctrl;
            public CareerStatus status;
            public PlayerController player;
            public Camera playerCamera;
            public WorkStation station;
            public BenchSlot slot;
            public Camera orbit;
            public VirtualComputer vc;
            public KeyboardPerifSlot keyboard;
            public WorkingOnPC ui;
            public TutorialUI tutorial;

            public Case Case
            {
                // Read fresh each time, since installing, unloading or reloading the PC replaces
                // the case in the slot.
                get { return slot.GetCaseInSlot(); }
            }

            public State State
            {
                get { return ctrl.GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically(); }
            }
        }

        static WorkingOnPCButton ModeButton(string name, Transform parent)
        {
            // Built inactive so its state objects are set before its Awake runs, then activated.
            WorkingOnPCButton button = Obj(name, parent, false).AddComponent<WorkingOnPCButton>();
            button.m_normalState = Obj("Normal", button.transform);
            button.m_normalState.AddComponent<Image>();
            button.m_highlightState = Obj("Highlight", button.transform);
            button.m_key = Obj("Key", button.transform).transform;
            button.gameObject.SetActive(true);
            return button;
        }

        // The workshop scene's objects with their inspector fields (as CareerTests and OSAppsTests set them up), the
        // persistent workshop catalogue, the HUD, the bench UI, the player and one work bench; a classic career starts
        // and the player walks. `pc` (with an OS installed if asked) is put on the bench.
        internal static Bench StartBench(ComputerSave pc, bool withOS = false)
        {
            Host.Reset();
            // A fixed seed makes every random draw the scene makes repeat from run to run.
            UnityEngine.Random.InitState(1);
            PartPrefabs();
            Bench b = new Bench();
            // The scene is built inactive and activated once every field is set, so no Awake sees
            // a half-built object.
            GameObject scene = Obj("Workshop", null, false);
            b.ctrl = scene.AddComponent<GameController>();
            b.ctrl.m_gameMode = GameMode.CAREER;
            b.ctrl.loadIndicator = Add<Image>("LoadIndicator", scene.transform);

            PartsDatabase parts = scene.AddComponent<PartsDatabase>();
            ShippedParts(parts);
            // One entry per part type, indexed by the PartDesc.Type value as the lines below do.
            parts.m_placeholderPrefabs = Enumerable.Repeat(string.Empty, PartDesc.s_typeNames.Length).ToArray();
            parts.m_placeholderPrefabs[(int)PartDesc.Type.Keyboards] = "Prefabs/Keyboard";
            parts.m_emptyPipe = new Material(Shader.Find("Pipe"));
            ColourLib pipeColours = scene.AddComponent<ColourLib>();
            pipeColours.m_name = "Pipe Colours";
            pipeColours.m_colours = new[] { new ColourLib.NamedColour { m_name = "Clear", m_colours = new[] { Color.white } } };
            parts.m_placeholderPrefabs[(int)PartDesc.Type.PIPES] = "Prefabs/Pipe";
            parts.m_placeholderPrefabs[(int)PartDesc.Type.PIPE_CONNECTORS] = "Prefabs/Fittings";
            parts.m_placeholderPrefabs[(int)PartDesc.Type.PIPE_COOLANT] = "Prefabs/Coolant";
            parts.m_categoryIcons = new Sprite[25];
            parts.m_categoryColours = new Color[25];
            parts.m_programContainer = Obj("Programs", scene.transform);
            OSProgramDesc addPrograms = Add<OSProgramDesc>("ADDPROGRAM", parts.m_programContainer.transform);
            addPrograms.m_id = "ADDPROGRAM";
            // ADDPROGRAM is the only program with a panel, and the boot test expects it to be the
            // only program on a fresh install.
            addPrograms.m_panel = UiPrefab("Panel_ADDPROGRAM");
            foreach (string program in new[] { "PERIPHERALSHOP", "BONGLE", "PCBAY", "MARKET", "GPUTUNER", "NOTESAPP", "HWINFO", "RANK", "WILL_IT_RUN", "OCCT" })
            {
                Add<OSProgramDesc>(program, parts.m_programContainer.transform).m_id = program;
            }
            CableDesc cableDesc = Add<CableDesc>("CableDesc", scene.transform);
            // Any to Any, so this single description covers every cable the PC lays.
            cableDesc.m_fromId = cableDesc.m_toId = global::Cable.GenericId.Any;
            parts.m_cableDescs = new[] { cableDesc };
            parts.m_PSUScrewSets = new PSUScrewSet[0];

            scene.AddComponent<Achievements>().m_achievementDesc = Resources.Load<TextAsset>("Achievements");
            CareerDesc career = scene.AddComponent<CareerDesc>();
            career.m_preBuildData = Resources.Load<TextAsset>("PreBuilds");
            career.m_furnitureData = Resources.Load<TextAsset>("Furniture");
            career.m_storyJobData = career.m_randomJobData = new TextAsset(Table("Id"));
            career.m_objectiveData = Resources.Load<TextAsset>("Objectives");
            career.m_randomObjectiveData = Resources.Load<TextAsset>("RandomObjectives");
            career.m_programRequirementsData = new TextAsset(Table("Id"));
            b.status = scene.AddComponent<CareerStatus>();
            b.status.m_career = career;
            scene.AddComponent<SaveLoadSystem>();
            NotesAppCloud notes = scene.AddComponent<NotesAppCloud>();
            notes.m_defaultNoteTitle = "NotesApp/NEW_NOTE";
            notes.m_noteColours = new List<NotesAppCloud.NamedColour> { new NotesAppCloud.NamedColour { name = "Yellow", colour = Color.yellow } };
            // The catalogue is a root object of its own, outside the workshop, and is activated
            // before the workshop is.
            GameObject catalogue = Obj("WorkshopManager", null, false);
            catalogue.AddComponent<WorkshopManager>().m_databaseFile = Resources.Load<TextAsset>("Workshops");
            catalogue.SetActive(true);

            Walk walk = Obj("Player", scene.transform).AddComponent<Walk>();
            walk.gameObject.AddComponent<CharacterController>();
            b.player = walk.gameObject.AddComponent<PlayerController>();
            b.playerCamera = Add<Camera>("PlayerCamera", walk.transform);
            // The tag is what Camera.main looks up.
            b.playerCamera.tag = "MainCamera";
            walk.cam = b.playerCamera.transform;
            // Private fields are set by name; renaming them in PlayerController breaks setup at
            // run time.
            Set(b.player, "m_movement", walk);
            Set(b.player, "m_camera", b.playerCamera);
            Set(b.player, "m_mouseLook", b.playerCamera.gameObject.AddComponent<MouseLook>());
            Obj("EventSystem", scene.transform).AddComponent<UnityEngine.EventSystems.EventSystem>().gameObject.AddComponent<InputModule>();
            WorkshopController workshop = scene.AddComponent<WorkshopController>();
            Set(workshop, "m_playerController", b.player);
            workshop.m_decorationSwitches = new DecorationSwitch[0];
            workshop.m_hideInFreebuild = new GameObject[0];
            workshop.m_showJobStatusInSlot = false;
            MakeSoundPlayer(scene.transform);
            MakeHud(b, scene.transform);
            // Everything above is wired; activating now runs the Awake calls in a complete scene.
            scene.SetActive(true);
            Achievements.ResetAll();
            // No whole PCs can be built from these parts, so PCBay offers parts only
            CareerConstants.s_percentageOffersPCs = 0;

            // The bench is activated only after the scene, so it wakes into a running career.
            b.station = Obj("Bench", null, false).AddComponent<WorkStation>();
            b.station.m_benchID = (PerifBenchID)1;
            b.keyboard = Obj("KeyboardSlot", b.station.transform).AddComponent<KeyboardPerifSlot>();
            b.keyboard.gameObject.AddComponent<BoxCollider>();
            b.station.m_peripheralSlots = new PeripheralSlot[] { b.keyboard };
            b.slot = Add<BenchSlot>("Slot", b.station.transform);
            b.slot.gameObject.AddComponent<BoxCollider>();
            b.station.m_slot = b.slot;
            // The orbit camera stays off until "work on PC" switches to it, and the first test
            // asserts that switch.
            b.orbit = Obj("OrbitCamera", b.station.transform, false).AddComponent<Camera>();
            b.slot.orbitCamera = b.orbit;
            b.vc = MakeMonitor(b.station.transform);
            b.station.gameObject.SetActive(true);

            // A few frames let the activated scene and bench finish their start-up before the
            // career and the PC are touched.
            Host.Frames(3);
            // The water-cooling shop is open from the start (so the bench shows every mode) and its tutorials were read
            b.status.CheckTutorial(GameTutorial.CWC_EDIT_MODE);
            b.status.CheckTutorial(GameTutorial.CWC_INVENTORY);
            // The OS goes into the save before it is loaded, since the loaded PC is built from the
            // save.
            if (withOS)
            {
                pc.InstallOS();
            }
            WorkshopController.Get().slsys.LoadComputerToSlot(pc, b.slot);
            Host.Frame();
            DismissTutorials(b);
            return b;
        }

        // A new career greets the player with its tutorial pop-ups: each is read and dismissed.
        static void DismissTutorials(Bench b)
        {
            // Dismissing one pop-up may bring up the next, so this runs until none is showing. One
            // that never hides keeps the loop going.
            while (b.tutorial.gameObject.activeSelf)
            {
                b.tutorial.Dismiss();
                Host.Frame();
            }
        }

        // The bench's monitor (as OSAppsTests builds the office one): the VirtualComputer with its BIOS, install, loading
        // and blue screens, and the OS with its desktop, task bar and the prefabs of its windows and icons.
        static VirtualComputer MakeMonitor(Transform parent)
        {
            GameObject monitor = Obj("Monitor", parent);
            monitor.AddComponent<Canvas>();
            VirtualComputer vc = monitor.AddComponent<VirtualComputer>();
            vc.m_biosStartUp = Obj("Bios", monitor.transform);
            vc.m_osInstalling = Obj("Installing", monitor.transform);
            vc.m_osLoading = Obj("Loading", monitor.transform);
            vc.m_blueScreenOfDeath = Obj("BSOD", monitor.transform);
            // The BIOS messages sit over the screens (a key icon made inside the hidden BIOS screen would find no label)
            vc.m_biosImage = Add<Image>("BiosImage", monitor.transform);
            vc.m_biosError = Add<Text>("BiosError", monitor.transform);
            vc.m_biosError.font = new Font("Arial");
            vc.m_installMessage = Add<Text>("Message", vc.m_osInstalling.transform);
            vc.m_installProgress = Add<Image>("Progress", vc.m_osInstalling.transform);
            vc.m_bsodMessage = Add<Text>("Message", vc.m_blueScreenOfDeath.transform);

            GameObject osObject = new GameObject("OS", typeof(RectTransform));
            osObject.transform.SetParent(monitor.transform, false);
            OS os = vc.m_os = osObject.AddComponent<OS>();
            ((RectTransform)os.transform).sizeDelta = new Vector2(1920, 1080);
            os.m_desktop = Add<Image>("Desktop", os.transform);
            os.m_userAppDesc = UiPrefab("UserApp").AddComponent<OSProgramDesc>();
            os.m_userAppDesc.m_panel = UiPrefab("UserFileViewer");
            os.m_taskBar = Add<TaskBar>("TaskBar", os.transform);
            os.m_taskBar.m_time = Add<Text>("Time", os.m_taskBar.transform);
            os.m_taskBar.m_scrollView = Add<ScrollRect>("Running", os.m_taskBar.transform);
            os.m_taskBar.m_scrollView.content = Add<RectTransform>("Content", os.m_taskBar.m_scrollView.transform);
            TaskBarItem item = os.m_taskBar.m_itemPrefab = UiPrefab("TaskBarItem").AddComponent<TaskBarItem>();
            item.m_name = Add<Text>("Name", item.transform);
            item.m_icon = Add<Image>("Icon", item.transform);
            item.m_badge = Add<ProgramBadge>("Badge", item.transform);
            item.m_badge.gameObject.AddComponent<Image>();
            ProgramIcon icon = os.m_programIconPrefab = UiPrefab("ProgramIcon").AddComponent<ProgramIcon>();
            icon.m_text = Add<Text>("Text", icon.transform);
            icon.m_image = Add<Image>("Image", icon.transform);
            icon.m_highlight = Obj("Highlight", icon.transform);
            icon.m_badge = Add<ProgramBadge>("Badge", icon.transform);
            icon.m_badge.gameObject.AddComponent<Image>();
            WindowFrame frame = os.m_framePrefab = UiPrefab("WindowFrame").AddComponent<WindowFrame>();
            frame.m_title = Add<Text>("Title", frame.transform);
            frame.m_icon = Add<Image>("Icon", frame.transform);
            os.m_startMenuPrefab = UiPrefab("StartMenu").AddComponent<StartMenu>();
            return vc;
        }

        static void MakeSoundPlayer(Transform parent)
        {
            SoundPlayer player = Obj("SoundPlayer", parent, false).AddComponent<SoundPlayer>();
            Transform sound = Obj("Sound", player.transform).transform;
            Add<AudioSource>("Source", sound);
            // Every public Transform field of SoundPlayer gets the same object holding an
            // AudioSource, so any sound it is asked for has a source.
            foreach (FieldInfo field in typeof(SoundPlayer).GetFields().Where(f => f.FieldType == typeof(Transform)))
            {
                field.SetValue(player, sound);
            }
            // Activated only once its fields are filled, so its Awake sees them set.
            player.gameObject.SetActive(true);
        }

        // The HUD: tooltips, CommonUI with the key icons and the rotation indicator, and the workshop UI with the bench's
        // mode buttons and the job status panel.
        static void MakeHud(Bench b, Transform parent)
        {
            ToolTips tips = Obj("ToolTips", parent, false).AddComponent<ToolTips>();
            tips.m_toolTip = Obj("ToolTip", tips.transform);
            tips.m_title = Add<Text>("Title", tips.m_toolTip.transform);
            tips.m_subject = Add<Text>("Subject", tips.m_toolTip.transform);
            tips.m_info = Add<Text>("Info", tips.m_toolTip.transform);
            tips.m_divider1 = Obj("Divider1", tips.m_toolTip.transform);
            tips.m_divider2 = Obj("Divider2", tips.m_toolTip.transform);
            tips.gameObject.SetActive(true);

            CommonUI common = Obj("HUD", parent, false).AddComponent<CommonUI>();
            common._backButton = Add<Button>("Back", common.transform);
            common._RotationIndicator = Obj("RotationIndicator", common.transform, false);
            common.crosshairTexture = Add<Image>("Crosshair", common.transform);
            b.tutorial = Obj("Tutorial", common.transform, false).AddComponent<TutorialUI>();
            b.tutorial.m_title = Add<Text>("Title", b.tutorial.transform);
            b.tutorial.m_body = Add<Text>("Body", b.tutorial.transform);
            // Four prompt slots for the in-world action hints.
            for (int i = 0; i < 4; i++)
            {
                WorldInteractionInfo prompt = new GameObject("Prompt" + i, typeof(RectTransform)).AddComponent<WorldInteractionInfo>();
                prompt.transform.SetParent(common.transform, false);
                prompt.m_text = Add<Text>("Text", prompt.transform);
            }
            InputIcon icons = Add<InputIcon>("InputIcons", common.transform);
            // The icon prefabs sit under an inactive parent, so the templates themselves never
            // show.
            Transform iconPrefabs = Obj("Prefabs", icons.transform, false).transform;
            icons.m_key = Add<Image>("Key", iconPrefabs);
            Add<Text>("Label", icons.m_key.transform);
            icons.m_mouseDir = Add<Image>("MouseDir", iconPrefabs);
            Add<Text>("Label", icons.m_mouseDir.transform);
            icons.m_mouseButtons = new[] { Add<Image>("LMB", iconPrefabs), Add<Image>("RMB", iconPrefabs), Add<Image>("MMB", iconPrefabs) };
            icons.m_mouseWheelDir = Add<Image>("Wheel", iconPrefabs);
            icons.m_noJoystickIcon = Add<Image>("NoJoystick", iconPrefabs);
            common.gameObject.SetActive(true);

            WorkingOnPC ui = b.ui = Obj("WorkingOnPC", parent, false).AddComponent<WorkingOnPC>();
            ui.assemblyModeButton = ModeButton("Assembly", ui.transform);
            ui.disassemblyModeButton = ModeButton("Disassembly", ui.transform);
            ui.cablingModeButton = ModeButton("Cabling", ui.transform);
            ui.pipingModeButton = ModeButton("Piping", ui.transform);
            ui.powerOnButton = ModeButton("Power", ui.transform);
            ui.currentItemButton = Add<Button>("CurrentItem", ui.transform);
            ui.currentItemImage = Add<Image>("Image", ui.currentItemButton.transform);
            ui.secondaryItemButton = Add<Button>("SecondaryItem", ui.transform);
            ui.secondaryItemImage = Add<Image>("Image", ui.secondaryItemButton.transform);
            ui.noSpaceWarning = Obj("NoSpace", ui.transform, false);
            Add<Text>("Text", ui.noSpaceWarning.transform);
            ui.busyWait = Obj("Busy", ui.transform, false);
            ui.busyProgress = Add<HourglassUI>("Hourglass", ui.busyWait.transform);
            Set(ui.busyProgress, "m_top", Add<Image>("Top", ui.busyProgress.transform));
            Set(ui.busyProgress, "m_bottom", Add<Image>("Bottom", ui.busyProgress.transform));
            // What WorkshopUI's Awake finds among the workshop's screens, for the ones the bench uses
            WorkshopUI.m_workingOnPC = ui;
            WorkshopUI.m_inventory = MakeInventory(parent);
            GameObject jobStatus = Obj("JobStatus", parent, false);
            jobStatus.AddComponent<CanvasGroup>();
            WorkshopUI.m_jobStatus = jobStatus.AddComponent<JobStatus>();
            // The CanvasGroup is added before the object is activated, so JobStatus finds it when
            // it wakes.
            jobStatus.SetActive(true);
        }

        // The search filters of the inventory and the shop: a panel (its category and checkbox prefabs) and its button.
        internal static SearchFiltersPanel FiltersPanel(Transform parent, out SearchFiltersButton button, out Transform blocker)
        {
            SearchFiltersPanel panel = Obj("Filters", parent, false).AddComponent<SearchFiltersPanel>();
            panel.m_scrollRect = Add<ScrollRect>("Scroll", panel.transform);
            panel.m_content = Obj("Content", panel.m_scrollRect.transform).transform;
            panel.m_clearAllFiltersButton = Add<Button>("ClearAll", panel.transform);
            Transform prefabs = Obj("Prefabs", panel.transform, false).transform;
            panel.m_categoryHeaderPrefab = Add<SearchFilterCategoryHeader>("Header", prefabs);
            panel.m_categoryHeaderPrefab.m_label = Add<Text>("Label", panel.m_categoryHeaderPrefab.transform);
            panel.m_categoryHeaderPrefab.m_arrow = Add<Image>("Arrow", panel.m_categoryHeaderPrefab.transform);
            panel.m_filterCheckboxPrefab = Add<SearchFilterCheckbox>("Checkbox", prefabs);
            panel.m_filterCheckboxPrefab.m_toggle = Add<Toggle>("Toggle", panel.m_filterCheckboxPrefab.transform);
            panel.m_filterCheckboxPrefab.m_label = Add<Text>("Label", panel.m_filterCheckboxPrefab.transform);
            panel.m_listOfRangedCategorySettings = new List<SearchFiltersPanel.RangedCategorySettings>();
            button = Add<SearchFiltersButton>("FiltersButton", parent);
            button.m_button = button.gameObject.AddComponent<Button>();
            button.m_icon = Add<Image>("Icon", button.transform);
            blocker = Obj("Blocker", parent, false).transform;
            return panel;
        }

        // The inventory screen: category buttons, the item list (one ItemDisplay per part, built a few a frame), tabs
        // and search; hidden until a state shows it. Its panel is its own object, so it builds no list while hidden.
        static Inventory MakeInventory(Transform parent)
        {
            Inventory inv = Obj("Inventory", parent, false).AddComponent<Inventory>();
            inv.inventory = inv.gameObject;
            inv.m_panelSwitcher = Add<InventoryPanelSwitcher>("Switcher", inv.transform);
            inv.m_panelSwitcher.gameObject.AddComponent<ToggleGroup>();
            inv.m_panelSwitcher.m_inventoryPanelData = new InventoryPanelSwitcher.PanelData { toggle = Add<Toggle>("InventoryTab", inv.m_panelSwitcher.transform), panelRoot = Add<RectTransform>("InventoryRoot", inv.transform) };
            inv.m_panelSwitcher.m_notesPanelData = new InventoryPanelSwitcher.PanelData { toggle = Add<Toggle>("NotesTab", inv.m_panelSwitcher.transform), panelRoot = Add<RectTransform>("NotesRoot", inv.transform) };
            inv.m_panelSwitcher.m_attentionBadge = Add<RectTransform>("Badge", inv.m_panelSwitcher.transform);
            inv.categories = Obj("Categories", inv.transform).transform;
            Transform prefabs = Obj("Prefabs", inv.transform, false).transform;
            inv.categoryButtonPrefab = Add<Button>("Category", prefabs);
            Add<Text>("Text", inv.categoryButtonPrefab.transform);
            inv.m_itemList = Add<ScrollRect>("Items", inv.inventory.transform);
            inv.m_itemList.content = Add<RectTransform>("Content", inv.m_itemList.transform);
            // With 100 by 100 cells the list lays out one ItemDisplay per cell.
            inv.m_itemList.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 100);
            inv.itemDisplayPrefab = ItemDisplayPrefab(prefabs);
            inv.m_itemInfo = Obj("Info", inv.inventory.transform);
            inv.caseSpecificOnly = Add<Toggle>("FitsOnly", inv.inventory.transform);
            inv.searchBar = Add<InputField>("Search", inv.inventory.transform);
            inv.m_searchFiltersPanel = FiltersPanel(inv.inventory.transform, out inv.m_searchFiltersButton, out inv.m_searchFiltersPanelBlocker);
            inv.message = Add<Text>("Message", inv.inventory.transform);
            inv.m_tabs = Add<TabContainer>("Tabs", inv.inventory.transform);
            // Three tabs, one per shop, in this order.
            inv.m_tabs.m_tabs = new[] { PartDesc.ShopID.PartsShop, PartDesc.ShopID.WaterShop, PartDesc.ShopID.PeripheralShop }.Select(id =>
            {
                InventoryTab tab = Add<InventoryTab>(id.ToString(), inv.m_tabs.transform);
                tab.m_shopID = id;
                tab.gameObject.AddComponent<Button>();
                return tab;
            }).ToArray();
            // Activated only after every field is set.
            inv.gameObject.SetActive(true);
            return inv;
        }

        static GameObject ItemDisplayPrefab(Transform parent)
        {
            ItemDisplay item = Add<ItemDisplay>("Item", parent);
            Transform t = item.transform;
            item.title = Add<Text>("Title", t);
            item.image = Add<Image>("Image", t);
            item.details = Add<Text>("Details", t);
            item.m_priceText = Add<Text>("Price", t);
            item.m_shopCategoryIcon = Add<ShopCategoryIcon>("Category", t);
            item.m_shopCategoryIcon.m_background = Add<Image>("Background", item.m_shopCategoryIcon.transform);
            item.m_shopCategoryIcon.m_icon = Add<Image>("Icon", item.m_shopCategoryIcon.transform);
            item.m_selectionHighlight = Obj("Highlight", t);
            item.broken = Obj("Broken", t);
            item.used = Obj("Used", t);
            item.incompatible = Add<Text>("Incompatible", t);
            item.ownedBy = Obj("OwnedBy", t);
            item.ownedByText = Add<Text>("OwnedByText", item.ownedBy.transform);
            item.installBtn = Add<Button>("Install", t);
            item.m_sellButton = Add<Button>("Sell", t);
            item.m_pcBayButton = Add<Button>("PCBay", t);
            Add<Text>("Text", item.m_pcBayButton.transform);
            return item.gameObject;
        }

        // The interaction the player's key for `control` carries out (the language file holds no names for them).
        static WorldInteraction Interaction(IInteractable target, WorldInteraction.Control control)
        {
            // Single throws if the target has no interaction for that control, or more than one.
            return target.GetInteractions().Single(x => x.m_control == control);
        }

        static void WorkOnPc(Bench b)
        {
            // The DEFAULT control on the bench slot is what the player's "work on PC" key runs.
            Interaction(b.slot, WorldInteraction.Control.DEFAULT).m_action();
            Host.Frame();
            DismissTutorials(b);
        }

        // Picks the part in the inventory screen the state shows: its install button, once the list has been built.
        static void PickFromInventory(Bench b, PartInstance part)
        {
            // Two frames, since the list is built a few items a frame.
            Host.Frames(2);
            DismissTutorials(b);
            ItemDisplay item = WorkshopUI.m_inventory.m_itemList.content.GetComponentsInChildren<ItemDisplay>()
                .Single(x => x.title.text == part.GetPart().m_uiName);
            item.installBtn.onClick.Invoke();
            Host.Frame();
            DismissTutorials(b);
        }

        static ComponentPC[] Placeholders(Bench b)
        {
            // Only active objects are searched, so a part hidden during its install is not found.
            return b.Case.GetComponentsInChildren<ComponentPC>().Where(x => x.m_isPlaceholder).ToArray();
        }

        // The bench's "work on PC" takes the player off the floor to the bench's orbit camera and the bench UI; a
        // new career starts in cabling mode (its tutorial asks for it), the mode buttons switch modes, power switches the
        // PC, and back returns to walking where the player was.
        [Fact]
        public void WorkOnPcTakesThePlayerToTheBenchInItsModesAndBackReturnsToWalking()
        {
            Bench b = StartBench(Build(s_cables));
            Assert.Equal(PCBS.GameState.WalkingState, b.ctrl.GetCurrentGameState());
            Vector3 standing = b.player.transform.position;

            WorkOnPc(b);
            Assert.IsType<WorkingOnComputerState>(b.State);
            Assert.True(b.orbit.gameObject.activeSelf);
            Assert.False(b.playerCamera.gameObject.activeSelf);
            Assert.True(b.ui.gameObject.activeSelf);
            // Only a bound: the player has been moved well below where it stood.
            Assert.True(b.player.transform.position.y < -5f);
            Assert.True(b.ui.cablingModeButton.m_highlightState.activeSelf);
            Assert.False(b.ui.disassemblyModeButton.m_highlightState.activeSelf);

            // The button's handler is called directly, as a click would call it.
            b.ui.disassemblyModeButton.m_onClick();
            Assert.True(b.ui.disassemblyModeButton.m_highlightState.activeSelf);
            Assert.False(b.ui.cablingModeButton.m_highlightState.activeSelf);

            // Power needs a frame before the case reports running.
            b.ui.powerOnButton.m_onClick();
            Host.Frame();
            Assert.True(b.Case.IsRunning());
            Assert.True(b.ui.powerOnButton.m_highlightState.activeSelf);
            b.ui.powerOnButton.m_onClick();
            Host.Frame();
            Assert.False(b.Case.IsRunning());

            b.ctrl.GoBackExternal();
            Host.Frame();
            Assert.Equal(PCBS.GameState.WalkingState, b.ctrl.GetCurrentGameState());
            Assert.False(b.ui.gameObject.activeSelf);
            Assert.Equal(standing, b.player.transform.position);
        }

        // In assembly mode the inventory offers the parts; the one picked gets a placeholder in each free slot it
        // fits, and installing it into one (what clicking the placeholder does) lays the stand-offs, lowers the part in and
        // drives its screws (all by themselves with the auto-build tools), then the bench is back with the part installed.
        [Fact]
        public void InstallingAPartPlacesItInAFreeSlotOnItsStandOffsAndScrewsItDown()
        {
            // An empty case, so the board's slot is the only one it fits.
            Bench b = StartBench(new ComputerSave { caseID = new PartInstance("CASE") });
            PartInstance board = new PartInstance("MB");
            b.status.AddItemToInventory(board);
            // With the auto tools in the inventory, stand-offs and screws go in without player
            // input.
            b.status.AddItemToInventory(new PartInstance("AutoStandOffs"));
            b.status.AddItemToInventory(new PartInstance("AutoBuild"));
            WorkOnPc(b);

            b.ui.assemblyModeButton.m_onClick();
            Assert.IsType<InventoryState>(b.State);
            PickFromInventory(b, board);
            Assert.IsType<WorkingOnComputerState>(b.State);
            Assert.Same(board, b.ctrl.selectedItem);
            Assert.True(b.ui.assemblyModeButton.m_highlightState.activeSelf);
            // Placeholders appear a few frames after the pick.
            Host.Frames(5);
            ComponentPC placeholder = Assert.Single(Placeholders(b));
            Slot slot = b.Case.motherboardSlot;
            Assert.Same(slot, placeholder.Slot);

            b.ctrl.SetCurrentState(new InstallingPartState(b.Case, b.orbit, b.ctrl.selectedItem, slot));
            Host.Frame();
            Assert.Empty(Placeholders(b));
            Assert.DoesNotContain(board, b.status.GetInventory());
            ComponentPC installed = slot.GetComponent();
            // Hidden while the install animation runs, and found again once it is done.
            Assert.False(installed.gameObject.activeSelf);
            Screw[] standOffs = b.Case.GetComponentsInChildren<Screw>(true).Where(x => x.m_isStandOff).ToArray();
            Assert.Equal(2, standOffs.Length);
            Vector3 loose = standOffs[0].transform.position;

            // Long enough for the lowering and screwing animations to finish.
            Host.Frames(120);
            Assert.IsType<WorkingOnComputerState>(b.State);
            Assert.True(installed.gameObject.activeSelf && !installed.m_isPlaceholder);
            Assert.Equal(slot.GetHomePos(), installed.transform.position);
            Assert.All(standOffs, x => Assert.Same(installed.transform, x.transform.parent));
            Assert.NotEqual(loose, standOffs[0].transform.position);
            Screw[] screws = installed.GetScrews().Where(x => !x.m_isStandOff).ToArray();
            Assert.Equal(2, screws.Length);
            // A local y of 0 means the screw is driven fully home; the comparison is to four
            // decimal places.
            Assert.All(screws, x => Assert.Equal(0f, x.transform.localPosition.y, 4));
            Assert.Equal("MB", b.slot.GetComputer().motherboardID.GetPartId());
        }

        // Placeholders go only into the free slots the picked part fits; with none free the bench says so; and
        // backing out of an install takes the part out again and back to the inventory.
        [Fact]
        public void PlaceholdersMarkOnlyFreeFittingSlotsAndBackingOutOfAnInstallReturnsThePart()
        {
            Bench b = StartBench(Build(s_cables));
            PartInstance ram = new PartInstance("RAM");
            PartInstance disk = new PartInstance("HDD");
            b.status.AddItemToInventory(ram);
            b.status.AddItemToInventory(disk);
            WorkOnPc(b);

            b.ui.assemblyModeButton.m_onClick();
            // The case's one bay already holds the HDD, so the disk fits nowhere.
            PickFromInventory(b, disk);
            Host.Frames(5);
            Assert.Empty(Placeholders(b));
            Assert.True(b.ui.noSpaceWarning.activeSelf);
            Assert.Equal(string.Format(ScriptLocalization.InWorldActions.NO_SLOTS, disk.GetPart().m_uiName), b.ui.noSpaceWarning.GetComponentInChildren<Text>().text);

            b.ui.assemblyModeButton.m_onClick();
            PickFromInventory(b, ram);
            Host.Frames(5);
            Assert.False(b.ui.noSpaceWarning.activeSelf);
            Slot freeRam = Assert.Single(Placeholders(b)).Slot;
            // RAM0 holds the save's RAM, so only the slot with order number 1 is free.
            Assert.Same(b.Case.GetMotherboard().ramSlots[1], freeRam);

            b.ctrl.SetCurrentState(new InstallingPartState(b.Case, b.orbit, b.ctrl.selectedItem, freeRam));
            Host.Frame();
            Assert.DoesNotContain(ram, b.status.GetInventory());
            // Backing out mid-install, after the part has already left the inventory.
            b.ctrl.GoBackExternal();
            Host.Frames(60);
            Assert.IsType<WorkingOnComputerState>(b.State);
            Assert.Null(freeRam.GetComponent());
            Assert.Contains(ram, b.status.GetInventory());
            Assert.Null(b.slot.GetComputer().ramSlots[1]);
        }

        // A part that can come out (the cooler) is unscrewed and lifted out by the uninstall state, which turns the
        // PC off, puts the part back in the inventory and wipes the paste off the CPU it sat on.
        [Fact]
        public void UninstallingTheCoolerReturnsItToTheInventoryAndWipesTheCpuPaste()
        {
            Bench b = StartBench(Build(s_cables));
            WorkOnPc(b);
            b.ui.disassemblyModeButton.m_onClick();
            // Switched on first, to check that the uninstall turns it off.
            b.ui.powerOnButton.m_onClick();
            Host.Frame();
            Motherboard board = b.Case.GetMotherboard();
            ComponentPC cooler = board.cpuCoolerSlot.GetComponent();
            CPU cpu = board.cpuSlot.GetComponent().GetComponent<CPU>();
            Assert.True(b.Case.IsRunning() && cpu.IsThermalPasteApplied());
            Assert.True(cooler.CanBeUninstalled());

            // What a long press on the selected cooler does in disassembly mode
            b.Case.OnChangePart(cooler.gameObject);
            b.ctrl.SetCurrentState(InstallingPartState.UninstallState(b.Case, b.orbit, cooler));
            // Turned off as soon as the state is set, before any frame runs.
            Assert.False(b.Case.IsRunning());
            Host.Frames(60);
            Assert.IsType<WorkingOnComputerState>(b.State);
            // Unity's equality reports a destroyed object as null; Assert.Null would not, since
            // the reference is still there.
            Assert.True(cooler == null);
            Assert.Null(board.cpuCoolerSlot.GetComponent());
            Assert.Single(b.status.GetInventory(), x => x.GetPartId() == "COOLER");
            Assert.False(cpu.IsThermalPasteApplied());
            ComputerSave pc = b.slot.GetComputer();
            Assert.Null(pc.cpuCoolerID);
            Assert.False(pc.thermalPasteApplied);
        }

        static Pin SidePanel(Bench b)
        {
            return b.Case.GetComponentsInChildren<Pin>().Single(x => x.m_uiName == PinName.Panel);
        }

        // The drive bay is blocked while the side panel is shut; opening the panel (its pin) takes a second of
        // animation, unblocks the bay, and the open panel is kept with the PC and comes back open when it is loaded.
        [Fact]
        public void TheShutSidePanelBlocksTheDriveUntilItsPinIsOpenedAndStaysOpenInTheSave()
        {
            Bench b = StartBench(Build(s_cables));
            Pin panel = SidePanel(b);
            ComponentPC disk = b.Case.storageSlots[0].GetComponent();
            Assert.False(panel.IsOpen());
            Assert.False(disk.CanBeUninstalled());
            // The pin event is static, so the handler is removed in finally; otherwise it would
            // outlive this test.
            int changes = 0;
            Action onChange = () => changes++;
            Pin.s_onPinChange += onChange;
            try
            {
                panel.TogglePin();
                // Partway through, the panel is still animating and the bay is still blocked.
                Host.Frames(30);
                Assert.True(panel.IsAnimating());
                Assert.False(disk.CanBeUninstalled());
                Host.Frames(40);
            }
            finally
            {
                Pin.s_onPinChange -= onChange;
            }
            Assert.True(panel.IsOpen() && !panel.IsAnimating());
            // Exactly one change, raised for the whole open and not once per frame.
            Assert.Equal(1, changes);
            Assert.True(disk.CanBeUninstalled());

            // What saving the game records of the bench's PC
            ComputerSave pc = WorkshopController.Get().slsys.SaveComputer(b.Case, b.slot.m_status);
            Assert.Single(pc.m_openPins);
            // Unloaded and loaded from the save alone, so the open panel has to come from
            // m_openPins.
            b.slot.DestroyComputer();
            Host.Frame();
            WorkshopController.Get().slsys.LoadComputerToSlot(pc, b.slot);
            Host.Frame();
            Assert.True(SidePanel(b).IsOpen());
            Assert.True(b.Case.storageSlots[0].GetComponent().CanBeUninstalled());
        }

        static PowerConnector Connector(Component part, string id)
        {
            return part.GetComponentsInChildren<PowerConnector>().Single(x => x.id == id);
        }

        static bool Highlighted(PowerConnector connector)
        {
            return connector.transform.GetChild(0).GetComponent<cakeslice.CustomOutline>().enabled;
        }

        // In cabling mode the free connectors that can take a cable light up (those inside the case only once its
        // side panel is open); the cable state started on one lights up where it can go; laying the cable connects both
        // ends and makes the PC ready, and the PC keeps the cable; unplugging it takes the cable out of the PC again.
        [Fact]
        public void CablingConnectsAFreeConnectorToItsSourceAndUnpluggingTakesTheCableOut()
        {
            // The GPU power cable is left out, so its connector is free and the PC is not ready.
            Bench b = StartBench(Build(s_cables.Where(x => x.m_from != "0251").ToArray()), true);
            PowerConnector gpuPower = Connector(b.Case.GetMotherboard().gpuSlots[0].GetComponent(), "0251");
            PowerConnector psuOut = Connector(b.Case.psuSlot.GetComponent(), "117");
            Assert.False(b.slot.GetComputer().CheckStatus(out _));

            WorkOnPc(b);
            Host.Frame();
            Assert.True(b.ui.cablingModeButton.m_highlightState.activeSelf);
            // The panel is still shut, so connectors inside the case stay dark.
            Assert.False(Highlighted(gpuPower));
            SidePanel(b).TogglePin();
            // Long enough for the panel's open animation to finish.
            Host.Frames(70);
            // Leaving cabling mode and coming back refreshes which connectors are lit.
            b.ui.disassemblyModeButton.m_onClick();
            Host.Frame();
            b.ui.cablingModeButton.m_onClick();
            Host.Frame();
            Assert.True(Highlighted(gpuPower));
            // The PSU's output is an END connector and lights up only as a target once a cable is
            // started.
            Assert.False(Highlighted(psuOut));

            // What a long press on the highlighted connector does, then on the PSU's connector in the cable state
            b.ctrl.SetCurrentState(new ConnectCableState(b.Case, b.orbit, gpuPower));
            Assert.True(Highlighted(psuOut));
            Assert.True(b.Case.CreateCable(b.ctrl.GetCableType(), gpuPower, psuOut));
            Host.Frame();
            Assert.IsType<WorkingOnComputerState>(b.State);
            Assert.True(gpuPower.IsConnected() && psuOut.IsConnected());
            ComputerSave pc = b.slot.GetComputer();
            Assert.Contains(pc.cablesInstalled, x => x.m_from == "0251" && x.m_to == "117");
            Assert.True(pc.CheckStatus(out _));

            // What a long press on the cable's plug does in disassembly mode
            b.ui.disassemblyModeButton.m_onClick();
            Plug plug = gpuPower.GetComponentInChildren<Plug>();
            b.Case.OnChangePart(plug.gameObject);
            // A plug comes out of both ends at once, straight away, and the cable is gone a little
            // later.
            plug.Unplug();
            Assert.False(gpuPower.IsConnected() || psuOut.IsConnected());
            Host.Frames(60);
            Assert.DoesNotContain(b.Case.GetComponentsInChildren<CableInstance>(), x => x.m_start == gpuPower);
            pc = WorkshopController.Get().slsys.SaveComputer(b.Case, b.slot.m_status);
            Assert.DoesNotContain(pc.cablesInstalled, x => x.m_from == "0251");
            Assert.False(pc.CheckStatus(out _));
        }

        // Switched on, the monitor shows the BIOS screen for four seconds; with no OS and no installer it stops
        // there saying so; with the OS installer's USB drive in, it installs the OS onto the boot drive, loads it and
        // starts the desktop, and the PC counts as booted.
        [Fact]
        public void BootingWithoutAnOsStopsInTheBiosAndTheUsbInstallerInstallsItAndStartsTheDesktop()
        {
            Bench b = StartBench(Build(s_cables));
            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            Host.Frame();
            Assert.True(b.Case.IsRunning());
            Assert.True(b.vc.m_biosStartUp.activeSelf);
            // Past the BIOS screen; it stays up because there is nothing to boot.
            Host.Frames(260);
            Assert.True(b.vc.m_biosStartUp.activeSelf);
            Assert.Equal(ScriptLocalization.Bios.NO_OS, b.vc.m_biosError.text);
            Assert.False(b.slot.GetComputer().m_status.bootedToOS);

            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            Host.Frame();
            Assert.False(b.Case.IsRunning() || b.vc.m_biosStartUp.activeSelf);
            // Put straight into the slot, so the game status is updated by hand before the next
            // boot.
            b.Case.GetMotherboard().usbSlots[0].InstantiatePart(new PartInstance("USBDrive"));
            b.Case.UpdateGameStatus();
            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            // By now the BIOS has found the installer, and the install screen is up.
            Host.Frames(250);
            Assert.True(b.vc.m_osInstalling.activeSelf);
            // Long enough for the install, the load and the desktop start.
            Host.Frames(1200);
            ComputerSave pc = b.slot.GetComputer();
            Assert.NotNull(pc.m_software);
            Assert.True(b.vc.InOS());
            Assert.True(pc.m_status.bootedToOS);
            Assert.Equal(new[] { "ADDPROGRAM" }, pc.m_software.m_programs);
        }

        // The BIOS names the first thing missing (memory before the OS); with memory and an OS on the boot drive
        // it skips the install and goes through the loading screen to the desktop.
        [Fact]
        public void BiosNamesTheFirstThingMissingAndAnInstalledOsLoadsStraightToTheDesktop()
        {
            ComputerSave noMemory = Build(s_cables);
            // Both RAM slots are empty, and there is no OS either. The BIOS reports the RAM.
            noMemory.ramSlots = new PartInstance[] { null, null };
            Bench b = StartBench(noMemory);
            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            Host.Frames(250);
            Assert.Equal(ScriptLocalization.Bios.NO_RAM, b.vc.m_biosError.text);
            Assert.True(b.vc.m_biosStartUp.activeSelf);

            b = StartBench(Build(s_cables), true);
            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            // Just past the BIOS, with the OS already installed: straight to loading, no install.
            Host.Frames(245);
            Assert.True(b.vc.m_osLoading.activeSelf);
            Assert.False(b.vc.m_osInstalling.activeSelf || b.vc.InOS());
            Host.Frames(120);
            Assert.True(b.vc.InOS());
            Assert.True(b.slot.GetComputer().m_status.bootedToOS);
        }

        // The bench's keyboard can be swapped once the peripheral shop's level is reached; the swap shows the
        // keyboards of the inventory only, and the one picked replaces the keyboard on the bench.
        [Fact]
        public void SwappingThePeripheralUnlocksWithItsShopAndPutsThePickedKeyboardOnTheBench()
        {
            Bench b = StartBench(Build(s_cables));
            PartInstance glowing = new PartInstance("KB_RGB");
            b.status.AddItemToInventory(glowing);
            b.status.AddItemToInventory(new PartInstance("MOUSE"));
            Assert.Equal("KB_PLAIN", b.keyboard.GetPeripheral().GetDesc().m_id);
            WorldInteraction locked = Assert.Single(b.keyboard.GetInteractions());
            Assert.Null(locked.m_action);
            // The lock message names the level the peripheral shop unlocks at.
            int level = PartsDatabase.GetDesc("PERIPHERALSHOP").m_levelUnlock;
            Assert.Equal(string.Format(ScriptLocalization.InWorldActions.SWAP_PERIPHERAL_LOCKED, level), locked.m_name);

            // Kudos up to the previous level's threshold is enough to reach that level here.
            b.status.AddKudos(LevelProgression.GetThreshold(level - 1));
            GameObject plain = b.keyboard.GetPeripheral().gameObject;
            Interaction(b.keyboard, WorldInteraction.Control.ALTERNATIVE).m_action();
            Assert.IsType<SwapPeripheralState>(b.State);
            Host.Frames(2);
            // Only keyboards are offered: the mouse in the inventory is left out.
            Assert.Equal(new[] { glowing.GetPart().m_uiName }, WorkshopUI.m_inventory.m_itemList.content.GetComponentsInChildren<ItemDisplay>().Select(x => x.title.text));
            PickFromInventory(b, glowing);
            Assert.Equal(PCBS.GameState.WalkingState, b.ctrl.GetCurrentGameState());
            Assert.Equal("KB_RGB", b.keyboard.GetPeripheral().GetDesc().m_id);
            // The old keyboard object is destroyed; Unity's equality reports it as null.
            Assert.True(plain == null);
            Assert.Single(b.keyboard.GetComponentsInChildren<Peripheral>());
            Assert.Null(b.ctrl.selectedItem);
        }

        static Color Emission(ComponentPC part, string light)
        {
            return part.transform.Find(light).GetComponent<Renderer>().sharedMaterials[0].GetColor("_EmissionColor");
        }

        // Switched on, a PC with its OS drives its parts' LEDs from its lighting set-up: the GPU's ring flashes
        // (full, then half brightness each second); a new colour and effect for the PC (what the lighting editor sets)
        // take over at once except on a light that can't be recoloured; switched off, the lights go out.
        [Fact]
        public void LedsFollowTheirEffectOverTimeAndThePcsLightingSetUp()
        {
            Bench b = StartBench(Build(s_cables), true);
            ComponentPC gpu = b.Case.GetMotherboard().gpuSlots[0].GetComponent();
            Material ring = gpu.transform.Find("FanRing").GetComponent<Renderer>().sharedMaterials[0];
            // 1.25 times 1.5 makes 1.875. The LED colour is scaled by this, and since Color times
            // float also scales alpha, full red reads (1.875, 0, 0, 1.875).
            const float glow = 1.25f * 1.5f;
            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            Assert.True(ring.IsKeywordEnabled("_EMISSION"));
            // Frames 10, 40 and 70 fall in the full, half, then full brightness phases of the
            // flash.
            Host.Frames(10);
            Assert.Equal(Color.red * glow, Emission(gpu, "FanRing"));
            Host.Frames(30);
            Assert.Equal(Color.red * 0.5f * glow, Emission(gpu, "FanRing"));
            Host.Frames(30);
            Assert.Equal(Color.red * glow, Emission(gpu, "FanRing"));
            // The logo is static, so it holds its colour at every frame.
            Assert.Equal(Color.white * glow, Emission(gpu, "Logo"));

            // Blue and static for the whole PC. The logo can't be recoloured and stays white.
            b.slot.GetComputer().m_software.m_LEDConfig.SetEffect(Color.blue, LEDEffect.STATIC, 1f);
            Host.Frames(30);
            Assert.Equal(Color.blue * glow, Emission(gpu, "FanRing"));
            Assert.Equal(Color.white * glow, Emission(gpu, "Logo"));

            Interaction(b.slot, WorldInteraction.Control.POWER).m_action();
            // Switching off turns emission off on the shared material straight away.
            Assert.False(ring.IsKeywordEnabled("_EMISSION"));
        }

        // In piping mode, a pipe laid from the pump-reservoir's outlet to the CPU block (what a long press on the
        // other fitting does in the pipe state) runs through the case's pipe grid, built on the way for a fresh case; a
        // second pipe back closes the loop, which then fills with coolant and drains again.
        [Fact]
        public void PipesLaidBetweenFittingsCloseALoopThatFillsAndDrains()
        {
            // The CPU fan cable is left out, since the water block takes the cooler slot and has
            // no fan connector.
            ComputerSave pc = Build(s_cables.Where(x => x.m_from != "028").ToArray());
            pc.cpuCoolerID = new PartInstance("WC_CPU_BLOCK");
            pc.reservoirSlots = new[] { new PartInstance("WC_RESERVOIR") };
            Bench b = StartBench(pc);
            // The fittings each pipe end needs come from the inventory.
            b.status.AddItemToInventory(new PartInstance("EKWB_WC_CONNECTOR_1"));
            ComponentPC reservoir = b.Case.reservoirSlots[0].GetComponent();
            ComponentPC block = b.Case.GetMotherboard().GetComponentsInChildren<ComponentPC>().First(x => x.GetComponent<WaterComponent>());
            WorkOnPc(b);
            b.ui.pipingModeButton.m_onClick();
            Host.Frame();

            // Reservoir out to block in, then block out back to reservoir in. Order matters, since
            // the second pipe closes the loop.
            foreach (var ends in new[] { (reservoir.waterConnectors[1], block.waterConnectors[0]), (block.waterConnectors[1], reservoir.waterConnectors[0]) })
            {
                ConnectPipeState state = new ConnectPipeState(b.Case, b.orbit, ends.Item1);
                b.ctrl.SetCurrentState(state);
                Host.Frame();
                // Private method called by name. Renaming it makes GetMethod return null and this
                // line throw.
                typeof(ConnectPipeState).GetMethod("LayPipe", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(state, new object[] { ends.Item2 });
                Host.Frame();
                Assert.IsType<WorkingOnComputerState>(b.State);
                Assert.Same(ends.Item1.GetPipe(), ends.Item2.GetPipe());
            }
            Assert.True(reservoir.m_loop.IsComplete());
            Assert.Equal(2, WorkshopController.Get().slsys.SaveComputer(b.Case, b.slot.m_status).pipesInstalled.Length);

            // What a press on the reservoir does in fill mode with coolant in hand, then on the full reservoir
            Assert.True(b.Case.m_loops.FillLoop(reservoir, PartsDatabase.GetDesc("WC_COOLANT")));
            // Long enough for the fill animation to finish.
            Host.Frames(3000);
            Assert.True(reservoir.m_loop.IsFull() && !reservoir.m_loop.IsAnimating());
            b.Case.m_loops.EmptyLoop(reservoir);
            Host.Frames(60);
            Assert.False(reservoir.m_loop.IsFull() || reservoir.m_loop.IsAnimating());
        }
    }
}
