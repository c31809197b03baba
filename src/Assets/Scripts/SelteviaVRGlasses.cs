/*
 * Offers one in-world interaction on the glasses: with free hands, an option that switches the
 * game into a SelteviaVRState built from the serialized camera, canvas and this transform;
 * otherwise a prompt with no control and no action.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelteviaVRGlasses : MonoInteractable
{
    [SerializeField]
    private Camera m_vrCamera;
    [SerializeField]
    private Canvas m_vrCanvas;
    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> worldInteractions = new List<WorldInteraction>();
        if (WorkshopController.Get().AreHandsFree())
        {
            // The delegate runs only when the player picks the action.
            worldInteractions.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.GBA_ENTER_VR_SET, WorldInteraction.Control.DEFAULT, delegate ()
            {
                GameController.Get().SetCurrentState(new SelteviaVRState(m_vrCamera, m_vrCanvas, transform));
            }));
        }
        else
        {
            worldInteractions.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE, null));
        }
        return worldInteractions;
    }
}
