using PCBS;

// Shows the inventory. With a case (working on a PC at a bench) the part picked there is handed back to the
// bench state through GameController.selectedItem (ItemDisplay sets it and goes back); without one (walking)
// the inventory is only browsed, sold from, or a new case is taken out of it.
public class InventoryState : State
{
    private Case m_case;
    private bool m_entered;

    public InventoryState(Case caseC = null)
    {
        m_case = caseC;
    }

    public override GameState GetState()
    {
        return GameState.UI;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        WorkshopUI.m_inventory.ShowInventory(m_case, null);
        InputModule.SetCursorVisible(true);

        // Tutorials are checked only on the first enter of this instance. Re-entering it only
        // reopens the inventory.
        if (!m_entered)
        {
            m_entered = true;
            if (CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.WaterShop))
            {
                ctrl.ShowTutorial(GameTutorial.CWC_INVENTORY);
            }
            // The peripherals tutorial belongs to browsing without a case, and only when workshop
            // swapping is active.
            if (m_case == null && WorkshopManager.IsSwapActive && CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.PeripheralShop))
            {
                ctrl.ShowTutorial(GameTutorial.PERIPHERALS_INVENTORY);
            }
        }
    }

    public override void Tick()
    {
        // Tutorials that are waiting get their chance to show while the inventory is open.
        ctrl.ShowWaitingTutorial();
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        // Tooltips are cleared before the inventory hides, so none are left over it.
        ToolTips.Clear();
        WorkshopUI.m_inventory.HideInventory();
    }
}
