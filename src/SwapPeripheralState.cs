using PCBS;

// Shows the peripherals of the inventory that fit one bench slot (keyboard, mouse, mouse pad, headset, monitor).
// Picking one (ItemDisplay sets GameController.selectedItem and goes back) puts it on the slot.
public class SwapPeripheralState : State
{
    private PeripheralSlot m_slot;
    private PartInstance m_previousItem;
    private bool m_entered;

    public SwapPeripheralState(PeripheralSlot slot)
    {
        m_slot = slot;
    }

    public override GameState GetState()
    {
        return GameState.UI;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        // The bench's own current item (when entered from a bench) is given back once the swap is done.
        if (!m_entered)
        {
            m_entered = true;
            m_previousItem = ctrl.selectedItem;
            ctrl.selectedItem = null;
        }

        WorkshopUI.m_inventory.ShowInventory(null, m_slot);
        WorkshopUI.m_inventory.SetCategory(m_slot.ShopCategory);
        InputModule.SetCursorVisible(true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        ToolTips.Clear();
        WorkshopUI.m_inventory.HideInventory();
    }

    public override void OnStateDestroy()
    {
        base.OnStateDestroy();

        PartInstance chosen = ctrl.selectedItem;
        // Nothing is swapped unless the choice matches the slot's type and is compatible with it.
        if (chosen != null && chosen.GetPart().m_type == m_slot.Type && m_slot.IsCompatible(chosen))
        {
            m_slot.SwapPerif(chosen);
        }
        // The earlier selection comes back whether or not a swap happened.
        ctrl.selectedItem = m_previousItem;
    }
}
