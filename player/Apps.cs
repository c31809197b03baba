/*
 * Builds the windows of the OS's apps in code as trees of named GameObjects. It fills in the
 * fields each app component reads and wires its buttons, toggles and input fields to the
 * component's methods. MoreApps maps each program id to a builder that receives the app's panel;
 * that builder adds the app component to the panel and, inside a setup callback, creates the
 * children and assigns them. Row and item templates are built through Prefab under a resource path
 * and stored in the app's template fields; other children are created directly under the panel.
 * Shared builders such as Scroll, ItemFields, HwMonitor, Stars, NoteField and ColourSelector are
 * reused across apps, and HwMonitor serves both the HWINFO window and 3DMark's overlay.
 * StartButton separately wires the task bar, the start menu and the desktop picture, and registers
 * blank sprites for prebuild wallpapers that Resources cannot load.
 */
using System.Collections.Generic;
using System.Linq;
using PCBS.FileExplorer;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // The windows of the OS's apps, as their prefabs hold them: the inspector fields each app's code reads, and its
    // buttons, toggles, fields and rows wired to the app's methods. The ids are the programs' of the language file.
    internal static partial class Scenes
    {
        // The apps besides E-mail and Add/Remove Programs, added to those of s_apps (MARKET has no app class: its window
        // stays empty).
        static Dictionary<string, System.Action<GameObject>> MoreApps(Dictionary<string, System.Action<GameObject>> apps)
        {
            // Each shop's lambda binds its shop id and its category list, in the order ShopApp
            // stores them on the header. The parts shop passes twelve categories, the water shop
            // seven and the peripheral shop six.
            apps["SHOP"] = panel => ShopApp(panel, PartDesc.ShopID.PartsShop, PartDesc.ShopCategory.CPU, PartDesc.ShopCategory.Cooling,
                PartDesc.ShopCategory.Motherboard, PartDesc.ShopCategory.Memory, PartDesc.ShopCategory.GPU, PartDesc.ShopCategory.Storage,
                PartDesc.ShopCategory.PSU, PartDesc.ShopCategory.Cables, PartDesc.ShopCategory.Case, PartDesc.ShopCategory.CaseCooling,
                PartDesc.ShopCategory.CaseParts, PartDesc.ShopCategory.Misc);
            apps["WATERSHOP"] = panel => ShopApp(panel, PartDesc.ShopID.WaterShop, PartDesc.ShopCategory.Radiators, PartDesc.ShopCategory.Reservoir,
                PartDesc.ShopCategory.CPUBlock, PartDesc.ShopCategory.WaterCooledGPU, PartDesc.ShopCategory.Pipes, PartDesc.ShopCategory.PipeConnectors,
                PartDesc.ShopCategory.Coolant);
            apps["PERIPHERALSHOP"] = panel => ShopApp(panel, PartDesc.ShopID.PeripheralShop, PartDesc.ShopCategory.Monitors, PartDesc.ShopCategory.Keyboards,
                PartDesc.ShopCategory.Mice, PartDesc.ShopCategory.MousePads, PartDesc.ShopCategory.Headsets, PartDesc.ShopCategory.Microphones);
            // These builders return void, so their method groups convert directly to
            // Action<GameObject>.
            apps["PCBAY"] = PCBay;
            apps["3DMARK"] = ThreeDMark;
            apps["OCCT"] = Occt;
            apps["GPUTUNER"] = GpuTuner;
            // HwMonitor returns the monitor, and a non-void method group cannot convert to
            // Action<GameObject>, so this lambda calls it and discards the result.
            apps["HWINFO"] = panel => HwMonitor(panel);
            apps["VIRUS_SCAN"] = VirusScan;
            apps["WILL_IT_RUN"] = WillItRun;
            apps["RANK"] = Rank;
            apps["BONGLE"] = Reviews;
            apps["NOTESAPP"] = Notes;
            apps["MUSICPLAYER"] = MusicPlayer;
            apps["SELECTWALLPAPER"] = Wallpapers;
            // The indexer overwrites any entry the given dictionary already holds under the same
            // id, so these builders replace earlier ones. The same dictionary object is returned,
            // not a copy.
            return apps;
        }

        static ScrollRect Scroll(string name, Transform parent)
        {
            // The content is a child named content, so callers add rows under scroll.content. The
            // cast to RectTransform throws if that child's transform is a plain Transform.
            return Add<ScrollRect>(name, parent, s => s.content = (RectTransform)Obj("content", s.transform).transform);
        }

        // The task bar's start button and the start menu (its programs, shut down and restart); the desktop's default
        // picture, and the wallpapers that the prebuilds name (blank pictures named after them).
        static void StartButton(OS os)
        {
            // The task bar's start button calls OnOpenStartMenu on the OS.
            Button("start", os.m_taskBar.transform, os.OnOpenStartMenu, "Start");
            // Only the menu and the item template are built here; the menu gets no item rows, just
            // the template its items are made from, plus the two fixed buttons.
            os.m_startMenuPrefab = Prefab<StartMenu>("Prefabs/StartMenu", menu =>
            {
                menu.m_itemPrefab = Prefab<StartMenuItem>("Prefabs/StartMenuItem", item =>
                {
                    item.m_name = Text("name", item.transform);
                    // The whole item is the button, so a click anywhere on it reaches
                    // item.OnClick.
                    OnClick(Add<Button>(item.gameObject), item.OnClick);
                });
                Button("shutDown", menu.transform, menu.OnShutdown, "Shut down");
                Button("restart", menu.transform, menu.OnRestart, "Restart");
            });
            // The default desktop is a blank 4 by 4 sprite named Default.
            os.m_desktop.sprite = Picture("Default");
            // The PreBuilds text asset is read as an HTML table, one prebuild per row.
            HTMLTableReader prebuilds = new HTMLTableReader(Resources.Load<TextAsset>("PreBuilds"));
            // IndexOf gives -1 when the table has no Wallpaper column, and the column >= 0 test
            // then ends the loop before any row is read.
            int column = prebuilds.m_columns.IndexOf("Wallpaper");
            while (column >= 0 && prebuilds.NextRow())
            {
                string wallpaper = prebuilds.GetColumn(column);
                // Empty cells are skipped, and a path that Resources already loads keeps its real
                // sprite. Only paths that fail to load get a blank picture registered under that
                // path.
                if (wallpaper.Length > 0 && !Resources.Load<Sprite>(wallpaper))
                {
                    // The sprite is named after the last path segment. For a cell
                    // "Wallpapers/Sky", LastIndexOf finds the slash at 10 and Substring(11) gives
                    // "Sky"; with no slash, LastIndexOf is -1 and Substring(0) keeps the whole
                    // string.
                    Resources.Register(wallpaper, Picture(wallpaper.Substring(wallpaper.LastIndexOf('/') + 1)));
                }
            }
        }

        static Sprite Picture(string name)
        {
            // Each call makes a new 4 by 4 texture with Texture2D's default contents, cut as one
            // sprite over the whole texture with its pivot at the bottom-left corner.
            Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        // A shop's window: its header makes the shop page for the shop's categories.
        static void ShopApp(GameObject panel, PartDesc.ShopID id, params PartDesc.ShopCategory[] categories)
        {
            // ShopPage is called inside the header's setup, so each shop window built here gets
            // its own page template along with its id and categories.
            Add<ShopHeader>(panel, h =>
            {
                h.m_shopID = id;
                h.m_shopCategories = categories;
                h.m_shopPrefab = ShopPage();
            });
        }

        // The shop page: categories, the landing page with the store's search, the item list with its sort, search and
        // filters, the item page, the cart and the checkout with its rows, and the message.
        static Shop ShopPage()
        {
            return Prefab<Shop>("Prefabs/Shop", shop =>
            {
                Transform t = shop.transform;
                shop.m_location = Text("location", t);
                shop.m_cartPrice = Text("cartPrice", t);
                // GetComponentInChildren with true also searches inactive children, so the
                // checkout button's own label text becomes the cart's contents text; it returns
                // null if the button has no Text child.
                shop.m_trolleyContents = Button("checkout", t, shop.OnCheckout).GetComponentInChildren<Text>(true);
                shop.m_categories = Obj("categories", t).transform;
                shop.m_categoryPrefab = Prefab<ShopCategory>("Prefabs/ShopCategory", c =>
                {
                    c.m_name = Text("name", c.transform);
                    OnClick(Add<Button>(c.gameObject), c.OnClick);
                    // Expand and contract are both wired to OnExpand, so one handler serves either
                    // state, while a click on the row itself goes to OnClick.
                    c.m_expand = Add<Image>("expand", c.transform, e => OnClick(Add<Button>(e.gameObject), c.OnExpand));
                    c.m_contract = Add<Image>("contract", c.transform, e => OnClick(Add<Button>(e.gameObject), c.OnExpand));
                });
                shop.m_landingPage = Obj("landingPage", t);
                shop.m_searchStore = Add<InputField>("searchStore", shop.m_landingPage.transform);
                // No action is passed for the search button.
                shop.m_searchButton = Button("search", shop.m_landingPage.transform);
                shop.m_landingCategories = Scroll("landingCategories", shop.m_landingPage.transform);
                shop.m_landingCategoryPrefab = Prefab<ShopLandingCategory>("Prefabs/ShopLandingCategory", c =>
                {
                    c.m_button = Add<Button>("button", c.transform);
                    c.m_name = Text("name", c.m_button.transform);
                    // The image array gets one slot per ShopCategory enum member, all left null.
                    c.m_categoryImages = new Sprite[System.Enum.GetValues(typeof(PartDesc.ShopCategory)).Length];
                });
                shop.m_filterOptions = Obj("filterOptions", t);
                shop.m_sortBy = Add<Dropdown>("sortBy", shop.m_filterOptions.transform);
                shop.m_searchInResults = Add<InputField>("searchInResults", shop.m_filterOptions.transform);
                shop.m_searchFiltersPanelBlocker = Obj("searchFiltersPanelBlocker", shop.m_filterOptions.transform, false).transform;
                shop.m_searchFiltersButton = Add<SearchFiltersButton>("searchFilters", shop.m_filterOptions.transform, b => b.m_button = Add<Button>(b.gameObject));
                // The filters panel is deactivated during setup, so the shop starts with it
                // hidden.
                shop.m_searchFiltersPanel = Add<SearchFiltersPanel>("searchFiltersPanel", shop.m_filterOptions.transform, f => f.gameObject.SetActive(false));
                shop.m_itemList = Add<ShopItemList>("itemList", t, list =>
                {
                    list.m_itemList = Scroll("items", list.transform);
                    // The grid lays the list's items out in 200 by 200 cells inside the scroll's
                    // content.
                    list.m_itemList.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200, 200);
                    list.m_initialSize = 20;
                    list.m_itemPrefab = Prefab<ShopItem>("Prefabs/ShopItem", item => ShopItemFields(item, false));
                });
                // The item page is a live child of the shop, not a template. It uses the same
                // fields as list items but with page set to true, so it gets a Back button instead
                // of a click on the whole item.
                shop.m_shopItemPage = Add<ShopItem>("itemPage", t, item => ShopItemFields(item, true));
                shop.m_checkoutList = Scroll("checkoutList", t);
                shop.m_checkoutRowPrefab = Prefab<CheckoutRow>("Prefabs/CheckoutRow", row =>
                {
                    row.m_name = Text("name", row.transform);
                    // A click on the row goes to OnShowItem; its own buttons beside it take add,
                    // delete and remove.
                    OnClick(Add<Button>(row.gameObject), row.OnShowItem);
                    row.m_add = Button("add", row.transform, row.OnAdd, "+");
                    row.m_delete = Button("delete", row.transform, row.OnDelete, "-");
                    Button("remove", row.transform, row.OnRemove, "Remove");
                });
                shop.m_checkoutDeliveryRowPrefab = Prefab<CheckoutDeliveryRow>("Prefabs/CheckoutDeliveryRow", row =>
                    row.m_delivery = Enumerable.Range(1, 3).Select(i => Add<DeliveryOptionRow>("delivery" + i, row.transform, option =>
                    {
                        option.m_name = Text("name", option.transform);
                        OnClick(Add<Button>(option.gameObject), option.OnClick);
                    })).ToArray());
                shop.m_checkoutFinalRowPrefab = Prefab<CheckoutFinalRow>("Prefabs/CheckoutFinalRow", row => row.m_buyButton = Button("buy", row.transform, row.OnBuy, "Buy"));
                shop.m_message = Text("message", t);
                // The chained assignment gives both heights the same 200, the same size as the
                // item grid's cells.
                shop.m_casesItemHeight = shop.m_cablesItemHeight = 200;
            });
        }

        // A part of the shop: in the list (a click opens its page) or the item page (with its way back).
        static void ShopItemFields(ShopItem item, bool page)
        {
            // ItemFields returns the buy button, which becomes the add-to-cart button. On the page
            // it adds Back wired to OnBack; in the list the whole item calls OnClick.
            item.m_addToCart = ItemFields(item, page, item.OnBack, item.OnClick, item.OnAddToCart, "addToCart", "Add to cart");
            item.m_unlock = Obj("unlock", item.transform);
            item.m_unlockText = Text("unlockText", item.m_unlock.transform);
            item.m_installed = Obj("installed", item.transform);
            // The (owned) label is a child of m_installed, so deactivating that object also hides
            // the label.
            Text("label", item.m_installed.transform, "(owned)");
        }

        // PCBay: today's offers (a click shows one, its button buys it), the player's auctions, the message page.
        static void PCBay(GameObject panel)
        {
            Add<PCBayApp>(panel, app =>
            {
                Transform t = panel.transform;
                // No action is passed for the two tab buttons here.
                app.m_buyButton = Button("buyTab", t, null, "Buy");
                app.m_sellButton = Button("sellTab", t, null, "Sell");
                app.m_balance = Text("balance", t);
                app.m_buyPage = Obj("buyPage", t);
                app.m_buyItems = Scroll("buyItems", app.m_buyPage.transform);
                // The list template and the info page share ItemFields, with page set to false and
                // true respectively. The template's whole item takes OnClick, the page gets Back,
                // and both name their buy button buy.
                app.m_buyItemPrefab = Prefab<PCBayItem>("Prefabs/PCBayItem", item => item.m_addToCart = ItemFields(item, false, item.OnBack, item.OnClick, item.OnAddToCart, "buy", "Buy"));
                app.m_itemInfoPage = Add<PCBayItem>("itemInfoPage", t, item => item.m_addToCart = ItemFields(item, true, item.OnBack, item.OnClick, item.OnAddToCart, "buy", "Buy"));
                // The sell list sits on the panel itself, while the buy list is nested in
                // m_buyPage.
                app.m_sellItems = Scroll("sellItems", t);
                app.m_auctionStatusPrefab = Prefab<PCBayAuction>("Prefabs/PCBayAuction", auction =>
                {
                    auction.m_name = Text("name", auction.transform);
                    // AuctionStatus goes on the auction row's own object, and its action button is
                    // also a child of the row, beside the name.
                    Add<AuctionStatus>(auction.gameObject, status => status.m_action = Button("action", auction.transform));
                });
                app.m_messagePage = Obj("messagePage", t);
                app.m_messageText = Text("messageText", app.m_messagePage.transform);
                // The message page's Back calls the app's OnBack.
                Button("back", app.m_messagePage.transform, app.OnBack, "Back");
            });
        }

        // An item of the shop or of PCBay: in the list (a click opens its page) or the item page (with its way back); its
        // button to buy it.
        static Button ItemFields(BaseShopItem item, bool page, UnityAction back, UnityAction click, UnityAction buy, string name, string label)
        {
            item.m_name = Text("name", item.transform);
            if (page)
            {
                Button("back", item.transform, back, "Back");
            }
            else
            {
                OnClick(Add<Button>(item.gameObject), click);
            }
            return Button(name, item.transform, buy, label);
        }

        // 3DMark: the start page, the benchmark's video page (three blank clips: the CPU test and the two GPU tests) with
        // the HW Monitor overlay, and the results page.
        static void ThreeDMark(GameObject panel)
        {
            Add<ThreedMarkApp>(panel, app =>
            {
                Transform t = panel.transform;
                app.m_startPage = Obj("startPage", t);
                Button("run", app.m_startPage.transform, app.OnRun, "Run");
                app.m_benchmarkingPage = Obj("benchmarkingPage", t);
                Transform bench = app.m_benchmarkingPage.transform;
                app.m_videoPlayer = Add<UnityEngine.Video.VideoPlayer>("video", bench);
                // The same array is assigned to both fields, so the normal and low lists hold the
                // same three clips, each created with a length of 5.
                app.m_videos = app.m_lowVideos = Enumerable.Range(0, 3).Select(i => new UnityEngine.Video.VideoClip { length = 5 }).ToArray();
                app.m_benchmarkPlaybackImage = Add<RawImage>("playback", bench);
                app.m_benchmarkTime = Text("time", bench);
                app.m_benchmarkFrame = Text("frame", bench);
                app.m_benchmarkFPS = Text("fps", bench);
                Button("skip", bench, app.SkipVideo, "Skip");
                // The overlay is built by the same HwMonitor as the HWINFO window, on a child made
                // with false passed to Obj; its three columns are children of that object.
                app.m_hwMonitor = HwMonitor(Obj("hwMonitor", bench, false));
                app.m_resultsPage = Obj("resultsPage", t);
                Transform results = app.m_resultsPage.transform;
                // m_score is an array, here holding a single text.
                app.m_score = new[] { Text("score", results) };
                app.m_gpuScore = Text("gpuScore", results);
                app.m_gpuTest1 = Text("gpuTest1", results);
                app.m_gpuTest2 = Text("gpuTest2", results);
                app.m_cpuScore = Text("cpuScore", results);
                app.m_cpuTest = Text("cpuTest", results);
                GridLayoutGroup info = Add<GridLayoutGroup>("systemInfo", results);
                // These two fields are assigned by name through Set rather than directly. The
                // width is given as the float 200f.
                Set(app, "m_systemInfoGrid", info);
                Set(app, "m_minSystemInfoCellWidth", 200f);
                app.m_gpu = Text("gpu", info.transform);
                // gpu2 sits inside its own container object rather than directly in the grid,
                // while gpu, cpu and time are direct cells of the grid.
                app.m_gpu2Container = Obj("gpu2Container", info.transform);
                app.m_gpu2 = Text("gpu2", app.m_gpu2Container.transform);
                app.m_cpu = Text("cpu", info.transform);
                app.m_time = Text("time", info.transform);
                Button("back", results, app.OnBack, "Back");
            });
        }

        // OCCT: the test's status and buttons, the sensors' rows and graphs, and the CPU and GPU information tabs.
        static void Occt(GameObject panel)
        {
            Add<OCCTApp>(panel, app =>
            {
                Transform t = panel.transform;
                app.m_status = Text("status", t);
                app.m_duration = Text("duration", t);
                // Automatic and Infinite get no action here, while On and Off call OnOn and OnOff.
                app.m_automatic = Button("automatic", t, null, "Automatic");
                app.m_infinite = Button("infinite", t, null, "Infinite");
                app.m_on = Button("on", t, app.OnOn, "On");
                app.m_off = Button("off", t, app.OnOff, "Off");
                app.m_sensorValues = Obj("sensorValues", t).transform;
                app.m_sensorGraph = Obj("sensorGraph", t).transform;
                app.m_sensorGraphPrefab = Prefab<OCCTSensorGraph>("Prefabs/OCCTSensorGraph", g => g.m_material = new Material((Shader)null));
                // The tabs call ShowCPUInfo and ShowGPUInfo, whose output goes under m_systemInfo.
                app.m_cpuTab = Button("cpuTab", t, app.ShowCPUInfo, "CPU");
                app.m_gpuTab = Button("gpuTab", t, app.ShowGPUInfo, "GPU");
                app.m_systemInfo = Obj("systemInfo", t).transform;
            });
        }

        // GPU Tuner: a slider row per setting (with its steps down and up), the values, Apply and Reset.
        static void GpuTuner(GameObject panel)
        {
            Add<GPUTuner>(panel, tuner =>
            {
                Transform t = panel.transform;
                tuner.m_sliderWindow = Obj("sliderWindow", t).transform;
                tuner.m_tunerParamPrefab = Prefab<GPUTunerParam>("Prefabs/GPUTunerParam", p =>
                {
                    p.m_name = Text("name", p.transform);
                    p.m_value = Text("value", p.transform);
                    p.m_slider = Add<Slider>("slider", p.transform);
                    // Each step button registers a listener with a fixed argument: down calls the
                    // row's Change with -1 and up calls it with 1.
                    Button("down", p.transform, null, "-").onClick.AddPersistentListener(p, nameof(p.Change), -1);
                    Button("up", p.transform, null, "+").onClick.AddPersistentListener(p, nameof(p.Change), 1);
                });
                tuner.m_voltageText = Text("voltage", t);
                tuner.m_clockSpeedText = Text("clockSpeed", t);
                tuner.m_memSpeedText = Text("memSpeed", t);
                // Apply and Reset are tuner-wide and sit on the panel, not in the per-setting
                // rows.
                Button("apply", t, tuner.OnApply, "Apply");
                Button("reset", t, tuner.OnReset, "Reset");
            });
        }

        // HW Monitor: its rows in three columns.
        static HWMonitor HwMonitor(GameObject panel)
        {
            // Range(1, 3) makes column1, column2 and column3 as children of the panel, kept in
            // that order in m_rowContainer. The lambda captures panel, so the columns go under the
            // panel rather than under the monitor's own transform.
            return Add<HWMonitor>(panel, monitor => monitor.m_rowContainer = Enumerable.Range(1, 3).Select(i => Obj("column" + i, panel.transform).transform).ToArray());
        }

        // Virus scan: the state's title and message, the button (start, clean) and the progress bar.
        static void VirusScan(GameObject panel)
        {
            Add<VirusScanApp>(panel, app =>
            {
                Transform t = panel.transform;
                // Four background and four icon slots are created, all left null.
                app.m_backgrounds = new Sprite[4];
                app.m_icons = new Sprite[4];
                app.m_title = Text("title", t);
                app.m_message = Text("message", t);
                // The button starts with an empty label and calls OnStart.
                app.m_button = Button("button", t, app.OnStart, "");
                // The button's Text child is kept so the label can be set later; passing true
                // includes inactive children.
                app.m_buttonText = app.m_button.GetComponentInChildren<Text>(true);
                app.m_progressBar = Obj("progressBar", t);
                // The progress image is a child of the bar object, so hiding the bar also hides
                // the progress.
                app.m_progress = Add<Image>("progress", app.m_progressBar.transform);
            });
        }

        // Will It Run: the programs' list, and a program's page with a tab per spec and a result per category.
        static void WillItRun(GameObject panel)
        {
            Add<WillItRunApp>(panel, app =>
            {
                Transform t = panel.transform;
                app.m_menuPage = Obj("menuPage", t);
                app.m_programs = Scroll("programs", app.m_menuPage.transform);
                app.m_programPrefab = Prefab<ProgramRow>("Prefabs/ProgramRow", row =>
                {
                    row.m_name = Text("name", row.transform);
                    // A click anywhere on a program row goes to its OnClick.
                    OnClick(Add<Button>(row.gameObject), row.OnClick);
                });
                app.m_resultPage = Obj("resultPage", t);
                Transform page = app.m_resultPage.transform;
                app.m_gameName = Text("gameName", page);
                app.m_tabContainer = Obj("tabs", page).transform;
                app.m_tabPrefab = Prefab<WillItRunTab>("Prefabs/WillItRunTab", tab =>
                {
                    tab.m_name = Text("name", tab.transform);
                    OnClick(Add<Button>(tab.gameObject), tab.OnClick);
                    // Each tab carries both a no and a yes image, each with its own label child.
                    tab.m_no = Add<Image>("no", tab.transform, i => Text("label", i.transform, "no"));
                    tab.m_yes = Add<Image>("yes", tab.transform, i => Text("label", i.transform, "yes"));
                    tab.m_selected = Obj("selected", tab.transform);
                    // The (shown) label is a child of m_selected, so it appears only while that
                    // object is active.
                    Text("label", tab.m_selected.transform, "(shown)");
                });
                app.m_results = Obj("results", page).transform;
                app.m_resultPrefab = Prefab<ResultColumn>("Prefabs/ResultColumn", column =>
                {
                    // Result columns have the same no and yes image pair as the tabs, but no name
                    // or click.
                    column.m_no = Add<Image>("no", column.transform, i => Text("label", i.transform, "no"));
                    column.m_yes = Add<Image>("yes", column.transform, i => Text("label", i.transform, "yes"));
                });
                // Back calls ShowPrograms, returning from the result page to the menu page.
                Button("back", page, app.ShowPrograms, "Back");
            });
        }

        // Rank: the GPUs and CPUs ranked, the search, and its results' count with the steps between them.
        static void Rank(GameObject panel)
        {
            Add<RankApp>(panel, app =>
            {
                Transform t = panel.transform;
                app.m_search = Add<InputField>("search", t);
                app.m_results = Obj("results", t);
                app.m_resultCount = Text("resultCount", app.m_results.transform);
                // Previous and next register ChangeResult with fixed arguments of -1 and 1; they
                // are children of m_results, so they share its visibility.
                Button("previous", app.m_results.transform, null, "<").onClick.AddPersistentListener(app, nameof(app.ChangeResult), -1);
                Button("next", app.m_results.transform, null, ">").onClick.AddPersistentListener(app, nameof(app.ChangeResult), 1);
                app.m_scrollRect = Scroll("list", t);
                app.m_rowPrefab = Prefab<RankAppRow>("Prefabs/RankAppRow", row =>
                {
                    row.m_rank = Text("rank", row.transform);
                    row.m_name = Text("name", row.transform);
                    row.m_score = Text("score", row.transform);
                    // The highlight object is created with false passed to Obj and carries a "<"
                    // label as its child.
                    row.m_highlight = Obj("highlight", row.transform, false);
                    Text("label", row.m_highlight.transform, "<");
                });
            });
        }

        // A star rating's five stars.
        static StarRating Stars(string name, Transform parent)
        {
            // Range(1, 5) makes star1 to star5 in order, so m_stars[0] is star1; all five are
            // children of the rating object.
            return Add<StarRating>(name, parent, s => s.m_stars = Enumerable.Range(1, 5).Select(i => Add<Image>("star" + i, s.transform)).ToArray());
        }

        // Bongle: the business's page, its star rating and the reviews (the container's first child is its heading).
        static void Reviews(GameObject panel)
        {
            Add<ReviewApp>(panel, app =>
            {
                Transform t = panel.transform;
                app.m_path = Text("path", t);
                app.m_companyName = Text("companyName", t);
                app.m_starRating = Stars("starRating", t);
                app.m_nReviews = Text("nReviews", t);
                app.m_reviewContainer = Obj("reviews", t).transform;
                // Creating the heading here, before any review is added, is what makes it the
                // container's first child.
                Obj("heading", app.m_reviewContainer);
                app.m_reviewPrefab = Prefab<ReviewEntry>("Prefabs/ReviewEntry", entry =>
                {
                    entry.m_from = Text("from", entry.transform);
                    entry.m_date = Text("date", entry.transform);
                    entry.m_rating = Stars("rating", entry.transform);
                    entry.m_body = Text("body", entry.transform);
                    // Three avatar slots are created, all left null.
                    entry.m_avatars = new Sprite[3];
                });
            });
        }

        // Notes: the board view (its notes, the editor, add and bin), the compact view (a note at a time) and the message box.
        static void Notes(GameObject panel)
        {
            Add<NotesApp>(panel, app =>
            {
                Transform t = panel.transform;
                // Add returns the board view component, and its transform is what m_boardView
                // stores; the compact view below follows the same pattern.
                app.m_boardView = Add<NotesAppBoardView>("boardView", t, board =>
                {
                    // These set the board's layout and animation values: a minimum column width of
                    // 200, a vertical gap of 10 and a quarter-second position animation.
                    board.m_minColumnWidth = 200;
                    board.m_verticalSeparation = 10;
                    board.m_positionAnimationDuration = 0.25f;
                    board.m_addNoteButton = Button("addNote", board.transform, board.OnAddNoteButtonClicked, "Add note");
                    board.m_binButton = Button("bin", board.transform, board.OnBinButtonClicked, "Bin");
                    board.m_noteGridContent = (RectTransform)Obj("notes", board.transform).transform;
                    board.m_notePreviewPrefab = Prefab<NotesAppNotePreview>("Prefabs/NotesAppNotePreview", note =>
                    {
                        note.m_title = Text("title", note.transform);
                        note.m_text = Text("text", note.transform);
                        OnClick(Add<Button>(note.gameObject), note.OnInteractionButtonClicked);
                        // The delete icon is a labelled text whose transform is cast to
                        // RectTransform; the cast throws if it is a plain Transform.
                        note.m_deleteIcon = (RectTransform)Text("deleteIcon", note.transform, "(delete)").transform;
                        note.m_colourSelector = ColourSelector(note.transform);
                        // The preview's extra height is 40 and its maximum height is 300,
                        // alongside a quarter-second shadow animation.
                        note.m_extraHeight = 40;
                        note.m_maxHeight = 300;
                        note.m_shadowAnimationDuration = 0.25f;
                    });
                    board.m_noteEditor = Add<NotesAppNoteEditor>("noteEditor", board.transform, editor =>
                    {
                        // The area outside the editor is a button that calls OnOutsideAreaClicked,
                        // labelled Done.
                        editor.m_outsideArea = Add<Image>("outsideArea", editor.transform, a => OnClick(Add<Button>(a.gameObject), editor.OnOutsideAreaClicked));
                        Text("label", editor.m_outsideArea.transform, "Done");
                        editor.m_noteContainer = (RectTransform)Obj("note", editor.transform).transform;
                        // The title input is made with a null action, so NoteField adds no
                        // end-edit listener to it; the text input reports to OnTextChanged.
                        editor.m_titleInput = NoteField("titleInput", editor.m_noteContainer, null);
                        editor.m_textInput = NoteField("textInput", editor.m_noteContainer, editor.OnTextChanged);
                        editor.m_animationDuration = 0.25f;
                    });
                }).transform;
                app.m_compactView = Add<NotesAppCompactView>("compactView", t, view =>
                {
                    view.m_noteCount = Text("noteCount", view.transform);
                    view.m_navigatePrevious = Button("previous", view.transform, view.OnNavigatePreviousClicked, "<");
                    view.m_navigateNext = Button("next", view.transform, view.OnNavigateNextClicked, ">");
                    view.m_addNote = Button("addNote", view.transform, view.OnAddNoteClicked, "Add note");
                    view.m_deleteNote = Button("deleteNote", view.transform, view.OnDeleteNoteClicked, "Delete note");
                    // In the compact view, both title and text report their end of edit to the
                    // view's own change handlers.
                    view.m_noteTitle = NoteField("noteTitle", view.transform, view.OnNoteTitleChanged);
                    view.m_noteText = NoteField("noteText", view.transform, view.OnNoteTextChanged);
                    view.m_noteColourSelector = ColourSelector(view.transform);
                }).transform;
                app.m_messageBox = Add<NotesAppMessageBox>("messageBox", t, box =>
                {
                    box.m_messageText = Text("messageText", box.transform);
                    box.m_yesButton = Button("yes", box.transform, box.OnYesButtonClicked, "Yes");
                    box.m_noButton = Button("no", box.transform, box.OnNoButtonClicked, "No");
                });
            });
        }

        // A note's text field, with its text, viewport and scroll bar; `changed` is wired to the end of an edit.
        static TMP_InputField NoteField(string name, Transform parent, UnityEngine.Events.UnityAction changed)
        {
            TMP_InputField field = Add<TMP_InputField>(name, parent);
            // The text component sits inside the viewport, and the scrollbar is a sibling of the
            // viewport under the field.
            field.textViewport = (RectTransform)Obj("viewport", field.transform).transform;
            field.textComponent = Add<TextMeshProUGUI>("text", field.textViewport);
            field.verticalScrollbar = Add<Scrollbar>("scrollbar", field.transform);
            // With a null action no listener is added, which is how the board editor's title field
            // stays unwired.
            if (changed != null)
            {
                ((UnityEngine.Events.UnityEvent<string>)Get(field, "m_OnEndEdit")).AddPersistentListener(changed);
            }
            // Get reads the field's end-edit event by name, and the cast to UnityEvent<string>
            // throws if it holds another type. The registered action takes no argument, so the
            // edited string is not passed to it.
            return field;
        }

        // A note's colour drop-down: a sample per colour of the notes cloud.
        static NotesAppColourSelector ColourSelector(Transform parent)
        {
            return Add<NotesAppColourSelector>("colourSelector", parent, selector =>
            {
                // A click on the selector itself calls OnOpenButtonClicked, and the blocker child
                // calls OnBlockerClicked.
                OnClick(Add<Button>(selector.gameObject), selector.OnOpenButtonClicked);
                // The blocker is a Button whose setup wires its own click; its transform is kept
                // as a RectTransform.
                selector.m_blocker = (RectTransform)Add<Button>("blocker", selector.transform, b => OnClick(b, selector.OnBlockerClicked)).transform;
                selector.m_dropdownRoot = (RectTransform)Obj("colours", selector.transform).transform;
                selector.m_colourSamplePrefab = Prefab<NotesAppColourSample>("Prefabs/NotesAppColourSample", sample =>
                {
                    // The sample's button is added directly with AddComponent, so it sits on the
                    // sample's own object, with the colour image and checkmark as children.
                    sample.m_button = sample.gameObject.AddComponent<Button>();
                    sample.m_colourImage = Add<Image>("colour", sample.transform);
                    sample.m_checkmark = (RectTransform)Text("checkmark", sample.transform, "(chosen)").transform;
                });
            });
        }

        // The music player: its tabs (the soundtrack, the user's folders, the internet radio), the track list (a click
        // plays a track, its toggle leaves it out), and the player's buttons, toggles and volume.
        static void MusicPlayer(GameObject panel)
        {
            Add<MusicPlayerApp>(panel, app =>
            {
                Transform t = panel.transform;
                string[] tabs = { "soundtrack", "myMusic", "radio" };
                for (int i = 0; i < tabs.Length; i++)
                {
                    // The tab index is the array position: soundtrack is 0, myMusic is 1 and radio
                    // is 2. Each button registers SetTab with the int value i has at that point in
                    // the loop.
                    Button(tabs[i], t).onClick.AddPersistentListener(app, nameof(app.SetTab), i);
                }
                app.m_trackName = Text("trackName", t);
                Button("previous", t, app.OnPrev, "Previous");
                // Play and pause are separate buttons that both call OnPlayPause.
                app.m_play = Button("play", t, app.OnPlayPause, "Play");
                app.m_pause = Button("pause", t, app.OnPlayPause, "Pause");
                Button("next", t, app.OnNext, "Next");
                // The cast turns each method group into a parameterless UnityAction, so Shuffle,
                // Loop, Mute and SetVolume receive no value from the toggle or slider event.
                app.m_shuffle = Add<Toggle>("shuffle", t, x => x.onValueChanged.AddPersistentListener((UnityEngine.Events.UnityAction)app.Shuffle));
                app.m_loop = Add<Toggle>("loop", t, x => x.onValueChanged.AddPersistentListener((UnityEngine.Events.UnityAction)app.Loop));
                app.m_mute = Add<Toggle>("mute", t, x => x.onValueChanged.AddPersistentListener((UnityEngine.Events.UnityAction)app.Mute));
                app.m_volume = Add<Slider>("volume", t, x => x.onValueChanged.AddPersistentListener((UnityEngine.Events.UnityAction)app.SetVolume));
                app.m_trackList = Scroll("trackList", t);
                app.m_rowPrefab = Prefab<MusicPlayerTrackRow>("Prefabs/MusicPlayerTrackRow", row =>
                {
                    row.m_trackName = Text("trackName", row.transform);
                    // A click on the row calls OnSelect, while its toggle, nested under tickBox,
                    // calls OnToggle with no argument, by the same cast as above.
                    OnClick(Add<Button>(row.gameObject), row.OnSelect);
                    row.m_tickBox = Obj("tickBox", row.transform);
                    row.m_toggle = Add<Toggle>("enabled", row.m_tickBox.transform, x => x.onValueChanged.AddPersistentListener((UnityEngine.Events.UnityAction)row.OnToggle));
                });
            });
        }

        // Wallpapers: the tabs, the wallpapers of the PCs (a click sets one), and the custom wallpaper's file explorer,
        // preview and Apply.
        static void Wallpapers(GameObject panel)
        {
            Add<SelectWallpaperApp>(panel, app =>
            {
                Transform t = panel.transform;
                Transform tabs = Obj("tabs", t).transform;
                // Every field of this app, and of its items, file explorer and rows, is assigned
                // by name through Set rather than directly.
                Set(app, "m_tabsContainer", tabs);
                // Both tab buttons are created without an action here.
                Set(app, "m_clientWallpaperTab", Button("clientWallpaperTab", tabs, null, "Wallpapers"));
                Set(app, "m_customWallpaperTab", Button("customWallpaperTab", tabs, null, "Custom"));
                // The workshop tab is nested in its own parent object, which is stored as well.
                GameObject workshop = Obj("workshopWallpaperTabParent", tabs);
                Set(app, "m_workshopWallpaperTabParent", workshop);
                Set(app, "m_workshopWallpaperTab", Button("workshopWallpaperTab", workshop.transform, null, "Workshop"));
                GameObject clients = Obj("clientWallpaperLayout", t);
                Set(app, "m_clientWallpaperLayout", clients);
                Set(app, "m_clientWallpaperContainer", Obj("wallpapers", clients.transform).transform);
                // A click on a wallpaper item calls its OnClick, and the item's picture is a child
                // Image.
                Set(app, "m_itemPrefab", Prefab<DefaultWallpaperAppItem>("Prefabs/WallpaperItem", item =>
                {
                    Set(item, "m_image", Add<Image>("picture", item.transform));
                    OnClick(Add<Button>(item.gameObject), item.OnClick);
                }));
                GameObject custom = Obj("customWallpaperLayout", t);
                Set(app, "m_customWallpaperLayout", custom);
                Set(app, "m_fileExplorer", Add<FileExplorer>("fileExplorer", custom.transform, explorer =>
                {
                    Set(explorer, "m_currentPathLabel", Text("currentPath", explorer.transform));
                    Set(explorer, "m_goToParent", Button("goToParent", explorer.transform, null, ".."));
                    Set(explorer, "m_container", Obj("files", explorer.transform).transform);
                    // The explorer's filters are the patterns *.png and *.jpg.
                    Set(explorer, "m_fileFilters", new[] { "*.png", "*.jpg" });
                    Set(explorer, "m_rowPrefab", Prefab<FileExplorerRow>("Prefabs/FileExplorerRow", row =>
                    {
                        Set(row, "m_rowName", Text("name", row.transform));
                        // The row's button is on the row's own object, with no handler wired here.
                        Set(row, "m_button", Add<Button>(row.gameObject));
                    }));
                }));
                Set(app, "m_customWallpaperPreview", Add<Image>("preview", custom.transform));
                Set(app, "m_currentFilePath", Text("currentFilePath", custom.transform));
                Set(app, "m_preserveAspect", Add<Toggle>("preserveAspect", custom.transform));
                // Apply and Upload are created without an action here.
                Set(app, "m_applyCustomWallpaperButton", Button("apply", custom.transform, null, "Apply"));
                Set(app, "m_uploadToWorkshopButton", Button("uploadToWorkshop", custom.transform, null, "Upload"));
                // The workshop and upload layouts are created as empty objects under the panel.
                Set(app, "m_workshopWallpaperLayout", Obj("workshopWallpaperLayout", t));
                Set(app, "m_uploadWorkshopLayout", Obj("uploadWorkshopLayout", t));
            });
        }
    }
}
