/*
 * Halloween variant of the decoration switch: sets its id before the base Start runs and supplies
 * its own localized prompt.
 */
using System.Collections.Generic;

public class HalloweenDecorationSwitch : DecorationSwitch
{
    protected override void Start()
    {
        m_id = PCBS.DecorationID.Halloween;
        base.Start();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        return BuildInteractionPrompt(I2.Loc.ScriptLocalization.InWorldActions.CHANGE_DECORATION_HALLOWEEN);
    }
}
