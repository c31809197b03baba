/*
 * Offers one action that fires the "tInteract" trigger on the assigned animator, with the prompt
 * text formatted with partName.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class JALNOVEX_GPU_Interactable : MonoInteractable
{
    public string partName;
    public Animator GPU_Animator;

    public override List<WorldInteraction> GetInteractions()
    {

        var interactions = new List<WorldInteraction>();
        // Without an animator, no action is offered and the list is empty.
        if (GPU_Animator)
        {
            var tDesc = string.Format(ScriptLocalization.InWorldActions.JALNOVEX_GPU, partName);
            interactions.Add(new WorldInteraction(tDesc, WorldInteraction.Control.DEFAULT, () =>
            {
                GPU_Animator.SetTrigger("tInteract");
            }));

        }
        return interactions;
    }

}
