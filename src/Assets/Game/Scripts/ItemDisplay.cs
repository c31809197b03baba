/*
 * Shows one owned part as an inventory row and decides whether it can be installed in the case
 * being worked on, with a hover tooltip that gives the reasons when it can't. Init must run first.
 * It sets the compatibility and job-ownership flags, the tooltip text, and the sell, auction and
 * price controls. The install, sell and auction handlers read those flags later. OnPointerEnter
 * and OnPointerExit toggle focus and the joystick hint icons. While the row is focused, Update
 * turns joystick presses into the same sell and auction actions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemDisplay : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Text             title;
    public Image            image;
    public Text             details;
    public Text             m_priceText;
    public ShopCategoryIcon m_shopCategoryIcon;
    public GameObject       m_selectionHighlight;
    /// <summary>
    /// Reasons are joined with newlines and shown on hover. An empty string means OnPointerEnter
    /// sets no tooltip.
    /// </summary>
    private string          m_tooltip;
    /// <summary>
    /// The prefab is cloned into m_auctionStatus only when the item already has a running auction.
    /// </summary>
    public AuctionStatus    m_auctionStatusPrefab;
    public AuctionStatus    m_auctionStatus;
    /// <summary>
    /// Set by the compatibility check, a job mismatch or a tool upgrade. For non-case parts,
    /// install is refused while this is true unless a peripheral slot accepts the item.
    /// </summary>
    private bool            m_isIncompatible = false;

    public GameObject       broken;
    public GameObject       used;
    public Text             incompatible;
    public GameObject       ownedBy;
    public Text             ownedByText;
    public Button           installBtn;
    public Button           m_sellButton;
    public Button           m_pcBayButton;
    /// <summary>
    /// True when Init got no case with a computer. This blocks installing ordinary parts.
    /// </summary>
    private bool            m_noComputer = false;
    /// <summary>
    /// False only when a peripheral slot was passed in and the part's type is one of the peripheral
    /// types.
    /// </summary>
    private bool            m_noPeripheralSlot = false;
    /// <summary>
    /// Set by pointer enter and cleared by pointer exit. Update ignores input while this is false.
    /// </summary>
    private bool            m_focused;


    private PartInstance    item;
    private GameController  ctrl;

    /// <summary>
    /// Joystick hint icons exist only while the row is hovered in joystick mode. Update also treats
    /// their presence as "this action is available".
    /// </summary>
    private GameObject       m_moreInfoIcon;
    private GameObject       m_sellIcon;


    /// <summary>
    /// A null forCase, or a case without a computer, means there is no target PC. Every part then
    /// counts as compatible, but ordinary parts can't be installed. anyJobParts makes non-job parts
    /// invalid for a PC that belongs to a job.
    /// </summary>
    public void Init(PartInstance item, Case forCase, bool anyJobParts, PeripheralSlot forPeripheralSlot)
    {
        ctrl = GameController.Get();
        m_selectionHighlight.SetActive(false);

        PartDesc part = item.GetPart();

        title.text          = part.m_uiName;
        image.sprite        = PartsDatabase.GetProductIcon(part);
        details.text        = part.m_uiLongSpec;
        this.item           = item;
        m_shopCategoryIcon.SetCategory(part.m_shopCategory);

        broken.SetActive(item.IsBroken());
        // The "used" badge appears only for non-new parts that don't belong to a job.
        used.SetActive(!item.IsNew() && item.GetJobId() == 0);

        string reason = string.Empty;

        ComputerSave     pc     = forCase == null ? null : forCase.m_computer;
        // GetCompatiblity fills reason through the ref parameter, and that reason becomes the
        // starting tooltip.
        Compatibility    comp   = pc == null ? Compatibility.COMPATIBLE : forCase.GetCompatiblity(item.GetPart(), ref reason);
        m_tooltip               = reason;

        // For case parts, this message replaces any compatibility reason when the current case
        // can't be swapped out.
        if(item.GetPart().m_type == PartDesc.Type.CASE && !CanSwitchCase())
        {
            m_tooltip = I2.Loc.ScriptLocalization.Inventory.MustDropItem;
        }

        // Set from compatibility first. The job and tool-upgrade checks below can only turn it on,
        // never off.
        m_isIncompatible        = comp != Compatibility.COMPATIBLE;

        incompatible.gameObject.SetActive(m_isIncompatible);

        // COMPATIBLE leaves the label text unchanged, because the label was hidden above.
        switch (comp)
        {
            case Compatibility.INCOMPATIBLE: incompatible.text = I2.Loc.ScriptLocalization.Inventory.Incompatible; break;
            case Compatibility.WONT_FIT: incompatible.text = I2.Loc.ScriptLocalization.Inventory.WontFit; break;
        }

        bool invalidJob = false;
        Job job         = item.GetJobId() == 0 ? null : CareerStatus.Get().GetJob(item.GetJobId());

        ownedBy.SetActive(job != null);

        if (job != null)
        {
            ownedByText.text = string.Format(I2.Loc.ScriptLocalization.Inventory.Property_Of, job.GetFrom());
        }

        // Ownership rules apply only when the target PC is tied to a job. A part from another job
        // turns the owner label red. A non-job part is rejected only when anyJobParts is set. Each
        // new reason is appended after a newline when the tooltip already has text.
        if (pc != null && pc.m_status.jobID != 0)
        {
            if (job != null)
            {
                invalidJob = item.GetJobId() != pc.m_status.jobID;

                if (invalidJob)
                {
                    ownedByText.color   = Color.red;
                    m_tooltip           += (m_tooltip.Length <= 0 ? string.Empty : "\n") + string.Format(I2.Loc.ScriptLocalization.Inventory.ForAnotherJob, job.GetFrom());
                    m_isIncompatible    = true;
                }
            }

            else if(anyJobParts)
            {
                m_tooltip           += (m_tooltip.Length <= 0 ? string.Empty : "\n") + string.Format(I2.Loc.ScriptLocalization.Inventory.NotCustomersPart);
                m_isIncompatible    = true;
            }
        }

        // A tool upgrade replaces the whole tooltip rather than appending to it, and it can never
        // be installed.
        if (item.GetPart().m_type == PartDesc.Type.TOOL_UPGRADE)
        {
            m_tooltip = I2.Loc.ScriptLocalization.Inventory.Cant_Use;
            m_isIncompatible = true;
        }

        m_noComputer        = pc == null;
        m_noPeripheralSlot  = !forPeripheralSlot || !PartDesc.s_peripheralTypes.Contains(item.GetPart().m_type);
        m_auctionStatus = null;
        
        // Free build has no economy, so selling, auctions and prices are all hidden.
        if (ctrl.m_gameMode == GameMode.FREEBUILD) 
        {
            m_sellButton.gameObject.SetActive(false);
            m_pcBayButton.gameObject.SetActive(false);
            m_priceText.gameObject.SetActive(false);
        } 
        else 
        {
            // If an auction already exists, a status widget is bound to the PC bay button.
            // Otherwise the button is labelled as an offer and starts a new auction when clicked.
            Auction auction = CareerStatus.Get().GetAuction(item);

            if(auction != null && item.CanSell())
            {
                m_auctionStatus = m_auctionStatusPrefab.Instantiate(auction, m_pcBayButton, transform);
            }
            else
            {
                m_pcBayButton.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.PCBayApp.Offer;
                m_pcBayButton.onClick.AddListener(()=> { PCBayButtonClicked(); } );
            }

            m_pcBayButton.gameObject.SetActive(item.CanSell());
            // Direct selling is hidden while an auction is running. The PC bay button and price
            // stay visible.
            m_sellButton.gameObject.SetActive(item.CanSell() && auction == null);
            m_priceText.gameObject.SetActive(item.CanSell());
            m_priceText.text = item.GetResaleValue().ToCash();

            // Until the PC bay is unlocked, its button stays hidden whatever the checks above
            // decided.
            if (!CareerStatus.Get().UnlockedPCBay())
            {
                m_pcBayButton.gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        installBtn.onClick.AddListener(() => { InstallButtonClicked(); });
        m_sellButton.onClick.AddListener(() => { SellButtonClicked(); });       
    }

    /// <summary>
    /// Joystick shortcuts. The hint icons are created only in joystick mode, so mouse users never
    /// trigger these branches.
    /// </summary>
    private void Update()
    {
        if(m_focused)
        {
            // Without an auction, the power input starts one. With an auction, it forwards to the
            // auction widget.
            if(m_moreInfoIcon && PCBSInput.m_power.IsDown())
            {
                if(m_auctionStatus == null)
                {
                    PCBayButtonClicked();
                } 

                else 
                {
                    m_auctionStatus.OnAction();
                }
            }

            if(m_sellIcon && PCBSInput.m_secondaryAction.IsDown())
            {
                SellButtonClicked();
            }
        }
    }

    /// <summary>
    /// A case can be swapped when the player is free to pick something up, or when the carried case
    /// holds an empty computer.
    /// </summary>
    bool CanSwitchCase()
    {
        WorkshopController ws = WorkshopController.Get();

        if(ws.CanPickUp()) 
        {
            return true;
        }

        Case openedCase = ws.GetCarriedCase();

        return openedCase && openedCase.m_computer.IsEmptyCase();
    }

    /// <summary>
    /// A case part replaces the carried case: any carried case is destroyed, and a new save holding
    /// only this case is picked up from storage. Any other part is handed to the controller as the
    /// selected item, and the previous state resumes.
    /// </summary>
    void InstallButtonClicked()
    {
        WorkshopController ws = WorkshopController.Get();

        if (item.GetPart().m_type == PartDesc.Type.CASE)
        {
            if (!CanSwitchCase())
            {
                return;
            }
            Case openedCase = ws.GetCarriedCase();
            if(openedCase)
            {
                GameObject.DestroyImmediate(openedCase.gameObject);
            }

            ComputerSave save = new ComputerSave();
            save.caseID       = new PartInstance(item.GetPartId());
            ws.slsys.PickupComputerFromStorage(save);

            GameController.Get().GoToPreviousState();
        }
        else if (!m_isIncompatible && !m_noComputer && m_auctionStatus == null || !m_noPeripheralSlot) 
        {
            ctrl.selectedItem = item;
            ctrl.GoToPreviousState();
        }
    }

    /// <summary>
    /// A broken item sells at once. Any other item first asks for confirmation, showing its name
    /// and resale value.
    /// </summary>
    void SellButtonClicked()
    {
        Inventory inv   = GetComponentInParent<Inventory>();

        if(item.IsBroken())
        {
            SellItem(inv, item);
        }

        else
        {
            MessageBox.Show
            (
                string.Format(I2.Loc.ScriptLocalization.Inventory.SellTitle, item.GetPart().m_uiName), 
                string.Format(I2.Loc.ScriptLocalization.Inventory.SellBody, item.GetPart().m_uiName, item.GetResaleValue().ToCash()), 
                ()=> { SellItem(inv, item); }, true
            );
        }
    }

    /// <summary>
    /// Adds the resale value before removing the item, then rebuilds the inventory list and clears
    /// the tooltip this row set.
    /// </summary>
    void SellItem(Inventory inv, PartInstance item)
    {
        CareerStatus.Get().AddCash(item.GetResaleValue());
        CareerStatus.Get().RemoveItemFromInventory(item);

        inv.ConstructInventory(true);
        SoundPlayer.Get().Play2DSound(SoundPlayer.Get().m_sellItemSound);
        ToolTips.Clear(this);
    }

    /// <summary>
    /// Starts an auction for the item and rebuilds the parent inventory so the rows reflect it.
    /// </summary>
    private void PCBayButtonClicked()
    {
        CareerStatus.Get().StartAuction(item);

        Inventory inv = GetComponentInParent<Inventory>();
        inv.ConstructInventory(false);
    }

    //hover hints;
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Shows the tooltip only when Init left a reason.
        if(!string.IsNullOrEmpty(m_tooltip)) 
        {
            ToolTips.Set(m_tooltip, this);
        }

        if(PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
        {
            InputIcon icon = CommonUI.inputIcon;

            // An icon is created only for buttons that are active, so Update's icon checks match
            // what is on screen.
            if(m_pcBayButton.IsActive())
            {
                m_moreInfoIcon = icon.Align(icon.CreateForCurrent(PCBSInput.m_power, m_pcBayButton.transform, 0.33f), 0f);
            }

            if(m_sellButton.IsActive())
            {
                m_sellIcon = icon.Align(icon.CreateForCurrent(PCBSInput.m_secondaryAction, m_sellButton.transform, 0.33f), 0f);
            }
        }

        m_selectionHighlight.SetActive(true);
        m_focused = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Destroys the hint icons so they don't outlive the hover, and resets focus so Update
        // stops polling.
        ToolTips.Clear(this);

        if(m_moreInfoIcon)
        {
            Destroy(m_moreInfoIcon.gameObject);
        }

        if(m_sellIcon)
        {
            Destroy(m_sellIcon.gameObject);
        }

        m_selectionHighlight.SetActive(false);
        m_focused = false;
    }
}
