/*
 * Base for named input actions. The constructor resolves the Rewired action's map category id and
 * registers the instance with PCBSInput, so creating one is enough to enrol it. Binding queries
 * look only at player 0, and at either the keyboard and mouse or the first joystick, depending on
 * PCBSInput's current mode. Subclasses override Update and ConsumeFrameInput, which do nothing
 * here.
 */
using PCBS;
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class InputBase
{
    protected string m_uiNameLoc;
    private int m_mapCategory;
    private bool m_redefinable;
    private CareerID m_careerID;

    protected InputBase(string uiNameLoc, bool redefinable, CareerID careerID = CareerID.Classic)
    {
        m_uiNameLoc = uiNameLoc;
        m_redefinable = redefinable;
        m_careerID = careerID;

        // Category ids are matched by name against all map categories; the last match wins, and
        // m_mapCategory stays 0 if none matches.
        string result = ReInput.mapping.GetActionCategory(ReInput.mapping.GetAction(m_uiNameLoc).categoryId).name;
        foreach (InputMapCategory mapCategory in ReInput.mapping.MapCategories)
        {
            if (mapCategory.name == result)
            {
                m_mapCategory = mapCategory.id;
            }
        }

        PCBSInput.Add(this);
    }

    public string m_uiName
    {
        get
        {
            return ("Input/" + m_uiNameLoc).Localized(true);
        }
    }

    public virtual void ConsumeFrameInput() { }

    public int GetMapCategory()
    {
        return m_mapCategory;
    }

    public bool IsValid()
    {
        // False when no CareerModeManager instance exists yet, not only when the DLC check fails.
        return Singleton<CareerModeManager>.Instance && Singleton<CareerModeManager>.Instance.IsCareerDLCValid(m_careerID);
    }

    public bool IsRedefinable()
    {
        return m_redefinable;
    }

    public int GetActionId()
    {
        return ReInput.mapping.GetAction(m_uiNameLoc).id;
    }

    public bool IsBound()
    {
        return GetCurrentMapping() != string.Empty;
    }

    public string GetCurrentMapping()
    {
        if (PCBSInput.m_inputMode == PCBSInput.Mode.KEYBOARD_AND_MOUSE)
        {
            Player player = ReInput.players.GetPlayer(0);
            List<ActionElementMap> results = new List<ActionElementMap>();
            // The && short-circuits: the mouse is searched only when the keyboard has no map for
            // this action, and results[0] is then the first mouse element.
            if (player.controllers.maps.GetElementMapsWithAction(player.controllers.Keyboard, GetActionId(), true, results) == 0 &&
                player.controllers.maps.GetElementMapsWithAction(player.controllers.Mouse, GetActionId(), true, results) == 0)
            {
                return string.Empty;
            }
            return results[0].elementIdentifierName;
        }
        else
        {
            Player player = ReInput.players.GetPlayer(0);
            // Only the first joystick is consulted; with none connected, the action counts as
            // unbound, which IsBound relies on through the empty string.
            if (player.controllers.Joysticks.Count() == 0)
            {
                return string.Empty;
            }
            List<ActionElementMap> results = new List<ActionElementMap>();
            if (player.controllers.maps.GetElementMapsWithAction(player.controllers.Joysticks[0], GetActionId(), true, results) == 0)
            {
                return string.Empty;
            }
            return results[0].elementIdentifierName;
        }
    }

    public virtual void Update() { }
}
