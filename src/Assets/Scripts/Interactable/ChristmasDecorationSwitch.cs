/*
 * Christmas variant of the decoration switch: sets its id before the base Start runs and supplies
 * its own localized prompt.
 */
using I2.Loc;
using System.Collections.Generic;

public class ChristmasDecorationSwitch : DecorationSwitch
{
    protected override void Start()
    {
        m_id = PCBS.DecorationID.Christmas;
        base.Start();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        return BuildInteractionPrompt(ScriptLocalization.InWorldActions.CHANGE_DECORATION_CHRISTMAS);
    }
}
