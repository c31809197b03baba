/*
 * Tests start-up, the main and pause menus, the UI state stack, options and key bindings, the
 * workshop and career catalogues, save files, loading screens and achievements. The game keeps its
 * saves under the working folder, so each instance switches to its own temporary folder, and
 * Dispose puts back everything global that the tests change. Scenes and prefabs are stood up by
 * helpers such as MakeHud, MakeOptions and MakeCareers, which build inactive objects, set public
 * fields directly and private ones through the reflection helpers Set and Get, then activate them.
 * Time passes through Host.Frame and Host.Frames, and scene changes are read from
 * SceneManager.GetActiveScene.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using I2.Loc;
using PCBS;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Start-up, menus, the state stack, input options, catalogues, save files and achievements.
    public class StatesTests : IDisposable
    {
        /// <summary>
        /// The working folder before the test, restored in Dispose.
        /// </summary>
        readonly string m_oldDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A fresh folder under the system temp path; the "N" format gives 32 hex digits without
        /// hyphens. xUnit creates a new instance of the class for each test, so every test gets its
        /// own folder.
        /// </summary>
        readonly string m_directory = Path.Combine(Path.GetTempPath(), "states-tests-" + Guid.NewGuid().ToString("N"));

        // The game keeps its saves in "Saves/" under the working folder: each test gets its own folder and empty prefs.
        public StatesTests()
        {
            Directory.CreateDirectory(m_directory);
            Directory.SetCurrentDirectory(m_directory);
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Undoes the global changes tests make: the host, prefs, the input settings re-read from
        /// the emptied prefs, input enabled, the Workshop_V2 loader set back to null, the
        /// invalid-save flag, and files written into streaming assets. The working folder is
        /// restored before the temporary one is deleted with its contents, because Windows cannot
        /// remove a process's current folder.
        /// </summary>
        public void Dispose()
        {
            Host.Reset();
            PlayerPrefs.DeleteAll();
            PCBSInput.ReadPrefs();
            PCBSInput.m_isInputEnabled = true;
            SceneManager.RegisterScene("Workshop_V2", null);
            SaveLoadSystem.s_invalidSaveGamesExist = false;
            foreach (string file in Directory.GetFiles(Application.streamingAssetsPath))
            {
                File.Delete(file);
            }
            Directory.SetCurrentDirectory(m_oldDirectory);
            Directory.Delete(m_directory, true);
        }

        /// <summary>
        /// The splash applies the vSync pref as it wakes, fades the logo in, holds it, fades it
        /// out, and only then loads the main menu and destroys itself.
        /// </summary>
        [Fact]
        public void BootSplashFadesTheLogoInAndOutThenLoadsTheMainMenu()
        {
            Host.Reset();
            PlayerPrefs.SetInt(GameController.s_VSyncPref, 0);
            LogoSplash splash = Make<LogoSplash>("Splash", s =>
            {
                s.m_logo = Ui<Image>("Logo", s.transform);
                s.m_fadeDuration = 0.5f;
                s.m_duration = 1f;
            });

            Assert.Equal(0, QualitySettings.vSyncCount);
            // The logo starts fully transparent; after fifteen frames it is partly faded in, and
            // thirty frames later it is fully shown.
            Assert.Equal(0f, splash.m_logo.color.a);
            Host.Frames(15);
            Assert.InRange(splash.m_logo.color.a, 0.2f, 0.8f);
            Host.Frames(30);
            Assert.Equal(1f, splash.m_logo.color.a);
            Host.Frames(55);
            Assert.InRange(splash.m_logo.color.a, 0.01f, 0.99f);
            // Partway through the fade-out, no scene has been loaded yet.
            Assert.Equal("", SceneManager.GetActiveScene().name);

            Host.Frames(30);
            Assert.Equal("Menu_V2", SceneManager.GetActiveScene().name);
            // The splash is gone after the load; == null holds for it because UnityEngine.Object
            // overloads equality for destroyed objects.
            Assert.True(splash == null);
        }

        [Fact]
        public void PersistentManagersReadTheirCataloguesAndDlcStaysInvalidUntilOwnedAndInstalled()
        {
            Host.Reset();
            // Both managers read their catalogues from Resources text assets when they wake.
            WorkshopManager workshops = MakeWorkshops();
            CareerModeManager careers = MakeCareers(out GameObject preview);

            // The shipped catalogues: the base workshop, a DLC workshop, the eSports story workshops and arena; classic and eSports careers
            Assert.Equal(6, workshops.GetWorkshopsCount());
            Assert.True(workshops.GetWorkshopDataByIndex(0).isValid);
            // The base workshop's colour is built from byte components divided by 255.
            Assert.Equal(new Color(0x33 / 255f, 0x66 / 255f, 0x99 / 255f), workshops.GetWorkshopDataByIndex(0).color);
            // The DLC workshop at index 1 is invalid while its DLC is not owned and installed, and
            // the workshop at index 2 is valid.
            Assert.False(workshops.GetWorkshopDataByIndex(1).isValid);
            Assert.True(workshops.GetWorkshopDataByIndex(2).isValid);
            Assert.True(careers.IsCareerDLCValid(CareerID.Classic));
            Assert.False(careers.IsCareerDLCValid(CareerID.eSports));
            Assert.True(GogGalaxyManager.Instance.WorkshopsReady);

            // Asking for a workshop the manager will not load gives "Workshop_V2" back, while a
            // valid name is kept as given.
            workshops.WorkshopToLoad = "Workshop_Razer";
            Assert.Equal("Workshop_V2", workshops.WorkshopToLoad);
            workshops.WorkshopToLoad = "Workshop_DLC1_Starter";
            Assert.Equal("Workshop_DLC1_Starter", workshops.WorkshopToLoad);
            Assert.False(workshops.GetWorkshopByID(7, out _));

            // The managers outlive scene loads, and the copy a later scene brings goes.
            SceneManager.LoadScene("Menu_V2");
            // Unity's bool conversion is true only for objects that have not been destroyed, so
            // both managers survived the scene load.
            Assert.True(workshops && careers);
            // A second manager woken later is destroyed within a frame, and the static Instance
            // keeps the first one.
            WorkshopManager copy = MakeWorkshops();
            Host.Frame();
            Assert.True(copy == null);
            Assert.Same(workshops, WorkshopManager.Instance);

            // The locked career's store button opens its store page.
            careers.CareerModeToLoad = (int)CareerID.eSports;
            careers.ShowCareerPreview(true);
            Assert.True(preview.activeSelf);
            careers.OnOkClicked();
            Assert.Equal("https://www.gog.com/game/pc_building_simulator_esports_expansion", Application.lastOpenedURL);

            // A DLC is valid only when GOG says it is owned and its files are installed.
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, workshops.GetWorkshopDataByIndex(1).dlcPath), "");
            GogGalaxyManager.Instance.SetDlcInstalled(1000000002, true);
            UnityEngine.Object.DestroyImmediate(workshops.gameObject);
            UnityEngine.Object.DestroyImmediate(careers.gameObject);
            workshops = MakeWorkshops();
            careers = MakeCareers(out _);
            // With only those two changes, the workshop at index 1 and the eSports career both
            // stay invalid; eSports becomes valid once "esports.bundle" also exists in streaming
            // assets and its manager is made again.
            Assert.False(workshops.GetWorkshopDataByIndex(1).isValid);
            Assert.False(careers.IsCareerDLCValid(CareerID.eSports));
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "esports.bundle"), "");
            UnityEngine.Object.DestroyImmediate(careers.gameObject);
            careers = MakeCareers(out _);
            Assert.True(careers.IsCareerDLCValid(CareerID.eSports));

            // Loading a career records its id both as the career to load and in the
            // "LastCareerModePlayed" pref.
            careers.LoadCareerMode(CareerID.eSports);
            Assert.Equal((int)CareerID.eSports, careers.CareerModeToLoad);
            Assert.Equal((int)CareerID.eSports, PlayerPrefs.GetInt("LastCareerModePlayed"));
        }

        [Fact]
        public void MainMenuExpandsTheLastCareerLocksUnownedDlcAndWarnsOnceAboutOldSaves()
        {
            Host.Reset();
            // A save one version below the minimum, which the menu must not list.
            WriteSave("old.binary", GameMode.CAREER, SaveLoadSystem.kMinimumSaveVersion - 1, "Workshop_V2", DateTime.Now);
            // Classic was the last career played, so its button should start expanded.
            PlayerPrefs.SetInt("LastCareerModePlayed", (int)CareerID.Classic);
            Hud hud = MakeHud();
            MakeCareers(out GameObject preview);

            // The menu is assembled inactive and activated only once its buttons and career
            // buttons exist.
            GameObject menuObject = Obj("Menu", null, false);
            MainMenu menu = menuObject.AddComponent<MainMenu>();
            menu.freePlay = Ui<Button>("FreeBuild", menuObject.transform);
            menu.howToBuildAPC = Ui<Button>("HowToBuild", menuObject.transform);
            menu.showUpdates = Ui<Button>("Updates", menuObject.transform);
            menu.hud = hud.ui.gameObject;
            menu.socialGlobal = Obj("SocialGlobal", menuObject.transform);
            menu.socialChina = Obj("SocialChina", menuObject.transform);
            CareerButton classic = MakeCareerButton(CareerID.Classic, menuObject.transform);
            CareerButton esports = MakeCareerButton(CareerID.eSports, menuObject.transform);
            menuObject.SetActive(true);
            // One frame lets the menu create the save folder and find the old save.
            Host.Frame();

            // The old save is not listed, and a one-button popup says so until it has been seen.
            Assert.True(Directory.Exists(SaveLoadSystem.s_saveDir));
            Assert.True(hud.box.gameObject.activeSelf);
            Assert.True(hud.box.m_ok.gameObject.activeSelf);
            Assert.False(hud.box.m_no.gameObject.activeSelf);
            // OK closes the popup and stores 7 in "ShownInvalidDialogue", the value the test
            // expects once the warning has been seen; the menu stays active.
            hud.box.m_ok.onClick.Invoke();
            Assert.Equal(7, PlayerPrefs.GetInt("ShownInvalidDialogue"));
            Assert.True(menuObject.activeSelf);
            Host.Frame();

            // Classic is expanded as the last one played: its own button is not interactable, it
            // is not locked, and with no listed career save it offers no continue options.
            Assert.True(classic.options.activeSelf);
            Assert.False(classic.career.interactable);
            Assert.False(classic.locked.gameObject.activeSelf);
            Assert.False(classic.continueOptions.activeSelf);
            Assert.True(esports.locked.gameObject.activeSelf);

            // Clicking a locked career opens its preview instead of its options, and still records
            // it as the career to load.
            esports.career.onClick.Invoke();
            Assert.True(preview.activeSelf);
            Assert.False(esports.options.activeSelf);
            Assert.Equal((int)CareerID.eSports, CareerModeManager.Instance.CareerModeToLoad);
        }

        [Fact]
        public void StatesStackUpAndBackReturnsToThePreviousOneUnlessTheStateHandlesIt()
        {
            Host.Reset();
            Hud hud = MakeHud();
            GameObject menu = Obj("Menu", null, false);
            GameObject options = Obj("Options", null, false);
            GameObject tutorial = Obj("Tutorial", null, false);
            // Counts how often the options state's own back action runs.
            int backs = 0;

            // Each new state hides the previous state's object, shows its own and keeps the
            // previous one on the stack, so IsStateInStack finds the UI state below.
            hud.ctrl.SetCurrentState(new UIState(menu));
            hud.ctrl.SetCurrentState(new UIState(options, () => backs++));
            Assert.False(menu.activeSelf);
            Assert.True(options.activeSelf);
            Assert.True(hud.back.gameObject.activeSelf);
            Assert.True(hud.ctrl.IsStateInStack(PCBS.GameState.UI));

            // Back on the frame a state was entered does nothing; after that the state's own back action runs.
            hud.back.onClick.Invoke();
            Assert.Equal(0, backs);
            Host.Frame();
            hud.back.onClick.Invoke();
            // The state's back action handles the back, so options stays shown instead of
            // returning to the menu.
            Assert.Equal(1, backs);
            Assert.True(options.activeSelf);

            UIState tutorialState = new UIState(tutorial);
            // A state can hide the back button, and the button shows again when a state that
            // allows it is current.
            tutorialState.SetBackButton(false);
            hud.ctrl.SetCurrentState(tutorialState);
            Assert.False(hud.back.gameObject.activeSelf);
            Host.Frame();
            // GoBackExternal from the tutorial returns to options without running the options
            // state's back action.
            hud.ctrl.GoBackExternal();
            Assert.False(tutorial.activeSelf);
            Assert.True(options.activeSelf);
            Assert.True(hud.back.gameObject.activeSelf);

            // ForceGoBackExternal skips the state's own back action: backs stays at 1 and the menu
            // comes back.
            hud.ctrl.ForceGoBackExternal();
            Assert.Equal(1, backs);
            Assert.True(menu.activeSelf);
            Assert.False(options.activeSelf);
            Host.Frame();
            // With only the menu left, going back keeps it.
            hud.ctrl.GoBackExternal();
            Assert.True(menu.activeSelf);

            hud.ctrl.SetCurrentStateAndClearPrevious(new UIState(options));
            // IsStateInStack looks only at the states below the current one: after the stack is
            // cleared it is false even though the current state is a UI state.
            Assert.False(hud.ctrl.IsStateInStack(PCBS.GameState.UI));
            Host.Frame();
            // With nothing below, going back keeps options current.
            hud.ctrl.GoBackExternal();
            Assert.True(options.activeSelf);
            Assert.Equal(PCBS.GameState.UI, hud.ctrl.GetCurrentGameState());
        }

        [Fact]
        public void PauseMenuOffersTheModesActionsAndLeavingACareerAsksFirst()
        {
            Host.Reset();
            // The pause menu is built under the HUD, and CommonUI.inGameMenu then refers to it.
            Hud hud = MakeHud(ui => MakePauseMenu(ui));
            hud.ctrl.m_gameMode = GameMode.CAREER;
            GameObject world = Obj("World", null, false);
            hud.ctrl.SetCurrentState(new UIState(world));
            // The pause state is pushed with a null back action.
            hud.ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
            InGameMenu pause = CommonUI.inGameMenu;

            // In career mode the pause menu offers saving, tool options and changing workshop, but
            // not the Free Build options or the DLC difficulty.
            Assert.True(pause.gameObject.activeSelf);
            Assert.True(pause.saveGameButton.gameObject.activeSelf);
            Assert.True(pause.toolOptionsButton.gameObject.activeSelf);
            Assert.True(pause.changeWorkshopButton.gameObject.activeSelf);
            Assert.False(pause.freebuildOptionsButton.gameObject.activeSelf);
            Assert.False(pause.dlcDifficultyButton.gameObject.activeSelf);

            // Resume pops the pause state, and the world shows again.
            pause.resumeButton.onClick.Invoke();
            Assert.True(world.activeSelf);
            Assert.False(pause.gameObject.activeSelf);

            hud.ctrl.SetCurrentState(new UIState(pause.gameObject, null));
            // Leaving a career asks first with a yes/no box: "no" keeps the pause menu and loads
            // nothing, "yes" loads Menu_V2.
            pause.mainMenuButton.onClick.Invoke();
            Assert.True(hud.box.gameObject.activeSelf);
            Assert.True(hud.box.m_no.gameObject.activeSelf);
            hud.box.m_no.onClick.Invoke();
            Assert.True(pause.gameObject.activeSelf);
            Assert.Equal("", SceneManager.GetActiveScene().name);
            pause.mainMenuButton.onClick.Invoke();
            hud.box.m_apply.onClick.Invoke();
            Assert.Equal("Menu_V2", SceneManager.GetActiveScene().name);

            // In Free Build there is nothing to save: its own options instead, and the menu is left at once.
            Host.Reset();
            // A fresh HUD after Host.Reset, this time in Free Build.
            hud = MakeHud(ui => MakePauseMenu(ui));
            hud.ctrl.m_gameMode = GameMode.FREEBUILD;
            hud.ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
            pause = CommonUI.inGameMenu;
            Assert.True(pause.freebuildOptionsButton.gameObject.activeSelf);
            Assert.False(pause.saveGameButton.gameObject.activeSelf);
            Assert.False(pause.toolOptionsButton.gameObject.activeSelf);
            // The context's exit button asks the host to quit, which Host.QuitRequested records.
            pause.context.exit.onClick.Invoke();
            Assert.True(Host.QuitRequested);
            pause.mainMenuButton.onClick.Invoke();
            // The && checks first that the box is still alive, using Unity's bool conversion, so
            // the assert holds whether or not the scene load destroyed it; either way no box shows
            // and Menu_V2 is loaded at once.
            Assert.False(hud.box && hud.box.gameObject.activeSelf);
            Assert.Equal("Menu_V2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OptionsShowTheSavedSettingsApplyWritesThemAndBackWithChangesAsksFirst()
        {
            Host.Reset();
            // Prefs are set before the HUD is built, so the options menu opens showing them.
            PlayerPrefs.SetFloat("CursorSensitivity", 1.5f);
            PlayerPrefs.SetInt(GameController.s_VSyncPref, 0);
            Hud hud = MakeHud(ui => MakeOptions(ui));
            GameObject world = Obj("World", null, false);
            hud.ctrl.SetCurrentState(new UIState(world));
            // ToggleOptions pushes the options state over the world.
            hud.ctrl.ToggleOptions();
            OptionsMenu options = CommonUI.optionsMenu;
            Host.Frame();

            Assert.True(options.gameObject.activeSelf);
            Assert.Equal(1.5f, options.cursorSens.value);
            Assert.False(options.vsync.isOn);
            // The dropdown shows the host's starting screen size, and the enableChroma toggle is
            // disabled.
            Assert.Equal("1920x1080", options.screenResolution.options[options.screenResolution.value].text);
            Assert.False(options.enableChroma.enabled);

            // These values lie inside the 0.1 to 5 range MakeOptions gives the sensitivity
            // sliders; a Slider with its default range would clamp them to 1.
            options.cursorSens.value = 2f;
            options.invertY.isOn = true;
            options.vsync.isOn = true;
            options.tooltips.isOn = false;
            options.screenResolution.value = options.screenResolution.options.FindIndex(o => o.text == "2560x1440");
            // Apply pushes each value to where it is used and into prefs: input sensitivity and
            // inversion, vSyncCount, the screen size and tooltips. The "Tooltip" pref is read with
            // default 1, so 0 shows it was actually written.
            options.apply.onClick.Invoke();
            Assert.Equal(2f, PCBSInput.m_cursorSensitivity);
            Assert.True(PCBSInput.m_invertY);
            Assert.Equal(2f, PlayerPrefs.GetFloat("CursorSensitivity"));
            Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal(2560, Screen.width);
            Assert.False(ToolTips.AllowTooltips());
            Assert.Equal(0, PlayerPrefs.GetInt("Tooltip", 1));

            // Unapplied changes: back asks, "no" keeps them on screen, "yes" drops them and leaves.
            options.zoomSens.value = 1.7f;
            options.musicVolume.value = 0.2f;
            options.back.onClick.Invoke();
            Assert.True(hud.box.gameObject.activeSelf);
            hud.box.m_no.onClick.Invoke();
            Assert.True(options.gameObject.activeSelf);
            // "no" leaves the unapplied values in the controls.
            Assert.Equal(1.7f, options.zoomSens.value);
            options.back.onClick.Invoke();
            // "yes" drops them and leaves the menu: zoom sensitivity and music volume read back as
            // 1.
            hud.box.m_apply.onClick.Invoke();
            Assert.True(world.activeSelf);
            Assert.False(options.gameObject.activeSelf);
            Assert.Equal(1f, PCBSInput.m_zoomSensitivity);
            Assert.Equal(1f, options.musicVolume.value);
            // The screen is set back to 1920x1080 full screen, the size the resolution check above
            // expects at the start.
            Screen.SetResolution(1920, 1080, true);
        }

        [Fact]
        public void KeyBindingsShowTheKeysAndOnlyAppliedRemapsOutliveLeavingTheMenu()
        {
            Host.Reset();
            MakeCareers(out _);
            Hud hud = MakeHud(ui =>
            {
                MakeOptions(ui);
                MakeKeyBindings(ui);
                MakeInputIcons(ui);
            });
            // Options open first, then key bindings from them, each given a frame to set up.
            hud.ctrl.ToggleOptions();
            Host.Frame();
            CommonUI.optionsMenu.OnKeyBindings();
            KeyBindingMenu keys = CommonUI.keyBindings;
            Host.Frame();

            Assert.True(keys.gameObject.activeSelf);
            // The key bindings screen hides the shared back button.
            Assert.False(hud.back.gameObject.activeSelf);
            // GetComponentsInChildren skips inactive objects, so the template row kept under the
            // inactive "Prefabs" object is not counted; rows are matched to controls through their
            // private m_control field.
            KeyBinding[] rows = keys.GetComponentsInChildren<KeyBinding>();
            KeyBinding inventory = rows.Single(k => ReferenceEquals(Get(k, "m_control"), PCBSInput.m_inventory));
            Assert.Equal("Tab", ShownKey(inventory));
            Assert.DoesNotContain(rows, k => ReferenceEquals(Get(k, "m_control"), PCBSInput.m_menu));
            Assert.DoesNotContain(rows, k => ReferenceEquals(Get(k, "m_control"), PCBSInput.m_dlcUsePhone));

            Rebind(PCBSInput.m_inventory, "Tab", "I");
            keys.OnApply();
            Rebind(PCBSInput.m_inventory, "I", "J");
            Assert.Equal("J", PCBSInput.m_inventory.GetCurrentMapping());
            hud.ctrl.GoBackExternal();
            Assert.Equal("I", PCBSInput.m_inventory.GetCurrentMapping());
            Assert.True(CommonUI.optionsMenu.gameObject.activeSelf);
            Assert.False(keys.gameObject.activeSelf);

            // A key that another action uses brings up the rebind box: "no" keeps both bindings, "yes" moves the key.
            CommonUI.optionsMenu.OnKeyBindings();
            // Q is bound to the exit control, so pressing it for inventory brings up the "Key
            // already in use" box.
            inventory.OnRedefineKey();
            Host.PressKey("Q");
            Assert.Equal("Key already in use", hud.box.m_title.text);
            hud.box.m_no.onClick.Invoke();
            Assert.Equal("I", PCBSInput.m_inventory.GetCurrentMapping());
            Assert.Equal("Q", PCBSInput.m_exit.GetCurrentMapping());
            // Keys are released before the next attempt at rebinding.
            Host.ReleaseKeys();
            inventory.OnRedefineKey();
            Host.PressKey("Q");
            // "yes" moves Q to inventory and leaves exit with no key.
            hud.box.m_apply.onClick.Invoke();
            Assert.Equal("Q", PCBSInput.m_inventory.GetCurrentMapping());
            Assert.Equal("", PCBSInput.m_exit.GetCurrentMapping());
            Host.ReleaseKeys();
            // Reset shows the default Tab again after a frame, and after Apply, re-reading prefs
            // still gives Tab, so the reset was saved.
            keys.OnReset();
            Host.Frame();
            Assert.Equal("Tab", ShownKey(inventory));
            keys.OnApply();
            PCBSInput.ReadPrefs();
            Assert.Equal("Tab", PCBSInput.m_inventory.GetCurrentMapping());

            // Back while a key is awaited ends the wait: the next key binds nothing.
            inventory.OnRedefineKey();
            keys.OnBack();
            Host.PressKey("K");
            Assert.Equal("Tab", PCBSInput.m_inventory.GetCurrentMapping());
            Host.ReleaseKeys();
        }

        [Fact]
        public void ContinueLoadsTheNewestValidSaveOfTheModeAndAnUnownedWorkshopFallsBack()
        {
            Host.Reset();
            // The save times are an hour apart, so their order by last write time is fixed: save1,
            // save2, freebuild, with the too-old save newest of all.
            DateTime now = DateTime.Now;
            WriteSave("save1.binary", GameMode.CAREER, SaveLoadSystem.kCurrentSaveVersion, "Workshop_DLC1_Office", now.AddHours(-3));
            WriteSave("save2.binary", GameMode.CAREER, SaveLoadSystem.kCurrentSaveVersion, "Workshop_Razer", now.AddHours(-2));
            WriteSave("freebuild.binary", GameMode.FREEBUILD, SaveLoadSystem.kCurrentSaveVersion, "Workshop_V2", now.AddHours(-1));
            WriteSave("old.binary", GameMode.CAREER, SaveLoadSystem.kMinimumSaveVersion - 1, "Workshop_V2", now);
            // An empty file named like the achievement state sits in the save folder and must not
            // be listed.
            File.WriteAllText("Saves/AchievementProgress.binary", "");
            // A file holding other types is refused before they are made, and not listed.
            using (FileStream file = File.Create("Saves/other.binary"))
                new BinaryFormatter().Serialize(file, new System.Collections.Generic.Dictionary<string, Version>());
            // other.binary gets the oldest time of all.
            File.SetLastWriteTime("Saves/other.binary", now.AddHours(-4));

            // The listing runs newest first across modes and leaves out the old save, the
            // achievement file and other.binary. Reading other.binary writes "Unexpected type in
            // save file" to Console.Error, and s_invalidSaveGamesExist is set.
            Assert.Contains("Unexpected type in save file", PCModelTests.CaptureErrors(() => Assert.Equal(new[] { "freebuild.binary", "save2.binary", "save1.binary" }, SaveLoadSystem.GetSaveGames().Select(s => s.m_info.Name))));
            Assert.True(SaveLoadSystem.s_invalidSaveGamesExist);

            MakeWorkshops();
            LevelLoadPersistency persistency = LevelLoadPersistency.Instance;
            // Continue in career mode takes the newest career save, save2; its workshop
            // "Workshop_Razer" is replaced by Workshop_V2, which is the scene loaded.
            Obj("Menu", null, false).AddComponent<MainMenu>().ContinueCareer(GameMode.CAREER);
            Assert.Equal("Saves/save2.binary", persistency.SaveName);
            Assert.Equal("Workshop_V2", persistency.Scene);
            Assert.Equal("Workshop_V2", SceneManager.GetActiveScene().name);

            // Loading save1 directly with its own workshop name loads that scene as given.
            persistency.LoadGameFromDir("save1.binary", "Workshop_DLC1_Office");
            Assert.Equal("Workshop_DLC1_Office", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void RenamingASaveKeepsItsGameAndSaveNamesFollowTheMode()
        {
            Host.Reset();
            WriteSave("save1.binary", GameMode.CAREER, SaveLoadSystem.kCurrentSaveVersion, "Workshop_V2", DateTime.Now);
            // Renaming rewrites the header's save name and keeps its game mode, and the file is
            // still the only save listed.
            SaveLoadSystem.RenameSaveGame("Saves/save1.binary", "My shop");
            SaveLoadSystem.SaveGameInfo info = SaveLoadSystem.GetSaveGames().Single();
            Assert.Equal("My shop", info.m_header.m_saveName);
            Assert.Equal(GameMode.CAREER, info.m_header.m_gameMode);
            // Auto-save names: career with and without the hard flag, and the eSports add-on's own
            // name.
            Assert.Equal("auto.binary", SaveLoadSystem.GetAutoSaveFileName(GameMode.CAREER, false));
            Assert.Equal("autohard.binary", SaveLoadSystem.GetAutoSaveFileName(GameMode.CAREER, true));
            Assert.Equal("autoDLC1.binary", SaveLoadSystem.GetAutoSaveFileName(GameMode.DLC_ESPORTS, true));

            SaveGameHeader header = new SaveGameHeader { m_appVersionMajor = 1, m_appVersionMinor = 6 };
            // IsAppVersionOlder compares a header's app version with the given major and minor:
            // 1.6 counts as older than the workshop-moved version and 1.7 does not.
            Assert.True(SaveLoadSystem.IsAppVersionOlder(header, SaveLoadSystem.kWorkshopMovedVersionMajor, SaveLoadSystem.kWorkshopMovedVersionMinor));
            header.m_appVersionMinor = 7;
            Assert.False(SaveLoadSystem.IsAppVersionOlder(header, SaveLoadSystem.kWorkshopMovedVersionMajor, SaveLoadSystem.kWorkshopMovedVersionMinor));
        }

        [Fact]
        public void NewCareerShowsItsLoadingScreenLoadsTheWorkshopThenEntersCareerMode()
        {
            Host.Reset();
            Obj("EventSystem").AddComponent<EventSystem>();
            MakeWorkshops();
            CareerModeManager careers = MakeCareers(out _);
            GameObject managerObject = Obj("LoadingScreenManager", null, false);
            // Three contexts: a default one and one for each career. The list puts eSports first,
            // so the classic context must be found by its id rather than its position.
            LoadingScreenContext fallback = MakeLoadingContext(CareerID.Classic, managerObject.transform);
            LoadingScreenContext classic = MakeLoadingContext(CareerID.Classic, managerObject.transform);
            LoadingScreenContext esports = MakeLoadingContext(CareerID.eSports, managerObject.transform);
            LoadingScreenManager loading = managerObject.AddComponent<LoadingScreenManager>();
            Set(loading, "m_defaultContext", fallback);
            Set(loading, "m_contexts", new[] { esports, classic });
            managerObject.SetActive(true);
            // Loading Workshop_V2 now creates a GameController, so GameController.Get has
            // something to return once the scene is in.
            SceneManager.RegisterScene("Workshop_V2", () => Obj("GameController").AddComponent<GameController>());

            careers.LoadCareerMode(CareerID.Classic);
            // Starting the new game shows the classic context's background, not the default or
            // eSports one.
            LevelLoadPersistency.Instance.StartNewGame(false);
            Assert.False(fallback.gameObject.activeSelf);
            Image background = (Image)Get(classic, "m_background");
            Assert.True(background.gameObject.activeSelf);
            Assert.False(((Image)Get(esports, "m_background")).gameObject.activeSelf);
            // Input is switched off while the loading screen runs.
            Host.Frames(2);
            Assert.False(PCBSInput.m_isInputEnabled);

            // Sixty-two frames in, no scene has loaded; by two hundred and twelve the workshop is
            // active, input is back on, the background is hidden and the game is in career mode.
            Host.Frames(60);
            Assert.Equal("", SceneManager.GetActiveScene().name);
            Host.Frames(150);
            Assert.Equal("Workshop_V2", SceneManager.GetActiveScene().name);
            Assert.True(PCBSInput.m_isInputEnabled);
            Assert.False(background.gameObject.activeSelf);
            Assert.Equal(GameMode.CAREER, GameController.Get().m_gameMode);
        }

        [Fact]
        public void AchievementsProgressPerModeAndTheirStateFileIsReadBack()
        {
            Host.Reset();
            GameController ctrl = Obj("GameController").AddComponent<GameController>();
            ctrl.m_gameMode = GameMode.FREEBUILD;
            Make<Achievements>("Achievements", a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            // HBPC_TIME's time limit, used to finish 30 over it and then 30 under it.
            float limit = Achievements.GetAchievements().Single(a => a.m_id == "HBPC_TIME").m_intParam;

            // Finishing over the limit completes HBPC but not HBPC_TIME, and a job completed in
            // Free Build gives JOB_10 no progress. The completion also reaches GogGalaxyManager's
            // stats and is written to the state file.
            Achievements.OnHBPC(limit + 30f);
            Achievements.OnJobComplete(12);
            Assert.True(Achievements.IsCompleted("HBPC"));
            Assert.False(Achievements.IsCompleted("HBPC_TIME"));
            Assert.Equal(0, Achievements.GetProgress("JOB_10"));
            Assert.True(GogGalaxyManager.StatsAndAchievements.GetAchievement("HBPC"));
            Assert.True(File.Exists("Saves/AchievementProgress.binary"));

            // After a reset, the career-mode achievements read the same file back, so HBPC from
            // Free Build is already complete.
            Host.Reset();
            ctrl = Obj("GameController").AddComponent<GameController>();
            ctrl.m_gameMode = GameMode.CAREER;
            Make<Achievements>("Achievements", a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            Assert.True(Achievements.IsCompleted("HBPC"));
            // Finishing under the limit completes HBPC_TIME, and job 12 in career mode completes
            // JOB_10.
            Achievements.OnHBPC(limit - 30f);
            Achievements.OnJobComplete(12);
            Assert.True(Achievements.IsCompleted("HBPC_TIME"));
            Assert.True(Achievements.IsCompleted("JOB_10"));

            // The eSports add-on keeps its own file; a reset clears the shared one.
            ctrl.m_gameMode = GameMode.DLC_ESPORTS;
            Make<Achievements>("Achievements", a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            // In eSports mode HBPC starts incomplete.
            Assert.False(Achievements.IsCompleted("HBPC"));
            ctrl.m_gameMode = GameMode.CAREER;
            // ResetAll in career mode clears the shared state and the stats entry.
            Achievements.ResetAll();
            Make<Achievements>("Achievements", a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            Assert.False(Achievements.IsCompleted("HBPC"));
            Assert.False(GogGalaxyManager.StatsAndAchievements.GetAchievement("HBPC"));

            // A state file holding collections of other types is refused before they are made.
            using (FileStream file = File.Create("Saves/AchievementProgress.binary"))
                new BinaryFormatter().Serialize(file, new System.Collections.Generic.Dictionary<string, Version>());
            Assert.Contains("Unexpected type in achievement state", PCModelTests.CaptureErrors(() => Make<Achievements>("Achievements", a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"))));

            // A classic row stays in its modes when the eSports column comes after theirs.
            Make<Achievements>("Achievements", a => a.m_achievementDesc = new TextAsset(SceneData.Table("Id|InFreebuild|InCareer|InEsportsDLC|Trigger|Target", "HBPC|Yes|Yes|No|HBPC|1")));
            Achievements.OnHBPC(limit + 30f);
            Assert.True(Achievements.IsCompleted("HBPC"));
        }

        // Scene set-up: what the game's scenes and prefabs would hold.

        sealed class Hud
        {
            /// <summary>
            /// References to the HUD pieces that MakeHud builds, kept for tests to click and
            /// inspect.
            /// </summary>
            public GameController ctrl;
            public CommonUI ui;
            public Button back;
            public MessageBox box;
        }

        sealed class CareerButton
        {
            /// <summary>
            /// The pieces of one career button that the tests inspect.
            /// </summary>
            public Button career;
            public GameObject options;
            public GameObject continueOptions;
            public Image locked;
        }

        /// <summary>
        /// Makes a named object, sets its active flag, then parents it while keeping its local
        /// transform. A child made active under an inactive parent is still inactive in the
        /// hierarchy, which is how templates and popups stay hidden. The if uses Unity's bool
        /// conversion, so a null parent leaves the object at the scene root.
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
        /// A component on a new active child of parent.
        /// </summary>
        static T Ui<T>(string name, Transform parent) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        // Adds the component to an inactive object, sets its inspector fields, then activates it (Awake sees the fields).
        static T Make<T>(string name, Action<T> setup, Transform parent = null) where T : Component
        {
            GameObject go = Obj(name, parent, false);
            T component = go.AddComponent<T>();
            setup(component);
            go.SetActive(true);
            return component;
        }

        /// <summary>
        /// Looks up an instance field by name, public or not, on the object's runtime type. Private
        /// fields declared on a base class are not found and give null, which makes Set and Get
        /// throw.
        /// </summary>
        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        static object Get(object target, string name)
        {
            return Field(target, name).GetValue(target);
        }

        // The in-game HUD: GameController, tooltips and CommonUI with its back button, message box and the given menus.
        static Hud MakeHud(Action<Transform> menus = null)
        {
            // After building, one frame runs so the HUD components have started before the test
            // uses them.
            Hud hud = new Hud();
            hud.ctrl = Obj("GameController").AddComponent<GameController>();
            hud.ctrl.loadIndicator = Ui<Image>("LoadIndicator", hud.ctrl.transform);
            Make<ToolTips>("ToolTips", t => t.m_toolTip = Obj("ToolTip", t.transform));
            hud.ui = Make<CommonUI>("HUD", ui =>
            {
                ui._backButton = hud.back = Ui<Button>("Back", ui.transform);
                // The message box starts inactive. Yes and Ok both call OnYes and No calls OnNo,
                // as buttons in the scene would.
                MessageBox box = hud.box = Obj("MessageBox", ui.transform, false).AddComponent<MessageBox>();
                box.m_title = Ui<Text>("Title", box.transform);
                box.m_body = Ui<Text>("Body", box.transform);
                box.m_apply = Ui<Button>("Yes", box.transform);
                box.m_no = Ui<Button>("No", box.transform);
                box.m_ok = Ui<Button>("Ok", box.transform);
                box.m_apply.onClick.AddListener(box.OnYes);
                box.m_ok.onClick.AddListener(box.OnYes);
                box.m_no.onClick.AddListener(box.OnNo);
                // Extra menus are added inside the setup, so they already sit under the HUD when
                // CommonUI wakes.
                menus?.Invoke(ui.transform);
            });
            Host.Frame();
            return hud;
        }

        static void MakePauseMenu(Transform parent)
        {
            InGameMenu pause = Obj("InGameMenu", parent, false).AddComponent<InGameMenu>();
            pause.resumeButton = Ui<Button>("Resume", pause.transform);
            pause.toolOptionsButton = Ui<Button>("ToolOptions", pause.transform);
            pause.saveGameButton = Ui<Button>("Save", pause.transform);
            pause.freebuildOptionsButton = Ui<Button>("FreebuildOptions", pause.transform);
            pause.changeWorkshopButton = Ui<Button>("ChangeWorkshop", pause.transform);
            pause.mainMenuButton = Ui<Button>("MainMenu", pause.transform);
            pause.dlcDifficultyButton = Ui<Button>("DlcDifficulty", pause.transform);
            pause.context = Ui<MenuContext>("Context", pause.transform);
            pause.context.options = Ui<Button>("Options", pause.context.transform);
            pause.context.exit = Ui<Button>("Exit", pause.context.transform);
            pause.context.copyrightVersion = Ui<Text>("Copyright", pause.context.transform);
        }

        static void MakeOptions(Transform parent)
        {
            // The options menu starts inactive, with one control for each setting the tests read
            // or change.
            OptionsMenu options = Obj("Options", parent, false).AddComponent<OptionsMenu>();
            Transform t = options.transform;
            options.quality = Ui<Dropdown>("Quality", t);
            options.screenResolution = Ui<Dropdown>("Resolution", t);
            options.fullscreen = Ui<Toggle>("Fullscreen", t);
            options.vsync = Ui<Toggle>("VSync", t);
            options.invertY = Ui<Toggle>("InvertY", t);
            options.tooltips = Ui<Toggle>("Tooltips", t);
            options.pushScroll = Ui<Toggle>("PushScroll", t);
            options.enableChroma = Ui<Toggle>("Chroma", t);
            options.enableAura = Ui<Toggle>("Aura", t);
            foreach (Toggle toggle in new[] { options.enableChroma, options.enableAura })
            {
                // The enableChroma and enableAura toggles each get a check graphic and a
                // background image.
                toggle.graphic = Ui<Image>("Check", toggle.transform);
                toggle.targetGraphic = Ui<Image>("Background", toggle.transform);
            }
            options.apply = Ui<Button>("Apply", t);
            options.back = Ui<Button>("Back", t);
            options.lookSens = Ui<Slider>("LookSensitivity", t);
            options.cursorSens = Ui<Slider>("CursorSensitivity", t);
            options.zoomSens = Ui<Slider>("ZoomSensitivity", t);
            options.musicVolume = Ui<Slider>("Music", t);
            options.soundVolume = Ui<Slider>("Sound", t);
            foreach (Slider slider in new[] { options.lookSens, options.cursorSens, options.zoomSens })
            {
                // The sensitivity sliders are widened to 0.1–5; a Slider defaults to 0–1 and would
                // clamp the values the tests use. The volume sliders keep 0–1.
                slider.minValue = 0.1f;
                slider.maxValue = 5f;
            }
            options.m_cultureSettings = new CultureSwap[0];
        }

        static void MakeKeyBindings(Transform parent)
        {
            // The row template and the reset button sit under an inactive "Prefabs" object, so
            // they stay hidden and are not counted as rows.
            KeyBindingMenu keys = Obj("KeyBindings", parent, false).AddComponent<KeyBindingMenu>();
            keys.m_bindings = Ui<ScrollRect>("Bindings", keys.transform);
            keys.m_bindings.content = (RectTransform)Ui<NavigateChildren>("Content", keys.m_bindings.transform).transform;
            keys.m_redefinePrompt = Obj("Prompt", keys.transform, false);
            keys.m_redefineText = Ui<Text>("PromptText", keys.m_redefinePrompt.transform);
            Transform prefabs = Obj("Prefabs", keys.transform, false).transform;
            keys.m_resetButton = Ui<Button>("Reset", prefabs);
            keys.m_bindingPrefab = Ui<KeyBinding>("Binding", prefabs);
            keys.m_bindingPrefab.m_text = Ui<Text>("Name", keys.m_bindingPrefab.transform);
            keys.m_bindingPrefab.m_keyboard = Ui<Button>("Keyboard", keys.m_bindingPrefab.transform);
            keys.m_bindingPrefab.m_joystick = Ui<Button>("Joystick", keys.m_bindingPrefab.transform);
        }

        static void MakeInputIcons(Transform parent)
        {
            // The icon templates sit under an inactive "Prefabs" object as well; the key and
            // mouse-direction icons carry a Text label.
            InputIcon icons = Ui<InputIcon>("InputIcons", parent);
            Transform prefabs = Obj("Prefabs", icons.transform, false).transform;
            icons.m_key = LabelledImage("Key", prefabs);
            icons.m_mouseDir = LabelledImage("MouseDir", prefabs);
            icons.m_mouseButtons = new[] { Ui<Image>("LMB", prefabs), Ui<Image>("RMB", prefabs), Ui<Image>("MMB", prefabs) };
            icons.m_mouseWheelDir = Ui<Image>("Wheel", prefabs);
            icons.m_noJoystickIcon = Ui<Image>("NoJoystick", prefabs);
        }

        static Image LabelledImage(string name, Transform parent)
        {
            Image image = Ui<Image>(name, parent);
            Ui<Text>("Label", image.transform);
            return image;
        }

        static string ShownKey(KeyBinding row)
        {
            // Reads the first active Text on or under the row's keyboard button.
            return row.m_keyboard.GetComponentInChildren<Text>().text;
        }

        // What the input mapper does when the player presses a new key for a control.
        static void Rebind(InputBase control, string oldKey, string newKey)
        {
            Player player = ReInput.players.GetPlayer(0);
            ControllerMap map = player.controllers.maps.GetFirstMapInCategory(player.controllers.Keyboard, control.GetMapCategory());
            // The keyboard map for the control's category goes through XML, changing the key name
            // in every element bound to oldKey, and the edited map is added back for the keyboard.
            string xml = map.ToXmlString().Replace("elementIdentifierName=\"" + oldKey + "\"", "elementIdentifierName=\"" + newKey + "\"");
            player.controllers.maps.AddMapFromXml(ControllerType.Keyboard, player.controllers.Keyboard.id, xml);
        }

        static WorkshopManager MakeWorkshops()
        {
            // Reads the workshop catalogue from the "Workshops" Resources asset.
            return Make<WorkshopManager>("WorkshopManager", w => w.m_databaseFile = Resources.Load<TextAsset>("Workshops"));
        }

        static CareerModeManager MakeCareers(out GameObject preview)
        {
            // The private fields are set through reflection. The preview object leaves through a
            // local, because a lambda cannot assign an out parameter.
            GameObject careerPreview = null;
            CareerModeManager careers = Make<CareerModeManager>("CareerModeManager", c =>
            {
                Set(c, "m_databaseFile", Resources.Load<TextAsset>("CareerModes"));
                Set(c, "m_localizationText", Ui<Localize>("PopupText", c.transform));
                Set(c, "m_messageBox", Obj("Popup", c.transform, false));
                Set(c, "m_messageBoxYesBtn", Ui<Button>("PopupYes", c.transform));
                Set(c, "m_messageBoxNoBtn", Ui<Button>("PopupNo", c.transform));
                Set(c, "m_careerPreviewBtn", Ui<Button>("PreviewStore", c.transform));
                careerPreview = Obj("Preview", c.transform, false);
                Set(c, "m_careerPreview", careerPreview);
            });
            preview = careerPreview;
            return careers;
        }

        static CareerButton MakeCareerButton(CareerID id, Transform parent)
        {
            // The continue options are a child of the options object, so they hide along with it.
            CareerButton button = new CareerButton();
            Make<CareerModeButton>(id.ToString(), b =>
            {
                Set(b, "m_id", id);
                Set(b, "m_career", button.career = Ui<Button>("Career", b.transform));
                Set(b, "m_optionsParent", button.options = Obj("Options", b.transform, false));
                Set(b, "m_continueOptions", button.continueOptions = Obj("Continue", button.options.transform));
                Set(b, "m_lock", button.locked = Ui<Image>("Lock", b.transform));
            }, parent);
            return button;
        }

        static LoadingScreenContext MakeLoadingContext(CareerID id, Transform parent)
        {
            // The background is also the only image listed to fade.
            return Make<LoadingScreenContext>("Loading " + id, c =>
            {
                Set(c, "m_id", id);
                Image background = Ui<Image>("Background", c.transform);
                Set(c, "m_background", background);
                Set(c, "m_fan", Ui<Image>("Fan", c.transform));
                Set(c, "m_fanBack", Ui<Image>("FanBack", c.transform));
                GameObject logo = Obj("LogoParent", c.transform);
                Set(c, "m_logoParent", logo);
                Set(c, "m_logo", Ui<Image>("Logo", logo.transform));
                Set(c, "m_imagesToFade", new[] { background });
            }, parent);
        }

        // A save file as SaveLoadSystem writes it: the header, then the game.
        static void WriteSave(string file, GameMode mode, int version, string scene, DateTime written)
        {
            // The save folder is created first, because File.Create does not create folders. The
            // header and then the game are written into one stream, and the write time is set
            // after the stream closes, since writing would otherwise leave it at the current time.
            Directory.CreateDirectory(SaveLoadSystem.s_saveDir);
            string path = SaveLoadSystem.s_saveDir + "/" + file;
            using (FileStream stream = File.Create(path))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(stream, new SaveGameHeader { m_version = version, m_gameMode = mode, m_scene = scene, m_saveName = file });
                bf.Serialize(stream, new SaveGame());
            }
            File.SetLastWriteTime(path, written);
        }
    }
}
