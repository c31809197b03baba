/*
 * Runs the How To Build A PC tutorial in a test host and checks its check list. StartTutorial
 * reuses the bench test's workshop and PC, registers a check-list item prefab, wires the tutorial
 * scene's UI, inventory, bench and camera, and activates the scene; Host.Frame then advances the
 * game. Private HBPC state members are reached by reflection (Click, Candidates). The check list
 * is read back by which background object of each item is active. Console.Error is captured per
 * test and checked in Dispose, so any logged exception or error fails the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The How To Build A PC tutorial: the tutorial scene's HowToBuildAPC, its HBPC UI (install button,
    // part inspection, check list, message box), the visual inventory and a bench, on top of the bench test's parts.
    public class HowToBuildTests : IDisposable
    {
        /// <summary>
        /// Keeps the process's own error writer so Dispose can put it back; xUnit builds a new
        /// instance for each test, so each test captures only its own output.
        /// </summary>
        readonly System.IO.TextWriter m_oldError = Console.Error;
        readonly System.IO.StringWriter m_errors = new System.IO.StringWriter();

        public HowToBuildTests()
        {
            // From here on, everything written to standard error lands in m_errors until Dispose
            // restores the original writer.
            Console.SetError(m_errors);
        }

        // Nothing the tutorial runs may log an error or throw.
        public void Dispose()
        {
            // Restored before the assert, so a failing test does not leave later tests writing
            // into this instance's buffer; the assembly disables parallel tests, so the
            // process-wide redirect sees only this test.
            Console.SetError(m_oldError);
            string log = m_errors.ToString();
            // The whole log is the failure message, so the offending output shows in the test
            // result.
            Assert.False(log.Contains("Exception: ") || log.Contains("Error: "), log);
        }

        /// <summary>
        /// Case and State are read live on each access, so they reflect the current frame rather
        /// than the moment the tutorial started.
        /// </summary>
        sealed class Tutorial
        {
            public BenchTests.Bench b;
            public HowToBuildAPC hbpc;
            public VisualInventory inventory;

            public Case Case
            {
                // Finds the case under the bench's rotator, where the tutorial puts it.
                get { return hbpc.m_slot.m_rotator.GetComponentInChildren<Case>(); }
            }

            public State State
            {
                get { return b.ctrl.GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically(); }
            }
        }

        static GameObject Obj(string name, Transform parent)
        {
            return BenchTests.Obj(name, parent);
        }

        static T Add<T>(string name, Transform parent) where T : Component
        {
            return BenchTests.Add<T>(name, parent);
        }

        static HowToBuildAPC.HBPCStep Step(HowToBuildAPC.HBPCStepType type, string message, string slotType = null)
        {
            return new HowToBuildAPC.HBPCStep { m_type = type, m_message = message, m_slotType = slotType };
        }

        // The bench tests' workshop and parts (an unsaved PC on its bench), then the tutorial scene's objects; the
        // tutorial starts on the next frame.
        static Tutorial StartTutorial(string[] parts, params HowToBuildAPC.HBPCStep[] steps)
        {
            // Build is a non-public static method of BenchTests, so it is fetched by reflection
            // and invoked with an empty cable list.
            MethodInfo build = typeof(BenchTests).GetMethod("Build", BindingFlags.NonPublic | BindingFlags.Static);
            Tutorial t = new Tutorial();
            t.b = BenchTests.StartBench((ComputerSave)build.Invoke(null, new object[] { new ComputerSave.CableSave[0] }));
            // An inspector string field is empty, not null
            foreach (Slot slot in Resources.Load<GameObject>("Prefabs/Case").GetComponentsInChildren<Slot>(true))
            {
                slot.m_autoInstantiatePartID = string.Empty;
            }

            GameObject item = new GameObject("CheckListItem");
            // The same object is registered under the prefab path and also assigned as
            // m_itemPrefab below.
            Resources.Register("Prefabs/CheckListItem", item);
            HBPCCheckListItem itemPrefab = item.AddComponent<HBPCCheckListItem>();
            itemPrefab.m_tick = Obj("Tick", item.transform);
            // Steps indexes this array with (int)state, so the order must match the numeric values
            // of HBPCCheckListItem.State.
            itemPrefab.m_background = new[] { Obj("Incomplete", item.transform), Obj("Current", item.transform), Obj("Complete", item.transform) };
            itemPrefab.m_step = Add<Text>("Step", item.transform);

            // The scene root is created with false and only activated at the end, so every
            // component below is fully wired before any of them starts.
            GameObject scene = BenchTests.Obj("HowToBuildAPC", null, false);
            GameObject ui = Obj("HBPCUI", scene.transform);
            ui.AddComponent<HBPCUI>();
            Add<HBPCInstallUI>("Install", ui.transform).m_installButton = Add<Button>("Button", ui.transform);
            HBPCInspectionUI inspection = Add<HBPCInspectionUI>("Inspection", ui.transform);
            inspection.m_use = Add<Button>("Use", inspection.transform);
            inspection.m_name = Add<Text>("Name", inspection.transform);
            HBPCCheckList checkList = Add<HBPCCheckList>("CheckList", ui.transform);
            checkList.m_title = Add<Text>("Title", checkList.transform);
            checkList.m_list = Obj("List", checkList.transform).transform;
            checkList.m_itemPrefab = itemPrefab;
            TutorialUI message = Add<TutorialUI>("Message", ui.transform);
            message.m_title = Add<Text>("Title", message.transform);
            message.m_body = Add<Text>("Body", message.transform);

            t.inventory = Obj("VisualInventory", scene.transform).AddComponent<VisualInventory>();
            t.inventory.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 1f);
            t.inventory.m_camera = BenchTests.Obj("InventoryCamera", t.inventory.transform, false).AddComponent<Camera>();
            t.inventory.m_lights = Obj("Lights", t.inventory.transform);

            WorkStation station = Obj("HBPCBench", scene.transform).AddComponent<WorkStation>();
            station.m_rotator = Obj("Rotator", station.transform).transform;
            station.m_benchID = (PerifBenchID)2;
            station.m_peripheralSlots = new PeripheralSlot[0];
            Camera camera = Obj("HBPCCamera", scene.transform).AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraOrbit>();

            t.hbpc = scene.AddComponent<HowToBuildAPC>();
            t.hbpc.m_caseID = "CASE";
            t.hbpc.m_partIDs = parts;
            t.hbpc.m_slot = station;
            t.hbpc.m_camera = camera;
            t.hbpc.m_initialCameraPosition = Obj("Initial", scene.transform).transform;
            t.hbpc.m_initialCameraPosition.position = new Vector3(0f, 1f, -2f);
            t.hbpc.m_finalCameraPosition = Obj("Final", scene.transform).transform;
            t.hbpc.m_finalCameraPosition.position = new Vector3(0f, 2f, -3f);
            t.hbpc.m_steps = steps;
            scene.SetActive(true);
            Host.Frame();
            return t;
        }

        // What a click on a highlighted candidate of an HBPC state does.
        static void Click(State state, ISelectable selected)
        {
            // DoClick is non-public on HBPCStateBase; the state passed in must derive from it, or
            // Invoke throws.
            typeof(HBPCStateBase).GetMethod("DoClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(state, new object[] { selected });
        }

        static List<ISelectable> Candidates(State state)
        {
            // Returns the state's own candidate list as stored in the field, which shows what the
            // state currently offers for clicking.
            return (List<ISelectable>)typeof(HBPCStateBase).GetField("m_candidates", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(state);
        }

        static HBPCCheckListItem[] Items()
        {
            // Goes through the static HBPCUI.checkListUI rather than the Tutorial handle, so it
            // reads the check list the UI currently points at.
            return HBPCUI.checkListUI.m_list.GetComponentsInChildren<HBPCCheckListItem>();
        }

        static string[] Steps(HBPCCheckListItem.State state)
        {
            // An item counts as being in a state when that state's background object is active;
            // texts keep list order, which the array assertions depend on.
            return Items().Where(x => x.m_background[(int)state].activeSelf).Select(x => x.m_step.text).ToArray();
        }

        // The tutorial opens with its message; once read and the camera has moved in, the install step shows its
        // message, then its check list asks for the part from the inventory; the part picked there is used, the side
        // panel that blocks its bay is opened, and the part goes in, each ticking its item off and making the next current.
        [Fact]
        public void TheTutorialsInstallStepTicksOffPickingOpeningAndInstallingThePart()
        {
            // A message step followed by an install step that puts the HDD into a "3.5bay" slot.
            Tutorial t = StartTutorial(new[] { "HDD" },
                Step(HowToBuildAPC.HBPCStepType.MESSAGE, "HBPC/INTRO"),
                Step(HowToBuildAPC.HBPCStepType.INSTALL, "HBPC/INSTALL_HDD", "3.5bay"));
            Assert.Equal(GameMode.HOW_TO_BUILD_A_PC, t.b.ctrl.m_gameMode);
            Assert.True(HBPCUI.tutorialUI.gameObject.activeSelf);
            Assert.Equal("How to build a PC", HBPCUI.tutorialUI.m_title.text);
            HBPCUI.tutorialUI.Dismiss();
            // Enough frames for the camera move to finish before the install step's message is
            // checked.
            Host.Frames(150);
            Assert.Equal("The hard drive stores your files", HBPCUI.tutorialUI.m_body.text);
            // While a tutorial message is showing, the controller sits in UIState.
            Assert.IsType<UIState>(t.State);
            HBPCUI.tutorialUI.Dismiss();
            Host.Frame();

            Assert.Equal("Install the hard drive", HBPCUI.checkListUI.m_title.text);
            Assert.IsType<HBPCInstall>(t.State);
            Assert.True(HBPCUI.installUI.gameObject.activeSelf);
            string disk = PartsDatabase.GetDesc("HDD").m_uiTypeName;
            Assert.Equal(new[] { "Pick the " + disk + " from the inventory" }, Steps(HBPCCheckListItem.State.CURRENT));

            HBPCUI.installUI.m_installButton.onClick.Invoke();
            Assert.IsType<HBPCInventory>(t.State);
            // What clicking the disk among the inventory's parts does, then its Use button
            ComponentPC part = t.inventory.GetComponentsInChildren<ComponentPC>().Single();
            t.b.ctrl.SetCurrentState(new PartInspection(part, t.inventory.m_camera, true));
            HBPCUI.inspectionUI.m_use.onClick.Invoke();
            // One frame lets the Use button's state change take effect before the checks.
            Host.Frame();
            Assert.IsType<HBPCTogglePins>(t.State);
            Assert.Equal(new[] { "Pick the " + disk + " from the inventory" }, Steps(HBPCCheckListItem.State.COMPLETE));
            // Single also asserts that the case has exactly one Pin, the panel that blocks the
            // bay.
            Pin panel = t.Case.GetComponentsInChildren<Pin>().Single();
            Assert.Equal(new[] { "Open the " + panel.GetUIName() }, Steps(HBPCCheckListItem.State.CURRENT));
            Assert.Equal(new[] { "Install the " + disk, "Close the " + panel.GetUIName(), "Connect the " + disk + " cables" },
                Steps(HBPCCheckListItem.State.INCOMPLETE));

            Click(t.State, panel);
            // Enough frames for the panel to finish opening and the tutorial to move on to
            // installing.
            Host.Frames(80);
            Assert.True(panel.IsOpen());
            Assert.IsType<HBPCInstall>(t.State);
            Assert.Equal(new[] { "Install the " + disk }, Steps(HBPCCheckListItem.State.CURRENT));

            // With the panel open, the install state offers exactly one candidate, the bay's
            // placeholder.
            ISelectable placeholder = Assert.Single(Candidates(t.State));
            Click(t.State, placeholder);
            Assert.IsType<InstallingPartState>(t.State);
            Host.Frames(120);
            // After the installation frames, the HDD is in the case's first storage slot.
            Assert.Equal("HDD", t.Case.storageSlots[0].GetComponent().GetPartInstance().GetPartId());
            Assert.IsType<HBPCTogglePins>(t.State);
            Assert.Equal(new[] { "Close the " + panel.GetUIName() }, Steps(HBPCCheckListItem.State.CURRENT));
        }

        // The check list: a done item ticks the first unticked item of its kind (a done Screw, StandOff or OpenPin also
        // ticks an UnScrew, RemoveStandOff or ClosePin, not the other way round) and the first unticked item becomes
        // current; a part's install items add the stand-offs and screws its prefab needs; a new title clears the list.
        [Fact]
        public void CheckListTicksTheFirstMatchingItemAndMakesTheNextUntickedOneCurrent()
        {
            // No parts and no steps, so only the check list itself is exercised.
            Tutorial t = StartTutorial(new string[0]);
            HBPCCheckList list = HBPCUI.checkListUI;
            list.SetTitleAndClear("Rules");
            list.AddItem(HBPCCheckList.ItemType.UnScrew, string.Empty);
            list.AddItem(HBPCCheckList.ItemType.Screw, string.Empty);
            list.AddItem(HBPCCheckList.ItemType.Power, string.Empty, 2);
            Assert.Equal(new[] { "Unscrew it" }, Steps(HBPCCheckListItem.State.CURRENT));

            HBPCCheckList.MarkDone(HBPCCheckList.ItemType.UnScrew);
            // The second UnScrew finds no unticked UnScrew left, so nothing changes: "Unscrew it"
            // stays complete and "Screw it in" stays current.
            HBPCCheckList.MarkDone(HBPCCheckList.ItemType.UnScrew);
            Assert.Equal(new[] { "Unscrew it" }, Steps(HBPCCheckListItem.State.COMPLETE));
            Assert.Equal(new[] { "Screw it in" }, Steps(HBPCCheckListItem.State.CURRENT));
            HBPCCheckList.MarkDone(HBPCCheckList.ItemType.Power);
            Assert.Equal(new[] { "Screw it in", "Turn on the PC" }, Steps(HBPCCheckListItem.State.CURRENT).Concat(Steps(HBPCCheckListItem.State.INCOMPLETE)));
            HBPCCheckList.MarkDone(HBPCCheckList.ItemType.Screw);
            Assert.Equal(new[] { "Unscrew it", "Screw it in", "Turn on the PC" }, Steps(HBPCCheckListItem.State.COMPLETE));
            Assert.Equal(new[] { "Turn on the PC" }, Steps(HBPCCheckListItem.State.CURRENT));

            list.SetTitleAndClear("Board");
            // One frame between clearing and adding, so that Items() afterwards sees only the
            // board's items.
            Host.Frame();
            // Installing the board expands into its install item, then the standoff and screw
            // items its prefab needs.
            list.AddComponent(HBPCCheckList.ItemType.Install, PartsDatabase.GetDesc("MB"));
            list.AddComponent(HBPCCheckList.ItemType.Uninstall, PartsDatabase.GetDesc("RAM"));
            string board = PartsDatabase.GetDesc("MB").m_uiTypeName;
            Assert.Equal(new[] { "Install the " + board, "Screw in the standoffs", "Screw it in", "Remove the " + PartsDatabase.GetDesc("RAM").m_uiTypeName },
                Items().Select(x => x.m_step.text));
            Assert.True(list.HasItem(HBPCCheckList.ItemType.StandOff));
            Assert.False(list.HasItem(HBPCCheckList.ItemType.RemoveStandOff));
            // Ticking StandOff leaves the board's install item current, because the first unticked
            // item stays current.
            HBPCCheckList.MarkDone(HBPCCheckList.ItemType.StandOff);
            Assert.Equal(new[] { "Install the " + board }, Steps(HBPCCheckListItem.State.CURRENT));
        }
    }
}
