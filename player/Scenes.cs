/*
 * Ties each scene name the game loads to a method that builds that scene's objects, then builds
 * them when the scene comes up. The splash scene creates the long-lived managers (workshop
 * catalogue, career modes, music, loading screens), and the menu and workshops read them later.
 * Menu and workshops share two builders: Controller, which adds the game controller, event system,
 * tooltips and sounds, and Hud, which adds the CommonUI canvas, whose options, key bindings,
 * credits and workshop-selection panels are all switched off when built. The list of workshops
 * comes from the Workshops text resource, the same one WorkshopManager is given. So the registered
 * scenes and the selection menu's buttons follow one catalogue.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using I2.Loc.SimpleJSON;
using PCBS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // The scenes that the game loads by name, as their scene files would hold them: the first scene (the logo and the
    // managers that outlive every scene), the main menu, the workshops of the catalogue, the eSports add-on's scenes
    // and the How To Build A PC tutorial.
    internal static partial class Scenes
    {
        /// <summary>
        /// The name under which Splash is registered, the scene that creates the managers every
        /// later scene relies on.
        /// </summary>
        internal const string First = "LogoSplash";

        /// <summary>
        /// Fixed scenes come first, then the catalogue's. The catalogue pass filters out the
        /// eSports names, so they keep their own builders even if the catalogue lists them.
        /// </summary>
        internal static void Register()
        {
            SceneManager.RegisterScene(First, Splash);
            SceneManager.RegisterScene(LevelLoadPersistency.kMenuSceneName, Menu);
            SceneManager.RegisterScene(LevelLoadPersistency.kHowToBuildAPCSceneName, HowToBuild);
            // These three share one builder; Props checks the same "Workshop_DLC1" prefix to give
            // them sponsor props instead of the usual ones.
            foreach (string scene in new[] { "Workshop_DLC1_Starter", "Workshop_DLC1_Office", "Workshop_DLC1_TopTier" })
            {
                SceneManager.RegisterScene(scene, EsportsWorkshop);
            }
            SceneManager.RegisterScene("EsportArena_DLC1", Arena);
            // With no Workshops resource the asset is null, workshops stays null, the loop below
            // does nothing, and only the default workshop is registered.
            TextAsset catalogue = Resources.Load<TextAsset>("Workshops");
            JSONNode workshops = catalogue ? JSON.Parse(catalogue.text)["workshops"]["workshopsArray"] : null;
            // The default workshop is seeded first, so it is registered even when the catalogue
            // leaves it out; Distinct drops it if the catalogue lists it too.
            List<string> scenes = new List<string> { LevelLoadPersistency.kDefaultWorkshopSceneName };
            for (int i = 0; workshops != null && i < workshops.Count; i++)
            {
                scenes.Add(workshops[i]["sceneName"]);
            }
            // Example: a catalogue of default, Workshop_A and Workshop_DLC1_Office gives the list
            // default, default, Workshop_A, Workshop_DLC1_Office; Distinct and the filter leave
            // default and Workshop_A.
            foreach (string scene in scenes.Distinct().Where(s => !s.StartsWith("Workshop_DLC1") && s != "EsportArena_DLC1"))
            {
                // Every catalogue workshop gets the same builder with GameMode.UNDETERMINED; the
                // lambda captures nothing from the loop.
                SceneManager.RegisterScene(scene, () => Workshop(GameMode.UNDETERMINED));
            }
        }

        // The logo, then the menu. The persistent managers take their catalogues, and the tables that the menu reads
        // before any workshop has loaded them (hard mode's level, the levels of the saves) are read here.
        static void Splash()
        {
            // Both tables are loaded before any manager object is added below.
            DesignConstants.Load(Resources.Load<TextAsset>("DesignConstants"));
            LevelProgression.Load(Resources.Load<TextAsset>("KudosLevels"));
            Add<LogoSplash>("LogoSplash", null, s =>
            {
                // One second of logo, then half a second of fade.
                s.m_duration = 1f;
                s.m_fadeDuration = 0.5f;
            });
            // Given the same Workshops text that Register parses; WorkshopSelection later reads
            // the workshops back through WorkshopManager.Instance.
            Add<WorkshopManager>("WorkshopManager", null, m => m.m_databaseFile = Resources.Load<TextAsset>("Workshops"));
            Add<CareerModeManager>("CareerModeManager", null, m =>
            {
                Set(m, "m_databaseFile", Resources.Load<TextAsset>("CareerModes"));
                // The preview's store button is handed to the manager without an action, while its
                // close button hides the preview through ShowCareerPreview(false).
                GameObject preview = Obj("careerPreview", m.transform, false);
                Set(m, "m_careerPreview", preview);
                Set(m, "m_careerPreviewBtn", Button("store", preview.transform));
                Button("close", preview.transform, () => m.ShowCareerPreview(false));
                GameObject box = Obj("messageBox", m.transform, false);
                Set(m, "m_messageBox", box);
                // The box's text as its prefab holds it (the game sets a translation as the term, which leaves the text be)
                Set(m, "m_localizationText", Add<Localize>(Text("text", box.transform, ScriptLocalization.Menu.ESPORTS_DLC_POPUP_LINKED).gameObject));
                // Yes and No are passed to the manager without click actions.
                Set(m, "m_messageBoxYesBtn", Button("yes", box.transform));
                Set(m, "m_messageBoxNoBtn", Button("no", box.transform));
            });
            Add<MusicManager>("MusicManager", null, m =>
            {
                m.gameObject.AddComponent<AudioSource>();
                // AudioClip.Create with 44100 samples at 44100 Hz and one channel gives a
                // one-second mono clip, and no sample data is written into it.
                m.m_tunes = new[] { AudioClip.Create("Soundtrack", 44100, 1, 44100, false) };
            });
            Add<LevelLoadPersistency>("LevelLoadPersistency");
            Add<LoadingScreenManager>("LoadingScreenManager", null, m =>
            {
                // LoadingContext is called twice for Classic, so the default context is a separate
                // object from m_contexts[0], though both sit under the manager.
                Set(m, "m_defaultContext", LoadingContext(CareerID.Classic, m.transform));
                Set(m, "m_contexts", new[] { LoadingContext(CareerID.Classic, m.transform), LoadingContext(CareerID.eSports, m.transform) });
            });
            Add<AssetBundleManager>("AssetBundleManager");
            Add<PartsDLCManager>("PartsDLCManager");
            Activate();
        }

        /// <summary>
        /// Each context fades only its background image over 1.5 seconds. The background is read
        /// back with Get so the image list and the "Loading..." text hang off the same object that
        /// was stored.
        /// </summary>
        static LoadingScreenContext LoadingContext(CareerID id, Transform parent)
        {
            return Add<LoadingScreenContext>("Loading " + id, parent, c =>
            {
                Set(c, "m_id", id);
                Set(c, "m_fadeTime", 1.5f);
                Set(c, "m_background", Add<Image>("background", c.transform));
                Set(c, "m_imagesToFade", new[] { (Image)Get(c, "m_background") });
                Text("text", ((Image)Get(c, "m_background")).transform, "Loading...");
            });
        }

        // The main menu: the career buttons with their themes, Free Build, How To Build A PC, the options and the
        // load and workshop-selection menus.
        static void Menu()
        {
            // The controller comes before the HUD; the HUD's extra callback adds the save/load
            // menu under the canvas.
            Controller();
            CommonUI hud = Hud(ui => Add<SaveLoadMenu>("loadMenu", ui, SaveLoadMenu));
            Add<Achievements>("Achievements", null, a => a.m_achievementDesc = Resources.Load<TextAsset>("Achievements"));
            GameObject root = Obj("MainMenu");
            Add<MainMenu>(root, m =>
            {
                m.hud = hud.gameObject;
                // The search passes true because WorkshopSelection switches the menu off when it
                // builds it, and an inactive child would otherwise be missed.
                m.workshopSelectionMenu = hud.GetComponentInChildren<WorkshopSelectionMenu>(true);
                m.freePlay = Button("freePlay", m.transform, null, "Free Build");
                // The Localize goes on the button's first child, which is taken to be its label,
                // and is keyed by the menu term.
                Add<Localize>(m.freePlay.transform.GetChild(0).gameObject, l => l.mTerm = "Menu/FreeBuild");
                m.howToBuildAPC = Button("howToBuildAPC", m.transform, null, "How To Build A PC");
                Add<Localize>(m.howToBuildAPC.transform.GetChild(0).gameObject, l => l.mTerm = "Menu/HowToBuildAPC");
                // Two themes are built, one per career; the menu starts on the Classic one, and
                // MenuContextManager is given both.
                MenuContext[] contexts = { MenuTheme(CareerID.Classic, m.transform), MenuTheme(CareerID.eSports, m.transform) };
                m.m_context = contexts[0];
                Add<MenuContextManager>(m.gameObject, c =>
                {
                    Set(c, "m_mainMenu", m);
                    Set(c, "m_contexts", contexts);
                });
                CareerButton(CareerID.Classic, m.transform, "Career");
                CareerButton(CareerID.eSports, m.transform, "eSports Career");
            });
            Activate();
        }

        static MenuContext MenuTheme(CareerID id, Transform parent)
        {
            return Add<MenuContext>("theme " + id, parent, c =>
            {
                c.m_id = id;
                // The third argument is true only for Classic. Each theme lists its own buttons
                // object as the one to hide.
                GameObject shown = Obj("buttons", c.transform, id == CareerID.Classic);
                Set(c, "m_objectsToHide", new[] { shown });
                c.options = Button("options", shown.transform, null, "Options");
                c.exit = Button("exit", shown.transform, null, "Exit");
                c.copyrightVersion = Text("copyright", shown.transform);
            });
        }

        /// <summary>
        /// A career's button, its padlock, and an options group created with false. The group holds
        /// Continue and Load Game in a nested group, plus New Game and New Game (Hard).
        /// </summary>
        static void CareerButton(CareerID id, Transform parent, string label)
        {
            Add<CareerModeButton>(id.ToString(), parent, b =>
            {
                Set(b, "m_id", id);
                Set(b, "m_career", Button(id + "Career", b.transform, null, label));
                // The padlock, in words
                Set(b, "m_lock", Add<Image>("lock", b.transform));
                Text("locked", ((Image)Get(b, "m_lock")).transform, "(locked: not owned)");
                GameObject options = Obj("options", b.transform, false);
                Set(b, "m_optionsParent", options);
                GameObject continueOptions = Obj("continueOptions", options.transform);
                Set(b, "m_continueOptions", continueOptions);
                Set(b, "m_continue", Button("continue", continueOptions.transform, null, "Continue"));
                Set(b, "m_loadGame", Button("loadGame", continueOptions.transform, null, "Load Game"));
                Set(b, "m_newGame", Button("newGame", options.transform, null, "New Game"));
                Set(b, "m_newGameHard", Button("newGameHard", options.transform, null, "New Game (Hard)"));
            });
        }

        // The scene's game controller, with the event system and input module, the tooltips and the sounds.
        static GameController Controller(GameObject root = null)
        {
            // Given a root, its existing GameController is used instead of creating a new object.
            GameController ctrl = root ? root.GetComponent<GameController>() : Add<GameController>("GameController");
            // The input module sits on the same object as the EventSystem.
            Add<InputModule>(Add<EventSystem>("EventSystem").gameObject);
            // The tooltip: its texts inside it, so that they go when it is hidden
            Add<ToolTips>("ToolTips", null, t =>
            {
                t.m_toolTip = Obj("toolTip", t.transform);
                t.m_title = Text("title", t.m_toolTip.transform);
                t.m_divider1 = Obj("divider1", t.m_toolTip.transform);
                t.m_subject = Text("subject", t.m_toolTip.transform);
                t.m_divider2 = Obj("divider2", t.m_toolTip.transform);
                t.m_info = Text("info", t.m_toolTip.transform);
            });
            Add<SoundPlayer>("SoundPlayer", null, p =>
            {
                Transform sound = Obj("sound", p.transform).transform;
                Obj("source", sound).AddComponent<AudioSource>();
                // Reflection gives every public Transform field of SoundPlayer the same sound
                // object, so all its cues point at the one AudioSource child.
                foreach (var field in typeof(SoundPlayer).GetFields().Where(f => f.FieldType == typeof(Transform)))
                {
                    field.SetValue(p, sound);
                }
            });
            return ctrl;
        }

        // CommonUI, the canvas every scene has: back button, message box, options with key bindings and credits, the
        // workshop selection, the tutorial panel, the input icons and the prompt row, and what `more` adds.
        static CommonUI Hud(System.Action<Transform> more = null, GameObject credits = null)
        {
            return Add<CommonUI>("HUD", null, ui =>
            {
                Transform t = ui.transform;
                // The controller is looked up when the button is clicked, not when the HUD is
                // built.
                ui._backButton = Button("back", t, () => GameController.Get().GoBackExternal(), "Back");
                ui.crosshairTexture = Add<Image>("crosshair", t);
                ui._dlcActionBackground = Add<Image>("dlcActionBackground", t);
                Add<MessageBox>("messageBox", t, b =>
                {
                    b.gameObject.SetActive(false);
                    // Yes and OK both call OnYes; only No calls OnNo.
                    b.m_apply = Button("yes", b.transform, b.OnYes, "Yes");
                    b.m_no = Button("no", b.transform, b.OnNo, "No");
                    b.m_ok = Button("ok", b.transform, b.OnYes, "OK");
                });
                Add<TutorialUI>("tutorial", t, tut =>
                {
                    tut.gameObject.SetActive(false);
                    Button("dismiss", tut.transform, tut.Dismiss, "OK");
                });
                credits = credits ?? Credits(t);
                Options(t, credits);
                KeyBindings(t);
                WorkshopSelection(t);
                // Three prompts, named prompt0 to prompt2.
                for (int i = 0; i < 3; i++)
                {
                    Add<WorldInteractionInfo>("prompt" + i, t);
                }
                Add<InputIcon>("inputIcons", t, icons =>
                {
                    // The templates go under a prefabs object created with false. The mouse
                    // buttons are stored in the order left, right, middle.
                    Transform prefabs = Obj("prefabs", icons.transform, false).transform;
                    icons.m_key = Add<Image>("key", prefabs);
                    Text("label", icons.m_key.transform);
                    icons.m_mouseDir = Add<Image>("mouseDir", prefabs);
                    Text("label", icons.m_mouseDir.transform);
                    icons.m_mouseButtons = new[] { Add<Image>("LMB", prefabs), Add<Image>("RMB", prefabs), Add<Image>("MMB", prefabs) };
                });
                // The caller's additions run last, after every standard panel already exists under
                // the canvas.
                more?.Invoke(t);
            });
        }

        // The credits roll (in the menu under the HUD, in a workshop under the workshop's UI).
        static GameObject Credits(Transform parent)
        {
            return Add<Credits>("credits", parent, c =>
            {
                c.gameObject.SetActive(false);
                // One layout group is both the layout and the container the credit lines go into.
                VerticalLayoutGroup list = Add<VerticalLayoutGroup>("list", c.transform);
                Set(c, "m_verticalLayoutGroup", list);
                Set(c, "m_creditsContainer", list.transform);
                UnityEngine.Video.VideoPlayer video = Add<UnityEngine.Video.VideoPlayer>("video", c.transform);
                video.gameObject.AddComponent<RawImage>();
                video.clip = new UnityEngine.Video.VideoClip { length = 10 };
                Set(c, "m_videoPlayer", video);
                Set(c, "m_textPositionUpAndBottomOffset", 100f);
            }).gameObject;
        }

        static void Options(Transform parent, GameObject credits)
        {
            Add<OptionsMenu>("options", parent, o =>
            {
                o.gameObject.SetActive(false);
                o.m_credits = credits;
                o.m_language = Add<Dropdown>("language", o.transform);
                o.m_language.AddOptions(new List<string> { "English", "Français", "Русский", "Deutsch", "Português", "日本語", "简体中文", "Español", "한국어", "Polski" });
                o.quality = Add<Dropdown>("quality", o.transform);
                // Six quality entries, at indexes 0 (Very Low) to 5 (Ultra).
                o.quality.AddOptions(new List<string> { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
                // Each slider runs from 0.1 to 5 and is stored by reflection in the public
                // OptionsMenu field of the same name. Any name added here needs a matching public
                // field.
                foreach (string name in new[] { "lookSens", "cursorSens", "zoomSens" })
                {
                    Slider slider = Add<Slider>(name, o.transform);
                    slider.minValue = 0.1f;
                    slider.maxValue = 5f;
                    typeof(OptionsMenu).GetField(name).SetValue(o, slider);
                }
                Button("keyBindings", o.transform, o.OnKeyBindings, "Key Bindings");
                Button("credits", o.transform, o.OnCredits, "Credits");
            });
        }

        static void KeyBindings(Transform parent)
        {
            Add<KeyBindingMenu>("keyBindings", parent, k =>
            {
                k.gameObject.SetActive(false);
                k.m_bindings = Add<ScrollRect>("bindings", k.transform);
                k.m_bindings.content = (RectTransform)Add<NavigateChildren>("content", k.m_bindings.transform).transform;
                Transform prefabs = Obj("prefabs", k.transform, false).transform;
                k.m_resetButton = Button("reset", prefabs, null, "Reset");
                // The binding template sits under the prefabs object created with false. Its
                // keyboard and joystick buttons start with empty labels, and each starts a
                // redefine for its device.
                k.m_bindingPrefab = Add<KeyBinding>("binding", prefabs, b =>
                {
                    b.m_text = Text("action", b.transform);
                    b.m_keyboard = Button("keyboard", b.transform, b.OnRedefineKey, "");
                    b.m_joystick = Button("joystick", b.transform, b.OnRedefineJoystick, "");
                });
                // The prompt is created with false and holds the text KeyBindingMenu writes into.
                k.m_redefinePrompt = Obj("redefinePrompt", k.transform, false);
                k.m_redefineText = Text("text", k.m_redefinePrompt.transform);
                Button("apply", k.transform, k.OnApply, "Apply");
                Button("back", k.transform, k.OnBack, "Back");
            });
        }

        // The workshop selection: one page with a button per workshop of the catalogue, less the story content ones.
        static void WorkshopSelection(Transform parent)
        {
            Add<WorkshopSelectionMenu>("workshopSelection", parent, m =>
            {
                m.gameObject.SetActive(false);
                m.gameObject.AddComponent<CanvasGroup>();
                Set(m, "m_previewAnimationDuration", 0.3f);
                GameObject screen = Obj("screen", m.transform);
                Set(m, "m_screenContainer", screen);
                Set(m, "m_pageIndicator", Add<MultiNotchIndicator>("pageIndicator", m.transform, n =>
                {
                    Set(n, "m_notchContainer", (RectTransform)n.transform);
                    Set(n, "m_notchPrefab", Prefab<Image>("Prefabs/Notch"));
                }));
                GameObject box = Obj("messageBox", m.transform, false);
                Set(m, "m_messageBox", box);
                Set(m, "m_messageBoxText", Add<Localize>(Text("text", box.transform, ScriptLocalization.Menu.SCENE_BLOCKED_LINK).gameObject));
                Set(m, "m_messageBoxButtonYes", Button("yes", box.transform, null, "Yes"));
                Set(m, "m_messageBoxButtonNo", Button("no", box.transform, m.CloseMessageBox, "No"));
                WorkshopSelectionPage page = Add<WorkshopSelectionPage>("page", screen.transform);
                page.gameObject.AddComponent<CanvasGroup>();
                // Without a WorkshopManager the count is 0 and the page gets an empty button
                // array. In the menu, the splash scene has already added the manager.
                WorkshopManager workshops = WorkshopManager.InstanceExists ? WorkshopManager.Instance : null;
                int count = workshops ? workshops.GetWorkshopsCount() : 0;
                // ToArray builds the buttons at once, in catalogue order. Example: five workshops
                // with two of them StoryContent give three buttons, each named after its scene and
                // carrying the workshop's id.
                Set(page, "m_buttons", Enumerable.Range(0, count).Select(i => workshops.GetWorkshopDataByIndex(i)).Where(data => data.dlcType != DLCType.StoryContent).Select(data =>
                    Add<WorkshopSelectionButton>(data.sceneName, page.transform, b =>
                    {
                        b.gameObject.AddComponent<CanvasGroup>();
                        Set(b, "m_button", Add<Button>(b.gameObject));
                        Set(b, "m_workshopId", data.id);
                    })).ToArray());
                // A single page, whatever the number of buttons.
                Set(m, "m_pages", new List<WorkshopSelectionPage> { page });
                Button("confirm", m.transform, m.OnConfirmWorkshop, "Confirm");
                Button("back", m.transform, m.OnBack, "Back");
            });
        }

        /// <summary>
        /// The save/load panel starts off. The new-save template is a labelled button, and the
        /// overwrite prompt, created with false, holds Overwrite and Cancel without actions.
        /// </summary>
        static void SaveLoadMenu(SaveLoadMenu menu)
        {
            menu.gameObject.SetActive(false);
            menu.newSaveGameDisplayPrefab = Prefab<Button>("Prefabs/NewSave", b => Text("Text", b.transform, "New Save"));
            menu.overwritePrompt = Obj("overwritePrompt", menu.transform, false);
            menu.acceptOverwrite = Button("acceptOverwrite", menu.overwritePrompt.transform, null, "Overwrite");
            menu.cancelOverwrite = Button("cancelOverwrite", menu.overwritePrompt.transform, null, "Cancel");
            menu.saveGameDisplayPrefab = Prefab<SaveGameDisplay>("Prefabs/SaveGameDisplay", d =>
            {
                // The save's name is the label of the button that picks it.
                d.selectButton = Add<Button>("select", d.transform);
                // The name text is a child of the select button, so it serves as that button's
                // label.
                d.saveName = Text("saveName", d.selectButton.transform);
                d.m_deleteButton = Button("delete", d.transform, null, "Delete");
            });
            Button("back", menu.transform, menu.OnBack, "Back");
        }
    }
}
