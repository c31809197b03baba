/*
 * Interactable with no actions; GetInteractions returns null rather than an empty list.
 */
using System.Collections.Generic;

public class InteractionBlocker : MonoInteractable
{
    public override List<WorldInteraction> GetInteractions()
    {
        return null; // NOTHING
    }
}
