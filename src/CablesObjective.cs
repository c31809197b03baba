/*
 * Builds and checks a job goal that the player fit cables of a given material and colour. The
 * constructor reads the target from a "material,colour" parameter, or picks a random unlocked,
 * available cable when there is none. The colour may hold several alternatives separated by "/",
 * and either field may be "Any". The tag text and the test both read these two fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class CablesObjective : Objective
{
    private string m_material;
    private string m_colour;

	public CablesObjective(ObjectiveDesc desc, Job forJob) : base (desc)
    {
        // With no parameter, a random cable part is drawn from those the player's kudos has
        // unlocked that are not platform-locked and are either not DLC or have their DLC
        // installed.
        string param = desc.GetSingleParam(forJob);
        if (string.IsNullOrEmpty(param))
        { 
            int kudos = CareerStatus.Get().GetKudos();
            PartDescCable cable = PartsDatabase.GetAllParts().Where(x => x.m_type == PartDesc.Type.CABLE &&
                     kudos >= x.m_kudosUnlock && !x.m_isPlatformLocked && (!x.m_isDLC || x.m_isDLCInstalled)).ChooseRandom() as PartDescCable;
            m_material = cable.m_material;
            m_colour = cable.m_colour;
        }
        else
        {
            // Expects exactly "material,colour"; the colour part may itself be a "/" list such as
            // "Red/Blue".
            string[] split = param.Split(',');
            m_material = split[0];
            m_colour = split[1];
        }
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        
    }

    public override string GetTagContents(Job job)
    {
        // "Any" contributes no words, so an Any material with colour "Red/Blue" yields just the
        // two localized colour names joined by a space.
        string material = (m_material != "Any") ? StringExt.Localized("Cables/" + m_material) : string.Empty;
        string colour = string.Empty;
        if (m_colour != "Any")
        {
            IEnumerable<string> colours = m_colour.Split('/').Select(x => StringExt.Localized("Cables/" + x));
            colour = string.Join(" ", colours.ToArray());
        }

        if (colour == string.Empty)
        {
            return material;
        }
        else if (material == string.Empty)
        {
            return colour;
        }
        return material + " " + colour;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // Each installed cable the player chose must match. One mismatch fails the whole test, and
        // at least one such cable is required.
        string[] colours = m_colour.Split('/');

        bool cableInstalled = false;
        foreach (ComputerSave.CableSave cable in save.cablesInstalled)
        {
            if (cable.m_playerChoice)
            {
                cableInstalled = true;
                PartDescCable partDesc = PartsDatabase.GetDesc(cable.m_desc) as PartDescCable;
                if ((m_material != "Any") && (partDesc.m_material != m_material))
                {
                    return false;
                }
                if (m_colour != "Any")
                {
                    bool matchedColour = false;
                    foreach (string colour in colours)
                    {
                        // Substring match, so a target of "Red" also accepts a cable whose colour
                        // string contains "Red" among other text.
                        if (partDesc.m_colour.Contains(colour))
                        {
                            matchedColour = true;
                            break;
                        }
                    }
                    if (!matchedColour)
                    {
                        return false;
                    }
                }
            }
        }

        if (!cableInstalled)
        {
            return false;
        }
        return true;
    }
}
