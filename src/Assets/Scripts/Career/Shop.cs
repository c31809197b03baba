/*
 * Runs an in-game parts shop screen. It builds the category buttons and a landing grid of category
 * tiles, then filters and sorts the parts catalogue into an item list. It keeps a trolley loaded
 * from career status and turns it into checkout rows, a running total and finally a purchase.
 * Every screen is a GameObject listed in m_pages, and ShowGameObject activates at most one of
 * them, so all navigation goes through it. Start reads the shop id and categories that Init
 * stores, and UpdateCost must follow any change to the trolley or the delivery option, because
 * OnBuy spends the total it last computed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Values index the sort drop-down options in order; COUNT sets how many options Start adds and
    /// is otherwise handled like RELEVANCE.
    /// </summary>
    private enum SortBy
    {
        RELEVANCE,
        PRICE_ASCENDING,
        PRICE_DESCENDING,
        COUNT
    }

    /// <summary>
    /// Set by Init; chooses which trolley Start loads from career status and turns on the monitor
    /// filtering that applies only to the peripheral shop.
    /// </summary>
    private PartDesc.ShopID             m_shopID;
    public Transform                    m_categories;                         // creates all the categories.
    public ShopCategory                 m_categoryPrefab;                     // prefab entry to insert into the category list

    public Text                         m_cartPrice;                          // update price display when buying.
    public ShopItemList                 m_itemList;                           // list all items in the stock of course
    public Text                         m_trolleyContents;                    // update item count when stuff is added to your trolley
    public ScrollRect                   m_checkoutList;                       // checkout item list
    public CheckoutRow                  m_checkoutRowPrefab;                  // checkout information to buy things with
    public CheckoutDeliveryRow          m_checkoutDeliveryRowPrefab;          // delivery component of the check out
    public CheckoutFinalRow             m_checkoutFinalRowPrefab;             // final component of the checkout
    public Text                         m_location;                           // updates with where you are in the shop (like a breadcrumb menu)
    public Text                         m_message;                            // status message you get in your shop
    public ShopItem                     m_shopItemPage;                       // page for items
    /// <summary>
    /// Records whether the checkout was visible when an item page opened, so OnBack can rebuild the
    /// checkout instead of returning to the item list.
    /// </summary>
    private bool                        m_returnToCheckout;                   // returning to checkout after viewing item page

    public GameObject                   m_filterOptions;                      // container for filter and sort options

    public Dropdown                     m_sortBy;                             // sort drop down
    public SearchFiltersButton          m_searchFiltersButton;                // Filter options button
    public SearchFiltersPanel           m_searchFiltersPanel;                 // Filter options popup panel.
    public Transform                    m_searchFiltersPanelBlocker;          // Search filters panel full screen transparent button to exit panel
    public InputField                   m_searchInResults;                    // input field to search in results

    public GameObject                   m_landingPage;                        // landing page for search
    public InputField                   m_searchStore;                        // user will search store here
    public Button                       m_searchButton;                       // search button
    public ScrollRect                   m_landingCategories;                  // scroll cons extra just to be safe
    public ShopLandingCategory          m_landingCategoryPrefab;              //landing categories component
    public bool                         m_forceSameDay;                       // no delivery and force same day

    /// <summary>
    /// Last free-postage state applied to the cost, so Update recomputes the cost only when the
    /// cheat flips.
    /// </summary>
    private bool                        m_showingFreePostage;

    /// <summary>
    /// Cell heights used by ConstructItems for the Case and Cables categories; every other category
    /// uses the default height captured in Start.
    /// </summary>
    public float                        m_cablesItemHeight;
    public float                        m_casesItemHeight;

    private PartDesc.ShopCategory[]     m_shopCategories;
    private FauxCategoryPage[]          m_fauxCategories;
    /// <summary>
    /// May hold the same entry several times; each occurrence adds its cost once and counts once in
    /// the cart display.
    /// </summary>
    private List<ShopEntry>             m_trolley;
    private CheckoutDeliveryRow         m_deliveryRow;
    private CheckoutFinalRow            m_finalRow;
    private DeliveryOption              m_delivery;
    /// <summary>
    /// Written only by UpdateCost, including delivery when any trolley part is not delivered
    /// immediately; OnBuy spends exactly this amount.
    /// </summary>
    private int                         m_checkoutTotal;
    /// <summary>
    /// Grid cell height captured in Start before any category override, so it can be restored for
    /// ordinary categories.
    /// </summary>
    private float                       m_scrollItemDefaultSize;
    /// <summary>
    /// Re-entrancy guard: a ConstructItems call made while one is already running returns at once
    /// and is dropped, not queued.
    /// </summary>
    private bool                        m_suppressConstruct = false;

    private UnityEngine.UI.GridLayoutGroup m_scrollItemGrid;

    /// <summary>
    /// Rows instantiated by ConstructCheckout; ClearItems destroys them and empties the list.
    /// </summary>
    private List<Component>             m_checkoutRows      = new List<Component>();    // checkout rows
    /// <summary>
    /// Lazily filled cache of shop entries, built once by GetPartsForSale.
    /// </summary>
    private List<ShopEntry>             m_partsForSale      = new List<ShopEntry>();
    /// <summary>
    /// Every object treated as a full-screen page, so ShowGameObject can hide all but one.
    /// </summary>
    private List<GameObject>            m_pages             = new List<GameObject>();

    private PartDesc.ShopCategory       m_type              = PartDesc.ShopCategory.All;
    private string                      m_manufacturer      = string.Empty;
    private string                      m_searchString      = string.Empty;

    public void AddItem( ShopEntry entry )
    {
        // One-time purchase parts may appear only once, matched by part id; a second add is
        // ignored without any message.
        if( entry.m_part.IsOneTimePurchase() && m_trolley.Any( x => x.m_part.m_id == entry.m_part.m_id ) )
        {
            return;
        }

        m_trolley.Add( entry );

        UpdateTrolley();
    }

    public void RemoveItem( ShopEntry part )
    {
        // List.Remove drops only the first matching occurrence, so one of several copies stays
        // behind.
        m_trolley.Remove( part );

        UpdateTrolley();

        // The checkout is rebuilt only when no copy of this entry remains. For example, with the
        // entry in the trolley twice, one removal leaves a count of 1 and no rebuild.
        if( m_trolley.Count( x => x == part ) == 0 )
        {
            OnCheckout();
        }
    }

    /// <summary>
    /// Stores the shop's identity and categories, and adopts the faux category pages as extra
    /// full-screen pages.
    /// </summary>
    public void Init( PartDesc.ShopID shopID, PartDesc.ShopCategory[] categories, FauxCategoryPage[] fauxCategories )
    {
        m_shopID = shopID;
        m_shopCategories = categories;
        m_fauxCategories = fauxCategories;
        // Faux pages join m_pages so ShowGameObject hides and shows them like the built-in pages;
        // they are reparented under the shop and start hidden.
        m_pages.AddRange( fauxCategories.Select( x => x.gameObject ) );
        foreach( var page in m_pages )
        {
            page.transform.SetParent( transform );
            page.SetActive( false );
        }
    }

    /// <summary>
    /// Registers the five built-in pages that ShowGameObject switches between.
    /// </summary>
    void Awake()
    {
        m_pages.Add( m_message.gameObject );
        m_pages.Add( m_checkoutList.gameObject );
        m_pages.Add( m_itemList.gameObject );
        m_pages.Add( m_shopItemPage.gameObject );
        m_pages.Add( m_landingPage );
    }

    /// <summary>
    /// Wires up the UI. The trolley and a delivery option are set before UpdateTrolley and
    /// UpdateCost run, because UpdateCost reads both.
    /// </summary>
    void Start()
    {
        // add the search category to the top of the category list.
        AddCategory(I2.Loc.ScriptLocalization.ShopApp.SEARCH_RESULTS, PartDesc.ShopCategory.All);

        // Add the derived shop categories into the category list.
        foreach( PartDesc.ShopCategory r in m_shopCategories )
        {
            // An empty name makes AddCategory build a localised name from the category itself.
            AddCategory( string.Empty, r );
        }

        // A default is chosen only when no option is set yet; in the arena the arena option
        // replaces the standard one.
        if( m_delivery == null )
        {
            m_delivery = CareerConstants.s_delivery2;

            if( DLCUseArenaDeliveryOptions() )
            {
                // Writes the arena cost into the shared static option before it is selected.
                CareerConstants.s_delivery3.m_cost = ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Constants.ArenaDeliveryCost;
                m_delivery = GetDefaultDeliveryOption();
            }
        }

        // add the sort by options to the drop-down
        m_sortBy.AddOptions( Enumerable.Range( 0, (int)SortBy.COUNT ).Select( x => ( "ShopApp/" + ( (SortBy)x ).ToString() ).Localized() ).ToList() );
        // Changing the sort keeps the current filter list; a filter change rebuilds that list with
        // true, keeping the filters that were active.
        m_sortBy.onValueChanged.AddListener( ( x ) => { ConstructItems( false ); } );

        // Add a listener for search filters change events
        m_searchFiltersPanel.onFiltersChanged.AddListener( () => { ConstructItems( true ); } );
        m_searchFiltersButton.Panel = m_searchFiltersPanel;
        m_searchFiltersButton.PanelBlocker = m_searchFiltersPanelBlocker;

        // add a listener for the search in results input field
        m_searchInResults.onValueChanged.AddListener( ( x ) => { ConstructItems( false ); } );

        // The trolley comes from career status per shop id; every later trolley operation uses
        // this list.
        m_trolley = CareerStatus.Get().GetShopTrolley( m_shopID );
        UpdateTrolley();
        UpdateCost();

        // search for the only store we have.
        m_searchStore.onEndEdit.AddListener( delegate ( string val ) { OnSearch(); } );

        // listen to the search button click
        m_searchButton.onClick.AddListener( () => { OnSearch(); } );

        // Stock and inventory changes refresh the counts on visible items; OnDestroy removes these
        // handlers from the static events.
        CareerStatus.s_onStockChange += OnStockChange;
        CareerStatus.s_onInventoryUpdated += OnStockChange;
        m_itemList.OnFinishedCreatingItems += OnStockChange;

        ShowLandingPage();

        // The grid's default cell height is read here and restored by ConstructItems for
        // categories without a custom height.
        m_scrollItemGrid = m_itemList.m_itemList.content.GetComponent<GridLayoutGroup>();
        m_scrollItemDefaultSize = m_scrollItemGrid.cellSize.y;

        m_itemList.InitPool();
    }

    void OnDestroy()
    {
        CareerStatus.s_onStockChange -= OnStockChange;
        CareerStatus.s_onInventoryUpdated -= OnStockChange;
        m_itemList.OnFinishedCreatingItems -= OnStockChange;
    }

    // a category button to filter what we want in X categories.
    private void AddCategory( string name, PartDesc.ShopCategory type )
    {
        // An empty name is replaced by the "ShopApp/<category>" localisation term.
        if( name == string.Empty )
        {
            name = ( "ShopApp/" + type ).Localized();
        }

        ShopCategory cat = Instantiate( m_categoryPrefab, m_categories );
        cat.Init( name, type, string.Empty );
    }

    void Update()
    {
        if( GameController.IsEsportsDLC() )
        {
            // Polled every frame in the DLC only, so toggling free postage updates the displayed
            // total without a trolley change.
            bool showFreeShipping = FreeDeliveryCheatEnabled();

            if( m_showingFreePostage != showFreeShipping )
            {
                m_showingFreePostage = showFreeShipping;
                UpdateCost();
            }
        }
    }

    // get the list of parts available through the shop
    public IEnumerable<ShopEntry> GetPartsForSale()
    {
        // Built only on the first call. It includes parts marked in-shop that are not variants of
        // another part, and the cached entries are reused afterwards.
        if( m_partsForSale.Count == 0 )
        {
            foreach( var part in PartsDatabase.GetAllParts().Where( x => x.m_inShop == true && string.IsNullOrEmpty( x.m_variantOf ) ) )
            {
                m_partsForSale.Add( new ShopEntry( part ) );
            }
        }
        return m_partsForSale;
    }

    /// <summary>
    /// Selects a category button. The clicked button is highlighted, and so is any top-level button
    /// (one with no manufacturer) of the same part type. Clicking a manufacturer sub-button under a
    /// type therefore highlights both that sub-button and the type's main button.
    /// </summary>
    public void OnSelectCategory( ShopCategory cat )
    {
        m_type = cat.GetPartType();
        m_manufacturer = cat.GetManufacturer();
        // Filters are cleared before the rebuild so that filters from the previous category don't
        // carry over.
        m_searchFiltersPanel.SearchFilters.Clear();
        m_searchFiltersPanel.CollapseAllCategories();
        ConstructItems( true );
        m_searchFiltersPanel.ScrollToTop();
        for( int i = 0; i < m_categories.childCount; ++i )
        {
            ShopCategory c = m_categories.GetChild( i ).GetComponent<ShopCategory>();
            c.SetSelected( c == cat || ( c.GetManufacturer() == string.Empty && c.GetPartType() == cat.GetPartType() ) );
        }
    }

    /// <summary>
    /// Enum overload: it clears the manufacturer and highlights only the top-level buttons of that
    /// type.
    /// </summary>
    public void OnSelectCategory( PartDesc.ShopCategory cat )
    {
        m_type = cat;
        m_manufacturer = string.Empty;
        m_searchFiltersPanel.SearchFilters.Clear();
        m_searchFiltersPanel.CollapseAllCategories();
        ConstructItems( true );
        m_searchFiltersPanel.ScrollToTop();
        for( int i = 0; i < m_categories.childCount; ++i )
        {
            ShopCategory c = m_categories.GetChild( i ).GetComponent<ShopCategory>();
            c.SetSelected( c.GetManufacturer() == string.Empty && c.GetPartType() == cat );
        }
    }

    public void ContractAllCategories()
    {
        for( int i = 0; i < m_categories.childCount; ++i )
        {
            ShopCategory c = m_categories.GetChild( i ).GetComponent<ShopCategory>();
            c.Contract();
            c.SetSelected( false );
        }
    }

    /// <summary>
    /// Also forgets the delivery and final rows, so UpdateCost skips them until ConstructCheckout
    /// creates new ones.
    /// </summary>
    private void ClearItems()
    {
        m_itemList.Clear();

        foreach( var row in m_checkoutRows )
        {
            Destroy( row.gameObject );
        }
        m_checkoutRows.Clear();
        m_finalRow = null;
        m_deliveryRow = null;
    }

    /// <summary>
    /// Rebuilds the item list. It narrows the parts by the search text, sorts them, filters by
    /// category and stage, rebuilds the filter options if asked, and applies the in-results search
    /// and active filters. It then adds the survivors and shows the list, or a message when the
    /// category is empty.
    /// </summary>
    private void ConstructItems( bool refreshSearchFilters )
    {
        if( m_suppressConstruct )
        {
            return;
        }
        m_suppressConstruct = true;
        // Counts inventory instances per part id, so each shown entry can display how many the
        // player owns.
        Dictionary<string, int> countMap = new Dictionary<string, int>();
        foreach( var task in CareerStatus.Get().GetInventory() )
        {
            if( !countMap.ContainsKey( task.GetPartId() ) )
                countMap[task.GetPartId()] = 0;
            countMap[task.GetPartId()]++;
        }

        IEnumerable<ShopEntry> parts = GetPartsForSale();
        // The store-wide search text applies only to the All category, which is the search results
        // view; other categories ignore it.
        if( m_type == PartDesc.ShopCategory.All && !string.IsNullOrEmpty( m_searchString ) )
        {
            parts = parts.Where( x => x.m_part.MatchSearch( m_searchString ) );

            if( m_shopID == PartDesc.ShopID.PeripheralShop )
            {
                // In the peripheral shop, monitors are left out of search results unless a monitor
                // swap is active.
                parts = parts.Where( x => PCBS.WorkshopManager.IsMonitorSwapActive || x.m_part.m_type != PartDesc.Type.Monitors );
            }
        }

        SetLocation( m_type.ToString(), false );

        // RELEVANCE and COUNT keep the database order.
        switch( (SortBy)m_sortBy.value )
        {
            case SortBy.RELEVANCE:
            case SortBy.COUNT:
                break;
            case SortBy.PRICE_ASCENDING:
                parts = parts.OrderBy( x => x.m_cost );
                break;
            case SortBy.PRICE_DESCENDING:
                parts = parts.OrderByDescending( x => x.m_cost );
                break;
        }

        // Cases and cables get their own cell heights; every other category gets the default from
        // Start.
        m_scrollItemGrid.cellSize = m_scrollItemGrid.cellSize.WithY(
            m_type == PartDesc.ShopCategory.Case ? m_casesItemHeight : m_type == PartDesc.ShopCategory.Cables ? m_cablesItemHeight : m_scrollItemDefaultSize
        );

        // Set once a part passes the category and stage checks, before the in-results search and
        // filters are applied. The empty message therefore appears only when the category itself
        // has nothing, not when a narrowing search or filter empties the list.
        bool somethingShown = false;
        ClearItems();

        // Active filters are snapshotted, the filter set is rebuilt from the shown parts, and the
        // snapshot is reapplied below, so filters that still exist stay on.
        SearchFilters filtersBeforeRefreshing = null;
        if( refreshSearchFilters )
        {
            filtersBeforeRefreshing = new SearchFilters();
            filtersBeforeRefreshing.AddFiltersFrom( m_searchFiltersPanel.SearchFilters,
                                                    SearchFilters.AddFiltersFlags.ActiveFilters );

            m_searchFiltersPanel.SearchFilters.Clear();
        }

        List<ShopEntry> shopEntriesToAdd = new List<ShopEntry>();
        List<ShopEntry> allShopEntries   = ( refreshSearchFilters ? new List<ShopEntry>() : null );

        foreach( var item in parts )
        {
            if( ShowItem( item.m_part ) )
            {
                if( item.m_part.MatchSearch( m_searchInResults.text ) )
                {
                    // Inventory counts are set only on entries that will be shown.
                    item.m_inventory = ( !countMap.ContainsKey( item.m_part.m_id ) ? 0 : countMap[item.m_part.m_id] );
                    shopEntriesToAdd.Add( item );
                }

                if( refreshSearchFilters )
                {
                    allShopEntries.Add( item );
                    // Filter options come from every part passing ShowItem, regardless of the
                    // in-results text, so typing in that box doesn't shrink the filter choices.
                    m_searchFiltersPanel.SearchFilters.AddFiltersFromPartDesc( item.m_part );
                }

                somethingShown = true;
            }
        }

        if( refreshSearchFilters )
        {
            m_searchFiltersPanel.SearchFilters.SetFiltersActiveAsIn( filtersBeforeRefreshing );
            List<PartDesc> allParts = allShopEntries.Select( x => x.m_part ).ToList();

            m_searchFiltersPanel.DisplayFilters( allParts );
            m_searchFiltersButton.Refresh();
        }

        // Search filters may have been activated/deactivated above
        // Remove items that are not included by the filters any more
        shopEntriesToAdd.RemoveAll( x => !m_searchFiltersPanel.SearchFilters.IncludesPart( x.m_part ) );

        foreach( var item in shopEntriesToAdd )
        {
            m_itemList.Add( item );
        }

        ShowGameObject( m_itemList.gameObject );
        if( !somethingShown )
        {
            // The message replaces the item list just shown, since ShowMessage activates a
            // different page.
            ShowMessage( I2.Loc.ScriptLocalization.ShopApp.NOTHING_IN_CATEGORY );
        }

        m_suppressConstruct = false;
    }

    /// <summary>
    /// Refreshes owned counts on the items already listed, without rebuilding the list.
    /// </summary>
    void UpdateCurrentStock()
    {
        Dictionary<string, int> countMap = new Dictionary<string, int>();
        foreach( var task in CareerStatus.Get().GetInventory() )
        {
            if( !countMap.ContainsKey( task.GetPartId() ) )
                countMap[task.GetPartId()] = 0;
            countMap[task.GetPartId()]++;
        }

        foreach( var item in m_itemList.ShopItems )
        {
            item.UpdateInventory( !countMap.ContainsKey( item.Entry.m_part.m_id ) ? 0 : countMap[item.Entry.m_part.m_id] );
        }
    }

    // only show the item in the stock list if it meets stage criteria and manufacturer criteria
    private bool ShowItem( PartDesc part )
    {
        // A specific category must match exactly; All accepts only the categories this shop was
        // given.
        if( m_type != PartDesc.ShopCategory.All && part.m_shopCategory != m_type ) return false;
        if( m_type == PartDesc.ShopCategory.All && !m_shopCategories.Contains( part.m_shopCategory ) ) return false;
        if( m_manufacturer != string.Empty && part.m_manufacturer != m_manufacturer ) return false;
        // Stage and unlock availability is decided by career status.
        if( !CareerStatus.Get().IsAvailableInShop(part) ) return false;

        // Certain part ids are hidden by id: one unless a swap is active, and three more in the
        // DLC.
        if( part.m_id == "PERIPHERALSHOP" && !PCBS.WorkshopManager.IsSwapActive ) return false;

        if( GameController.IsEsportsDLC() )
        {
            if( part.m_id == "BONGLE" || part.m_id == "PCBAY" || part.m_id == "MARKET" ) return false;
        }

        return true;
    }

    private bool FilterIncludesItem( PartDesc part )
    {
        // True only when the part passes the active filters and matches the in-results search
        // text.
        bool show = false;
        if( m_searchFiltersPanel.SearchFilters.IncludesPart( part ) &&
            part.MatchSearch( m_searchInResults.text ) )
        {
            show = true;
        }
        return show;
    }

    private void ShowMessage( string message )
    {
        m_message.text = message;
        ShowGameObject( m_message.gameObject );
        ContractAllCategories();
    }

    public void ShowItemPage( ShopEntry part )
    {
        // Must be read before ShowGameObject hides the checkout.
        m_returnToCheckout = m_checkoutList.gameObject.activeSelf;
        ShowGameObject( m_shopItemPage.gameObject );
        m_shopItemPage.Init( part );
    }

    public void ShowItemList()
    {
        ShowGameObject( m_itemList.gameObject );
    }

    // deactivates all objects pretending to be full screen pages
    private void ShowGameObject( GameObject go )
    {
        foreach( var page in m_pages )
        {
            page.SetActive( go == page );
        }
        // Sort and filter controls are visible only on the item list page.
        m_filterOptions.SetActive( go == m_itemList.gameObject );
    }

    public void ShowExtraPage( string name, GameObject page )
    {
        ShowGameObject( page );
        // Moves the page to the top of the sibling order so it draws above the other pages; its
        // name is passed as a full localisation term.
        page.transform.SetAsLastSibling();
        SetLocation( name, true );
    }

    /// <summary>
    /// Rebuilds the landing page's category tiles and lays them out in a centred grid of four
    /// columns, then resets the breadcrumb.
    /// </summary>
    public void ShowLandingPage()
    {
        ShowGameObject( m_landingPage );
        foreach( Transform child in m_landingCategories.content )
        {
            Destroy( child.gameObject );
        }

        // Each tile index i maps to a row y and a column x. A category that is skipped still uses
        // its index, so its grid cell stays empty.
        const int COLUMNS = 4;          // how many categories per row in landing page
        float max_height = 0;           // used to detemine the height of each row.
        // dynamically add category tickets into the landing
        for( int i = 0; i < m_shopCategories.Length + m_fauxCategories.Length; i++ )
        {
            // add a normal category
            RectTransform parent = null;
            if( i < m_shopCategories.Length )
            {
                if( m_shopCategories[i] == PartDesc.ShopCategory.Monitors && !PCBS.WorkshopManager.IsMonitorSwapActive )
                {
                    continue;
                }
                parent = AddLandingCategory( m_shopCategories[i] );
            }
            // add a faux category for the derived shop
            else
            {
                parent = AddFauxCategory( m_fauxCategories[i - m_shopCategories.Length] );
            }

            
            // where is the parent in relation to the categories?
            int y = i / COLUMNS;
            int x = i - y * COLUMNS;
            // Running maximum of the tile heights seen so far, used for row placement and the
            // final content height.
            max_height = Mathf.Max( max_height, parent.rect.height );

            // these are used to determine if it is the last row.
            float cols = System.Math.Min( m_shopCategories.Length - y * COLUMNS, COLUMNS );
            // Centres a short row. With 6 shop categories, the tile at i = 5 has y = 1 and x = 1,
            // cols = min(6 - 4, 4) = 2 and col_offset = (4 - 2) / 2 / 4 = 0.25, so its anchors
            // span 0.5 to 0.75. The count uses only shop categories, not faux ones.
            float col_offset = ( COLUMNS - cols ) / 2f / COLUMNS;

            // the panel is offset due to the number of rows we have.
            float row_offset = -5 - ( y * 10 );

            // Horizontal placement uses anchors as fractions of the width; vertical placement uses
            // offsets from the top, with 5 units of side padding and row_offset adding 10 per row
            // below a top margin of 5.
            parent.anchorMin = new Vector2( col_offset + (float)x / COLUMNS, 1 );
            parent.anchorMax = new Vector2( col_offset + (float)( x + 1 ) / COLUMNS, 1 );
            parent.offsetMin = new Vector2( 5, row_offset - ( (y + 1 ) * max_height ) );
            parent.offsetMax = new Vector2( -5, row_offset - ( y * max_height ) );
        }

        // move the content's bottom edge down to fit all the rows.
        m_landingCategories.content.offsetMin = m_landingCategories.content.offsetMin.WithY( -( ( ( m_shopCategories.Length + m_fauxCategories.Length - 1 ) / COLUMNS ) + 1 ) * ( max_height + 10 ) );

        SetLocation( string.Empty );
        // The search results category button (child 0) is disabled on the landing page; a
        // successful OnSearch enables it again.
        m_categories.GetChild( 0 ).GetComponent<Button>().interactable = false;
    }

    private RectTransform AddLandingCategory( PartDesc.ShopCategory category )
    {
        // add the button to the content
        var button = Instantiate( m_landingCategoryPrefab, m_landingCategories.content );

        // initialise the button with the category and an image.
        // using linq to show the highest value part in the category
        button.Init( category, PartsDatabase.GetAllParts().Where( x => x.m_shopCategory == category ).OrderByDescending( x => x.GetQuality() ).FirstOrDefault() );

        return button.transform as RectTransform;
    }

    private RectTransform AddFauxCategory( FauxCategoryPage category )
    {
        var button = Instantiate( m_landingCategoryPrefab, m_landingCategories.content );
        button.Init( category );
        return button.transform as RectTransform;
    }

    // set the text at the top of the screen to show where the user has been.
    private void SetLocation( string place, bool fullTerm = false )
    {
        // Builds "Home / <b>place</b>". The All category shows the results-for text only when a
        // search string exists. Other places are localised as "ShopApp/<place>" unless fullTerm is
        // set, in which case place is already the term.
        string location = I2.Loc.ScriptLocalization.ShopApp.HOME;
        if( place == PartDesc.ShopCategory.All.ToString() )
        {
            if( !string.IsNullOrEmpty( m_searchString ) )
            {
                location += " / <b>" + string.Format(I2.Loc.ScriptLocalization.ShopApp.RESULTS_FOR_STRING, m_searchString ) + "</b>";
            }
        }
        else if( !string.IsNullOrEmpty( place ) )
        {
            location += " / <b>" + ( !fullTerm ? "ShopApp/" + place : place ).Localized() + "</b>";
        }
        m_location.text = location;
    }

    public void ConstructCheckout()
    {
        // Counts the trolley per entry and sees whether any part needs delivery. It then replaces
        // the list with one row per distinct entry, a delivery row if needed and a final total
        // row, and shows the checkout page.
        ContractAllCategories();

        Tutorial.OnCheckout( m_trolley.Count );
        SetLocation("Checkout");
        // Groups repeated entries so each gets one row with its quantity.
        Dictionary<ShopEntry, int> counts = new Dictionary<ShopEntry, int>();
        bool hasDelivery = false;
        foreach( var item in m_trolley )
        {
            if( !item.m_part.ImmediateDelivery() )
            {
                hasDelivery = true;
            }

            if( counts.ContainsKey( item ) )
            {
                counts[item]++;
            }
            else
            {
                counts[item] = 1;
            }
        }

        ClearItems();
        // Clears the filters panel so no filter options stay behind on the checkout page.
        m_searchFiltersPanel.Clear();

        CheckoutRow crow = null;
        foreach( var item in counts )
        {
            crow = Instantiate( m_checkoutRowPrefab, m_checkoutList.content.transform );
            crow.Init( item.Key, item.Value );
            m_checkoutRows.Add( crow );
        }

        if( hasDelivery )
        {
            m_deliveryRow = Instantiate( m_checkoutDeliveryRowPrefab, m_checkoutList.content.transform );
            m_checkoutRows.Add( m_deliveryRow );


            // In the arena the arena delivery option is reapplied each time the checkout is built.
            if( DLCUseArenaDeliveryOptions() )
            {
                m_delivery = GetDefaultDeliveryOption();
            }
        }

        m_finalRow = Instantiate( m_checkoutFinalRowPrefab, m_checkoutList.content.transform );
        m_checkoutRows.Add( m_finalRow );
        UpdateCost();

        ShowGameObject( m_checkoutList.gameObject );
    }

    public void OnCheckout()
    {
        ConstructCheckout();
        UpdateCost();
    }

    public static bool FreeDeliveryCheatEnabled()
    {
        return GameController.IsEsportsDLC() && ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Progression.EasyModeData.FreePostage;
    }

    private void UpdateCost()
    {
        // Total = sum of entry costs + delivery, if any part needs delivery. For example, parts at
        // 100 and 250, one needing delivery at a cost of 20, give 370; with free postage they give
        // 350.
        int deliveryCost = m_delivery.m_cost;
        if( FreeDeliveryCheatEnabled() )
        {
            deliveryCost = 0;
        }

        m_checkoutTotal = m_trolley.Sum( x => x.m_cost );

        if( m_trolley.Any( x => !x.m_part.ImmediateDelivery() ) )
        {
            m_checkoutTotal += deliveryCost;
        }

        string total = m_checkoutTotal.ToCash();
        // The cart price is blank when the trolley is empty, rather than showing a zero total.
        m_cartPrice.text = m_trolley.Count <= 0 ? string.Empty : total;

        if( m_deliveryRow )
        {
            m_deliveryRow.SetDeliveryOption( m_delivery );
        }

        if( m_finalRow )
        {
            int cash = CareerStatus.Get().GetCash();
            // The final row gets the total, the player's cash and whether the trolley has anything
            // in it.
            m_finalRow.Set( total, cash.ToCash(), m_trolley.Count > 0 );
        }
    }

    public void OnSelectDelivery( DeliveryOption option )
    {
        m_delivery = option;
        UpdateCost();
    }

    // searching the store
    public void OnSearch()
    {
        // An empty search box does nothing, so the current view stays.
        if( !string.IsNullOrEmpty( m_searchStore.text ) )
        {
            m_searchString = m_searchStore.text;
            m_type = PartDesc.ShopCategory.All;
            m_manufacturer = string.Empty;
            // Counts parts visible in the All category; the match against the search text is
            // applied later, in ConstructItems.
            if( GetPartsForSale().Count( x => ShowItem( x.m_part ) ) == 0 )
            {
                ShowMessage( string.Format( I2.Loc.ScriptLocalization.ShopApp.NOTHING_FOUND, m_searchString ) );
            }
            else
            {
                m_categories.GetChild( 0 ).GetComponent<Button>().interactable = true;
                ShowGameObject( m_itemList.gameObject );
                // Child 0 is the search results category that Start adds first, with type All, so
                // this shows the search results.
                OnSelectCategory( m_categories.GetChild( 0 ).GetComponent<ShopCategory>() );
            }
        }
    }

    private void UpdateTrolley()
    {
        // Refreshes the cart label and the cost together, since every trolley change affects both.
        m_trolleyContents.text = string.Format( "{0} ({1})", I2.Loc.ScriptLocalization.ShopApp.VIEW_CART, m_trolley.Count <= 0 ? "0" : m_trolley.Count.ToString() );
        UpdateCost();
    }

    public void OnBuy()
    {
        // If the spend fails, nothing is bought and the trolley is left as it was; only the
        // failure message is shown.
        if( CareerStatus.Get().SpendCash( m_checkoutTotal, false ) )
        {
            Achievements.OnDelivery( m_trolley.Count( x => !x.m_part.ImmediateDelivery() ) );

            // Random.Range with integers excludes the maximum, so the +1 makes it inclusive: min 2
            // and max 4 give 2, 3 or 4 days. One roll applies to every delivered part in this
            // purchase.
            int workingDays = UnityEngine.Random.Range( m_delivery.m_minWorkingDays, m_delivery.m_maxWorkingDays + 1 );

            bool bought = false;
            bool peripheralBought = false;
            bool bannedFromShop = false;
            bool caseDeliveryMissed = false;
            bool missedDelivery = false;
            foreach( var shopEntry in m_trolley )
            {
                // Each part takes one of three paths: immediate parts go straight into the
                // inventory, delivered parts are scheduled when days are above zero and same-day
                // is not forced, and the rest arrive now.
                if( shopEntry.m_part.ImmediateDelivery() )
                {
                    CareerStatus.Get().AddItemToInventory( new PartInstance( shopEntry.m_part.m_id ) );

                    if( PartDesc.s_peripheralTypes.Contains( shopEntry.m_part.m_type ) )
                    {
                        peripheralBought = true;
                    }
                    else
                    {
                        bought = true;
                    }
                }
                else if( workingDays > 0 && !m_forceSameDay )
                {
                    // Flags that the delivery option's message is appended; it is set for any part
                    // that is not delivered immediately.
                    bannedFromShop = true;
                    CareerStatus.Get().MarkEverInInventory( shopEntry.m_part.m_id );
                    CareerStatus.Get().GetCalendar().ScheduleDelivery( workingDays, shopEntry.m_part.m_id, shopEntry.m_cost, true );
                }
                else
                {
                    missedDelivery = true;
                    bannedFromShop = true;

                    // force same day delivery.
                    PartInstance instance = new PartInstance( shopEntry.m_part.m_id );
                    instance.SetNew();
                    // A case is spawned into the workshop; if that fails it is rescheduled for one
                    // day and an email is sent after the loop.
                    if( shopEntry.m_part.m_type == PartDesc.Type.CASE )
                    {
                        if( !WorkshopController.Get().SpawnCase( instance ) )
                        {
                            CareerStatus.Get().GetCalendar().ScheduleDelivery( 1, shopEntry.m_part.m_id, shopEntry.m_cost, true );
                            caseDeliveryMissed = true;
                        }
                    }
                    else
                    {
                        CareerStatus.Get().AddDelivery( instance );
                    }
                }
            }

            if( caseDeliveryMissed )
            {
                CareerStatus.Get().AddEmailMessage( "MISSED_DELIVERY", "FROM_POST", string.Empty );
            }

            // The trolley is cleared only after every entry has been processed, then the label and
            // cost are refreshed.
            m_trolley.Clear();
            UpdateTrolley();

            string message = string.Empty;
            if( bought )
            {
                // Upgrade text takes precedence over the peripheral text; a blank-line separator
                // is added only when a delivery message follows.
                message += I2.Loc.ScriptLocalization.ShopApp.UpgradesApplied + ( !bannedFromShop ? string.Empty : "\n\n" );
            }
            else if( peripheralBought)
            {
                message += I2.Loc.ScriptLocalization.ShopApp.PERIPHERAL_UNLOCKED;
            }
            if( bannedFromShop )
            {
                message += (string)m_delivery.m_message;
            }

            ShowMessage( message );
            // The delivery choice resets to the default for the next purchase.
            m_delivery = GetDefaultDeliveryOption();
            SoundPlayer.Get().Play2DSound( SoundPlayer.Get().m_purchaseItemSound );

            if( GameController.IsEsportsDLC() )
            {
                if( missedDelivery )
                {
                    SoundPlayer.Get().Play2DSoundDelayed( ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Audio.m_doorBell, 2f);
                }
            }
        }
        else
        {
            ShowMessage( I2.Loc.ScriptLocalization.ShopApp.PURCHASE_FAILED );
        }
    }

    /// <summary>
    /// Picks the DLC arena option, the DLC standard option or the base-game option, updating the
    /// arena cost first.
    /// </summary>
    private DeliveryOption GetDefaultDeliveryOption()
    {
        if( GameController.IsEsportsDLC() )
        {
            if( DLCUseArenaDeliveryOptions() )
            {
                CareerConstants.s_delivery3.m_cost = ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Constants.ArenaDeliveryCost;
                return CareerConstants.s_delivery3;
            }
            else
            {
                return CareerConstants.s_delivery2;
            }
        }
        else
        {
            return CareerConstants.s_delivery1;
        }
    }

    public void OnBack()
    {
        // Returns to the checkout only when the item page was opened from it; the flag is cleared
        // so later Back presses go to the list.
        if( m_returnToCheckout )
        {
            m_returnToCheckout = false;
            ConstructCheckout();
        }
        else
        {
            ShowItemList();
        }
    }

    public void OnShowItem( ShopEntry item )
    {
        ShowItemPage( item );
    }

    public void OnBuyAction( ShopEntry item )
    {
        AddItem( item );
    }

    /// <summary>
    /// Runs for stock, inventory and item-created events, but only while the item list is visible.
    /// </summary>
    private void OnStockChange()
    {
        if( m_itemList.gameObject.activeSelf )
        {
            UpdateCurrentStock();
        }
    }

    private bool DLCUseArenaDeliveryOptions()
    {
        // True only in the DLC while its current scene is the arena.
        if( GameController.IsEsportsDLC() && ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.IsCurrentSceneTheArena() )
        {
            return true;
        }
        return false;
    }
}
