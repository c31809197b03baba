/*
 * Opens the inventory state when used, and draws its own outline instead of the base class's
 * selection outline.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class InWorldInventory : MonoInteractable
{
    MultiOutline m_outline;

    void Awake()
    {
        if (m_interactionVisuals)
        {
            // The outline goes on the interaction visuals when they are set, otherwise on this
            // object.
            m_outline = m_interactionVisuals.AddComponent<MultiOutline>();
        }
        else
        {
            m_outline = gameObject.AddComponent<MultiOutline>();
        }
    }

    public override List<WorldInteraction> GetInteractions()
    {
        var interactions = new List<WorldInteraction>();
        interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.OPEN_INVENTORY, WorldInteraction.Control.DEFAULT, () =>
        {
            var ctrl = GameController.Get();
            ctrl.SetCurrentState(new InventoryState());
        }));

        return interactions;
    }

    public override void SetSelected(bool selected)
    {
        // Selected shows the REMOVABLE colour and deselected the OFF colour; highlighting from the
        // base class plays no part here.
        m_outline.SetColor(selected ? cakeslice.CustomOutline.REMOVABLE : cakeslice.CustomOutline.OFF);
    }
}
