/*
 * Asks for a water loop in one colour. The colour comes from the job or from a random unlocked
 * pipe part. The test requires every pipe to be that colour, with one exception. Clear pipes may
 * be used only when every loop's coolant is that colour too.
 */
using System.Linq;

[System.Serializable]
public class LoopColourObjective : Objective
{
    private string m_colour;

	public LoopColourObjective(ObjectiveDesc desc, Job forJob) : base (desc)
    {
        string param = desc.GetSingleParam(forJob);
        // With no parameter, a random pipe part is drawn from those unlocked by kudos, not
        // platform-locked, and not from an uninstalled DLC.
        if (string.IsNullOrEmpty(param))
        { 
            int kudos = CareerStatus.Get().GetKudos();
            PartDescPipe pipe = PartsDatabase.GetAllParts().Where(x => x.m_type == PartDesc.Type.PIPES &&
                    kudos >= x.m_kudosUnlock && !x.m_isPlatformLocked && (!x.m_isDLC || x.m_isDLCInstalled)).ChooseRandom() as PartDescPipe;
            m_colour = pipe.m_colour;
        }
        else
        {
            m_colour = param;
        }
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        
    }

    public override string GetTagContents(Job job)
    {
        return StringExt.Localized("Cables/" + m_colour);
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // A build with no pipes or no loops never passes.
        if ((save.pipesInstalled.Length == 0) || (save.m_loops.Count == 0))
        {
            return false;
        }

        // One empty or wrong-coloured coolant in any loop makes this false for the whole build.
        bool gotCoolant = true;
        foreach (WaterLoopSave loop in save.m_loops)
        {
            if (string.IsNullOrEmpty(loop.m_coolant))
            {
                gotCoolant = false;
            }
            else
            {
                PartDescCoolant desc = PartsDatabase.GetDesc(loop.m_coolant) as PartDescCoolant;
                if (desc.m_colour != m_colour)
                {
                    gotCoolant = false;
                }
            }
        }

        foreach (WaterPipeSave save2 in save.pipesInstalled)
        {
            PartDescPipe pipeDesc = PartsDatabase.GetDesc(save2.m_pipeDesc) as PartDescPipe;
            // Clear pipes show the coolant, so they pass only when the coolant matches; any other
            // pipe colour must match directly.
            if (pipeDesc.m_colour == "Clear")
            {
                if (!gotCoolant)
                {
                    return false;
                }
            }
            else if (pipeDesc.m_colour != m_colour)
            {
                return false;
            }
        }

        return true;
    }
}
