/*
 * Holds one job template built from a row of an HTML table. The loader calls ImportProp once per
 * column name and value, which fills in prerequisites, rewards, star-rating ranges, objectives and
 * the source of the job's computer. Generate turns the template into a Job dated today on the
 * career calendar, and GenerateComputer picks the machine the job starts with. Mail text is not
 * stored: the four text properties build localization keys from m_id on every read. Esports jobs
 * also keep an objective type for each objective position and a reveal day for each objective id,
 * and the two lookup methods at the end read these back.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using PCBS;

/// <summary>
/// Description of a job - need to load tablet if player wants to
/// accept it
/// </summary>
public class JobDesc : HTMLTableReadable
{
    /// <summary>
    /// Kind of job; the text in a row's Type column is checked against these member names when the
    /// table is read.
    /// </summary>
    public enum Type
    {
        FIX,
        UPGRADE,        
        BUILD,
        MESSAGE,
        SCAN,
        DIAGNOSE,
        CLEAN,
        OVERCLOCK,

        // dlc jobs which trigger a new game, not used by the career system itself
        DLC1_SETUP,
        DLC1_FAKE_BUILD,
        DLC1_FAKE_COMPLETE
    }

    /// <summary>
    /// Key for this template and the stem of its localization keys; the load warnings for % through
    /// and Objective Type quote it, so they name the job only if the Id column comes earlier in the
    /// row.
    /// </summary>
    public string m_id;
    /// <summary>
    /// Lower and upper prerequisite kudos read from the table; the upper one starts at
    /// Int32.MaxValue, so there is no cap unless Max Kudos, Max level or Max % through sets one.
    /// </summary>
    public int m_minPreReqKudos;
    public int m_maxPreReqKudos = Int32.MaxValue; 
    public string m_preRequisite;
    public int m_minPreReqRating;
    public int m_maxPreReqRating;
    public bool m_isStory;
    /// <summary>
    /// Starts as true, so a table with no Skippable column yields skippable jobs.
    /// </summary>
    public bool m_isSkippable = true;
    public bool m_autoAccept;

    public Type m_type; 
    public List<ObjectiveDesc> m_objectives = new List<ObjectiveDesc>();
    public List<ObjectiveDesc> m_optionalObjectives = new List<ObjectiveDesc>();
    public int m_budgetPercentage;
    public int m_minCashReward;
    public int m_maxCashReward;
    /// <summary>
    /// Filled by the Cash Parts column, while m_budgetPercentage comes from Budget %.
    /// </summary>
    public int m_budget;
    public int m_minKudosReward;
    public int m_maxKudosReward;

    /// <summary>
    /// Each range starts at zero; Star Rating sets both ends at once, the Min/Max columns set one
    /// end, and whichever column comes later wins.
    /// </summary>
    public float m_minStarRating = 0.0f;
    public float m_maxStarRating = 0.0f;

    public float m_minBonusStarRating = 0.0f;
    public float m_maxBonusStarRating = 0.0f;

    public ComputerSpec m_baseComputer;    
    /// <summary>
    /// Id of a computer kept by CareerStatus; GenerateComputer uses it only when it differs from
    /// String.Empty and no prebuild is set.
    /// </summary>
    string m_persistPCId = String.Empty;

    [SerializeField]
    private List<ElraTor.EsportsObjective.EsportsObjectiveType> m_esportsObjectiveTypes = new List<ElraTor.EsportsObjective.EsportsObjectiveType>();

    [SerializeField]
    //Esports only exception here - we need to be able to tell the game what day to reveal a hidden objective in an Esports Job on GUARANTEED_MAJOR_TASK days.
    private Dictionary<string, int> m_esportsObjectiveRevealDays = new Dictionary<string, int>();

    /// <summary>
    /// Key is "Job/" + m_id + "_FROM", so id X gives Job/X_FROM; the subject, body and review
    /// properties below use _SUBJECT, _BODY and _REVIEW in the same way.
    /// </summary>
    public string m_from
    {
        get
        {
            return ("Job/" + m_id + "_FROM").Localized();
        }
    }
    public string m_subject
    {
        get
        {
            return ("Job/" + m_id + "_SUBJECT").Localized();            
        }
    }
    public string m_body
    {
        get
        {
            return ("Job/" + m_id + "_BODY").Localized();            
        }
    }
    public string m_review
    {
        get
        {
            return ("Job/" + m_id + "_REVIEW").Localized();            
        }
    }
    
    public string GetPersistPCId()
    {
        return m_persistPCId;
    }        

    /// <summary>
    /// Creates a Job from this template with the given id and today's date from the career
    /// calendar, so CareerStatus must be available when it is called.
    /// </summary>
    public Job Generate(int id)
    {
        Job result = new Job();
        result.Init(
            this,
            id,
            CareerStatus.Get().GetCalendar().GetToday(),
            null,
            true);
        return result;
    }

    /// <summary>
    /// Order of precedence: BUILD jobs always start from the "empty" prebuild, ignoring PreBuild Id
    /// and Persist PC Id; other jobs use the table's prebuild, then the stored persistent PC
    /// (passing on _showError), and finally a new ComputerSave when neither is set.
    /// </summary>
    public ComputerSave GenerateComputer(bool _showError = true)
    {
        if (m_type == Type.BUILD)
        {
            ComputerSave result = CareerDesc.GetPreBuild("empty").GenerateComputer();
            return result;
        }

        //for othe jobs, build the computer as described
        if (m_baseComputer != null)
        {
            return m_baseComputer.GenerateComputer();
        }

        if (m_persistPCId != String.Empty)
        {
            return CareerStatus.Get().GetPersistentPC(m_persistPCId, _showError);
        }

        return new ComputerSave();
    }

    /// <summary>
    /// Returns true for every recognised column, even when the value fails to resolve and an error
    /// is logged instead, and false for a null or unknown name. A later column overwrites an
    /// earlier one that sets the same field.
    /// </summary>
    public bool ImportProp(string name, string value, GetString errorStack)
    {
        if (name == null)
        {
            return false;
        }

        switch (name)
        {
            case "Id":
                {
                    m_id = value;
                    return true;
                }
            case "Min Kudos":
            case "Min level":
                {
                    m_minPreReqKudos = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            // Reads the level already stored in m_minPreReqKudos by Min level, so that column must
            // come first in the row. It then replaces the level with a kudos figure part way
            // through it; a level of 0 gives Int32.MaxValue.
            case "Min % through":
                {
                    m_minPreReqKudos = LevelProgression.GetPercentThroughLevel(errorStack,
                        m_id,
                        m_minPreReqKudos,
                        value);

                    return true;
                }         
            case "Max Kudos":
            case "Max level":
            {
                    m_maxPreReqKudos = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
            }
            // Works like Min % through, but starts from the level set by Max level.
            case "Max % through":
            {
                    m_maxPreReqKudos = LevelProgression.GetPercentThroughLevel(errorStack,
                        m_id,
                        m_maxPreReqKudos,
                        value);

                    return true;
            }
            case "Prerequisite":
                {
                    m_preRequisite = value;
                    return true;
                }
            case "Prereq Rating":
                {
                    m_minPreReqRating = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Prereq Max Rating":
                {
                    //Used by DiceJobs to cap the rating so things might not spawn
                    m_maxPreReqRating = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Type":
                {
                    m_type = (Type)HTMLTableReader.GetEnumFromString(errorStack, System.Enum.GetNames(typeof(Type)), value);
                    return true;
                }
            case "Skippable":
                {
                    m_isSkippable = HTMLTableReader.GetBoolFromString(errorStack, value);
                    return true;
                }
            case "AutoAccept":
                {
                    m_autoAccept = HTMLTableReader.GetBoolFromString(errorStack, value);
                    return true;
                }   
            // A fixed labour payment, with min and max made equal (250 gives 250..250); a Min or
            // Max Cash Reward column later in the row overrides one end.
            case "Cash Labour":
                {
                    int val;
                    m_minCashReward = m_maxCashReward = val = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }       
            // A fixed kudos reward, set up like Cash Labour; a later Min or Max Kudos Reward
            // column overrides one end.
            case "Kudos Reward":
                {
                    int val;
                    m_minKudosReward = m_maxKudosReward = val = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Cash Parts":
                {
                    m_budget = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Star Rating":
                {
                    m_minStarRating = m_maxStarRating = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                }
            // An empty value keeps any earlier base computer. An unknown id logs an error and
            // leaves m_baseComputer null, so GenerateComputer falls through to the persistent PC
            // or a blank machine.
            case "PreBuild Id":
                {
                    if (value != String.Empty)
                    {
                        m_baseComputer = CareerDesc.GetPreBuild(value);
                        if (m_baseComputer == null)
                        {
                            Debug.LogErrorFormat("Unknown prebuild '{0}' in {1}", value, errorStack());
                        }
                    }

                    return true;
                }
            case "Persist PC Id":
                {
                    m_persistPCId = value;
                    return true;
                }
            case "Min Cash Reward":
                {
                    m_minCashReward = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Max Cash Reward":
                {
                    m_maxCashReward = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Min Kudos Reward":
                {
                    m_minKudosReward = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Max Kudos Reward":
                {
                    m_maxKudosReward = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            case "Min Star Rating":
                {
                    m_minStarRating = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                }
            case "Max Star Rating":
                {
                    m_maxStarRating = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                }
            case "Min Bonus Star Rating":
                {
                    m_minBonusStarRating = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                }
            case "Max Bonus Star Rating":
                {
                    m_maxBonusStarRating = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                }
            case "Budget %":
                {
                    m_budgetPercentage = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                }
            // Both columns share one lookup, and the column name decides which list gets the
            // result. Unknown ids are logged and skipped, so each list holds only resolved
            // objectives, in column order.
            case "Objective/Limit":
            case "Optional Objective/Limit":
            {
                    if (value != String.Empty)
                    {
                        ObjectiveDesc obj = CareerDesc.GetObjective(value);
                        if (obj == null)
                        {
                            Debug.LogErrorFormat("Unknown objective '{0}' in {1}", value, errorStack());
                        }
                        else
                        { 
                            if (name == "Objective/Limit")
                            {
                                m_objectives.Add(obj);
                            }
                            else
                            {
                                m_optionalObjectives.Add(obj);
                            }
                        }
                    }
                    return true;
            }

            // Matches case-insensitively, so "sponsor_hidden" adds SPONSOR_HIDDEN. An unknown word
            // is logged and adds nothing, so the types after it take earlier positions in the
            // list.
            case "Objective Type":
            {
                    //based on pattern for EsportsRole/Location in CareerDesc:ImportProp
                    if (value != String.Empty)
                    {
                        if (String.Equals(value, "MANAGER", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.MANAGER);
                        }
                        else if (String.Equals(value, "COMPETITOR", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.COMPETITOR);
                        }
                        else if (String.Equals(value, "SPONSOR", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.SPONSOR);
                        }
                        else if (String.Equals(value, "MANAGER_HIDDEN", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.MANAGER_HIDDEN);
                        }
                        else if (String.Equals(value, "COMPETITOR_HIDDEN", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.COMPETITOR_HIDDEN);
                        }
                        else if (String.Equals(value, "SPONSOR_HIDDEN", StringComparison.OrdinalIgnoreCase))
                        {
                            m_esportsObjectiveTypes.Add(ElraTor.EsportsObjective.EsportsObjectiveType.SPONSOR_HIDDEN);
                        }
                        else
                        {
                            Debug.LogErrorFormat("Unknown 'Objective Type' {0} for job {1}, check spelling etc.", value, m_id);
                        }
                    }
                    return true;
            }

            // Ties the day to the required objective added most recently, so this column must
            // follow its Objective/Limit column. An unparsable value logs a warning and stores 0,
            // because TryParse sets day to 0 when it fails.
            case "Objective Reveal Day":
            {
                    int day = 0;

                    if (value != String.Empty)
                    {
                        if (!Int32.TryParse(value, out day))
                        {
                            Debug.LogWarningFormat("JobDesc:ImportProp:Unable to parse Objective Reveal Days: [{0}] in [{1}]", value, m_id);
                        }

                        string objectiveId = m_objectives[m_objectives.Count - 1].m_id;

                        if (m_esportsObjectiveRevealDays.ContainsKey(objectiveId))
                        {
                            Debug.LogErrorFormat("JobDesc:[{0}] contains a repeated Objective. Tell Morgan...", m_id);
                        }
                        else
                        {
                            m_esportsObjectiveRevealDays[objectiveId] = day;
                        }
                    }
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the type read at the same position as objective _index: with types [MANAGER,
    /// SPONSOR], index 1 gives SPONSOR and index 2 gives UNSET.
    /// </summary>
    public ElraTor.EsportsObjective.EsportsObjectiveType GetObjectiveTypeForObjectiveIndex(int _index)
    {
        //I'm going to assume that the loading of CSV and the order the Objectives get added
        //is one and the same... E.g. We read in OBJECTIVE_1, OBJECTIVE2 etc.
        if (_index < m_esportsObjectiveTypes.Count)
        {
            return m_esportsObjectiveTypes[_index];
        }

        return ElraTor.EsportsObjective.EsportsObjectiveType.UNSET;
    }

    /// <summary>
    /// Looks up by objective id only; _jobID is used just in the log. A missing entry logs an error
    /// and returns 0, the same value as a reveal day set to 0.
    /// </summary>
    public int GetObjectiveRevealDayForObjectiveID(string _jobID, string _objectiveID)
    {
        int outDay = 0;
        if (!m_esportsObjectiveRevealDays.TryGetValue(_objectiveID, out outDay))
        {
            Debug.LogErrorFormat("JobDesc:GetObjectiveRevealDayForObjectiveID:[{0}] contains an objective [{1}] that does not have a reveal day set. Please investigate", _jobID, _objectiveID);
        }

        return outDay;
    }
}
