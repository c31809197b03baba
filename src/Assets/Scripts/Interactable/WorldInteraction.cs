/*
 * Describes one prompt: its display text, the control it is bound to and an optional action. Test
 * checks the bound input, and AddCameraControls appends display-only camera entries.
 */
using System;
using System.Collections.Generic;

public class WorldInteraction
{
    public enum Control
    {
        NONE,
        DEFAULT,
        ALTERNATIVE,
        POWER,
        HOLD_DEFAULT,
        EXIT_INTERACTION,
        ROTATE_CAMERA,
        PAN_CAMERA,
        DRAG_DEFAULT,
        HOLD_ALTERNATIVE,
        WALK_CONTROLS,
    }

    public string m_name;
    public Control m_control;
    public Action m_action;

    public WorldInteraction(string name, Control control, Action action = null)
    {
        m_name = name;
        m_control = control;
        m_action = action;
    }

    public bool Test()
    {
        // Only DEFAULT, ALTERNATIVE and POWER map to an input; every other control returns false,
        // so those entries are never triggered through Test.
        switch (m_control)
        {
            case Control.DEFAULT:
                return PCBSInput.m_action.ConsumeDown();

            case Control.ALTERNATIVE:
                return PCBSInput.m_secondaryAction.ConsumeDown();

            case Control.POWER:
                return PCBSInput.m_power.ConsumeDown();
        }
        return false;
    }

    internal static void AddCameraControls(List<WorldInteraction> interaction)
    {
        // Empty actions and controls that Test does not handle make these entries labels for the
        // camera controls.
        interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.ROTATE_CAMERA, WorldInteraction.Control.ROTATE_CAMERA, () => { }));
        interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.PAN_CAMERA, WorldInteraction.Control.PAN_CAMERA, () => { }));
    }
}
