/*
 * Asks the player to configure a number of LED lights, optionally in one RGB colour. The colour
 * parameter is an "r,g,b" string with 0–255 values, stripped of spaces and newlines in the Elrator
 * DLC. In the test it is turned into a colour and compared against each light's configuration
 * entries. Every part is unlocked so lights can be fitted anywhere.
 */
using I2.Loc;
using UnityEngine;

[System.Serializable]
public class InstallLightsObjective : Objective
{
    private int m_number;
    private string m_colour;

	public InstallLightsObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
        // The target is the number of lights needed.
        m_number = desc.GetTarget();
        m_colour = desc.GetSingleParam(forJob);

        if (GameController.IsElratorDLC())
        {
            m_colour = m_colour.Replace("\n", string.Empty);
            m_colour = m_colour.Replace(" ", string.Empty);
            m_colour = m_colour.Trim();
        }

    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        foreach (PartInstance instance in save.GetAllParts())
        {
            instance.UnlockJob();
        }
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        
    }

    public override string GetTagContents(Job job)
    {
        // With no colour set, the tag is empty.
        if (m_colour != string.Empty)
        {
            return string.Format(ScriptLocalization.Objectives.WITH_COLOUR, m_number, m_colour);
        }

        return m_colour.ToString();
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // No software save means no LED configuration to inspect.
        if (save.m_software == null)
        {
            return false;
        }

        // Counts the lights that qualify, despite the name.
        int width = 0;
        Color colour = Color.black;

        if (m_colour != string.Empty)
        {
            // E.g. "255,0,128" gives r 1, g 0, b about 0.502; blue is left at its black default of
            // 0 only if not given.
            string[] split = m_colour.Split(',');
            colour.r = (int.Parse(split[0]) / 255f);
            colour.g = (int.Parse(split[1]) / 255f);
            colour.b = (int.Parse(split[2]) / 255f);
        }

        foreach (string instance in save.m_software.m_LEDConfig.GetLights())
        {
            bool gotConfig = false;

            // A light qualifies only if one of its configuration entries has exactly the target
            // colour.
            if (m_colour != string.Empty)
            {
                bool gotColour = false;
                foreach (LEDConfig config in save.m_software.m_LEDConfig.GetConfig(instance))
                {
                    gotConfig = true;
                    if (config.m_colour.Get() == colour)
                    {
                        gotColour = true;
                        break;
                    }
                }
                if (!gotColour)
                {
                    continue;
                }
            }
            else
            {
                // Without a colour, a light qualifies if it has any configuration entry at all.
                foreach (LEDConfig config in save.m_software.m_LEDConfig.GetConfig(instance))
                {
                    gotConfig = true;
                    break;
                }
            }

            if (!gotConfig)
            {
                continue;
            }

            width++;
        }
        
        // Having more qualifying lights than the target also passes.
        return width >= m_number;
    }
}
