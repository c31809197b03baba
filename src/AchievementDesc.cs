using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Example: 
/// Id	InFreebuild	InCareer	IncompletePC	Trigger	Target	IntParam
/// test	1	1	0	cash	6000	0
///
/// Notes:
/// - Id: 
///     An unique identifier string. Used for display name locatization key ("Achievement.name." + ID), 
///     achievement api name, saved file progress/completion state. Handle with care.
///
/// - InFreebuild, InCareer:
///     Flags the achievement as active/potentially active in that mode.
///
/// - InEsportsDLC:
///     Flags the achievement as active in the esports DLC, and clears InFreebuild and InCareer.
///
/// - IncompletePC:
///     If false, the CPU has to be a completed PC in order for OnPC to be called.
///     If true, any PC, even incomplete can call OnPC(). 
///
/// - Trigger:
///     Specifies which function triggers the achievement. For example:
///     OnPC() => "PC", OnBSOD() => "BSOD". Target should be set accordingly.
///
/// - Target:
///     Condition to be met by the corresponding trigger. Usually an increment of 1 for each
///     trigger event unless otherwise specified here. See AchievementDesc.EvaluatePC() and
///     ::EvaluateCash for additional variations.
///
/// - Param
///     For any extra arguments required by the achievement.
///
/// - IntParam:
///     If a trigger needs an associated float value, you can map this column to do it.
///
///     Note that only few achievements/triggers use this.
/// </summary>
public class AchievementDesc : HTMLTableReadable
{
    /// <summary>
    /// Achievements hold its unique string universal id.
    /// </summary>
    public string m_id;

    /// <summary>
    /// Achievement activate in FREEBUILD.
    /// </summary>
    public bool m_inFreebuild;

    /// <summary>
    /// Achievement activate in CAREER.
    /// </summary>
    public bool m_inCareer;

    /// <summary>
    /// Achievement activate in DLC Esports.
    /// </summary>
    public bool m_inEsportsDLC;

    /// <summary>
    /// Specifies if achievement should apply on incomplete PCs or not. If false, only
    /// completed PCs will eval Achievement.OnPC().
    /// </summary>
    public bool m_incompletePC;

    /// <summary>
    /// If achievement can only be triggered on Office PCs (not single shots)
    /// </summary>
    public bool m_officePCOnly;

    /// <summary>
    /// Trigger that evaluates the achievement (eg: PC for OnPC()).
    /// </summary>
    public Achievements.Trigger m_trigger;

    /// <summary>
    /// Optional extra arguments required by the achievement.
    /// </summary>
    public string m_param;

    /// <summary>
    /// Optional float argument required by the achievement.
    /// </summary>
    public float m_intParam;


    /// <summary>
    /// Mapping value specified when the value of the achievement reaches this number.
    /// eg: OnPC() will see if the PC value has reached the target and if so... select the
    /// achievement and increment its progress.
    /// </summary>
    public float m_target;

    /// <summary>
    /// OPTIONAL: Optional corresponding stat name for this achievement (if applicable).
    /// </summary>
    public string m_steamStat;

    /// <summary>
    /// Map value from col/value provided in the AchievementDesc.asset html table onto
    /// this instance of AchievementDesc, and return true. The ImportProp function
    /// should return false in the case of an unknown col name.
    /// </summary>
    /// <param name="name">COL name from HTML table</param>
    /// <param name="value">VAL <td> entry value </param> 
    /// <param name="errorStack">Error stack args (to print failure line number)</param>
    /// <returns>True of val mapping was successful, else false.</returns>
    public bool ImportProp(string name, string value, GetString errorStack)
    {
        switch (name)
        {
            /*
             * Map col name to corresponding var
             */
            case "Id": m_id = value; return true;
            case "InFreebuild": m_inFreebuild = HTMLTableReader.GetBoolFromString(errorStack, value); return true;
            case "InCareer": m_inCareer = HTMLTableReader.GetBoolFromString(errorStack, value); return true;
            case "InEsportsDLC": m_inEsportsDLC = HTMLTableReader.GetBoolFromString(errorStack, value); 
                                m_inFreebuild &= !m_inEsportsDLC; 
                                m_inCareer &= !m_inEsportsDLC; 
                                return true;
            case "IncompletePC": m_incompletePC = HTMLTableReader.GetBoolFromString(errorStack, value); return true;
            case "OfficePCOnly": m_officePCOnly = HTMLTableReader.GetBoolFromString(errorStack, value); return true;
            case "Trigger": m_trigger = (Achievements.Trigger)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(Achievements.Trigger)), value); return true;
            case "Target": m_target = HTMLTableReader.GetFloatFromString(errorStack, value); return true;
            case "Param": m_param = value; return true;
            case "IntParam": m_intParam = HTMLTableReader.GetFloatFromString(errorStack, value); return true;
            case "SteamStat": m_steamStat = value; return true;
        }

        return false;
    }

    /// <summary>
    /// Evaluates a PC and sees whether or not it satifies the criteria 
    /// specified by the achievement. If it does, it will return a non-zero
    /// value which represents the data specific to an achievement.
    /// 
    /// For example, if we have an acheivement for the PC has to be over $700 in value,
    /// this will return the value of the pc... e.g. $1000, $3000, etc...
    /// if we have an achievement for the PC has to have a reservoir, return value is
    /// 1 generally... if it doesn't pass, 0 is returned.
    /// </summary>
    /// <param name="comp"></param>
    /// <returns>Achievements criteria specific data, else 0 if no achievements satisfied.</returns>
    public int EvaluatePC(ComputerSave comp)
    {
        switch (m_id)
        {
            case "CRYSIS": return comp.GetResaleValue();

            case "STOP_IT":
                {
                    //check for someone with an aio or water cooled hose
                    if (comp.GetActiveAIOWaterCooler() == null && comp.GetPart(PartDesc.Type.RESERVOIR) == null)
                        return 0;

                    //if there is any empty ram slot, not complete
                    if (comp.ramSlots.Any(x => x == null))
                        return 0;

                    //if there is no 1080 Ti in the gpu slots
                    if (!comp.pciSlots.Any(x => x != null && (x.GetPart() as PartDescGPU).m_chipSet == "GeForce GTX 1080 Ti"))
                        return 0;

                    //cpu has to be a Celeron
                    if (!comp.cpuID.GetPart().m_uiName.Contains("Celeron"))
                        return 0;

                    return 1;
                }

            case "1920X1080":
                {
                    //cpu name has to contain 1920 and a gpu name has to contain 1080
                    var cpu = comp.cpuID.GetPart().m_uiName;
                    return (cpu.Contains("1920") && comp.pciSlots.Any(x => x != null && x.GetPart().m_uiName.Contains("1080"))) ? 1 : 0;
                }

            case "AMD_NVIDIA":
                {
                    var cpu = comp.cpuID.GetPart().m_manufacturer;
                    if (cpu != "AMD")
                        return 0;


                    // If the player has any nvidia graphics card (like 1050) pass
                    return (comp.pciSlots.Any(x => x != null && (x.GetPart() as PartDescGPU).m_chipSet.Contains("GeForce"))) ? 1 : 0;
                }

            case "PERFECTION":
                {
                    //must be built for a job
                    if (comp.m_status.jobID == 0)
                        return 0;

                    //find the job
                    Job job = CareerStatus.Get().GetJob(comp.m_status.jobID);
					
					//find the score objective
                    foreach(Objective o in job.GetObjectives())
                    {
                        if(o.GetType() == Objective.Type.BENCHMARK_SCORE)
                        {
                            BenchmarkScoreObjective bmso = ((BenchmarkScoreObjective)o);

                            // Pass perfection if the last benchmark hits the target score exactly
                            if (comp.m_status.lastBenchMark == bmso.GetTargetScore())
                                return 1;
                        }
                    }

                    return 0;
                }

            case "TREAT_1":
            case "TREAT_2":
            case "TREAT_3":
                {
                    if (m_param.Contains("gb"))
                    {
                        int target = int.Parse(m_param.Substring(0, m_param.IndexOf("gb")));
                        return comp.GetRAM() < target ? 0 : 1;
                    }

                    //otherwise the cpu name or a gpu chipset has to contain the param
                    return (comp.cpuID.GetPart().m_uiName.Contains(m_param) || comp.pciSlots.Any(x => x != null && (x.GetPart() as PartDescGPU).m_chipSet.Contains(m_param))) ? 1 : 0;
                }
            case "OPC_BM_1":
            case "OPC_BM_2":
            case "OPC_BM_3":
                return comp.m_status.lastBenchMark;

            // Renegade (water cool)
            case "OPC_WC":
                return comp.GetPart(PartDesc.Type.RESERVOIR) == null ? 0 : 1;


            //LED Stuff
            case "OPC_LIGHTS":
                return comp.m_software == null ? 0 : comp.m_software.m_LEDConfig.GetLights().Count; //number of lights
            case "OPC_PURPLE":
                {
                    if (comp.m_software == null)
                        return 0;

                    bool hasLED = false;
                    foreach (string name in comp.m_software.m_LEDConfig.GetLights())
                    {
                        var configs = comp.m_software.m_LEDConfig.GetConfig(name);

                        //iterate through all the lights
                        foreach(LEDConfig config in configs)
                        {
                            //determine if it's purple light
                            hasLED = true;
                            if (config.m_allowChangeColour && (config.m_colour.m_r < 0.95f || config.m_colour.m_g > 0.05f || config.m_colour.m_b < 0.95f))
                                return 0;
                        }
                    }
                    
                    return !hasLED ? 0 : 1;
                }
            // Rads
            case "RADS":
                return comp.GetAllParts().Count(x => x.GetPart().m_type == PartDesc.Type.RADIATOR);

            default:
                Debug.LogErrorFormat("Unexpected id '{0}'", m_id);
                break;
        };


        return 0;
    }

    /// <summary>
    /// Evaluate cash achievements by specific criteria specified here. 
    /// 
    /// Make sure the name from the HTML table matches the name used in this switch,
    /// otherwise achivements will not unlock.
    /// </summary>
    /// <param name="minCash"></param>
    /// <param name="cash"></param>
    /// <returns></returns>
    public int EvaluateCash(int minCash, int cash)
    {
        switch (m_id)
        {
            case "BROKE":
                return cash < 0 ? -cash : 0; //express cash in positive terms

            case "REPAY":
                return minCash <= m_intParam ? cash : 0;

            case "CASH_1":
            case "CASH_2":
            case "CASH_3":
            case "CASH_4":
                return cash;

            default:
                Debug.LogErrorFormat("Unexpected id '{0}'", m_id);
                break;
        };

        return 0;
    }

    /// <summary>
    /// inventory
    /// </summary>
    /// <param name="inv"></param>
    /// <returns></returns>
    public int EvaluateInventory(List<PartInstance> inv)
    {
        switch (m_id)
        {
            case "HOARDER":
                List<PartInstance> copy = inv.ToList();

                //search the catalouge for the parts and make sure the player has at least one
                foreach(PartDesc item in PartsDatabase.GetAllParts())
                {
                    //remove the item from the player catalog... if it doesn't exist, then the achievement is incomplete
                    if (!item.IsOneTimePurchase() 
                        && item.m_type != PartDesc.Type.CASE
                        && item.m_inShop 
                        && copy.RemoveAll(x => x.GetPart() == item) == 0)
                    {
                        return 0;
                    }
                }
                return 1;
            case "INVENTORY":
                return inv.Sum(x => x.GetResaleValue());
            case "GPUS":
                return inv.Count(x => x.GetPart().m_type == PartDesc.Type.GPU || x.GetPart().m_type == PartDesc.Type.WATER_COOLED_GPU);

            default:
                Debug.LogErrorFormat("Unexpected id '{0}'", m_id);
                break;
        };

        return 0;
    }

    /// <summary>
    /// For the HotBlackPC achievement, evaluates to true (equal to one) if the
    /// achievement's conditions are met.
    /// </summary>
    /// <param name="duration"></param>
    /// <returns></returns>
    public int EvaluateHBPC(float duration)
    {
        switch (m_id)
        {
            case "HBPC": return 1;
            case "HBPC_TIME": return duration < m_intParam ? 1 : 0;


            default:
                Debug.LogErrorFormat("Unexpected id '{0}'", m_id);
                break;
        }

        return 0;
    }

    /// <summary>
    /// Evaluates the achievement condition for TurnOnPC, which is called when the user pushes
    /// the power button.
    /// </summary>
    /// <param name="comp"></param>
    /// <returns></returns>
    public int EvaluateTurnOnPC(ComputerSave comp)
    {
        switch (m_id)
        {
            case "NO_PASTE": return (comp.cpuID == null || comp.thermalPasteApplied || !comp.IsCPUCooled() || !comp.cpuCoolerChangedByPlayer) ? 0 : 1;
            default:
                Debug.LogErrorFormat("Unexpected id '{0}'", m_id);
                break;
        }
        return 0;
    }
}
