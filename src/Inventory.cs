/*
 * Lists the player's owned parts or peripherals in a grid that can be filtered by category and
 * searched, and can be limited to what fits a case being built or a single peripheral slot.
 * Categories fall into three groups, and each group maps to a tab. SetCategory picks the group and
 * tab, rebuilds the category buttons and calls ConstructInventory. ConstructInventory chains LINQ
 * filters over the career inventory, regenerates the search filter options and queues the result
 * in m_itemsPendingCreation. The CoCreateItems coroutine started in OnEnable turns that queue into
 * item displays, five per frame. ShowInventory sets the target case or slot, and HideInventory
 * destroys the displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using PCBS;

public class Inventory : MonoBehaviour
{
    public GameObject inventory;
    public InventoryPanelSwitcher m_panelSwitcher;
    public Transform categories;
    public Button categoryButtonPrefab;

    /// <summary>
    /// Shared queue. ConstructInventory refills it and UpdateInventory resets m_nextItemToCreate to
    /// 0, while CoCreateItems advances m_nextItemToCreate through it one batch per frame.
    /// </summary>
    private List<PartInstance> m_itemsPendingCreation = new List<PartInstance>();
    private int m_nextItemToCreate = 0;

    public ScrollRect m_itemList;
    public GameObject itemDisplayPrefab;
    public GameObject m_itemInfo;
    public Toggle caseSpecificOnly;
    public InputField searchBar;
    public SearchFiltersButton m_searchFiltersButton;
    public SearchFiltersPanel m_searchFiltersPanel;
    public Transform m_searchFiltersPanelBlocker;
    public Text message;
    public Image m_infoImage;
    public Text m_infoText;
    public Button m_infoSell;
    public Text m_infoPrice;
    public TabContainer m_tabs;
    /// <summary>
    /// Grid cell height used in place of the default for categories where
    /// PartDesc.ReducedHeightInInventory returns true.
    /// </summary>
    public float m_cablesItemHeight;

    /// <summary>
    /// Read from the grid layout in Awake. If it is not positive, ConstructInventory skips both the
    /// scroll reset and the cell height swap.
    /// </summary>
    private float m_defaultItemHeight;
    private Case m_forCase;
    private PeripheralSlot m_forPeripheralSlot;
    /// <summary>
    /// Set by ConstructInventory at two points in the filter chain so UpdateInventory can choose
    /// which empty-list message to show.
    /// </summary>
    private bool m_noneOfType;
    private bool m_noneAfterFitsPC;
    /// <summary>
    /// Passed to every ItemDisplay. It is true when the queued items include at least one item for
    /// the target case's current job.
    /// </summary>
    private bool m_anyJobItems;
    PartInstance m_currentInfoItem;
    private PartDesc.ShopCategory[] m_currentCategories;
    /// <summary>
    /// Still updated while the object is inactive, so OnEnable can apply it later.
    /// </summary>
    PartDesc.ShopCategory m_currentCategory = PartDesc.ShopCategory.All;
    private List<GameObject> displayItems = new List<GameObject>();

    /// <summary>
    /// The order matters. Index 0 of each group is the default category for its tab, and
    /// CategoryButtonClicked turns a button's sibling index back into an entry of the current
    /// group.
    /// </summary>
    static PartDesc.ShopCategory[] s_partCategories = new PartDesc.ShopCategory[]
    {
        PartDesc.ShopCategory.All,
        PartDesc.ShopCategory.CPU, PartDesc.ShopCategory.Cooling, PartDesc.ShopCategory.Motherboard, PartDesc.ShopCategory.Memory,
        PartDesc.ShopCategory.GPU, PartDesc.ShopCategory.Storage, PartDesc.ShopCategory.PSU, PartDesc.ShopCategory.Cables, PartDesc.ShopCategory.Case,
        PartDesc.ShopCategory.CaseCooling, PartDesc.ShopCategory.CaseParts, PartDesc.ShopCategory.Misc
    };

    static PartDesc.ShopCategory[] s_waterCategories = new PartDesc.ShopCategory[]
    {
        PartDesc.ShopCategory.Radiators,
        PartDesc.ShopCategory.Reservoir,
        PartDesc.ShopCategory.CPUBlock,
        PartDesc.ShopCategory.WaterCooledGPU,
        PartDesc.ShopCategory.Pipes,
        PartDesc.ShopCategory.PipeConnectors,
        PartDesc.ShopCategory.Coolant
    };

    /// <summary>
    /// Evaluated once, when the type initialises. Whether Monitors is included, and whether it is
    /// the default peripheral category, depends on IsMonitorSwapActive at that moment.
    /// </summary>
    static PartDesc.ShopCategory[] s_peripheralCategories = GetPeripheralCategories();

    private static PartDesc.ShopCategory[] GetPeripheralCategories()
    {
        List<PartDesc.ShopCategory> cats = new List<PartDesc.ShopCategory>();

        if (WorkshopManager.IsMonitorSwapActive)
        {
            cats.Add(PartDesc.ShopCategory.Monitors);
        }

        cats.Add(PartDesc.ShopCategory.Keyboards);
        cats.Add(PartDesc.ShopCategory.Mice);
        cats.Add(PartDesc.ShopCategory.MousePads);
        cats.Add(PartDesc.ShopCategory.Headsets);

        return cats.ToArray();
    }

    public bool EverInteractedWithPanelSwitcher { get; set; }

    void Awake()
    {
        m_currentCategories = s_partCategories;
        m_currentCategory = m_currentCategories[0];

        GridLayoutGroup grid = m_itemList.content.GetComponent<GridLayoutGroup>();
        m_defaultItemHeight = grid.cellSize.y;

        searchBar.text = string.Empty;
        // Freebuild starts with the fits-current-PC toggle on; all other modes start with it off.
        caseSpecificOnly.isOn = GameController.Get().m_gameMode == GameMode.FREEBUILD;

        // Toggle and filter changes rebuild the list with filter regeneration. Typing in the
        // search bar rebuilds without it, so the available filter options do not change per
        // keystroke.
        caseSpecificOnly.onValueChanged.AddListener((x) => { ConstructInventory(true); });
        searchBar.onValueChanged.AddListener((x) => { ConstructInventory(false); });
        m_searchFiltersPanel.onFiltersChanged.AddListener(() => { ConstructInventory(true); });

        m_searchFiltersButton.Panel = m_searchFiltersPanel;
        m_searchFiltersButton.PanelBlocker = m_searchFiltersPanelBlocker;

        m_tabs.InitTabs();
        HideInventory();
    }

    /// <summary>
    /// Sets the inventory category to the first category. This also will call ConstructInventory
    /// and a select a panel tab if required.
    /// </summary>
    public void SetDefaultCategory()
    {
        SetCategory(s_partCategories[0]);
    }

    void OnEnable()
    {
        // Starts the endless loop that creates item displays from the queue that
        // ConstructInventory fills.
        StartCoroutine(CoCreateItems());

        if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
        {
            m_tabs.SetAllTabsVisible(true);
        }
        else
        {
            bool activatedAnInventoryTab = false;

            // If we have already unlocked a tab, we should make sure the tab
            // shows up.
            activatedAnInventoryTab |= TryActivateInventoryTab(PartDesc.ShopID.WaterShop);
            // Plain |= always tries the water tab. The && means the peripheral tab is tried only
            // when IsSwapActive is true.
            activatedAnInventoryTab |= WorkshopManager.IsSwapActive && TryActivateInventoryTab(PartDesc.ShopID.PeripheralShop);

            if (activatedAnInventoryTab)
            {
                // The parts tab is shown only alongside another unlocked tab, so a lone parts tab
                // stays hidden.
                m_tabs.SetTabVisible(PartDesc.ShopID.PartsShop, true);
            }
        }

        // Applies the category that SetCategory stored while the object was inactive, and builds
        // the list.
        SetCategory(m_currentCategory);
    }

    /// <summary>
    /// Attempts to activate an inventory tab. If that inventory tab has been unlocked, the tab
    /// will be made visible.
    /// </summary>
    /// <param name="tab"></param>
    /// <returns>true if the tab was activated, false otherwise.</returns>
    private bool TryActivateInventoryTab(PartDesc.ShopID tab)
    {
        bool success = false;

        if (CareerStatus.IsInventoryTabUnlocked(tab))
        {
            m_tabs.SetTabVisible(tab, true);
            success = true;
        }

        return success;
    }


    /// <summary>
    /// Sets the given inventory category and updates the inventory list.
    /// </summary>
    /// <param name="category">The ShopCategory</param>
    public void SetCategory(PartDesc.ShopCategory category)
    {
        m_currentCategory = category;

        if (!gameObject.activeInHierarchy)
        {
            // If we're not active, delay updating the inventory until we are active in OnEnable.
            return;
        }

        // The group containing the category decides the current group and tab index: 0 for parts,
        // 1 for water cooling, 2 for peripherals. A category in no group keeps the previous group
        // and tab but is still rebuilt.
        if (Array.IndexOf(s_partCategories, category) != -1)
        {
            m_currentCategories = s_partCategories;
            m_tabs.SetCurrent(0);
        }
        else if (Array.IndexOf(s_waterCategories, category) != -1)
        {
            m_currentCategories = s_waterCategories;
            m_tabs.SetCurrent(1);
        }
        else if (Array.IndexOf(s_peripheralCategories, category) != -1)
        {
            m_currentCategories = s_peripheralCategories;
            m_tabs.SetCurrent(2);
        }

        // Buttons are rebuilt first, so the button for the new m_currentCategory is the one made
        // non-interactable.
        InitCategories();
        ConstructInventory(true);
        m_searchFiltersPanel.ScrollToTop();
    }

    /// <summary>
    /// Shows or hides the fits-current-PC toggle and rewires explicit navigation on the neighbours
    /// read from the toggle's own navigation, so controller navigation steps into it or over it.
    /// </summary>
    private void SetCaseSpecificOnlyEnabled(bool enable)
    {
        caseSpecificOnly.gameObject.SetActive(enable);

        // Set up navigation for selection.
        Selectable selectableAbove = caseSpecificOnly.navigation.selectOnUp;
        Selectable selectableBelow = caseSpecificOnly.navigation.selectOnDown;

        if (selectableAbove != null)
        {
            Navigation navigation = selectableAbove.navigation;
            // When the toggle is hidden, the element above and the filters button point down
            // directly to the element below.
            navigation.selectOnDown = enable ? caseSpecificOnly : selectableBelow;
            selectableAbove.navigation = navigation;
        }

        if (m_searchFiltersButton != null)
        {
            Navigation navigation = m_searchFiltersButton.Button.navigation;
            navigation.selectOnDown = enable ? caseSpecificOnly : selectableBelow;
            m_searchFiltersButton.Button.navigation = navigation;
        }

        if (selectableBelow != null)
        {
            Navigation navigation = selectableBelow.navigation;
            navigation.selectOnUp = enable ? selectableAbove : caseSpecificOnly;
            selectableBelow.navigation = navigation;
        }
    }

    public void ShowInventory(Case forComputer, PeripheralSlot forPeripheralSlot)
    {
        // A non-null case means a tower is being built. That enables the fits-PC toggle and hides
        // the peripheral tab. A peripheral slot makes every tab of WorkshopUI.m_inventory hidden.
        m_forCase = forComputer;
        m_forPeripheralSlot = forPeripheralSlot;
        SetCaseSpecificOnlyEnabled(forComputer != null);
        m_panelSwitcher.ShowPanel(InventoryPanelSwitcher.Panel.Inventory);
        m_panelSwitcher.gameObject.SetActive(true);
        inventory.SetActive(true);

        if (forComputer != null)
        {
            // No peripherals when building a tower.
            m_tabs.SetTabVisible(PartDesc.ShopID.PeripheralShop, false);
        }

        if (m_forPeripheralSlot)
        {
            WorkshopUI.m_inventory.m_tabs.SetAllTabsVisible(false);
        }

        // If there is only one visible tab and that is the parts tab, then hide it.
        PartDesc.ShopID[] visibleTabs = m_tabs.VisibleTabs();
        // For example, visible tabs of [PartsShop] hide the parts tab too, while [PartsShop,
        // WaterShop] keeps both.
        if (visibleTabs.Length == 1 && visibleTabs.Contains(PartDesc.ShopID.PartsShop))
        {
            m_tabs.SetTabVisible(PartDesc.ShopID.PartsShop, false);
        }

        // The list is rebuilt without regenerating the search filters, so the filter panel keeps
        // its existing options.
        ConstructInventory(false);
    }

    public void HideInventory()
    {

        // Closes the search filter panel, hides the inventory object and destroys every display
        // created so far.
        m_searchFiltersButton.ShowPanel(false);

        inventory.SetActive(false);

        for (int i = 0; i < displayItems.Count; i++)
        {
            Destroy(displayItems[i]);
        }
        displayItems.Clear();
    }

    void ShowInventoryPage(bool visible)
    {
        m_itemList.gameObject.SetActive(visible);
        m_itemInfo.SetActive(!visible);
    }

    /// <summary>
    /// Builds the list in stages: source, category, fits-PC, type exclusion, filter regeneration,
    /// search text and active filters. When refreshSearchFilters is true, the filter options are
    /// rebuilt from the category-filtered items and active filters are kept where they still apply.
    /// The query is lazy LINQ, so every Any, foreach and AddRange re-runs the whole chain,
    /// including the compatibility checks.
    /// </summary>
    public void ConstructInventory(bool refreshSearchFilters)
    {
        ShowInventoryPage(true);

		// Reset it back to the top when re-constructing the inventory
		if (m_defaultItemHeight > 0)
		{
			m_itemList.verticalNormalizedPosition = 1;
			// The cell height is swapped to the reduced height for categories that call for it.
			m_itemList.content.GetComponent<GridLayoutGroup>().cellSize = m_itemList.content.GetComponent<GridLayoutGroup>().cellSize.WithY(
				!PartDesc.ReducedHeightInInventory(m_currentCategory) ? m_defaultItemHeight : m_cablesItemHeight);
		}

        string searchTerm = searchBar.text;

        // clear out existing ones.
        for (int i = 0; i < displayItems.Count; i++)
        {
            Destroy(displayItems[i]);
        }
        displayItems.Clear();

        // fill with new ones based on current category
        IEnumerable<PartInstance> instances = null;

        // Get relevant inventory based on category
        if (s_peripheralCategories.Contains(m_currentCategory))
        {
            // Peripheral categories read the separate peripheral inventory; all other categories
            // read the main inventory.
            instances = CareerStatus.Get().GetPeripheralInventory();
        }
        else
        {
            instances = CareerStatus.Get().GetInventory();
        }

        // Filter down based on item type:
        if (m_currentCategory != PartDesc.ShopCategory.All)
        {
            // For a case on a job, CaseParts also lists any item tied to that job whatever its
            // category. For example, a GPU from the case's job appears here.
            if (m_currentCategory == PartDesc.ShopCategory.CaseParts && m_forCase != null && m_forCase.m_computer.m_status.jobID != 0)
            {
                instances = instances.Where(x => x.GetPart().m_shopCategory == m_currentCategory ||
                                            x.GetJobId() == m_forCase.m_computer.m_status.jobID);
            }
            else if (s_peripheralCategories.Contains(m_currentCategory))
            {
                instances = instances.Where(x => x.GetPart().m_shopCategory == m_currentCategory && IsPeripheralCompatible(x));
            }
            else
            {
                instances = instances.Where(x => x.GetPart().m_shopCategory == m_currentCategory);
            }
        }
        else
        {
            // The All category lists everything except Misc items.
            instances = instances.Where(x => x.GetPart().m_shopCategory != PartDesc.ShopCategory.Misc);
        }

        // Checked before the fits-PC filter, so an empty category can be told apart from one where
        // nothing fits.
        m_noneOfType = !instances.Any();

        // Filter out incompatible items if "Show parts that fit current PC only" is toggled.
        if (caseSpecificOnly.isOn && m_forCase != null)
        {
            // Receives the incompatibility reason, which is ignored here.
            string dontCare = null;

            if (m_currentCategory == PartDesc.ShopCategory.CaseParts)
            {
                // In CaseParts, an item tied to any job skips the compatibility check.
                instances = instances.Where(x => x.GetJobId() != 0 ||
                                                 m_forCase.GetCompatiblity(x.GetPart(), ref dontCare) == Compatibility.COMPATIBLE);
            }
            else
            {
                // For a case on a job with, say, two items for that job and five with no job, only
                // the two job items are listed. If there are no items for the job, only the no-job
                // items are listed. Items for other jobs never appear here, and the compatibility
                // check runs after this step.
                if (m_forCase.m_computer.m_status.jobID != 0)
                {
                    // Show all job items if any exist.
                    IEnumerable<PartInstance> jobInstances = instances.Where(x => x.GetJobId() == m_forCase.m_computer.m_status.jobID);
                    if (jobInstances.Count() != 0)
                    {
                        instances = jobInstances;
                    }
                    else
                    {
                        instances = instances.Where(x => x.GetJobId() == 0);
                    }
                }
                else
                {
                    instances = instances.Where(x => x.GetJobId() == 0);
                }


                instances = instances.Where(x => m_forCase.GetCompatiblity(x.GetPart(), ref dontCare) == Compatibility.COMPATIBLE);
            }
        }

        // Evaluated before programs and tool upgrades are removed and before the search and filter
        // steps.
        m_noneAfterFitsPC = !instances.Any();

        // filter out programs and tool/time upgrades
        instances = instances.Where(x => x.GetPart().m_type != PartDesc.Type.PROGRAM && x.GetPart().m_type != PartDesc.Type.TOOL_UPGRADE);

        // Search Filters.

        // Repopulate the SearchFiltersPanel with parts of the selected category.
        // This ensures any hidden filters are removed and any stale filters are removed.
        if (refreshSearchFilters)
        {
            // Active filters are copied before the clear, the options are rebuilt from the current
            // items, and the copied filters are re-activated wherever they still exist.
            // CategoryButtonClicked clears the filters beforehand, so no active filters carry over
            // to a new category.
            SearchFilters searchFilters = new SearchFilters();
            searchFilters.AddFiltersFrom(m_searchFiltersPanel.SearchFilters, SearchFilters.AddFiltersFlags.ActiveFilters);

            m_searchFiltersPanel.SearchFilters.Clear();

            foreach (PartInstance partInstance in instances)
            {
                m_searchFiltersPanel.SearchFilters.AddFiltersFromPartInstance(partInstance);
            }

            m_searchFiltersPanel.SearchFilters.SetFiltersActiveAsIn(searchFilters);
            m_searchFiltersPanel.DisplayFilters(instances);
            m_searchFiltersButton.Refresh();
        }

        // Only display parts that match the search text.
        if (searchTerm.Length > 0)
        {
            // Applied after filter regeneration, so the filter panel reflects the category rather
            // than the search text.
            instances = instances.Where(x => x.GetPart().MatchSearch(searchTerm));
        }

        // Only display parts that match the search filters.
        if (m_searchFiltersPanel.SearchFilters.ContainsActiveFilters)
        {
            instances = instances.Where(x => m_searchFiltersPanel.SearchFilters.IncludesPart(x));
        }

        // We are going to create them gradually so as to not block the main thread.
        // Start CoCreateItems coroutine to create those that have been queued.
        m_itemsPendingCreation.Clear();
        // AddRange evaluates the query once and stores the results for the coroutine.
        m_itemsPendingCreation.AddRange(instances);

        // UpdateInventory reads m_currentCategory itself, not the argument passed here.
        UpdateInventory(m_currentCategory);
    }

    public bool IsPeripheralCompatible(PartInstance part)
    {
        bool compatible = true;

        if (m_forPeripheralSlot)
        {
            compatible = m_forPeripheralSlot.IsCompatible(part);
        }

        return compatible;
    }

    /// <summary>
    /// With items queued, clears the message, computes the job-item flag and restarts creation at
    /// index 0. With nothing queued, the message falls back in order: an empty category, then
    /// nothing fitting the PC, then no search match. The last case also covers lists emptied only
    /// by the search filters.
    /// </summary>
    public void UpdateInventory(PartDesc.ShopCategory type)
    {
        if (m_itemsPendingCreation.Count > 0)
        {
            // We are still creating stuff...
            message.text = string.Empty;

            m_anyJobItems = false;

            // The job-item flag stays false in CaseParts and when there is no case or no job.
            if (m_forCase != null && m_forCase.m_computer.m_status.jobID != 0 && m_currentCategory != PartDesc.ShopCategory.CaseParts)
            {
                m_anyJobItems = m_itemsPendingCreation.Any(x => x.GetJobId() == m_forCase.m_computer.m_status.jobID);
            }

            // First item
            m_nextItemToCreate = 0;
        }
        else if (m_noneOfType)
        {
            message.text = ScriptLocalization.Inventory.No_Items;
        }
        else if (m_noneAfterFitsPC)
        {
            message.text = ScriptLocalization.Inventory.No_Items_Fit;
        }
        else
        {
            message.text = string.Format(ScriptLocalization.Inventory.No_Items_Search, searchBar.text);
        }
    }

    /// <summary>
    /// Runs once per frame for as long as the coroutine is alive, creating up to five displays.
    /// With 12 queued items, frames create items 0–4, 5–9 and 10–11, and later frames create
    /// nothing. Navigation is refreshed only on the first and last batch; a queue of three items is
    /// both. With an empty queue, both flags are false.
    /// </summary>
    IEnumerator CoCreateItems()
    {
        CustomNavigation contentNavigation = m_itemList.content.GetComponent<CustomNavigation>();
        while (true)
        {
            bool isFirstBatch = (m_itemsPendingCreation.Count > 0) && (m_nextItemToCreate == 0);

            // If the queue shrinks to empty, stopAtItem becomes 0 and nothing is created, even if
            // m_nextItemToCreate is still large.
            int stopAtItem = Mathf.Min(m_nextItemToCreate + 5, m_itemsPendingCreation.Count);
            bool isLastBatch = (stopAtItem == m_itemsPendingCreation.Count) && (m_nextItemToCreate < stopAtItem);

            while (m_nextItemToCreate < stopAtItem)
            {
                GameObject item = Instantiate(itemDisplayPrefab, m_itemList.content);
                displayItems.Add(item);

                ItemDisplay display = item.GetComponent<ItemDisplay>();
                display.Init(m_itemsPendingCreation[m_nextItemToCreate], m_forCase, m_anyJobItems, m_forPeripheralSlot);
                ++m_nextItemToCreate;
            }

            if (isFirstBatch || isLastBatch)
            {
                if (contentNavigation != null)
                {
                    contentNavigation.UpdateNavigation();
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Creates one button per category in array order, so a button's sibling index matches its
    /// index in m_currentCategories, which CategoryButtonClicked relies on.
    /// </summary>
    void InitCategories()
    {
        categories.DestroyAllChildren();

        foreach (PartDesc.ShopCategory category in m_currentCategories)
        {
            Button button = Instantiate(categoryButtonPrefab, categories);
            button.onClick.AddListener(() => { CategoryButtonClicked(button); });

            ShopCategoryIcon icon = button.GetComponentInChildren<ShopCategoryIcon>();
            if (icon)
            {
                icon.SetCategory(category);
            }

            Text text = button.GetComponentInChildren<Text>();
            text.text = ("ShopApp/" + category).Localized();

            // The current category's button is disabled, marking it as selected.
            button.interactable = category != m_currentCategory; // Part category chosen by default is "All parts" so its category button must be disabled

            // Don't show this category in freebuild, or when we are in partial spec'ing mode
            if (category == PartDesc.ShopCategory.CaseParts && (m_forCase == null))
            {
                button.gameObject.SetActive(false);
            }

            // If this is the All category, but we haven't got the entire parts available (due to partial spec'ing)
            if (category == PartDesc.ShopCategory.All)
            {
                // All is shown only in freebuild when no case is targeted.
                if (GameController.Get().m_gameMode != GameMode.FREEBUILD || m_forCase != null)
                {
                    button.gameObject.SetActive(false);
                }
            }

            // When filling a peripheral slot, only that slot's category button stays visible.
            if (s_peripheralCategories.Contains(category) && m_forPeripheralSlot != null)
            {
                if (category != m_forPeripheralSlot.ShopCategory)
                {
                    button.gameObject.SetActive(false);
                }
            }
        }
    }

    IEnumerator AfterAFrame(System.Action act)
    {
        yield return new WaitForEndOfFrame();
        act();
    }

    /// <summary>
    /// Switches category within the current group and keeps the current tab. The sibling index
    /// picks the category from m_currentCategories.
    /// </summary>
    public void CategoryButtonClicked(Button button)
    {
        int index = button.transform.GetSiblingIndex();

        // Enable the other buttons and disable this one.
        foreach (Transform child in categories)
        {
            Button b = child.GetComponent<Button>();
            b.interactable = button != b;
        }

        m_currentCategory = m_currentCategories[index];

        // Because categories are changing, remove all search filters; this includes hidden filters.
        m_searchFiltersPanel.SearchFilters.Clear();
        m_searchFiltersPanel.CollapseAllCategories();

        ConstructInventory(true);
        m_searchFiltersPanel.ScrollToTop();
    }

    /// <summary>
    /// Replaces the list with a detail page showing the part's icon, its localized name and its
    /// long spec. Freebuild hides selling. Other modes enable the sell button and show the price
    /// only if the item can be sold, though the price text is always set.
    /// </summary>
    public void ShowItemInfo(PartInstance pi)
    {
        ShowInventoryPage(false);

        m_currentInfoItem = pi;

        m_infoImage.sprite = PartsDatabase.GetProductIcon(pi.GetPart());

        PartDesc partDesc = pi.GetPart();
        m_infoText.text = ("PartDesc/" + partDesc.m_id).Localized() + "\n\n" + partDesc.m_uiLongSpec;

        if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
        {
            m_infoSell.gameObject.SetActive(false);
            m_infoPrice.gameObject.SetActive(false);
        }
        else
        {
            m_infoSell.interactable = pi.CanSell();
            m_infoPrice.gameObject.SetActive(pi.CanSell());
            m_infoPrice.text = pi.GetResaleValue().ToCash();
        }

    }

    public void LeaveItemInfo()
    {
        // Rebuilding also switches from the detail page back to the list page.
        ConstructInventory(false);
    }

    /// <summary>
    /// Acts on the item last passed to ShowItemInfo. Cash is added before the item is removed, and
    /// the search filters are refreshed because the sold part may have been the only source of a
    /// filter option.
    /// </summary>
    public void SellItem()
    {
        CareerStatus.Get().AddCash(m_currentInfoItem.GetResaleValue());
        CareerStatus.Get().RemoveItemFromInventory(m_currentInfoItem);
        ConstructInventory(true);
    }





    public void OnParts()
    {
        SetCategory(s_partCategories[0]);
    }

    public void OnWaterCooling()
    {
        SetCategory(s_waterCategories[0]);
    }

    public void OnPeripherals()
    {
        // Opens the first peripheral category, which is Monitors when that category was included
        // at type initialisation and Keyboards otherwise.
        SetCategory(s_peripheralCategories[0]);
    }


}
