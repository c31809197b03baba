/*
 * Offers one cupboard action, chosen by what the player holds: store the carried case, open the
 * storage screen, or show a prompt with no control asking the player to drop what they hold.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class Cupboard : MonoInteractable
{
    public override List<WorldInteraction> GetInteractions()
    {
        var ctrl = WorkshopController.Get();
        var interactions = new List<WorldInteraction>();
        if (ctrl.GetCarriedCase())
        {
            ////Let player actually store any case they are holding
            interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.STORE_PC, WorldInteraction.Control.DEFAULT, () =>
            {
                ctrl.StoreCarriedCase();
            }));
        }
        else
        {
            // Reached only when no case is carried; if CanPickUp is false, only the inert drop
            // hint is offered.
            if (ctrl.CanPickUp())
            {
                interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.CUPBOARD, WorldInteraction.Control.DEFAULT, () =>
                {
                    var gameCtrl = GameController.Get();
                    // The storage list is filled before the UI state is pushed, so the screen
                    // opens with current contents.
                    WorkshopUI.m_storageUI.Populate();
                    gameCtrl.SetCurrentState(new UIState(WorkshopUI.m_storageUI.gameObject));
                    SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_cupboardOpenSounds, transform);
                }));
            }
            else
            {
                // Control NONE with a null action makes this a text-only hint that no input
                // triggers.
                interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE, null));
            }
        }
        return interactions;
    }
}
