/*
 * Drives the career workshop through xUnit facts on a scene built wholly in code. Build creates
 * the game controller, part and career data, player, HUD and workshop UI as inactive objects. It
 * fills their inspector fields directly or through reflection, then activates them, and Start adds
 * a few frames so the career begins. Each fact passes its own scene objects (benches, boards,
 * switches, props) through a callback that runs before the player is activated. It then acts as
 * the player would, mostly by running an interaction's action with Interact and stepping frames
 * with Host. Shared static state is reset when a workshop is built, or restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.SceneData;

namespace Game.Tests
{
    // The career workshop's world: walking, the whiteboard, benches and cupboard, deliveries, the inventory, furniture,
    // lights and decorations, the name plate and the HUD; plus the credits, Free Build and changing workshop.
    public class WorkshopTests
    {
        // Two customers' builds (post-it jobs) and a repair whose PC comes by delivery: the tests' own, as the shipped story
        // jobs start with no build job and their client PCs need part models this scene doesn't have.
        static readonly string s_jobs = Table(
            "Id|Type|Prerequisite|Min Kudos|Prereq Rating|Prereq Max Rating|Cash Labour|Kudos Reward|Star Rating|PreBuild Id|Objective/Limit",
            "TIDY|BUILD||0|0|5|100|10|3||Benchmark",
            "LATER|BUILD||0|0|5|100|10|3||Benchmark",
            "VIRUS|FIX||0|0|5|300|40|4|desk|Benchmark");

        // The shipped prebuilds (the empty case a build job starts from), and the tests' own customer PC of the repair: a
        // case with a hard disk, which this scene's case and disk models hold.
        static TextAsset PreBuilds()
        {
            // The extra row is inserted just before the closing table tag, so it becomes the
            // table's last row. It carries the id "desk", the type CASE and an HDD in its last
            // column. If the loaded text had no "</table>", Replace would leave it unchanged and
            // there would be no "desk" row for PC() and the VIRUS job to use.
            return new TextAsset(Resources.Load<TextAsset>("PreBuilds").text.Replace("</table>",
                "<tr><td>desk</td><td>CASE</td><td></td><td></td><td></td><td></td><td>No</td><td></td><td></td><td>HDD</td></tr></table>"));
        }

        static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            // Every object gets a RectTransform, so the same helper serves UI children and world
            // props. The active flag is set before parenting. An object created inactive delays
            // Awake of components added later until it, or its parent, is activated.
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.SetActive(active);
            if (parent)
            {
                // Passing false keeps the object's local position, rotation and scale as created,
                // instead of adjusting them to keep its world placement under the new parent.
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        static T Ui<T>(string name, Transform parent) where T : Component
        {
            // The object is created active, so the component's Awake runs at once, unless an
            // ancestor is inactive. Callers that must set fields first use Make instead.
            return Obj(name, parent).AddComponent<T>();
        }

        // Adds the component to an inactive object, sets its inspector fields, then activates it (Awake sees the fields).
        static T Make<T>(string name, Action<T> setup, Transform parent = null) where T : Component
        {
            GameObject go = Obj(name, parent, false);
            T component = go.AddComponent<T>();
            // The setup delegate runs while the object is still inactive. Any child objects or
            // fields it sets are therefore in place before activation on the next line triggers
            // Awake.
            setup(component);
            go.SetActive(true);
            return component;
        }

        // A prefab asset (out of the scene, no lifecycle) that Instantiate copies into the scene.
        static T Prefab<T>(string name) where T : Component
        {
            GameObject go = Obj(name, null, false);
            // Registered under "Prefabs/" plus the name, so a Resources lookup of that path
            // returns this object. PartPrefabs builds its paths the same way, for example
            // "Prefabs/Case".
            Resources.Register("Prefabs/" + name, go);
            go.SetActive(true);
            // The component is added only after the object is activated, and the component is what
            // callers receive as the prefab field's value.
            return go.AddComponent<T>();
        }

        // A slot as a model serialises it (its lists empty, not missing).
        static void AddSlot(GameObject model, Slot.SlotType type, string partType = null)
        {
            // The slot object is named after its enum value, for example "STORAGE". It is parented
            // to the model so the model's hierarchy holds its slots.
            Slot slot = Ui<Slot>(type.ToString(), model.transform);
            slot.m_slotType = type;
            slot.partType = partType;
            // All the list and array fields start empty rather than null. Code that iterates them
            // then sees no blockers or pins instead of failing on a missing list.
            slot.blockedBy = new List<CBlocker>();
            slot.headOnlyBlockedBy = new List<CBlocker>();
            slot.fillSlots = new CBlocker[0];
            slot.closePins = new CPin[0];
            slot.blockedByConnectorIds = new string[0];
            // This field is set through SetField (reflection by name), as it is not assigned
            // directly like the fields above.
            SetField(slot, "m_dynamicComponentCollidesWith", new List<ComponentPC>());
        }

        // The part models: a case with a board tray and a drive bay, a hard disk for the bay, and a generic model for the other parts.
        static string[] PartPrefabs()
        {
            // The generic model and the case get an empty Type. The disk gets "3.5bay", the same
            // value the case's STORAGE slot is given as its partType below, which is what lets the
            // disk sit in that bay.
            Prefab<ComponentPC>("Part").Type = "";
            Prefab<ComponentPC>("Disk").Type = "3.5bay";
            Case caseModel = Prefab<Case>("Case");
            caseModel.gameObject.AddComponent<ComponentPC>().Type = "";
            caseModel.gameObject.AddComponent<BoxCollider>();
            AddSlot(caseModel.gameObject, Slot.SlotType.MOTHERBOARD);
            AddSlot(caseModel.gameObject, Slot.SlotType.STORAGE, "3.5bay");
            // Cleared after the new prefabs are registered, so CacheResources holds nothing from
            // before them.
            CacheResources.ClearCache();
            // One path per entry of PartDesc.s_typeNames, all pointing at the generic part. The
            // array is indexed by the PartDesc.Type value, so only the CASE and HDD entries are
            // then pointed at their own models.
            string[] paths = Enumerable.Repeat("Prefabs/Part", PartDesc.s_typeNames.Length).ToArray();
            paths[(int)PartDesc.Type.CASE] = "Prefabs/Case";
            paths[(int)PartDesc.Type.HDD] = "Prefabs/Disk";
            return paths;
        }

        /// <summary>
        /// Holds the components a fact checks or drives. Start and Build fill it, and the two
        /// scene-loading facts replace it when the workshop is built again.
        /// </summary>
        sealed class Workshop
        {
            public CareerStatus status;
            public GameController game;
            public WorkshopController ctrl;
            public SaveLoadSystem slsys;
            public PlayerController player;
            public CommonUI ui;
        }

        // The workshop scene: the career objects (as CareerTests sets them up) with the tables above, the workshop
        // controller with its player and post-it prefab, the common HUD and the workshop UI, and what `scene` adds
        // (benches, props) before the frames start the career.
        static Workshop Start(Action scene = null)
        {
            // Reset comes first, before any object is made, so the new workshop is built on a
            // cleared Host.
            Host.Reset();
            // The career mode is set on the controller before activation, and `scene` runs inside
            // Build before the player is activated.
            Workshop w = Build(GameMode.CAREER, scene);
            Achievements.ResetAll();
            // PCBay offers parts only: the scene has no part models to build whole PCs from
            CareerConstants.s_percentageOffersPCs = 0;
            // Three frames let the activated objects run their start-up and the career begin.
            // Facts then usually find the intro tutorial on screen.
            Host.Frames(3);
            return w;
        }

        static Workshop Build(GameMode mode, Action scene)
        {
            // Seeding Unity's random generator with 1 makes every random draw during the build and
            // the following frames repeat identically from run to run.
            UnityEngine.Random.InitState(1);
            Workshop w = new Workshop();
            // The root stays inactive until every component on it has its fields set, so their
            // Awake calls see a complete setup.
            GameObject root = Obj("Workshop", null, false);
            w.game = root.AddComponent<GameController>();
            w.game.m_gameMode = mode;
            w.game.loadIndicator = Ui<Image>("LoadIndicator", root.transform);

            PartsDatabase parts = root.AddComponent<PartsDatabase>();
            ShippedParts(parts);
            parts.m_placeholderPrefabs = PartPrefabs();
            // Both arrays have 25 entries, each left at its default (null sprites, zero colours).
            parts.m_categoryIcons = new Sprite[25];
            parts.m_categoryColours = new Color[25];
            parts.m_programContainer = Obj("Programs", root.transform);

            root.AddComponent<Achievements>().m_achievementDesc = Resources.Load<TextAsset>("Achievements");
            CareerDesc career = root.AddComponent<CareerDesc>();
            career.m_preBuildData = PreBuilds();
            career.m_furnitureData = Resources.Load<TextAsset>("Furniture");
            career.m_storyJobData = new TextAsset(s_jobs);
            // A chained assignment: random jobs and program requirements both get the same table,
            // which has only an "Id" header and no rows.
            career.m_randomJobData = career.m_programRequirementsData = new TextAsset(Table("Id"));
            career.m_objectiveData = Resources.Load<TextAsset>("Objectives");
            career.m_randomObjectiveData = Resources.Load<TextAsset>("RandomObjectives");
            w.status = root.AddComponent<CareerStatus>();
            w.status.m_career = career;
            w.slsys = root.AddComponent<SaveLoadSystem>();
            NotesAppCloud notes = root.AddComponent<NotesAppCloud>();
            notes.m_defaultNoteTitle = "NotesApp/NEW_NOTE";
            notes.m_noteColours = new List<NotesAppCloud.NamedColour> { new NotesAppCloud.NamedColour { name = "Yellow", colour = Color.yellow } };
            w.ctrl = root.AddComponent<WorkshopController>();
            w.ctrl.m_decorationSwitches = new DecorationSwitch[0];
            w.ctrl.m_hideInFreebuild = new GameObject[0];

            // The post-it prefab is stored on the controller and kept in a local in one
            // expression, so its text and image children can be added next.
            PostIt postIt = w.ctrl.m_postItPrefab = Prefab<PostIt>("PostIt");
            postIt.m_jobTitle = Ui<Text>("Title", postIt.transform);
            postIt.m_from = Ui<Text>("From", postIt.transform);
            postIt.m_background = Ui<Image>("Background", postIt.transform);
            postIt.m_pcBayLogo = Obj("PCBayLogo", postIt.transform);

            // The player stays inactive until the end of Build, after the scene callback, so its
            // components start only once the rest of the workshop exists.
            w.player = Obj("Player", null, false).AddComponent<PlayerController>();
            w.player.gameObject.AddComponent<CharacterController>();
            Walk walk = w.player.gameObject.AddComponent<Walk>();
            // The player's movement, mouse look and camera are private fields, so they are set by
            // name through SetField.
            SetField(w.player, "m_movement", walk);
            SetField(w.player, "m_mouseLook", w.player.gameObject.AddComponent<MouseLook>());
            SetField(w.player, "m_camera", Ui<Camera>("Camera", w.player.transform));
            // Tagging the camera MainCamera makes it the one Unity's Camera.main returns.
            w.player.MainCamera.tag = "MainCamera";
            // The walk component is given the camera's transform to move with.
            walk.cam = w.player.MainCamera.transform;
            SetField(w.ctrl, "m_playerController", w.player);
            // Activating the root runs the Awake of every component on it at once. The player, the
            // HUD and the workshop UI are made after this point.
            root.SetActive(true);

            // The tooltip's title, subject and info texts, and the two dividers, are children of
            // the one tooltip object, so hiding that object hides them all.
            Make<ToolTips>("ToolTips", t =>
            {
                t.m_toolTip = Obj("ToolTip", t.transform);
                t.m_title = Ui<Text>("Title", t.m_toolTip.transform);
                t.m_divider1 = Obj("Divider1", t.m_toolTip.transform);
                t.m_subject = Ui<Text>("Subject", t.m_toolTip.transform);
                t.m_divider2 = Obj("Divider2", t.m_toolTip.transform);
                t.m_info = Ui<Text>("Info", t.m_toolTip.transform);
            });
            w.ui = Make<CommonUI>("HUD", ui =>
            {
                ui._backButton = Ui<Button>("Back", ui.transform);
                ui.crosshairTexture = Ui<Image>("Crosshair", ui.transform);
                // The tutorial panel and the message box start inactive. TutorialShown and the
                // facts treat their activeSelf as "on screen".
                TutorialUI tutorial = Obj("Tutorial", ui.transform, false).AddComponent<TutorialUI>();
                tutorial.m_title = Ui<Text>("Title", tutorial.transform);
                tutorial.m_body = Ui<Text>("Body", tutorial.transform);
                MessageBox box = Obj("MessageBox", ui.transform, false).AddComponent<MessageBox>();
                box.m_title = Ui<Text>("Title", box.transform);
                box.m_body = Ui<Text>("Body", box.transform);
                box.m_apply = Ui<Button>("Yes", box.transform);
                box.m_no = Ui<Button>("No", box.transform);
                box.m_ok = Ui<Button>("Ok", box.transform);
                // Both Yes and Ok are wired to OnYes, and No to OnNo. Facts press these buttons
                // through onClick.Invoke rather than calling the handlers.
                box.m_apply.onClick.AddListener(box.OnYes);
                box.m_ok.onClick.AddListener(box.OnYes);
                box.m_no.onClick.AddListener(box.OnNo);
                MakeWorkshopSelection(ui.transform);
                MakePrompts(ui.transform);
            });
            // The event system sits on the InputModule's object, which is added through Make's
            // setup before activation.
            Make<InputModule>("EventSystem", m => m.gameObject.AddComponent<UnityEngine.EventSystems.EventSystem>());
            MakeSoundPlayer();
            MakeWorkshopUI();
            // The null-conditional call skips a missing callback. Whatever it creates exists
            // before the player is activated on the next line.
            scene?.Invoke();
            w.player.gameObject.SetActive(true);
            return w;
        }

        static ShopCategoryIcon CategoryIcon(Transform parent)
        {
            // The category icon has a background and an icon image as children. Item cards and
            // stored-component rows reuse this shape.
            ShopCategoryIcon icon = Ui<ShopCategoryIcon>("Category", parent);
            icon.m_background = Ui<Image>("Background", icon.transform);
            icon.m_icon = Ui<Image>("Icon", icon.transform);
            return icon;
        }

        static StoredComponent StoredComponentPrefab(string name)
        {
            // A stored-component row prefab carries a text, an image and a category icon. The
            // manifest and the stored PC card use it.
            StoredComponent row = Prefab<StoredComponent>(name);
            row.m_text = Ui<Text>("Text", row.transform);
            row.m_image = Ui<Image>("Image", row.transform);
            row.m_category = CategoryIcon(row.transform);
            return row;
        }

        // The workshop's UI canvas: the inventory with its tabs, categories, search filters and item cards, the job status
        // panel, the storage room, the delivery manifest, the rename form, the Free Build options and the credits (WorkshopUI
        // finds them in its children).
        static void MakeWorkshopUI()
        {
            // The canvas stays inactive until every panel below it exists and is wired, so
            // WorkshopUI's setup finds them all on activation.
            GameObject canvas = Obj("WorkshopUI", null, false);
            Transform t = canvas.transform;
            canvas.AddComponent<WorkshopUI>();

            // The inventory's panel is its own object: hidden, it builds no item cards
            Inventory inv = Obj("Inventory", t, false).AddComponent<Inventory>();
            // The inventory's panel field points at the inventory's own object. Its activeSelf is
            // what facts check to see whether the inventory is open.
            inv.inventory = inv.gameObject;
            inv.m_panelSwitcher = Obj("PanelSwitcher", inv.transform, false).AddComponent<InventoryPanelSwitcher>();
            inv.m_panelSwitcher.gameObject.AddComponent<ToggleGroup>();
            // Two toggles for the inventory and notes panels, under the switcher's ToggleGroup,
            // plus an attention badge.
            inv.m_panelSwitcher.m_inventoryPanelData.toggle = Ui<Toggle>("InventoryToggle", inv.m_panelSwitcher.transform);
            inv.m_panelSwitcher.m_notesPanelData.toggle = Ui<Toggle>("NotesToggle", inv.m_panelSwitcher.transform);
            inv.m_panelSwitcher.m_attentionBadge = Obj("Badge", inv.m_panelSwitcher.transform).rectTransform();
            inv.categories = Obj("Categories", inv.transform).transform;
            inv.categoryButtonPrefab = Prefab<Button>("CategoryButton");
            Ui<Text>("Text", inv.categoryButtonPrefab.transform);
            inv.m_itemList = Ui<ScrollRect>("Items", inv.inventory.transform);
            // Item cards are laid out by a GridLayoutGroup on the scroll view's content. Cards()
            // reads the ItemDisplay components found under this content.
            inv.m_itemList.content = Ui<GridLayoutGroup>("Content", inv.m_itemList.transform).transform.rectTransform();
            inv.m_itemInfo = Obj("ItemInfo", inv.inventory.transform);
            inv.caseSpecificOnly = Ui<Toggle>("FitsOnly", inv.inventory.transform);
            inv.searchBar = Ui<InputField>("Search", inv.inventory.transform);
            inv.message = Ui<Text>("Message", inv.inventory.transform);
            // The filters panel starts inactive. Its header and checkbox prefabs are registered
            // prefabs, so the panel can instantiate them.
            SearchFiltersPanel filters = inv.m_searchFiltersPanel = Obj("Filters", inv.inventory.transform, false).AddComponent<SearchFiltersPanel>();
            filters.m_scrollRect = Ui<ScrollRect>("Scroll", filters.transform);
            filters.m_content = Obj("Content", filters.transform).transform;
            filters.m_clearAllFiltersButton = Ui<Button>("ClearAll", filters.transform);
            filters.m_listOfRangedCategorySettings = new List<SearchFiltersPanel.RangedCategorySettings>();
            filters.m_categoryHeaderPrefab = Prefab<SearchFilterCategoryHeader>("FilterHeader");
            filters.m_categoryHeaderPrefab.m_label = Ui<Text>("Label", filters.m_categoryHeaderPrefab.transform);
            filters.m_categoryHeaderPrefab.m_arrow = Ui<Image>("Arrow", filters.m_categoryHeaderPrefab.transform);
            filters.m_filterCheckboxPrefab = Prefab<SearchFilterCheckbox>("FilterCheckbox");
            filters.m_filterCheckboxPrefab.m_toggle = Ui<Toggle>("Toggle", filters.m_filterCheckboxPrefab.transform);
            filters.m_filterCheckboxPrefab.m_label = Ui<Text>("Label", filters.m_filterCheckboxPrefab.transform);
            inv.m_searchFiltersButton = Ui<SearchFiltersButton>("FiltersButton", inv.inventory.transform);
            inv.m_searchFiltersButton.m_button = inv.m_searchFiltersButton.gameObject.AddComponent<Button>();
            inv.m_searchFiltersButton.m_icon = Ui<Image>("Icon", inv.m_searchFiltersButton.transform);
            inv.m_searchFiltersPanelBlocker = Obj("Blocker", inv.inventory.transform, false).transform;
            inv.m_tabs = Ui<TabContainer>("Tabs", inv.inventory.transform);
            // One tab per shop (parts, water cooling, peripherals), each with a Button, in that
            // order. Every tab starts inactive.
            inv.m_tabs.m_tabs = new[] { PartDesc.ShopID.PartsShop, PartDesc.ShopID.WaterShop, PartDesc.ShopID.PeripheralShop }.Select(id =>
            {
                InventoryTab tab = Ui<InventoryTab>(id.ToString(), inv.m_tabs.transform);
                tab.m_shopID = id;
                tab.gameObject.AddComponent<Button>();
                tab.gameObject.SetActive(false);
                return tab;
            }).ToArray();

            // The item card prefab, with every part the inventory fills in: price, category icon,
            // broken and used badges, the owner label, and Install, Sell and PCBay buttons.
            ItemDisplay item = Prefab<ItemDisplay>("ItemDisplay");
            Transform it = item.transform;
            item.title = Ui<Text>("Title", it);
            item.image = Ui<Image>("Image", it);
            item.details = Ui<Text>("Details", it);
            item.m_priceText = Ui<Text>("Price", it);
            item.m_shopCategoryIcon = CategoryIcon(it);
            item.m_selectionHighlight = Obj("Highlight", it);
            item.broken = Obj("Broken", it);
            item.used = Obj("Used", it);
            item.incompatible = Ui<Text>("Incompatible", it);
            item.ownedBy = Obj("OwnedBy", it);
            item.ownedByText = Ui<Text>("OwnedByText", item.ownedBy.transform);
            item.installBtn = Ui<Button>("Install", it);
            item.m_sellButton = Ui<Button>("Sell", it);
            item.m_pcBayButton = Ui<Button>("PCBay", it);
            Ui<Text>("Text", item.m_pcBayButton.transform);
            // The auction status prefab is what a card shows once its part is on PCBay. The
            // inventory fact finds it among the card's children.
            AuctionStatus auction = item.m_auctionStatusPrefab = Prefab<AuctionStatus>("AuctionStatus");
            auction.m_currentBid = Ui<Text>("Bid", auction.transform);
            auction.m_currentBids = Ui<Text>("Bids", auction.transform);
            auction.m_remaining = Ui<Text>("Remaining", auction.transform);
            // The inventory takes the card's GameObject, not the ItemDisplay component.
            inv.itemDisplayPrefab = item.gameObject;

            Obj("JobResult", t, false).AddComponent<JobResult>();
            Obj("PCStats", t, false).AddComponent<PCStats>();
            // Job status gets a CanvasGroup before its JobStatus component is added.
            Obj("JobStatus", t, false).AddComponent<CanvasGroup>().gameObject.AddComponent<JobStatus>();

            Storage storage = Obj("Storage", t, false).AddComponent<Storage>();
            storage.empty = Obj("Empty", storage.transform);
            storage.contentParent = Obj("Content", storage.transform).rectTransform();
            StoredPC card = storage.computerDisplayPrefab = Prefab<StoredPC>("StoredPC");
            card.m_caseImage = Ui<Image>("CaseImage", card.transform);
            card.m_caseName = Ui<Text>("CaseName", card.transform);
            card.m_componentArea = Obj("Components", card.transform);
            // The component area is given a size of 300 by 200, and the mid row below a size of
            // 300 by 30.
            card.m_componentArea.rectTransform().sizeDelta = new Vector2(300, 200);
            card.m_emptyMessage = Obj("Empty", card.transform);
            card.m_smallPrefab = StoredComponentPrefab("SmallRow");
            card.m_midPrefab = StoredComponentPrefab("MidRow");
            card.m_midPrefab.transform.rectTransform().sizeDelta = new Vector2(300, 30);

            Manifest manifest = Obj("Manifest", t, false).AddComponent<Manifest>();
            manifest.m_itemList = Ui<ScrollRect>("Items", manifest.transform);
            manifest.m_itemList.content = Obj("Content", manifest.m_itemList.transform).rectTransform();
            manifest.m_itemPrefab = StoredComponentPrefab("ManifestRow");

            // The rename form is one inactive panel with a single name input. OnApply reads that
            // input.
            RenameCompany rename = Obj("RenameCompany", t, false).AddComponent<RenameCompany>();
            rename.m_input = Ui<InputField>("Name", rename.transform);

            FreebuildOptions freebuild = Obj("FreebuildOptions", t, false).AddComponent<FreebuildOptions>();
            freebuild.m_title = Ui<Text>("Title", freebuild.transform);
            freebuild.m_list = Ui<ScrollRect>("List", freebuild.transform);
            freebuild.m_list.content = Obj("Content", freebuild.m_list.transform).rectTransform();
            freebuild.m_noToolsMessage = Obj("NoTools", freebuild.transform);
            // The reset button and the tool toggle are prefabs the Free Build options list
            // instantiates. The Free Build fact finds the first Button in that list and treats it
            // as the reset.
            freebuild.m_resetPrefab = Prefab<Button>("ResetButton");
            freebuild.m_toolPrefab = Prefab<ToggleToolUpgrade>("ToolToggle");
            freebuild.m_toolPrefab.gameObject.AddComponent<Toggle>();
            freebuild.m_toolPrefab.m_name = Ui<Text>("Name", freebuild.m_toolPrefab.transform);
            freebuild.m_toolPrefab.m_toolImage = Ui<Image>("Image", freebuild.m_toolPrefab.transform);

            Credits credits = Obj("Credits", t, false).AddComponent<Credits>();
            // The credits' title and names texts start on inactive objects. They are private
            // fields, so they are set through SetField.
            SetField(credits, "m_title", Obj("Title", credits.transform, false).AddComponent<Text>());
            SetField(credits, "m_names", Obj("Names", credits.transform, false).AddComponent<Text>());
            VerticalLayoutGroup list = Ui<VerticalLayoutGroup>("List", credits.transform);
            SetField(credits, "m_verticalLayoutGroup", list);
            SetField(credits, "m_creditsContainer", list.transform);
            UnityEngine.Video.VideoPlayer video = Ui<UnityEngine.Video.VideoPlayer>("Video", credits.transform);
            video.gameObject.AddComponent<RawImage>();
            // A ten-second clip. The credits fact divides the scrolling distance by this 10 and
            // waits ten 1-second frames for the end.
            video.clip = new UnityEngine.Video.VideoClip { length = 10 };
            SetField(credits, "m_videoPlayer", video);
            // The 100 offset is what puts the list's start at minus the screen height minus 100 in
            // the credits fact.
            SetField(credits, "m_textPositionUpAndBottomOffset", 100f);
            // Activating the canvas last hands WorkshopUI a fully built hierarchy.
            canvas.SetActive(true);
        }

        // The row of interaction prompts at the bottom of the screen and the input icons they show.
        static void MakePrompts(Transform parent)
        {
            // Three prompts, so the prompt row has three entries. The outline fact checks the
            // active state of each of the three.
            for (int i = 0; i < 3; i++)
            {
                WorldInteractionInfo prompt = Ui<WorldInteractionInfo>("Prompt" + i, parent);
                prompt.m_text = Ui<Text>("Text", prompt.transform);
            }
            InputIcon icons = Ui<InputIcon>("InputIcons", parent);
            // The input icon templates sit under an inactive holder, so they never show
            // themselves. The text labels are added only to the key and mouse-direction icons.
            Transform prefabs = Obj("Prefabs", icons.transform, false).transform;
            icons.m_key = Ui<Image>("Key", prefabs);
            Ui<Text>("Label", icons.m_key.transform);
            icons.m_mouseDir = Ui<Image>("MouseDir", prefabs);
            Ui<Text>("Label", icons.m_mouseDir.transform);
            icons.m_mouseButtons = new[] { Ui<Image>("LMB", prefabs), Ui<Image>("RMB", prefabs), Ui<Image>("MMB", prefabs) };
            icons.m_mouseWheelDir = Ui<Image>("Wheel", prefabs);
            icons.m_noJoystickIcon = Ui<Image>("NoJoystick", prefabs);
        }

        // The pause menu's workshop selection: one page with a button per workshop after the first.
        static void MakeWorkshopSelection(Transform parent)
        {
            // The menu, its preview, paging buttons, page indicator and message box are all
            // private fields, so each is set by name through SetField.
            PCBS.WorkshopSelectionMenu menu = Obj("WorkshopSelection", parent, false).AddComponent<PCBS.WorkshopSelectionMenu>();
            menu.gameObject.AddComponent<CanvasGroup>();
            Transform t = menu.transform;
            SetField(menu, "m_title", Ui<Text>("Title", t));
            GameObject preview = Obj("Preview", t);
            SetField(menu, "m_previewPanel", preview);
            SetField(menu, "m_previewImage", Ui<Image>("Image", preview.transform));
            SetField(menu, "m_previewLock", Ui<Image>("Lock", preview.transform));
            GameObject screen = Obj("Screen", t);
            SetField(menu, "m_screenContainer", screen);
            SetField(menu, "m_previousPageButton", Ui<Button>("Previous", t));
            SetField(menu, "m_nextPageButton", Ui<Button>("Next", t));
            PCBS.MultiNotchIndicator notches = Ui<PCBS.MultiNotchIndicator>("Notches", t);
            SetField(notches, "m_notchContainer", notches.transform.rectTransform());
            // The notch image is a registered prefab, so the indicator can copy one notch per
            // page.
            SetField(notches, "m_notchPrefab", Prefab<Image>("Notch"));
            SetField(menu, "m_pageIndicator", notches);
            // The message box starts inactive. Its Yes button is made before No, so it is the
            // first Button under the box, as the change-workshop fact relies on.
            GameObject box = Obj("MessageBox", t, false);
            SetField(menu, "m_messageBox", box);
            SetField(menu, "m_messageBoxText", Ui<I2.Loc.Localize>("Text", box.transform));
            SetField(menu, "m_messageBoxButtonYes", Ui<Button>("Yes", box.transform));
            SetField(menu, "m_messageBoxButtonNo", Ui<Button>("No", box.transform));
            PCBS.WorkshopSelectionPage page = Ui<PCBS.WorkshopSelectionPage>("Page", screen.transform);
            page.gameObject.AddComponent<CanvasGroup>();
            // The buttons are made for ids 2 then 1, in that order. The change-workshop fact's
            // buttons[0] is therefore workshop 2 and buttons[1] workshop 1.
            SetField(page, "m_buttons", new[] { 2, 1 }.Select(id =>
            {
                PCBS.WorkshopSelectionButton button = Ui<PCBS.WorkshopSelectionButton>("Workshop" + id, page.transform);
                button.gameObject.AddComponent<CanvasGroup>();
                // Each of the four image fields gets a child image named after the field itself.
                foreach (string field in new[] { "m_image", "m_frame", "m_lock", "m_logo" })
                {
                    SetField(button, field, Ui<Image>(field, button.transform));
                }
                SetField(button, "m_button", button.gameObject.AddComponent<Button>());
                SetField(button, "m_workshopId", id);
                return button;
            }).ToArray());
            // A single page holds both buttons.
            SetField(menu, "m_pages", new List<PCBS.WorkshopSelectionPage> { page });
        }

        static PlayerStatus MakePlayerStatus()
        {
            return Make<PlayerStatus>("PlayerStatus", p =>
            {
                p.m_cash = Ui<Text>("Cash", p.transform);
                p.m_level = Ui<Text>("Level", p.transform);
                p.m_xp = Ui<Image>("XP", p.transform);
                p.m_starRating = Ui<StarRating>("Stars", p.transform);
                // Five star images are made under the star rating, one per possible star.
                p.m_starRating.m_stars = Enumerable.Range(0, 5).Select(i => Ui<Image>("Star", p.m_starRating.transform)).ToArray();
            });
        }

        static void MakeSoundPlayer()
        {
            SoundPlayer player = Obj("SoundPlayer", null, false).AddComponent<SoundPlayer>();
            Transform sound = Obj("Sound", player.transform).transform;
            Ui<AudioSource>("Source", sound);
            // Every public field of SoundPlayer whose type is Transform is pointed at the same
            // Sound object. That object has an AudioSource child, so all of them share one source.
            foreach (var field in typeof(SoundPlayer).GetFields().Where(f => f.FieldType == typeof(Transform)))
            {
                field.SetValue(player, sound);
            }
            // Activated only after every Transform field is set, so its Awake sees them filled.
            player.gameObject.SetActive(true);
        }

        static void SetField(object target, string name, object value)
        {
            // The field must be declared on the target's runtime type: GetField with these flags
            // does not return private fields of a base class. An unknown name makes GetField
            // return null, and SetValue then throws a NullReferenceException.
            target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }

        // What WalkingState does with the object under the crosshair once its control is pressed: runs that prompt's action.
        static void Interact(IInteractable target, WorldInteraction.Control control)
        {
            // Single throws when no interaction, or more than one, uses the control. Every call
            // therefore also checks that the target offers that control exactly once. The action
            // is invoked directly, with no raycast or key press.
            target.GetInteractions().Single(i => i.m_control == control).m_action();
        }

        static bool Walking(Workshop w)
        {
            // True only while the controller's current state is the walking state. UI states, such
            // as an open inventory or tutorial, make it false.
            return w.game.GetCurrentGameState() == PCBS.GameState.WalkingState;
        }

        static bool TutorialShown(Workshop w)
        {
            // Both conditions must hold: the tutorial panel is active, and the game is in a UI
            // state.
            return CommonUI.tutorialUI.gameObject.activeSelf && w.game.GetCurrentGameState() == PCBS.GameState.UI;
        }

        // The tutorials the career start queues (the intro, then those of what level 1 unlocks), or the one shown since: the
        // tutorial panel's button dismisses each, and the next queued one shows once walking resumes.
        static void DismissTutorial(Workshop w)
        {
            // Fails at once when no tutorial is on screen, so a fact that calls this also checks
            // that one was shown.
            Assert.True(TutorialShown(w));
            while (TutorialShown(w))
            {
                // After each dismissal a frame lets the next queued tutorial appear. The loop ends
                // on the first frame that shows none.
                CommonUI.tutorialUI.Dismiss();
                Host.Frame();
            }
        }

        // A bench of the scene: its slot, and the post-it locator beside it (not under it: the slot's children are its PC).
        static BenchSlot Bench(string name, BenchSlot.Type type, Transform parent = null)
        {
            // The root stays inactive while the slot, its collider and the post-it locator are
            // added, then is activated in one step.
            GameObject root = Obj(name, parent, false);
            BenchSlot bench = Obj("Slot", root.transform).AddComponent<BenchSlot>();
            bench.m_type = type;
            bench.gameObject.AddComponent<BoxCollider>();
            // The locator is a sibling of the slot, under the same root, so a PC placed in the
            // slot does not share a parent with the post-it.
            bench.m_postItLocator = Ui<PostItSlot>("PostIt", root.transform);
            root.SetActive(true);
            return bench;
        }

        // A piece of furniture not yet built: its hold-to-build spot, and what it builds (here a workbench).
        static BuildFurniture Furniture(string id, out BenchSlot bench)
        {
            // The target starts inactive and holds the bench. Before the furniture is built its
            // bench is not active in the hierarchy, and the furniture fact asserts this.
            GameObject target = Obj(id, null, false);
            bench = Bench("Bench", BenchSlot.Type.WORKBENCH, target.transform);
            // The unbuilt object is named after the id with "_Unbuilt". Its id is what the
            // furniture table and save data are matched against.
            return Make<BuildFurniture>(id + "_Unbuilt", f =>
            {
                f.m_furnitureId = id;
                f.m_target = target;
                // The built visuals (with a mesh renderer) live under the target, while the
                // unbuilt outline lives under the unbuilt object itself.
                f.m_visuals = Obj("Visuals", target.transform);
                Ui<MeshRenderer>("Mesh", f.m_visuals.transform);
                f.m_unbuiltVisuals = Obj("Outline", f.transform);
            });
        }

        static PostItSlot Whiteboard(int slots)
        {
            GameObject board = Obj("Whiteboard");
            for (int i = 0; i < slots; i++)
            {
                // Each slot is a child of the active board, named Slot0, Slot1 and so on.
                Ui<PostItSlot>("Slot" + i, board.transform);
            }
            // Returns the first slot in hierarchy order, which is Slot0. Callers pass 1, so the
            // returned slot is the board's only one.
            return board.GetComponentInChildren<PostItSlot>();
        }

        // A PC bought on PCBay: a case, with or without a hard disk.
        static ComputerSave PC(bool withDisk = true)
        {
            // Generated from the "desk" prebuild that PreBuilds adds: a case with an HDD.
            ComputerSave pc = CareerDesc.GetPreBuild("desk").GenerateComputer();
            if (!withDisk)
            {
                // A new array of the same length holds only nulls, so the case keeps its number of
                // storage slots but has nothing in them.
                pc.storageSlots = new PartInstance[pc.storageSlots.Length];
            }
            return pc;
        }

        static List<IEmail> Inbox(CareerStatus status)
        {
            List<IEmail> emails = new List<IEmail>();
            // Every e-mail the listener is given is appended, new or not (the second argument is
            // ignored). The list grows as the career sends mail after this call.
            status.RegisterEmailListener((email, isNew) => emails.Add(email));
            return emails;
        }

        static string EmailId(IEmail email)
        {
            // Reads EmailMessage's private m_id field. The cast to string and the field lookup
            // suit EmailMessage instances, so callers filter the inbox with OfType<EmailMessage>
            // first.
            return (string)typeof(EmailMessage).GetField("m_id", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(email);
        }

        // The day summary's "end day": CareerStatus.AdvanceDay run as a coroutine.
        static void EndDay(CareerStatus status)
        {
            // AdvanceDay runs as a coroutine on the career status, as the day summary runs it. The
            // next line's 40 frames give it time to finish.
            status.StartCoroutine(status.AdvanceDay());
            Host.Frames(40);
        }

        static Job AcceptJob(CareerStatus status, string id)
        {
            // JobFor finds the job by its id in s_jobs. Reading comes before accepting, and a
            // refused acceptance leaves the job READ, as the whiteboard fact shows.
            Job job = JobTests.JobFor(status, id);
            job.OnRead();
            job.OnPositiveAction();
            return job;
        }

        // The workshop controller's start puts the player in the walking state, which hands the player, camera and
        // crosshair to the state an interaction opens (here the inventory shelf) and takes them back when that state ends.
        [Fact]
        public void WorkshopStartsWalkingAndAnInteractionHandsOverUntilBack()
        {
            InWorldInventory shelf = null;
            // The shelf has no fields to set, so its setup does nothing. It exists before the
            // player starts, like every scene object.
            Workshop w = Start(() => shelf = Make<InWorldInventory>("Shelf", x => { }));
            DismissTutorial(w);
            Walk walk = w.player.GetComponent<Walk>();
            Assert.True(Walking(w));
            Assert.True(walk.enabled && w.player.MouseLook.enabled && w.ui.crosshairTexture.enabled);
            Assert.False(InputModule.IsCursorVisible());

            // DEFAULT is the shelf's only use of that control, and running it opens the inventory
            // as a UI state.
            Interact(shelf, WorldInteraction.Control.DEFAULT);
            Assert.Equal(PCBS.GameState.UI, w.game.GetCurrentGameState());
            Assert.False(walk.enabled || w.player.MouseLook.enabled || w.ui.crosshairTexture.enabled);
            Assert.True(WorkshopUI.m_inventory.inventory.activeSelf);
            Assert.True(InputModule.IsCursorVisible());

            // The first look in the inventory explains its water cooling tab (level 1 unlocks the water cooling shop)
            Host.Frame();
            DismissTutorial(w);
            Assert.True(WorkshopUI.m_inventory.inventory.activeSelf);
            // Going back, followed by one frame, ends the UI state and restores walking.
            w.game.GoBackExternal();
            Host.Frame();
            Assert.True(Walking(w));
            Assert.True(walk.enabled && w.player.MouseLook.enabled && w.ui.crosshairTexture.enabled);
            Assert.False(WorkshopUI.m_inventory.inventory.activeSelf);
            Assert.False(InputModule.IsCursorVisible());
        }

        // What the walking state does with the object under the crosshair (its raycast hits nothing here): the
        // selected object is outlined (its visuals, or a box per collider), a highlighted one keeps a dimmer outline, and
        // the prompt row shows the object's interactions with their input icons and hides the rest.
        [Fact]
        public void SelectedInteractablesAreOutlinedAndTheirPromptsShown()
        {
            Cupboard cupboard = null;
            LightSwitch lights = null;
            BuildFurniture furniture = null;
            Workshop w = Start(() =>
            {
                // The doors object is the cupboard's interaction visuals, the object that gets the
                // outline.
                cupboard = Make<Cupboard>("Cupboard", c => c.m_interactionVisuals = Obj("Doors", c.transform));
                lights = Make<LightSwitch>("LightSwitch", l =>
                {
                    l.m_objectsToHide = new GameObject[0];
                    l.gameObject.AddComponent<BoxCollider>();
                    // A second collider offset one unit up gives the switch two boxes, so its
                    // outline needs one mesh per collider.
                    l.gameObject.AddComponent<BoxCollider>().center = Vector3.up;
                });
                furniture = Furniture("WORKBENCH_1", out _);
            });

            cupboard.SetSelected(true);
            cakeslice.CustomOutline outline = cupboard.m_interactionVisuals.GetComponent<cakeslice.CustomOutline>();
            Assert.True(outline.enabled);
            Assert.Equal(cakeslice.CustomOutline.REMOVABLE, outline.color);
            // Deselecting turns the outline off. Highlighting then turns it back on with the
            // NOT_REMOVABLE colour instead of REMOVABLE.
            cupboard.SetSelected(false);
            Assert.False(outline.enabled);
            cupboard.SetHighlighted(true);
            Assert.True(outline.enabled);
            Assert.Equal(cakeslice.CustomOutline.NOT_REMOVABLE, outline.color);

            lights.SetSelected(true);
            // The outline boxes are found by the name "InteractableMesh". Two match, one per
            // collider, each with an enabled outline and a hidden renderer.
            MeshFilter[] boxes = UnityEngine.Object.FindObjectsOfType<MeshFilter>().Where(m => m.name == "InteractableMesh").ToArray();
            Assert.Equal(2, boxes.Length);
            Assert.All(boxes, b => Assert.True(b.GetComponent<cakeslice.CustomOutline>().enabled && !b.GetComponent<MeshRenderer>().enabled));
            // Ordered by height, the boxes' local positions are zero and one up, matching the two
            // colliders' centres.
            Assert.Equal(new[] { Vector3.zero, Vector3.up }, boxes.Select(b => b.transform.localPosition).OrderBy(p => p.y));

            // 250 kudos is enough for the level 3 that WORKBENCH_1 requires (the furniture fact
            // checks the lock and then unlocks it with the same 250), so the prompt offers the
            // build.
            w.status.AddKudos(250);
            CommonUI.ShowWorldInteractionInfo(furniture.GetInteractions());
            // The furniture offers one interaction, so only the first of the three prompts is
            // active.
            Assert.Equal(new[] { true, false, false }, CommonUI.actions.Select(a => a.gameObject.activeSelf));
            Assert.Equal("Build Second workbench ($500)", CommonUI.actions[0].m_text.text);
            Assert.NotNull(CommonUI.actions[0].transform.Find("Icon"));
            // Passing null hides every prompt.
            CommonUI.ShowWorldInteractionInfo(null);
            Assert.All(CommonUI.actions, a => Assert.False(a.gameObject.activeSelf));
        }

        // Career tutorials go through the tutorial panel once each: the intro at the start, and the end-of-day hint
        // after 20 seconds of walking once a job has been completed. In hard mode the parts hint (on coming back to the
        // workshop with deliveries waiting) is passed over unseen.
        [Fact]
        public void CareerTutorialsShowOnceEachAndNotInHardMode()
        {
            Workshop w = Start();
            // The intro is no longer wanted because it is already being shown.
            Assert.False(w.status.WantsTutorial(PCBS.GameTutorial.INTRO));
            DismissTutorial(w);

            // 30 frames of 0.7 seconds each come to 21 seconds of walking.
            Host.Frames(30, 0.7f);
            Assert.True(Walking(w));
            // Marks a job as complete, which makes the end-of-day hint due after the next 20
            // seconds of walking.
            w.status.CheckTutorial(PCBS.GameTutorial.JOB_COMPLETE);
            // A menu opened and closed: walking starts again
            w.game.SetCurrentState(new UIState(Obj("Menu", null, false)));
            Host.Frame();
            w.game.GoBackExternal();
            // Another 21 seconds of walking after the menu closes, which is past the 20 seconds.
            Host.Frames(30, 0.7f);
            Assert.False(w.status.WantsTutorial(PCBS.GameTutorial.END_DAY_CHECK));
            DismissTutorial(w);
            Host.Frames(30, 0.7f);
            Assert.True(Walking(w));

            // A part delivery now waits. Hard mode is set before the workshop is entered again
            // through the menu.
            w.status.AddDelivery(new PartInstance("FAN"));
            w.status.SetHardMode(true);
            w.game.SetCurrentState(new UIState(Obj("Menu", null, false)));
            Host.Frame();
            w.game.GoBackExternal();
            Host.Frame();
            Assert.True(Walking(w));
            // The parts hint counts as passed over: it is no longer wanted, and no tutorial panel
            // is open.
            Assert.False(w.status.WantsTutorial(PCBS.GameTutorial.PARTS_ARRIVED));
            Assert.False(CommonUI.tutorialUI.gameObject.activeSelf);
        }

        // Accepting a build job pins its post-it on the whiteboard; the player carries it to a bench, which takes
        // the job, then takes it back off the bench and stores it on the board again. A full board refuses build jobs.
        [Fact]
        public void BuildJobPostItGoesFromTheWhiteboardToABenchAndBack()
        {
            PostItSlot board = null;
            BenchSlot bench = null;
            Workshop w = Start(() =>
            {
                // A board with a single slot, so a second build job finds it full.
                board = Whiteboard(1);
                Furniture("WORKBENCH", out bench);
            });
            // The first workbench is already built (free at the career start), so it is the only
            // bench.
            Assert.Equal(new[] { bench }, w.slsys.benchSlots);
            Job tidy = AcceptJob(w.status, "TIDY");
            Assert.Equal(Job.Status.ACCEPTED, tidy.GetStatus());
            Assert.Equal(tidy.GetId(), board.GetJobId());
            // The post-it's sender text comes from the job's customer.
            Assert.Equal("Alex", board.GetComponentInChildren<PostIt>().m_from.text);

            // The board is full, so this acceptance is refused: the job stays READ and the message
            // box explains. Ok closes the box.
            Job later = AcceptJob(w.status, "LATER");
            Assert.Equal(Job.Status.READ, later.GetStatus());
            Assert.True(CommonUI.messageBox.gameObject.activeSelf);
            CommonUI.messageBox.m_ok.onClick.Invoke();

            // Taking the post-it leaves the board slot empty (job id 0) and puts TIDY in the
            // player's hands.
            Interact(board, WorldInteraction.Control.DEFAULT);
            Assert.Equal(0, board.GetJobId());
            Assert.Same(tidy, w.ctrl.GetCarriedPostIt().GetJob());
            Assert.False(w.ctrl.AreHandsFree());

            // The frame after placing lets the bench take the job and show the post-it on its
            // locator.
            Interact(bench, WorldInteraction.Control.DEFAULT);
            Host.Frame();
            Assert.Equal(tidy.GetId(), bench.m_status.jobID);
            Assert.Equal(tidy.GetId(), bench.m_postItLocator.GetJobId());
            Assert.True(w.ctrl.AreHandsFree());
            // The controller now finds TIDY's computer on that bench.
            Assert.Equal(bench.GetComputer(), w.ctrl.GetComputerForJob(tidy));

            // Taking the post-it off the bench clears the bench's job, so it becomes 0 again.
            Interact(bench.m_postItLocator, WorldInteraction.Control.DEFAULT);
            Assert.Equal(0, bench.m_status.jobID);
            Assert.Same(tidy, w.ctrl.GetCarriedPostIt().GetJob());
            Interact(board, WorldInteraction.Control.DEFAULT);
            Assert.Equal(tidy.GetId(), board.GetJobId());
            Assert.True(w.ctrl.AreHandsFree());
        }

        // PCs that arrive on the delivery benches are picked up, placed on a free bench, swapped with the PC on a
        // bench, stored in the cupboard, and taken back out of it from the storage room.
        [Fact]
        public void PcsArePickedUpPlacedSwappedAndStoredInTheCupboard()
        {
            BenchSlot bench = null, first = null, second = null;
            Cupboard cupboard = null;
            Workshop w = Start(() =>
            {
                Furniture("WORKBENCH", out bench);
                first = Bench("Delivery1", BenchSlot.Type.DELIVERY);
                second = Bench("Delivery2", BenchSlot.Type.DELIVERY);
                cupboard = Make<Cupboard>("Cupboard", c => c.gameObject.AddComponent<BoxCollider>());
            });
            DismissTutorial(w);
            // There are two delivery benches, so the first two PCs land and the third is refused
            // with false.
            Assert.True(w.ctrl.SpawnPC(PC()));
            Assert.True(w.ctrl.SpawnPC(PC(false)));
            Assert.False(w.ctrl.SpawnPC(PC()));
            // 30 frames let the spawned PCs settle on their benches.
            Host.Frames(30);
            Case pcCase = first.GetCaseInSlot();
            Case emptyCase = second.GetCaseInSlot();
            Assert.False(first.GetComputer().IsEmptyCase());
            Assert.True(second.GetComputer().IsEmptyCase());

            // ALTERNATIVE on a delivery bench picks up its case and leaves the slot free.
            Interact(first, WorldInteraction.Control.ALTERNATIVE);
            Assert.Same(pcCase, w.ctrl.GetCarriedCase());
            Assert.True(first.IsSlotAvailable);
            // Placing makes the case a child of the bench slot. Placing a PC also ends the need
            // for the PLACE_PC tutorial.
            Interact(bench, WorldInteraction.Control.DEFAULT);
            Assert.Same(pcCase, bench.GetCaseInSlot());
            Assert.Same(bench.transform, pcCase.transform.parent);
            Assert.True(w.ctrl.AreHandsFree());
            Assert.False(w.status.WantsTutorial(PCBS.GameTutorial.PLACE_PC));

            // Carrying the empty case, ALTERNATIVE on the occupied bench swaps: the empty case
            // goes down, and the PC with the disk is picked up.
            Interact(second, WorldInteraction.Control.ALTERNATIVE);
            Interact(bench, WorldInteraction.Control.ALTERNATIVE);
            Assert.Same(emptyCase, bench.GetCaseInSlot());
            Assert.Same(pcCase, w.ctrl.GetCarriedCase());

            // The cupboard takes the carried PC into storage. The frame lets its case object be
            // destroyed.
            Interact(cupboard, WorldInteraction.Control.DEFAULT);
            Host.Frame();
            Assert.True(w.ctrl.AreHandsFree());
            // The comparison uses Unity's == operator, which treats a destroyed object as null,
            // whereas Assert.Null would see a non-null reference.
            Assert.True(pcCase == null);
            ComputerSave stored = Assert.Single(w.slsys.localSaveGame.computersInStorage);
            Assert.Equal("HDD", stored.storageSlots[0].GetPartId());

            // With a PC stored, the cupboard now opens the storage room, showing a card rather
            // than the empty message.
            Interact(cupboard, WorldInteraction.Control.DEFAULT);
            Assert.True(WorkshopUI.m_storageUI.gameObject.activeSelf);
            Assert.False(WorkshopUI.m_storageUI.empty.activeSelf);
            StoredPC card = WorkshopUI.m_storageUI.contentParent.GetComponentInChildren<StoredPC>();
            // Picking up a stored card closes the room, removes the PC from storage and puts it in
            // the player's hands, disk included.
            card.PickUp();
            Assert.True(Walking(w));
            Assert.Empty(w.slsys.localSaveGame.computersInStorage);
            Assert.Equal("HDD", w.ctrl.GetCarriedComputer().storageSlots[0].GetPartId());
        }

        // What the shop and PCBay order arrives on the calendar's morning: parts wait in the delivery box until
        // collected into the inventory through the manifest, cases and a job's PC are put on free delivery benches, and
        // what finds no free bench is missed (an e-mail says so) and comes the next day instead.
        [Fact]
        public void DeliveriesArriveOnBenchesOrInTheBoxAndAreMissedWhenBenchesAreFull()
        {
            BenchSlot first = null, second = null;
            DeliveryBox box = null;
            Workshop w = Start(() =>
            {
                first = Bench("Delivery1", BenchSlot.Type.DELIVERY);
                second = Bench("Delivery2", BenchSlot.Type.DELIVERY);
                box = Make<DeliveryBox>("DeliveryBox", b =>
                {
                    b.gameObject.AddComponent<BoxCollider>();
                    Ui<MeshRenderer>("Box", b.transform);
                });
            });
            DismissTutorial(w);
            List<IEmail> inbox = Inbox(w.status);
            Calendar calendar = w.status.GetCalendar();
            // Day 1 brings a fan and a case, and day 2 another case. The VIRUS job's PC is added
            // by accepting the job in between.
            calendar.ScheduleDelivery(1, "FAN", 400, true);
            calendar.ScheduleDelivery(1, "CASE", 100, true);
            Job virus = AcceptJob(w.status, "VIRUS");
            calendar.ScheduleDelivery(2, "CASE", 100, true);
            Host.Frame();
            // With nothing waiting, the delivery box has its collider turned off.
            Assert.False(box.GetComponent<BoxCollider>().enabled);

            // The first morning fills both benches: the first gets the empty case, and the second
            // the VIRUS job's PC, with its disk. The fan goes into the box, which becomes usable.
            EndDay(w.status);
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            Assert.True(first.GetComputer().IsEmptyCase());
            Assert.Equal(virus.GetId(), second.GetComputer().m_status.jobID);
            Assert.Equal("HDD", w.ctrl.GetComputerForJob(virus).storageSlots[0].GetPartId());
            Assert.True(box.GetComponent<BoxCollider>().enabled && box.GetComponentInChildren<MeshRenderer>().enabled);

            // Opening the manifest collects the waiting parts. The fan shows as the only row and
            // is moved into the inventory at once.
            Interact(box, WorldInteraction.Control.DEFAULT);
            Assert.True(WorkshopUI.m_manifest.gameObject.activeSelf);
            StoredComponent row = Assert.Single(WorkshopUI.m_manifest.m_itemList.content.GetComponentsInChildren<StoredComponent>());
            Assert.Equal(PartsDatabase.GetDesc("FAN").m_shopCategory, row.m_category.CategoryID);
            Assert.Contains(w.status.GetInventory(), p => p.GetPartId() == "FAN");
            Assert.False(w.status.DeliveriesWaiting());
            // After the manifest is left, nothing waits, so the box is disabled again.
            WorkshopUI.m_manifest.OnBack();
            Host.Frame();
            Assert.False(box.GetComponent<BoxCollider>().enabled);

            // Both benches are still full on the second morning, so the day-2 case is missed and
            // one MISSED_DELIVERY e-mail arrives.
            EndDay(w.status);
            Assert.Single(inbox.OfType<EmailMessage>(), e => EmailId(e) == "MISSED_DELIVERY");
            // Picking up the first bench's empty case frees that bench. The missed case lands
            // there the next morning, and no second missed e-mail is sent.
            Interact(first, WorldInteraction.Control.ALTERNATIVE);
            EndDay(w.status);
            Assert.True(first.GetComputer().IsEmptyCase());
            Assert.Single(inbox.OfType<EmailMessage>(), e => EmailId(e) == "MISSED_DELIVERY");
        }

        // Jobs 17 and 18, the rules the benches rest on: a bench that holds a job's post-it gives that job to an unassigned
        // PC put on it but refuses another job's PC; the PCBay post-it starts an auction only on a bench with a PC, and
        // taking the post-it off ends the auction.
        [Fact]
        public void BenchesGiveTheirJobToAPlacedPcAndAuctionPostItsNeedAPc()
        {
            PostItSlot board = null, auctions = null;
            BenchSlot bench = null, first = null, second = null;
            Workshop w = Start(() =>
            {
                board = Whiteboard(1);
                auctions = Make<PostItSlot>("AuctionSlot", x => x.m_isAuctionSlot = true);
                Furniture("WORKBENCH", out bench);
                first = Bench("Delivery1", BenchSlot.Type.DELIVERY);
                second = Bench("Delivery2", BenchSlot.Type.DELIVERY);
            });
            DismissTutorial(w);
            // Both jobs are accepted. The first end of day brings VIRUS's PC to the first delivery
            // bench, and the spawned PC then goes to the second.
            Job tidy = AcceptJob(w.status, "TIDY");
            Job virus = AcceptJob(w.status, "VIRUS");
            EndDay(w.status);
            w.ctrl.SpawnPC(PC());
            Host.Frames(30);
            Interact(board, WorldInteraction.Control.DEFAULT);
            Interact(bench, WorldInteraction.Control.DEFAULT);
            Assert.Equal(tidy.GetId(), bench.m_status.jobID);

            // The carried VIRUS PC belongs to another job. The bench holding TIDY's post-it offers
            // only a NONE interaction, which refuses it.
            Interact(first, WorldInteraction.Control.ALTERNATIVE);
            Assert.Equal(virus.GetId(), w.ctrl.GetCarriedComputer().m_status.jobID);
            Assert.Equal(WorldInteraction.Control.NONE, Assert.Single(bench.GetInteractions()).m_control);
            Interact(first, WorldInteraction.Control.DEFAULT);
            Interact(second, WorldInteraction.Control.ALTERNATIVE);
            // The unassigned PC from the second delivery bench is placed on the TIDY bench and
            // takes TIDY's job id.
            Interact(bench, WorldInteraction.Control.DEFAULT);
            Assert.Equal(tidy.GetId(), bench.GetComputer().m_status.jobID);
            Assert.Same(bench.GetComputer(), w.ctrl.GetComputerForJob(tidy));

            // The auction slot's post-it is taken. The empty second bench offers only NONE for it,
            // as an auction needs a PC.
            Interact(auctions, WorldInteraction.Control.DEFAULT);
            Assert.True(w.ctrl.GetCarriedPostIt().IsAuction());
            Assert.Equal(WorldInteraction.Control.NONE, Assert.Single(second.GetInteractions()).m_control);
            // The empty case lands on the second bench, the only free delivery bench, and the
            // auction post-it can then be placed there.
            w.ctrl.SpawnPC(PC(false));
            Host.Frames(30);
            Interact(second, WorldInteraction.Control.DEFAULT);
            Assert.NotNull(w.status.GetAuction(second.GetComputer()));
            Assert.True(second.m_postItLocator.GetComponentInChildren<PostIt>().IsAuction());
            Assert.True(w.ctrl.AreHandsFree());

            // Taking the auction post-it off, plus one frame, ends the auction and removes the
            // post-it from the locator.
            Interact(second.m_postItLocator, WorldInteraction.Control.DEFAULT);
            Host.Frame();
            Assert.Empty(w.status.GetAuctions());
            Assert.Null(second.m_postItLocator.GetComponentInChildren<PostIt>());
        }

        static ItemDisplay[] Cards()
        {
            // Only the cards currently under the item list's content are returned, so the count
            // follows the active category and search.
            return WorkshopUI.m_inventory.m_itemList.content.GetComponentsInChildren<ItemDisplay>();
        }

        // The inventory shelf opens the inventory, which lists the parts (not the programs or tools; the starting
        // loose cable is a part) by category and by name, sells a part at its resale value once the player agrees, and
        // offers one on PCBay once PCBay is unlocked.
        [Fact]
        public void InventoryListsPartsByCategoryAndNameAndSellsOrAuctionsThem()
        {
            InWorldInventory shelf = null;
            Workshop w = Start(() => shelf = Make<InWorldInventory>("Shelf", x => { }));
            DismissTutorial(w);
            // StopTutorial keeps later tutorials from interrupting the inventory steps.
            w.game.StopTutorial();
            // The 150 kudos take the career to level 2 halfway, the same amount the HUD fact
            // checks.
            w.status.AddKudos(150);
            PartInstance fan = new PartInstance("FAN");
            PartInstance disk = new PartInstance("HDD");
            w.status.AddItemToInventory(fan);
            w.status.AddItemToInventory(disk);
            Inventory inventory = WorkshopUI.m_inventory;

            Interact(shelf, WorldInteraction.Control.DEFAULT);
            Host.Frames(2);
            // Three cards: the added hard disk, the starting cable and the added fan. They are
            // compared in category order.
            Assert.Equal(new[] { PartDesc.ShopCategory.Storage, PartDesc.ShopCategory.Cables, PartDesc.ShopCategory.CaseCooling }, Cards().Select(c => c.m_shopCategoryIcon.CategoryID).OrderBy(c => c));

            // The parts tab's category buttons: All, CPU, Cooling, Motherboard, Memory, GPU, Storage (6), PSU, Cables, Case,
            // Case cooling (10), Case parts (made afresh each time the inventory shows)
            Func<int, Button> category = i => inventory.categories.GetComponentsInChildren<Button>(true)[i];
            // Index 10 is Case cooling, so only the fan's card is left.
            category(10).onClick.Invoke();
            Host.Frames(2);
            ItemDisplay fanCard = Assert.Single(Cards());
            Assert.Equal(PartDesc.ShopCategory.CaseCooling, fanCard.m_shopCategoryIcon.CategoryID);

            // Each change to the search text is followed by two frames, so the list can rebuild.
            inventory.searchBar.text = "zzz";
            Host.Frames(2);
            Assert.Empty(Cards());
            Assert.Equal("No items found for 'zzz'", inventory.message.text);
            inventory.searchBar.text = "";
            Host.Frames(2);

            int cash = w.status.GetCash();
            // Pressing Sell only asks; the fan stays in the inventory until the message box's
            // apply is pressed.
            Assert.Single(Cards()).m_sellButton.onClick.Invoke();
            Assert.Contains(fan, w.status.GetInventory());
            CommonUI.messageBox.m_apply.onClick.Invoke();
            Host.Frames(2);
            // The cash rises by exactly the fan's resale value, and the fan leaves both the
            // inventory and the list.
            Assert.Equal(cash + fan.GetResaleValue(), w.status.GetCash());
            Assert.DoesNotContain(fan, w.status.GetInventory());
            Assert.Empty(Cards());

            // Index 6 is Storage, whose only card is the hard disk.
            category(6).onClick.Invoke();
            Host.Frames(2);
            Assert.Single(Cards()).m_pcBayButton.onClick.Invoke();
            Host.Frames(2);
            // After the PCBay button and two frames, the disk has an auction, and its card shows
            // an auction status.
            Assert.NotNull(w.status.GetAuction(disk));
            Assert.NotNull(Assert.Single(Cards()).GetComponentInChildren<AuctionStatus>());
        }

        // A piece of furniture can't be built below its level; at its level holding the action pays for it and
        // builds it, and a workbench it builds joins the benches. Without the money nothing is built. (The first workbench
        // is built for free when the career starts.)
        [Fact]
        public void FurnitureIsBuiltAtItsLevelForItsCostAndAddsItsBench()
        {
            BenchSlot first = null, second = null;
            BuildFurniture furniture = null;
            Workshop w = Start(() =>
            {
                Furniture("WORKBENCH", out first);
                furniture = Furniture("WORKBENCH_1", out second);
            });
            // Only the first workbench is a bench; the second's bench is inside its unbuilt
            // target.
            Assert.Equal(new[] { first }, w.slsys.benchSlots);
            Assert.True(furniture.gameObject.activeSelf);
            Assert.False(second.gameObject.activeInHierarchy);

            // Below level 3 the single interaction uses NONE and names the level needed.
            WorldInteraction locked = Assert.Single(furniture.GetInteractions());
            Assert.Equal(WorldInteraction.Control.NONE, locked.m_control);
            Assert.StartsWith("Reach level 3 to build", locked.m_name);

            w.status.AddKudos(250);
            int cash = w.status.GetCash();
            // A frozen account can't pay
            Assert.True(w.status.SpendCash(cash + 1600));
            WorldInteraction build = Assert.Single(furniture.GetInteractions());
            Assert.Equal(WorldInteraction.Control.HOLD_DEFAULT, build.m_control);
            Assert.EndsWith("($500)", build.m_name);
            build.m_action();
            Assert.True(furniture.gameObject.activeSelf);
            // The failed build leaves the unbuilt object active and the bench list unchanged.
            Assert.Single(w.slsys.benchSlots);

            // Adding the cash plus 1600 back brings the balance to the original cash. Building
            // then costs 500, so the balance ends at the cash minus 500.
            w.status.AddCash(cash + 1600);
            build.m_action();
            Assert.Equal(cash - 500, w.status.GetCash());
            Assert.True(furniture.IsBuilt());
            Assert.True(second.gameObject.activeInHierarchy);
            // The built workbench's bench becomes active and is added after the first bench.
            Assert.Equal(new[] { first, second }, w.slsys.benchSlots);
        }

        // A decoration switch's inspector fields: what it puts up, what it takes down, and its look with the lights on and off.
        static void Decoration(DecorationSwitch d, GameObject show, GameObject hide, PostProcessingProfile on, PostProcessingProfile off)
        {
            // The four private fields are looked up on DecorationSwitch itself, so the same code
            // fills the Christmas and Halloween subclasses. SetField would search the subclass,
            // where these private base fields are not found.
            foreach (var (name, value) in new (string, object)[] { ("m_objectsToShow", new[] { show }), ("m_objectsToHide", new[] { hide }), ("m_lightsOnProfile", on), ("m_lightsOffProfile", off) })
            {
                typeof(DecorationSwitch).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(d, value);
            }
        }

        // The light switch turns the lights and the lamps off and on, which sets the day's electricity and the
        // camera's look; a decoration switch puts its decoration up (taking down another one) with its own look, and the
        // saved decoration is put back through the workshop controller. The video wall steps through its wallpapers.
        [Fact]
        public void LightsAndDecorationsChangeTheWorkshopAndTheElectricity()
        {
            LightSwitch lights = null;
            DecorationSwitch christmas = null, halloween = null;
            GameObject lamp = null, tree = null, pumpkin = null, plain = null;
            PostProcessingBehaviour look = null;
            // Six profiles: 0 and 1 for lights on and off with no decoration, 2 and 3 for
            // Christmas, and 4 and 5 for Halloween.
            PostProcessingProfile[] profiles = Enumerable.Range(0, 6).Select(i => new PostProcessingProfile()).ToArray();
            JALNOVEX_VideoWall_Interactable wall = null;
            Workshop w = Start(() =>
            {
                look = Make<PostProcessingBehaviour>("WorkshopCamera", c =>
                {
                    c.gameObject.AddComponent<Camera>();
                    // The lights check sits on the workshop camera with the plain on and off
                    // profiles. The camera's post-processing profile is what the fact checks.
                    PCBS.CheckWorkshopLights check = c.gameObject.AddComponent<PCBS.CheckWorkshopLights>();
                    check.m_fxProfileLightsOn = profiles[0];
                    check.m_fxProfileLightsOff = profiles[1];
                });
                lamp = Obj("Lamp");
                lights = Make<LightSwitch>("LightSwitch", l => l.m_objectsToHide = new[] { lamp });
                tree = Obj("Tree");
                pumpkin = Obj("Pumpkin");
                plain = Obj("Plain");
                christmas = Make<ChristmasDecorationSwitch>("Christmas", d => Decoration(d, tree, plain, profiles[2], profiles[3]));
                halloween = Make<HalloweenDecorationSwitch>("Halloween", d => Decoration(d, pumpkin, plain, profiles[4], profiles[5]));
                // The controller exists once the root is active, so the two switches are handed to
                // it from the scene callback.
                WorkshopController.Get().m_decorationSwitches = new[] { christmas, halloween };
                wall = Make<JALNOVEX_VideoWall_Interactable>("VideoWall", v =>
                {
                    v.videoPlayer = Ui<UnityEngine.Video.VideoPlayer>("Video", v.transform);
                    v.videoPlayer.targetTexture = new RenderTexture(64, 32, 0);
                    // One wallpaper sprite is added to the wall's list.
                    v.wallPapers.Add(Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero));
                });
            });
            DismissTutorial(w);
            Assert.True(w.game.IsLightsOn && lamp.activeSelf && plain.activeSelf);
            Assert.False(tree.activeSelf || pumpkin.activeSelf);
            Assert.Same(profiles[0], look.profile);

            Interact(lights, WorldInteraction.Control.DEFAULT);
            // Switching off turns off the game's lights, the lamp and the career's light state,
            // and the off profile takes over.
            Assert.False(w.game.IsLightsOn || lamp.activeSelf || w.status.IsLightOn());
            Assert.Same(profiles[1], look.profile);
            int electricity = CareerStatus.GetState().m_utilityCost;
            EndDay(w.status);
            // A day with the lights off adds 6 to the utility cost. A day with them on adds 12, so
            // the total is 18 after both days.
            Assert.Equal(electricity + 6, CareerStatus.GetState().m_utilityCost);
            Interact(lights, WorldInteraction.Control.DEFAULT);
            Assert.True(w.game.IsLightsOn && lamp.activeSelf && w.status.IsLightOn());
            EndDay(w.status);
            Assert.Equal(electricity + 18, CareerStatus.GetState().m_utilityCost);

            Interact(christmas, WorldInteraction.Control.DEFAULT);
            Assert.True(tree.activeSelf && christmas.IsDecorationActive());
            Assert.False(plain.activeSelf);
            Assert.Same(profiles[2], look.profile);
            // Halloween replaces Christmas, taking the tree down, and the plain object stays
            // hidden.
            Interact(halloween, WorldInteraction.Control.DEFAULT);
            Assert.True(pumpkin.activeSelf && halloween.IsDecorationActive());
            Assert.False(tree.activeSelf || plain.activeSelf || christmas.IsDecorationActive());
            Assert.Same(profiles[4], look.profile);
            // With Halloween up, lights off use the decoration's own off profile, profile 5.
            Interact(lights, WorldInteraction.Control.DEFAULT);
            Assert.Same(profiles[5], look.profile);

            // Setting the decoration through the controller, as a saved decoration is put back,
            // shows Christmas and clears Halloween.
            w.ctrl.SetDecoration(PCBS.DecorationID.Christmas);
            Assert.True(tree.activeSelf && christmas.IsDecorationActive());
            Assert.False(pumpkin.activeSelf || halloween.IsDecorationActive());
            w.ctrl.SetDecoration(PCBS.DecorationID.None);
            Assert.True(plain.activeSelf);
            Assert.False(tree.activeSelf || pumpkin.activeSelf);
            // Removing the decoration with the lights still off brings back the plain lights-off
            // profile.
            Assert.Same(profiles[1], look.profile);

            // The index starts at minus 1, where the video plays. Each interaction steps it: to 0,
            // with the video object hidden, then to 1, then back to minus 1, which shows the video
            // again.
            Assert.Equal(-1, w.ctrl.VideoWallWallpaperIndex);
            Interact(wall, WorldInteraction.Control.DEFAULT);
            Assert.Equal(0, w.ctrl.VideoWallWallpaperIndex);
            Assert.False(wall.videoPlayer.gameObject.activeSelf);
            Interact(wall, WorldInteraction.Control.DEFAULT);
            Assert.Equal(1, w.ctrl.VideoWallWallpaperIndex);
            Interact(wall, WorldInteraction.Control.DEFAULT);
            Assert.Equal(-1, w.ctrl.VideoWallWallpaperIndex);
            Assert.True(wall.videoPlayer.gameObject.activeSelf);
        }

        // The name plate shows the company's name; owning enough shares lets the player rename the company in the
        // rename form, which keeps the old name when left empty, and the plate follows the new name.
        [Fact]
        public void CompanyIsRenamedFromTheNamePlateOnceEnoughSharesAreOwned()
        {
            CompanyNamePlate plate = null;
            Workshop w = Start(() => plate = Make<CompanyNamePlate>("NamePlate", p =>
            {
                p.m_text = Ui<Text>("Text", p.transform);
                p.m_textCamera = Ui<Camera>("TextCamera", p.transform);
                p.m_nameMesh = Ui<MeshRenderer>("Name", p.transform);
                // The name mesh gets a material made with a null shader.
                p.m_nameMesh.sharedMaterial = new Material((Shader)null);
            }));
            DismissTutorial(w);
            Assert.Equal("PC Fixers", plate.m_text.text);
            WorldInteraction locked = Assert.Single(plate.GetInteractions());
            Assert.Equal(WorldInteraction.Control.NONE, locked.m_control);
            // The lock names the 51 percent share needed, with a non-breaking space before the
            // percent sign.
            Assert.Equal("Own 51\u00A0% of the company to rename it", locked.m_name);

            // What accepting share offers from their e-mails comes to
            Assert.True(w.status.BuyShare(1, CareerConstants.s_sharesToChangeName, 0));
            Interact(plate, WorldInteraction.Control.DEFAULT);
            RenameCompany rename = WorkshopUI.m_renameCompany;
            Assert.True(rename.gameObject.activeSelf);
            Assert.Equal("PC Fixers", rename.m_input.text);

            // An empty name keeps the old one and leaves the form open.
            rename.m_input.text = "";
            rename.OnApply();
            Assert.True(rename.gameObject.activeSelf);
            Assert.Equal("PC Fixers", w.status.GetBusinessName());
            // A new name is applied to the career and the plate, and the form closes, back to
            // walking.
            rename.m_input.text = "Byte Size Repairs";
            rename.OnApply();
            Assert.Equal("Byte Size Repairs", w.status.GetBusinessName());
            Assert.Equal("Byte Size Repairs", plate.m_text.text);
            Assert.False(rename.gameObject.activeSelf);
            Assert.True(Walking(w));
        }

        // The HUD's player status shows the cash in the locale's format, the level with the share of it done, and
        // the star rating once reviews are unlocked. Tooltips show their title and subject at once and their more-info
        // line after two seconds, unless the tooltip option or hard mode turns them off.
        [Fact]
        public void HudFollowsTheCareerAndTooltipsShowUnlessTurnedOff()
        {
            PlayerStatus hud = null;
            Workshop w = Start(() => hud = MakePlayerStatus());
            DismissTutorial(w);
            // The expected texts are formatted with en-GB's N0, so digit grouping with no
            // decimals.
            System.Globalization.CultureInfo british = System.Globalization.CultureInfo.GetCultureInfo("en-GB");
            Assert.Equal(CareerConstants.s_startingCash.ToString("N0", british), hud.m_cash.text);
            Assert.Equal("1", hud.m_level.text);
            Assert.Equal(0f, hud.m_xp.fillAmount);
            Assert.False(hud.m_starRating.gameObject.activeSelf);

            // 150 kudos gives level 2 with half of it done, so the fill is 0.5. It also brings the
            // star rating into view.
            w.status.AddKudos(150);
            w.status.AddCash(1234500);
            Host.Frame();
            Assert.Equal((CareerConstants.s_startingCash + 1234500).ToString("N0", british), hud.m_cash.text);
            Assert.Equal("2", hud.m_level.text);
            Assert.Equal(0.5f, hud.m_xp.fillAmount);
            Assert.True(hud.m_starRating.gameObject.activeSelf);

            ToolTips tips = UnityEngine.Object.FindObjectOfType<ToolTips>();
            // Set takes the title, the owner, the subject and the info. The info line stays hidden
            // until the delay has passed.
            ToolTips.Set("Install", hud, "Fan", "Moves air");
            Host.Frame();
            Assert.True(tips.m_toolTip.activeSelf);
            Assert.Equal("Install", tips.m_title.text);
            Assert.Equal("Fan", tips.m_subject.text);
            Assert.False(tips.m_info.gameObject.activeSelf);
            Host.Frames(130);
            Assert.True(tips.m_info.gameObject.activeSelf);
            Assert.Equal("Moves air", tips.m_info.text);
            // Clearing with another owner leaves the tooltip up; only its own owner's Clear hides
            // it.
            ToolTips.Clear(w.ctrl);
            Assert.True(tips.m_toolTip.activeSelf);
            ToolTips.Clear(hud);
            Assert.False(tips.m_toolTip.activeSelf);

            // In hard mode, Set shows nothing.
            w.status.SetHardMode(true);
            ToolTips.Set("Install", hud);
            Assert.False(tips.m_toolTip.activeSelf);
            w.status.SetHardMode(false);
            // The tooltip option is global, so finally turns it back on even if the assertion
            // fails.
            try
            {
                ToolTips.SetAllowTooltips(false);
                ToolTips.Set("Install", hud);
                Assert.False(tips.m_toolTip.activeSelf);
            }
            finally
            {
                ToolTips.SetAllowTooltips(true);
            }
            ToolTips.Set("Install", hud);
            Assert.True(tips.m_toolTip.activeSelf);
        }

        // The options' credits button rolls the credits: the list starts below the screen and scrolls up with the
        // video, and the credits end with it. Buying the company's last shares rolls them too.
        [Fact]
        public void CreditsScrollWithTheirVideoAndEndWithIt()
        {
            Workshop w = Start();
            DismissTutorial(w);
            Credits credits = WorkshopUI.m_credits;
            RectTransform list = credits.GetComponentInChildren<VerticalLayoutGroup>(true).transform.rectTransform();
            // The options menu is made inactive; only its credits field is set.
            OptionsMenu options = Obj("Options", null, false).AddComponent<OptionsMenu>();
            options.m_credits = credits.gameObject;

            options.OnCredits();
            Assert.True(credits.gameObject.activeSelf);
            float start = list.anchoredPosition.y;
            // Minus the screen height minus the 100 offset set in MakeWorkshopUI.
            Assert.Equal(-Screen.height - 100f, start);
            Host.Frames(60);
            float height = (float)typeof(Credits).GetField("m_totalTextHeight", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(credits);
            Assert.True(height > 0f);
            // The list travels the text height plus the screen height plus 200 over the 10-second
            // clip. The check takes the 60 frames as one second and allows 5 percent either way.
            float speed = (height + Screen.height + 200f) / 10f;
            Assert.InRange(list.anchoredPosition.y, start + speed * 0.95f, start + speed * 1.05f);
            // Ten 1-second frames reach the clip's end, which closes the credits and returns to
            // walking.
            Host.Frames(10, 1f);
            Assert.False(credits.gameObject.activeSelf);
            Assert.True(Walking(w));

            // Buying 100 shares at once rolls the credits again.
            Assert.True(w.status.BuyShare(1, 100, 0));
            Assert.True(credits.gameObject.activeSelf);
        }

        // Starting Free Build loads the workshop and configures it once loaded: every piece of furniture built, the
        // prebuilds on the benches, a million in cash, the top level and the Free Build inventory, without the career HUD.
        // Its options switch tool upgrades on and off, and resetting the workshop loads it afresh.
        [Fact]
        public void FreeBuildBuildsTheWorkshopWithItsPrebuildsAndItsOptionsResetIt() => InOwnFolder(() =>
        {
            Host.Reset();
            Achievements.ResetAll();
            // The workshop manager reads the shipped workshop list before any workshop scene is
            // loaded.
            Make<PCBS.WorkshopManager>("WorkshopManager", m => m.m_databaseFile = Resources.Load<TextAsset>("Workshops"));
            Workshop w = null;
            BenchSlot first = null, second = null;
            PlayerStatus hud = null;
            // Loading "Workshop_V2" builds a new workshop in the undetermined mode, which is how
            // the loaded scene comes to be in Free Build mode.
            SceneManager.RegisterScene("Workshop_V2", () => w = Build(GameMode.UNDETERMINED, () =>
            {
                Furniture("WORKBENCH", out first);
                Furniture("WORKBENCH_1", out second);
                // One prebuild, the "desk" PC. The first bench gets it, and the second bench stays
                // empty.
                Make<FreebuildConfig>("Freebuild", f => f.m_computers = new[] { "desk" });
                hud = MakePlayerStatus();
            }));
            // Starting Free Build loads the registered scene, and five frames let it load and be
            // configured.
            LevelLoadPersistency.Instance.ResetFreebuild();
            Host.Frames(5);
            Assert.Equal(GameMode.FREEBUILD, w.game.m_gameMode);
            Assert.Equal(new[] { first, second }, w.slsys.benchSlots);
            Assert.Equal("HDD", first.GetComputer().storageSlots[0].GetPartId());
            Assert.Null(second.GetCaseInSlot());
            Assert.Equal(1000000, w.status.GetCash());
            // The kudos put the career at level 15.
            Assert.Equal(15, LevelProgression.GetLevel(w.status.GetKudos()));
            Assert.Contains(w.status.GetInventory(), p => p.GetPartId() == "FAN");
            Assert.False(hud.gameObject.activeSelf);
            Assert.True(PCBSInput.m_isInputEnabled);
            DismissTutorial(w);
            Assert.True(Walking(w));

            // The PC is picked up and cash is spent, so the reset can be seen to restore both.
            Interact(first, WorldInteraction.Control.ALTERNATIVE);
            Assert.True(w.status.SpendCash(1000));
            // The options panel is opened as a UI state; opening it fills the list with one toggle
            // per tool upgrade.
            w.game.SetCurrentState(new UIState(WorkshopUI.m_freebuildOptions.gameObject, null));
            ToggleToolUpgrade[] tools = WorkshopUI.m_freebuildOptions.m_list.content.GetComponentsInChildren<ToggleToolUpgrade>();
            int upgrades = PartsDatabase.GetAllParts().Count(p => p.m_type == PartDesc.Type.TOOL_UPGRADE);
            Assert.Equal(upgrades, tools.Length);
            Assert.Equal(upgrades, w.status.GetInventory().Count(p => p.GetPart().m_type == PartDesc.Type.TOOL_UPGRADE));
            // Turning an owned upgrade's toggle off removes that upgrade from the inventory,
            // leaving one fewer.
            Toggle owned = tools.Select(x => x.GetComponent<Toggle>()).First(x => x.isOn);
            owned.isOn = false;
            Assert.Equal(upgrades - 1, w.status.GetInventory().Count(p => p.GetPart().m_type == PartDesc.Type.TOOL_UPGRADE));

            Workshop before = w;
            // The first Button under the list's content is the reset. Confirming it in the message
            // box reloads the workshop.
            WorkshopUI.m_freebuildOptions.m_list.content.GetComponentInChildren<Button>().onClick.Invoke();
            CommonUI.messageBox.m_apply.onClick.Invoke();
            Host.Frames(5);
            // A new workshop is built. Cash, tool upgrades and the first bench's PC are back as
            // configured.
            Assert.NotSame(before, w);
            Assert.Equal(1000000, w.status.GetCash());
            Assert.Equal(upgrades, w.status.GetInventory().Count(p => p.GetPart().m_type == PartDesc.Type.TOOL_UPGRADE));
            Assert.Equal("HDD", first.GetComputer().storageSlots[0].GetPartId());
        });

        // Saving writes "Saves/" under the working folder: a test that saves gets its own folder for the action.
        static void InOwnFolder(Action test)
        {
            string folder = System.IO.Directory.GetCurrentDirectory();
            // A fresh folder under the temporary path, named with a Guid in "N" form (hex digits
            // only), so runs never share a folder.
            string own = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "workshop-tests-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(own);
            System.IO.Directory.SetCurrentDirectory(own);
            try
            {
                test();
            }
            finally
            {
                // Host state, input and the registered scene builders (set back to null) are
                // restored before the folder is removed.
                Host.Reset();
                PCBSInput.m_isInputEnabled = true;
                foreach (string scene in new[] { "Workshop_V2", "Workshop_DLC1_Starter" })
                {
                    SceneManager.RegisterScene(scene, null);
                }
                // The working folder is switched back before the delete, so the folder being
                // removed is not the process's current one.
                System.IO.Directory.SetCurrentDirectory(folder);
                System.IO.Directory.Delete(own, true);
            }
        }

        // The pause menu's change workshop lists the workshops; an unowned DLC workshop offers its store page
        // instead, and another one saves the career and loads it again in the chosen workshop.
        [Fact]
        public void ChangingWorkshopSavesTheCareerAndLoadsItInTheChosenWorkshop() => InOwnFolder(() =>
        {
            Host.Reset();
            Make<PCBS.WorkshopManager>("WorkshopManager", m => m.m_databaseFile = Resources.Load<TextAsset>("Workshops"));
            Workshop w = null;
            PostItSlot board = null;
            // Loading the DLC starter scene builds a workshop again in the undetermined mode, with
            // its own one-slot board.
            Action workshop = () => w = Build(GameMode.UNDETERMINED, () => board = Whiteboard(1));
            SceneManager.RegisterScene("Workshop_DLC1_Starter", workshop);
            // The steps of Start, with the reset done before the workshop manager and the workshop
            // built after it.
            w = Build(GameMode.CAREER, () => board = Whiteboard(1));
            Achievements.ResetAll();
            CareerConstants.s_percentageOffersPCs = 0;
            Host.Frames(3);
            DismissTutorial(w);
            Job tidy = AcceptJob(w.status, "TIDY");
            // The cash and TIDY's post-it on the board are what the new workshop must carry over.
            w.status.AddCash(234);
            int cash = w.status.GetCash();

            w.game.OpenWorkshopSelection();
            PCBS.WorkshopSelectionButton[] buttons = CommonUI.workshopSelectionMenu.GetComponentsInChildren<PCBS.WorkshopSelectionButton>();
            Host.Frame();
            // The selection menu's message box is private, so it is read by reflection.
            GameObject box = (GameObject)typeof(PCBS.WorkshopSelectionMenu).GetField("m_messageBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(CommonUI.workshopSelectionMenu);
            // Workshop 1, confirmed: the message box opens, and its first button (Yes) opens the
            // URL from workshop data index 1.
            buttons[1].GetComponent<Button>().onClick.Invoke();
            CommonUI.workshopSelectionMenu.OnConfirmWorkshop();
            Assert.True(box.activeSelf);
            box.GetComponentsInChildren<Button>()[0].onClick.Invoke();
            Assert.Equal(PCBS.WorkshopManager.Instance.GetWorkshopDataByIndex(1).gogURL, Application.lastOpenedURL);
            Assert.StartsWith("https://", Application.lastOpenedURL);
            // Going back closes the message box without loading anything.
            CommonUI.workshopSelectionMenu.OnBack();
            Assert.False(box.activeSelf);

            Workshop before = w;
            // Workshop 2, confirmed: the career is saved, and the DLC starter scene is loaded in
            // career mode. Cash, the accepted job and its post-it on the board are all kept.
            buttons[0].GetComponent<Button>().onClick.Invoke();
            CommonUI.workshopSelectionMenu.OnConfirmWorkshop();
            Host.Frames(5);
            Assert.Equal("Workshop_DLC1_Starter", SceneManager.GetActiveScene().name);
            Assert.NotSame(before, w);
            Assert.Equal(2, PCBS.WorkshopManager.Instance.GetCurrentWorkshop().id);
            Assert.Equal(GameMode.CAREER, w.game.m_gameMode);
            Assert.Equal(cash, w.status.GetCash());
            Assert.Equal(Job.Status.ACCEPTED, JobTests.JobFor(w.status, "TIDY").GetStatus());
            Assert.Equal(tidy.GetId(), board.GetJobId());
        });
    }
}
