/*
 * Models one workshop job from its email offer through acceptance, work on a computer, collection
 * and review. Init builds the objective list (a boot objective first, then the description's
 * objectives, then a random half of its optional ones), rolls the rewards and, for a nonzero id,
 * generates the starting computer with its parts locked to the job. Status advances through the
 * Status enum as inbox actions arrive: OnPositiveAction and OnNegativeAction dispatch on the
 * current status, and UpdateCompletion re-checks every objective against the workshop's computer,
 * moving between ACCEPTED and FINISHED. Email text comes from the description for story jobs, or
 * otherwise from a lazily built RandomText, with bracketed tags filled from rewards and
 * objectives. After loading, only the description id is saved, so OnDeserialization looks the
 * description up again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using UnityEngine;
using System.Linq;
using I2.Loc;
using ElraTor;

/// <summary>
/// Saved with the career; fields marked NonSerialized are rebuilt afterwards, m_desc in
/// OnDeserialization and the random text on first use.
/// </summary>
[Serializable]
public class Job : IEmail, IReview, System.Runtime.Serialization.IDeserializationCallback
{
    [System.NonSerialized] private RandomText _m_text;
    /// <summary>
    /// Built on first access and never saved. It stays null for story jobs, and every text getter
    /// below then falls back to the description's fixed strings instead.
    /// </summary>
    private RandomText m_text
    {
        get
        {
            if (_m_text == null && !m_desc.m_isStory)
            {
                string blacklist = GameController.IsEsportsDLC() ? "EsportsBlacklist" : string.Empty;
                _m_text = new RandomText(m_id, "RandomJob", GetTag, blacklist);
                if (GameController.IsEsportsDLC())
                {
                    EsportsJob esportsJob = this as EsportsJob;
                    if (esportsJob != null)
                    {
                        _m_text.SetForcedSignOffNameLookUp(esportsJob.GetFromAsNameNotEmail());
                    }
                }
            }
            return _m_text;
        }
    }

    /// <summary>
    /// Only this id is saved; OnDeserialization resolves it back into m_desc.
    /// </summary>
    private string m_descId;
    [System.NonSerialized] protected JobDesc m_desc;
    /// <summary>
    /// Labour payment only; GetCash adds the budget value of any new parts on top.
    /// </summary>
    public int m_cashReward;
    public int m_kudosReward;
    /// <summary>
    /// For random jobs this is overwritten by GenerateComputer, and GetBudget rounds it up in place
    /// on every call.
    /// </summary>
    public int m_budget;
    /// <summary>
    /// Base stars for meeting every visible objective, plus the bonus shared across hidden
    /// objectives; see GetStars.
    /// </summary>
    private float m_starRating;
    private float m_bonusStarRating;
    protected List<Objective> m_objectives;
    /// <summary>
    /// Evaluated on each completion update but kept out of m_objectives, so they never appear in
    /// objective lists; the first unsatisfied one caps the stars at 1 and drives the review
    /// afterthought.
    /// </summary>
    private Objective[] m_outrightFails;
    /// <summary>
    /// Retail value of the start computer after conditioning; OnQuit compares the current value
    /// against it.
    /// </summary>
    private int m_initialValue;
    /// <summary>
    /// Real-world UTC ticks taken when the object is constructed, separate from m_creationDay,
    /// which is the in-game day.
    /// </summary>
    private long m_creationTime = System.DateTime.UtcNow.Ticks;
    private int m_creationDay;
    /// <summary>
    /// In-game day the job was collected or quit, reported by GetDay.
    /// </summary>
    private int m_reviewDay;
    /// <summary>
    /// Last status text produced by ComputerSave.CheckStatus; OnUnassign clears it.
    /// </summary>
    private string m_pcStatus;
    private bool m_hasDiagnoseObjective = false;

    /// <summary>
    /// Zero means Init generates no start computer.
    /// </summary>
    private int m_id;
    private ComputerSave m_startComputer;

    public JobGenerationInfo m_generationInfo;

    protected Status m_status;

    /// <summary>
    /// Most members read m_desc and m_objectives, which are set by Init or restored on
    /// deserialization, not here.
    /// </summary>
    public Job()
    {
        m_generationInfo = new JobGenerationInfo();
    }

    protected CareerStatus career { get { return CareerStatus.Get(); } }

    /// <summary>
    /// Runs once per new job. The order matters: objectives are generated before m_desc is set, the
    /// computer is generated after, the hard-mode penalty is applied after the computer has set the
    /// budget, and objectives are finalised last.
    /// </summary>
    public void Init(JobDesc desc, int id, int day, BenchSlot targetSlot = null, bool _showAllErrors = true)
    {
        EsportsJob esportsJob = this as EsportsJob;

        m_objectives = new List<Objective>();
        // The boot objective is always at index 0; later code skips it by its type, not by
        // position.
        Objective bootObjective = CareerDesc.GetObjective("BootToOS").Generate(this);
        
        if (esportsJob != null)
        {
            // For esports jobs, critical jobs mark the boot objective as a manager objective, and
            // all others leave its type unset.
            if (esportsJob.IsACriticalJob())
            {
                bootObjective.GetEsportsObjective().m_objectiveType = ElraTor.EsportsObjective.EsportsObjectiveType.MANAGER;
            }
            else
            {
                bootObjective.GetEsportsObjective().m_objectiveType = ElraTor.EsportsObjective.EsportsObjectiveType.UNSET;
            }
        }

        m_objectives.Add(bootObjective);

        // i counts every description objective, including ones dropped as invalid, so the type and
        // reveal-day lookups stay aligned with the description's own order. For example, if the
        // second of three is invalid, the third still uses index 2.
        int i = 0;
        foreach (ObjectiveDesc objectiveDesc in desc.m_objectives)
        {
            Objective obj = objectiveDesc.Generate(this);
            if (!obj.IsInvalid())
            {
                if (esportsJob != null)
                {
                    if (!esportsJob.IsASideJob())
                    {
                        obj.GetEsportsObjective().m_objectiveType = desc.GetObjectiveTypeForObjectiveIndex(i);

                        // Hidden-type objectives get a reveal day from the description, except in
                        // phone jobs, and are then marked hidden.
                        if (obj.GetEsportsObjective().IsHiddenObjectiveType())
                        {
                            if (!esportsJob.IsPhoneJob())
                            {
                                obj.GetEsportsObjective().m_objectiveRevealDay = desc.GetObjectiveRevealDayForObjectiveID(desc.m_id, objectiveDesc.m_id);
                            }

                            obj.SetHidden();
                        }
                    }
                }

                m_objectives.Add(obj);
            }
            i++;
        }

        // Checks the whole list, boot objective included, once before optional objectives are
        // added.
        foreach (Objective objective in m_objectives)
        {
            if (objective.GetType() == Objective.Type.DIAGNOSE)
            {
                m_hasDiagnoseObjective = true;
            }
        }

        // Half of the optional objectives, rounded up, are drawn without replacement: 3 gives 2, 4
        // gives 2 and 0 gives none. A draw that generates an invalid objective still uses up its
        // slot, so fewer may be added.
        int optionalCount = (desc.m_optionalObjectives.Count + 1) / 2;
        List<ObjectiveDesc> optionalChoices = new List<ObjectiveDesc>(desc.m_optionalObjectives);
        for (int optionalIndex = 0; optionalIndex < optionalCount; optionalIndex++)
        {
            int index = UnityEngine.Random.Range(0, optionalChoices.Count);
            Objective obj = optionalChoices[index].Generate(this);
            if (!obj.IsInvalid())
            {
                m_objectives.Add(obj);
            }
            optionalChoices.RemoveAt(index);
        }

        // Outright-fail objectives are built from a comma-separated list of objective ids in
        // CareerConstants.
        m_outrightFails = CareerConstants.s_outrightFailObjectives.Split(',').Select(
            (x) => Objective.Create(CareerDesc.GetObjective(x), this)
            ).ToArray();

        // Set here, before GenerateComputer, which reads m_desc.
        m_desc = desc;
        m_descId = desc.m_id;

        // The int overload of Random.Range excludes its maximum, so the rewards fall in min to
        // max-1; the star ratings use the float overload, which includes its maximum.
        m_cashReward = UnityEngine.Random.Range(desc.m_minCashReward, desc.m_maxCashReward);
        m_kudosReward = UnityEngine.Random.Range(desc.m_minKudosReward, desc.m_maxKudosReward);
        m_budget = desc.m_budget;
        m_starRating = UnityEngine.Random.Range(desc.m_minStarRating, desc.m_maxStarRating);
        m_bonusStarRating = UnityEngine.Random.Range(desc.m_minBonusStarRating, desc.m_maxBonusStarRating);
        m_creationDay = day;

        m_id = id;
        // With an id of zero, m_startComputer stays null and m_initialValue stays zero.
        if (m_id != 0)
        {
            m_startComputer = GenerateComputer(EsportsStoryDLC.ShouldShowAllErrors());
            if (m_startComputer != null)
            {
                m_startComputer.CheckStatus(out m_pcStatus, this);
            }
        }
        
        // In the esports mode, auto-accept (or the debug switch) goes through OnAccept, which also
        // runs objective OnAccept and UpdateCompletion. Elsewhere, an auto-accepted job only
        // spawns its PC and is set to ACCEPTED directly.
        if (GameController.IsEsportsDLC())
        {
            if (m_desc.m_autoAccept || SceneOnlySingleton<EsportsStoryDLC>.Instance.DebugSceneConfig.AutoAcceptAllJobs)
            {
                OnAccept(true,targetSlot);
            }
        }
        else if (m_desc.m_autoAccept)
        {
            if (WorkshopController.Get())
            {
                WorkshopController.Get().slsys.RefreshSlots();
                WorkshopController.Get().SpawnPC(m_startComputer, targetSlot,_showAllErrors);
            }
            
            m_status = Status.ACCEPTED;
        }

        // Integer percentages truncate: with a penalty of 80, a reward of 1,234 becomes 98,720 /
        // 100 = 987. Story jobs are exempt.
        if (CareerStatus.IsHardMode() && !m_desc.m_isStory)
        {
            m_cashReward = m_cashReward * CareerConstants.s_hardModeRewardPenalty / 100;
            m_budget = m_budget * CareerConstants.s_hardModeBudgetPenalty / 100;
        }

        //Needs to be last
        foreach(var objective in m_objectives)
        {
            objective.FinaliseObjective();
        }
    }
    
    /// <summary>
    /// Before acceptance this returns the untouched start computer; once the job is accepted or
    /// finished, its computer lives in the workshop and is looked up there, so the player's changes
    /// show.
    /// </summary>
    public ComputerSave GetComputer()
    {
        if (m_status == Status.ACCEPTED || m_status == Status.FINISHED)
        {
            return WorkshopController.Get().GetComputerForJob(this);
        }
        else
        {
            return m_startComputer;
        }
    }
    public ComputerSave GetStartComputer()
    {
        return m_startComputer;
    }

    /// <summary>
    /// Story jobs take their computer from the description and keep its budget. Random jobs build
    /// one to fit the objectives and set the budget from its desired value plus the description's
    /// percentage; for example, 400 with 25 percent gives 400 * 125 / 100 = 500. A null computer is
    /// returned unprepared, and IsValid then rejects the job.
    /// </summary>
    protected virtual ComputerSave GenerateComputer(bool _showError = true)
    {
        ComputerSave computer;
        if (m_desc.m_isStory)
        {
            computer = m_desc.GenerateComputer(_showError);
        }
        else
        {
            int desiredValue;
            computer = RandomJobComputer.Generate(this, m_objectives, out desiredValue);
            if (computer == null)
            {
                return null;
            }
            //Not sure why we are round the wrong way here, but OK
            m_budget = desiredValue * (100 + m_desc.m_budgetPercentage) / 100;
        }

        return SetUpComputerForJob(computer);
    }

    /// <summary>
    /// Every part is locked to the job first, so each objective can then condition the computer and
    /// unlock only the parts it allows to be replaced. The benchmark score and retail value are
    /// read after conditioning, so they describe the computer as the player receives it.
    /// </summary>
    protected ComputerSave SetUpComputerForJob(ComputerSave save)
    {
        save.m_status.jobID = m_id;
        save.m_status.bootedToOS = false;
        foreach (PartInstance part in save.GetAllParts())
        {
            part.LockToJob(m_id);
        }
        foreach (Objective objective in m_objectives)
        {
            objective.ConditionComputer(save);
            objective.UnlockReplaceableParts(save);
        }
        save.m_status.lastBenchMark = save.Get3dMarkScore();
        save.m_status.benchMarkIsCurrent = true;
        m_initialValue = save.GetRetailValue();

        return save;
    }

    /// <summary>
    /// Includes objectives hidden by Init as well as those added by GenerateHiddenObjectives.
    /// </summary>
    public bool HasHiddenObjectives()
    {
        foreach (Objective objective in m_objectives)
        {
            if (objective.IsHidden()) return true;
        }
        return false;
    }

    /// <summary>
    /// Adds up to two hidden objectives from a pool chosen by the work done. Build jobs use the
    /// build pool, jobs whose finished computer has new parts use the standard pool, and the rest
    /// use the no-budget pool.
    /// </summary>
    public void GenerateHiddenObjectives(ComputerSave start, ComputerSave finish)
    {
        string[] hiddenPool;
        if (GetJobType() == JobDesc.Type.BUILD)
        {
            hiddenPool = CareerConstants.s_hiddenObjectivesBuild.Split(',');
        }
        else if (ComputerSave.GetNewParts(start, finish).Any())
        {
            hiddenPool = CareerConstants.s_hiddenObjectives.Split(',');
        }
        else
        {
            hiddenPool = CareerConstants.s_hiddenObjectivesNoBudget.Split(',');
        }

        // Drops any pool entry whose type overlaps an objective the job already has; see
        // RemoveHiddenObjective.
        List<ObjectiveDesc> availableObjectives = hiddenPool.Select(CareerDesc.GetObjective).Where(
            x => !m_objectives.Any(y => RemoveHiddenObjective(x, y))
            ).ToList();

        // If the boot drive changed between start and finish, scan objectives are not offered.
        if (start.GetBiosConfig().GetBootDrive() != finish.GetBiosConfig().GetBootDrive())
        {
            availableObjectives.RemoveAll(x => x.m_type == Objective.Type.RUN_SCAN);
        }

        // i advances only when a valid objective is added. Every draw removes its entry from the
        // pool, so the loop ends once two are added or the pool runs out.
        for (int i = 0; i < 2 && availableObjectives.Count > 0;)
        {
            Objective obj = Objective.Create(availableObjectives.RemoveRandom(), this);
            obj.ConditionRandomComputer(this, start, finish);
            obj.DeriveRandomTarget(finish);
            if (!obj.IsInvalid())
            {
                obj.SetHidden();
                m_objectives.Add(obj);
                i++;
            }
        }
    }

    /// <summary>
    /// Returns true when the candidate must be excluded: it has the same type as an existing
    /// objective, or it is a run-benchmark candidate and a benchmark-score objective already
    /// exists.
    /// </summary>
    private bool RemoveHiddenObjective(ObjectiveDesc desc, Objective obj)
    {
        if(desc.m_type == obj.GetType())
        {
            return true;
        }

        if (desc.m_type == Objective.Type.RUN_BENCHMARK && obj.GetType() == Objective.Type.BENCHMARK_SCORE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only new or read jobs that are skippable can expire. A job expires when today reaches the
    /// deadline of any visible time-limit objective, or is past s_jobExpiry working days after the
    /// creation day.
    /// </summary>
    public void CheckExpiry()
    {
        if (m_status == Status.NEW || m_status == Status.READ)
        {
            if (m_desc.m_isSkippable)
            {
                int today = CareerStatus.Get().GetToday();
                foreach (Objective obj in m_objectives)
                {
                    if (!obj.IsHidden())
                    {
                        TimeLimitObjective timeObj = obj as TimeLimitObjective;
                        if (timeObj != null && today >= timeObj.GetTimeLimit(this))
                        {
                            m_status = Status.EXPIRED;
                        }
                    }
                }
                if (today > CareerStatus.Get().GetCalendar().GetWorkingDaysAfter(m_creationDay, CareerConstants.s_jobExpiry))
                {
                    m_status = Status.EXPIRED;
                }
            }
        }
    }

    /// <summary>
    /// Accepts the job, or does nothing if a build job has no free post-it slot.
    /// </summary>
    public virtual void OnAccept(bool _autoAccepting, BenchSlot _targetSlot = null)
    {
        if (GetJobType() == JobDesc.Type.BUILD && !WorkshopController.Get().AreAnyPostItSlotFree())
        {
            MessageBox.Show(I2.Loc.ScriptLocalization.Email.CANT_ACCEPT, I2.Loc.ScriptLocalization.Email.NO_SPACE_FOR_POST_IT);
            return;
        }
        Tutorial.OnAcceptJob(this);
        // A build job gets a post-it instead of a computer on a bench.
        if (GetJobType() == JobDesc.Type.BUILD)
        {
            m_status = Status.ACCEPTED;
            WorkshopController.Get().SpawnJobPostItAtAnySlot(this);
        }
        else
        {
            // An auto-accepted job spawns its start computer right away. Otherwise the job goes
            // IN_TRANSIT and the calendar schedules its delivery; OnArrived is what sets ACCEPTED
            // from IN_TRANSIT.
            if (_autoAccepting)
            {
                if (WorkshopController.Get())
                {
                    WorkshopController.Get().slsys.RefreshSlots();
                    WorkshopController.Get().SpawnPC(m_startComputer, _targetSlot,true);
                }

                m_status = Status.ACCEPTED;
            }
            else
            {
                m_status = Status.IN_TRANSIT;
                CareerStatus.Get().GetCalendar().ScheduleJobDelivery(1, m_id);
            }
        }

        // Runs after the status change on both paths. It then refreshes completion, so a computer
        // already in the workshop is checked at once.
        foreach (Objective objective in m_objectives)
        {
            objective.OnAccept(this);
            Tutorial.OnAcceptObjective(objective);
        }
        UpdateCompletion();
    }

    public void OnArrived()
    {
        m_status = Status.ACCEPTED;
    }

    /// <summary>
    /// DONE hides the job from the inbox through ShowInInbox.
    /// </summary>
    public void OnRejected()
    {
        career.OnReject(this);
        m_status = Status.DONE;
    }

    /// <summary>
    /// m_reviewDay is set before the career is notified, so GetDay reports the collection day.
    /// </summary>
    public virtual void OnCollected()
    {
        SoundPlayer.Get().Play2DSound(SoundPlayer.Get().m_collectSound);
        m_reviewDay = CareerStatus.Get().GetToday();
        m_status = Status.COLLECTED;
        career.OnCollect(this);
        Tutorial.OnCollectJob(this);
    }

    /// <summary>
    /// Build jobs, and jobs with no computer in the workshop, quit at once. Otherwise the
    /// computer's current retail value is compared with m_initialValue.
    /// </summary>
    public void OnQuit()
    {
        if (GetJobType() != JobDesc.Type.BUILD)
        {
            ComputerSave computer = WorkshopController.Get().slsys.GetComputerForJob(this);
            if (computer != null)
            {
                int newValue = computer.GetRetailValue();
                // If the value is higher, DoQuit is passed as the confirmation dialog's action. If
                // it is lower, the action charges the difference first; for example, 1,000 initial
                // and 800 now costs 200. If SpendCash fails, a refusal message is shown and the
                // job is not quit.
                if (newValue > m_initialValue)
                {
                    MessageBox.Show(I2.Loc.ScriptLocalization.Email.QUIT_JOB_TITLE, 
                        string.Format(I2.Loc.ScriptLocalization.Email.QUIT_JOB_OVER, m_initialValue.ToCash(), newValue.ToCash()),
                        DoQuit, true);
                }
                else if (newValue < m_initialValue)
                {
                    MessageBox.Show(I2.Loc.ScriptLocalization.Email.QUIT_JOB_TITLE,
                        string.Format(I2.Loc.ScriptLocalization.Email.QUIT_JOB_UNDER, m_initialValue.ToCash(), newValue.ToCash(), (m_initialValue - newValue).ToCash()),
                        () =>
                        {
                            if (CareerStatus.Get().SpendCash(m_initialValue - newValue))
                            {
                                DoQuit();
                            }
                            else
                            {
                                MessageBox.Show(I2.Loc.ScriptLocalization.Email.QUIT_JOB_TITLE,
                                    string.Format(I2.Loc.ScriptLocalization.Email.QUIT_JOB_REFUSED, (m_initialValue - newValue).ToCash()),
                                    null, true);
                            }
                        }, true);
                }
                else
                {
                    DoQuit();
                }
            }
            else
            {
                DoQuit();
            }
        }
        else
        {
            DoQuit();
        }
    }
    /// <summary>
    /// Re-evaluates every objective, including the outright fails, against the start computer, and
    /// clears the PC status text.
    /// </summary>
    public void OnUnassign()
    {
        foreach (Objective objective in m_objectives.Concat(m_outrightFails))
        {
            objective.UpdateSatisifiedBy(this, m_startComputer);
        }
        m_pcStatus = string.Empty;
    }
    /// <summary>
    /// The result screen is set up before the career is told, and the job then ends as DONE.
    /// </summary>
    private void DoQuit()
    {
        m_reviewDay = CareerStatus.Get().GetToday();
        ShowResult();
        career.OnQuit(this);
        m_status = Status.DONE;
    }

    public void OnDiscard()
    {
        career.OnDiscard(this);
        m_status = Status.DONE;
    }

    /// <summary>
    /// Only acts on accepted or finished jobs when a WorkshopController exists and holds the job's
    /// computer; otherwise the status is unchanged.
    /// </summary>
    public void UpdateCompletion()
    {
        if (m_status == Status.ACCEPTED || m_status == Status.FINISHED)
        {
            if (!WorkshopController.Get())
            {
                return;
            }

            ComputerSave computer = WorkshopController.Get().slsys.GetComputerForJob(this);
            if (computer != null)
            {
                // Completion starts from the computer's own status check and can only be cleared
                // below.
                bool complete = computer.CheckStatus(out m_pcStatus);
                bool needsPcObjective = true;
                bool hasPcObjective = m_objectives.Count(x => x.GetType() == Objective.Type.RETURN_PC) > 0;
               
                EsportsJob csJob = null;
                // In the esports mode the job decides whether a return-PC objective is needed; in
                // other modes it always is.
                if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
                {
                    csJob = this as EsportsJob;
                    needsPcObjective = csJob.NeedsReturnPCObjective();
                }
                
                bool needReturnPC = needsPcObjective && !hasPcObjective;
                foreach (Objective objective in m_objectives)
                {
                    // UpdateSatisifiedBy is called for every objective, hidden ones included,
                    // because it is evaluated first. Only visible unmet objectives block
                    // completion, and an unmet time limit is tolerated while a return-PC objective
                    // is still to be added.
                    if (!objective.UpdateSatisifiedBy(this, computer) && !objective.IsHidden())
                    {
                        if (objective.GetType() != Objective.Type.TIME_LIMIT || !needReturnPC)
                        {
                            complete = false;
                        }
                    }
                }
                if (complete)
                {
                    // Added once, the first time everything else is met; later calls find it
                    // through hasPcObjective. With the ElraTor DLC it goes in before a trailing
                    // time-limit objective, so that objective stays last.
                    if (needsPcObjective && !hasPcObjective)
                    {
                        Objective returnObj = Objective.Create(CareerDesc.GetObjective("ReturnPC"), this);
                        
                        if (GameController.IsElratorDLC())
                        {
                            var index = m_objectives.Count - 1;
                            if (m_objectives[index] is TimeLimitObjective)
                            {
                                m_objectives.Insert(index, returnObj); //put it in order so that we don't run into issues with one of the odd timelimit objectives we have in fdlc
                            }
                            else
                            {
                                m_objectives.Add(returnObj);
                            }
                        }
                        else
                        {
                            m_objectives.Add(returnObj);
                        }
                        // The new objective is checked at once, so the job only finishes if the PC
                        // already counts as returned.
                        if (!returnObj.UpdateSatisifiedBy(this, computer))
                        {
                            complete = false;
                        }
                    }
                }
                // An incomplete FINISHED job drops back to ACCEPTED, and the calendar is marked
                // dirty only when the status actually changes.
                Status previousStatus = m_status;
                if (complete)
                {
                    m_status = Status.FINISHED;
                }
                else
                {
                    if (m_status == Status.FINISHED) m_status = Status.ACCEPTED;
                }

                // Outright fails are refreshed after the status decision and do not affect it.
                foreach (Objective objective in m_outrightFails)
                {
                    objective.UpdateSatisifiedBy(this, computer);
                }

                if (m_status != previousStatus)
                {
                    CareerStatus.Get().GetCalendar().SetDirty();
                }
            }
        }
    }

    /// <summary>
    /// Story jobs are always valid. A random job needs a start computer, a non-negative budget, and
    /// objectives that are neither invalid nor already met at the start.
    /// </summary>
    public bool IsValid()
    {
        if (GetDesc().m_isStory)
            return true;

        ComputerSave computer = GetStartComputer();
        if (computer == null)
        {
            return false;
        }

        // GetBudget rounds first, so this check sees the rounded value.
        if (GetBudget() < 0)
        {
            Debug.LogWarningFormat("Discarded a job ({0}:{1}) because it had negative budget: {2}", GetDesc().m_id, GetJobType(), GetBudget());
            return false;
        }

        bool invalidObjective = false;
        foreach (Objective objective in GetObjectives())
        {
            // The first objective that must start incomplete but is already met by the start
            // computer, or that is invalid, is logged and rejects the job.
            if (objective.MustStartIncomplete() && objective.UpdateSatisifiedBy(this, GetStartComputer()))
            {
                invalidObjective = true;
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because an objective ({2}) was already complete",
                    GetDesc().m_id, GetJobType(), objective.GetType());
                break;
            }
            if (objective.IsInvalid())
            {
                invalidObjective = true;
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because an objective ({2}) was invalid (e.g. zero target)",
                    GetDesc().m_id, GetJobType(), objective.GetType());
                break;
            }
        }

        if (invalidObjective)
        {
            return false;
        }

        return true;
    }

    public List<Objective> GetObjectives()
    {
        return m_objectives;
    }

    public JobDesc GetDesc()
    {
        return m_desc;
    }
    public JobDesc.Type GetJobType()
    {
        return m_desc.m_type;
    }

    public Status GetStatus()
    {
        return m_status;
    }
    public int GetKudos()
    {
        return m_kudosReward;
    }

    /// <summary>
    /// Labour plus the budget value of each part that is new in the workshop computer compared with
    /// the start computer.
    /// </summary>
    public int GetCash()
    {
        return m_cashReward + GetNewParts().Sum(x => x.GetBudgetValue());
    }

    public int GetLabour()
    {
        return m_cashReward;
    }

    /// <summary>
    /// Rounding changes m_budget itself, so repeated calls return the same value.
    /// </summary>
    public int GetBudget()
    {
        RoundBudget();
        return m_budget;
    }

    /// <summary>
    /// Takes the rounding step from the first budget-constant pair whose key is at least the
    /// budget, or s_maxBudgetNearest if none is, then rounds up to a multiple of that step. With a
    /// step of 50, 1,230 becomes 50 - 30 + 1,230 = 1,250, while 1,250 stays as it is. Story budgets
    /// are left untouched.
    /// </summary>
    private void RoundBudget()
    {
        if (m_desc.m_isStory)
            return;
        int round = CareerConstants.s_maxBudgetNearest;
        foreach (var pair in CareerDesc.Get().m_jobBudgetConstants)
        {
            if (m_budget <= pair.Key)
            {
                round = pair.Value;
                break;
            }
        }

        if(m_budget % round != 0)
        {
            m_budget = round - m_budget % round + m_budget;
        }
    }

    public bool IsFinished()
    {
        return m_status == Status.FINISHED;
    }
    /// <summary>
    /// Story jobs have no random text, so they use the description's sender.
    /// </summary>
    public virtual string GetFrom()
    {
        return m_text == null ? m_desc.m_from : m_text.GetFrom();
    }
    /// <summary>
    /// The random subject term is the job type name followed by Subject, for example BUILDSubject.
    /// </summary>
    public virtual string GetSubject()
    {
        return DoBodySubstitutions(m_text == null ? m_desc.m_subject : m_text.GetTerm(GetJobType() + "Subject"));
    }

    /// <summary>
    /// The esports mode reads its own body term from the random text.
    /// </summary>
    public string GetBody()
    {
        //Body
        string lookup = !GameController.IsEsportsDLC() ? "Body" : "ESportsBody";
        return DoBodySubstitutions(m_text == null ? m_desc.m_body : m_text.GetTerm(lookup));
    }

    /// <summary>
    /// A localization key built from the stored description id, for example Job/Foo_BODY for an id
    /// of Foo.
    /// </summary>
    public string GetBodyLookUp()
    {
        return "Job/" + m_descId + "_BODY";
    }

    /// <summary>
    /// Random build jobs pick a pass or fail term from IsSuccess; other random jobs take the random
    /// text's review, and story jobs use the description's review.
    /// </summary>
    public string GetReview()
    {
        string review;
        if (m_text != null)
        {
            if (GetJobType() == JobDesc.Type.BUILD)
            {
                review = m_text.GetTerm(IsSuccess() ? "BUILD_review" : "BUILD_fail");
            }
            else
            {
                review = m_text.GetReview();
            }
        }
        else review = m_desc.m_review;

        return DoBodySubstitutions(review);
    }

    /// <summary>
    /// Wrapped in a RandomSeed built from m_id; the int overload gives 0 to 999.
    /// </summary>
    public int GetAvatarId()
    {
        using (new RandomSeed(m_id))
        {
            return UnityEngine.Random.Range(0, 1000);
        }
    }

    /// <summary>
    /// Indexed by the enum value, so m_jobIcons must be ordered like JobDesc.Type.
    /// </summary>
    public Sprite GetIcon()
    {
        return CareerDesc.Get().m_jobIcons[(int)GetJobType()];
    }

    public virtual bool IsUnread()
    {
        return m_status == Status.NEW;
    }

    /// <summary>
    /// Hidden objectives are ignored. A RETURN_PC objective still counts here, unlike in GetStars.
    /// </summary>
    public bool IsSuccess()
    {
        foreach (Objective o in GetObjectives())
        {
            if (!o.IsHidden() && !o.IsSatisified()) return false;
        }
        return true;
    }

    public string GetPCStatusText()
    {
        return m_pcStatus;
    }

    /// <summary>
    /// Optional objectives use the optional colour; everything else unmet is red.
    /// </summary>
    private static string GetUnsatisfiedColour(Objective.ObjectiveVisibilty _visiblity)
    {
        if (_visiblity == Objective.ObjectiveVisibilty.ShowAsVisibleButOptional)
        {
            return JobStatusObjective.GetOptionalColourAsHex();
        }
        return "<color=#ff0000>";
    }

    /// <summary>
    /// Builds one bullet line: an optional colour tag (green when met), italics for optional
    /// objectives, then the description, the closing tags and a newline.
    /// </summary>
    private string GetObjectiveText(Objective _objective, bool _colouredObjectives, Objective.ObjectiveVisibilty _visiblity)
    {
        string s = "• ";
        if (_colouredObjectives)
        {
            if (_objective.IsSatisified())
                s += "<color=#38B061>";
            else
                s += GetUnsatisfiedColour(_visiblity);
        }
        if (_visiblity == Objective.ObjectiveVisibilty.ShowAsVisibleButOptional)
            s += "<i>";

        s += _objective.GetDescription(this);

        if (_visiblity == Objective.ObjectiveVisibilty.ShowAsVisibleButOptional)
            s += "</i>";

        if (_colouredObjectives)
            s += "</color>\n";
        else
            s += "\n";

        return s;
    }

    /// <summary>
    /// Collects the objectives hidden by a diagnose objective as tab-indented lines, always
    /// formatted as visible.
    /// </summary>
    private string GetDiagnoseObjectiveSubStrings(bool _colouredObjectives)
    {
        string retVal = string.Empty;
        foreach (Objective objective in m_objectives)
        {
            if (objective.IsObjectiveTypeHiddenByDiagnose())
            {
                retVal += "\t" + GetObjectiveText(objective, _colouredObjectives, Objective.ObjectiveVisibilty.ShowAsVisible);
            }
        }
        return retVal;
    }

    /// <summary>
    /// Mandatory lines come first and optional lines after them, each group kept in objective
    /// order.
    /// </summary>
    public string GetStatusText(bool forEmail)
    {
        string mandatory = string.Empty;
        string optional = string.Empty;
        // Colours appear only once the job is accepted or finished; before that, lines are plain.
        bool colouredObjectives = m_status == Status.ACCEPTED || m_status == Status.FINISHED;
        foreach (Objective objective in m_objectives)
        {
            if (forEmail)
            {
                // The email view leaves out the boot and return-PC objectives.
                if (objective.GetType() == Objective.Type.BOOT_TO_OS || objective.GetType() == Objective.Type.RETURN_PC)
                {
                    continue;
                }
            }

            var visiblity = objective.GetObjectUIVisibility(this);
            
            switch (visiblity)
            {
                // Diagnose sub-objectives never get a top-level line of their own. In the esports
                // mode, when hidden objectives are shown, they are appended under the diagnose
                // line instead.
                case Objective.ObjectiveVisibilty.DoNotShow:
                case Objective.ObjectiveVisibilty.DiagnoseSubObjectiveHidden:
                case Objective.ObjectiveVisibilty.DiagnoseSubObjectiveVisible:
                    {
                        continue;
                    }
            }
            string line = GetObjectiveText(objective, colouredObjectives, visiblity);
            if (GameController.IsEsportsDLC() && objective.GetType() == Objective.Type.DIAGNOSE && EsportsObjective.ShouldShowHiddenObjectives())
            {
                line += GetDiagnoseObjectiveSubStrings(colouredObjectives);
            }

            if (visiblity == Objective.ObjectiveVisibilty.DiagnoseSubObjectiveVisible)
            {
                line = "\t" + line;
            }

            if (visiblity == Objective.ObjectiveVisibilty.ShowAsVisibleButOptional)
            {
                optional += line;
            }
            else
            {
                mandatory += line;
            }
        }
        string retVal = mandatory + optional;
        return retVal;
    }

    /// <summary>
    /// Story jobs never fail outright. Otherwise this returns the first unsatisfied outright-fail
    /// objective in list order, or null.
    /// </summary>
    public Objective GetOutrightFail()
    {
        if (m_desc.m_isStory)
            return null;

        foreach (Objective objective in m_outrightFails)
        {
            if (!objective.IsSatisified())
            {
                return objective;
            }
        }
        return null;
    }

    /// <summary>
    /// Return-PC objectives are ignored. Hidden objectives count toward the bonus, and any unmet
    /// visible objective or any outright fail gives exactly 1 star.
    /// </summary>
    public float GetStars()
    {
        int total = 0;
        int satisfied = 0;
        bool primariesDone = true;
        foreach (Objective objective in m_objectives)
        {
            if (objective.GetType() == Objective.Type.RETURN_PC)
            {
                continue;
            }
            if (objective.IsHidden())
            {
                total++;
                if (objective.IsSatisified())
                {
                    satisfied++;
                }
            }
            else if (!objective.IsSatisified())
            {
                primariesDone = false;
            }
        }
        if (!primariesDone || GetOutrightFail() != null)
        {
            return 1;
        }
        // For example, with a rating of 3.5, a bonus of 1.0 and one of two hidden objectives met:
        // 3.5 + 1 * 1.0 / 2 = 4.0. With no hidden objectives the bonus is 0.
        return (primariesDone ? m_starRating : 0) + (total > 0 ? (satisfied * m_bonusStarRating) / total : 0);
    }

    /// <summary>
    /// Empty when the workshop holds no computer for this job; otherwise lists the parts that
    /// differ from the start computer.
    /// </summary>
    public IEnumerable<PartInstance> GetNewParts()
    {
        ComputerSave end = WorkshopController.Get().slsys.GetComputerForJob(this);
        return end == null ? new PartInstance[0] : ComputerSave.GetNewParts(m_startComputer, end);
    }

    public long GetCreationTime()
    {
        return m_creationTime;
    }
    public int GetId()
    {
        return m_id;
    }
    public int GetInitialValue()
    {
        return m_initialValue;
    }
    public int GetCreationDay()
    {
        return m_creationDay;
    }

    public bool HasDiagnoseObjective()
    {
        return m_hasDiagnoseObjective;
    }

    /// <summary>
    /// With excludeHidden set, only visible objectives of the type count.
    /// </summary>
    public bool HasObjective(Objective.Type type, bool excludeHidden = false)
    {

        bool hasObjective = false;
        if (excludeHidden)
        {
            hasObjective = m_objectives.Any(x => x.GetType() == type && !x.IsHidden());

        }
        else
        {
            hasObjective = m_objectives.Any(x => x.GetType() == type);
        }

        return hasObjective;
    }

    /// <summary>
    /// Messages have no positive action.
    /// </summary>
    public virtual string GetPositiveAction()
    {
        if (m_desc.m_type == JobDesc.Type.MESSAGE)
            return string.Empty;
        return GetActionForStatus(m_status);
    }

    /// <summary>
    /// For an accepted job, a PC in storage takes precedence ("pick up"), then a job not on any
    /// bench ("whiteboard"), then the workbench.
    /// </summary>
    protected string GetActionForStatus(Status _status)
    {
        switch (_status)
        {
            case Status.READ:
                return CanAccept() ? I2.Loc.ScriptLocalization.Email.ACCEPT : GetAcceptFailText();
            case Status.ACCEPTED:
                WorkshopController ws = WorkshopController.Get();
                if (ws && ws.GetComputerStorageIDForJob(this) >= 0)
                    return I2.Loc.ScriptLocalization.Email.PICK_UP_PC;
                if (ws && ws.GetBenchSlotIDForJob(this) == -1)
                    return I2.Loc.ScriptLocalization.Email.GO_TO_WHITEBOARD;
                return I2.Loc.ScriptLocalization.Email.GO_TO_WORKBENCH;
            case Status.IN_TRANSIT:
                return I2.Loc.ScriptLocalization.Email.IN_TRANSIT;
            case Status.FINISHED:
                return I2.Loc.ScriptLocalization.Email.COLLECT;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Messages and collected jobs can always be discarded. Other jobs that are not skippable offer
    /// no negative action.
    /// </summary>
    public string GetNegativeAction()
    {
        if (m_desc.m_type == JobDesc.Type.MESSAGE || m_status == Status.COLLECTED)
            return I2.Loc.ScriptLocalization.Email.DISCARD;
        if (!m_desc.m_isSkippable)
            return string.Empty;
        switch (m_status)
        {
            case Status.READ:
                return I2.Loc.ScriptLocalization.Email.REJECT;
            case Status.ACCEPTED:
                return I2.Loc.ScriptLocalization.Email.QUIT;
            case Status.EXPIRED:
                return I2.Loc.ScriptLocalization.Email.EXPIRED;
            default:
                return string.Empty;
        }
    }

    public void OnPositiveAction()
    {
        HandlePositiveAction(m_status);
    }
    /// <summary>
    /// Carries out the action that GetActionForStatus labels for the same status.
    /// </summary>
    protected virtual void HandlePositiveAction(Status _status)
    {
        WorkshopController ws = WorkshopController.Get();
        switch (_status)
        {
            case Status.READ:
                if (CanAccept())
                {
                    bool autoAccept = false;
                    if (GameController.IsEsportsDLC())
                    {
                        EsportsJob esportsJob = this as EsportsJob;
                        // Instant esports delivery auto-accepts, spawning the PC without the
                        // IN_TRANSIT step.
                        autoAccept = esportsJob.DeliveryType == EsportsJob.JobDelivery.Instant;
                        if (autoAccept)
                        {
                            SoundPlayer.Get().Play2DSoundDelayed(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_doorBell, 0.5f); //play a door bell sound
                        }
                    }
                    OnAccept(autoAccept);
                }
                break;
            case Status.ACCEPTED:
                {
                    // The main camera is switched on only around the storage pickup and then off
                    // again; the previous UI state is restored and the player is placed at the
                    // cupboard.
                    int compID = ws.GetComputerStorageIDForJob(this);
                    if (compID != -1)
                    {
                        WorkshopController wc = WorkshopController.Get();
                        wc.PlayerController.MainCamera.gameObject.SetActive(true);
                        ws.slsys.PickupComputerFromStorage(ws.GetComputerForJob(this));
                        wc.PlayerController.MainCamera.gameObject.SetActive(false);
                        GameController.Get().GoToPreviousState();
                        wc.PlayerController.SetPosition(wc.cupboardLocator, true);
                    }
                    else
                    {
                        // If the job is not in storage, it opens the job's bench, or the
                        // whiteboard if it has none.
                        compID = ws.GetBenchSlotIDForJob(this);
                        if (compID != -1)
                        {
                            GameController.Get().GoToPreviousState();
                            ws.ActivateWorkingOnWorkbench(compID);
                        }
                        else
                        {
                            GameController.Get().GoToPreviousState();
                            ws.ActivateWhiteboard();
                        }
                    }
                    break;
                }
            case Status.FINISHED:
                //bit of a hack, effectively allowing the player to complete the main objectives for diagnose
                //without ever having to return the PC and leaving silly objectives on the whiteboard. Very
                //petty, but added all the same
                m_objectives.RemoveAll(x => x.GetType() == Objective.Type.RETURN_PC);
                // IsSuccess, unlike GetStars, does not skip RETURN_PC, so after the removal above
                // it no longer counts those objectives.
                ShowResult();
                OnCollected();
                break;
        }
    }

    /// <summary>
    /// Messages are always rejected; other jobs map read or expired to reject, accepted to quit and
    /// collected to discard.
    /// </summary>
    public void OnNegativeAction()
    {
        if (m_desc.m_type == JobDesc.Type.MESSAGE)
        {
            OnRejected();
            return;
        }
        switch (m_status)
        {
            case Status.READ:
                OnRejected();
                break;
            case Status.ACCEPTED:
                OnQuit();
                break;
            case Status.COLLECTED:
                OnDiscard();
                break;
            case Status.EXPIRED:
                OnRejected();
                break;
        }
    }

    /// <summary>
    /// The result screen is shown without a back button.
    /// </summary>
    private void ShowResult()
    {
        WorkshopUI.m_jobResult.Init(this);
        var resultState = new UIState(WorkshopUI.m_jobResult.gameObject, null);
        resultState.SetBackButton(false);
        GameController.Get().SetCurrentState(resultState);
    }

    /// <summary>
    /// The usual flow is NEW, READ, optionally IN_TRANSIT, then ACCEPTED and FINISHED (which can
    /// switch back and forth), then COLLECTED and DONE. EXPIRED is reachable only from NEW or READ.
    /// </summary>
    public enum Status
    {
        NEW,
        READ,
        IN_TRANSIT,
        ACCEPTED,
        FINISHED,
        COLLECTED,
        DONE,
        EXPIRED
    }
    /// <summary>
    /// Only the first read counts; messages also report their description id to the career.
    /// </summary>
    public virtual void OnRead()
    {
        if (m_status == Status.NEW)
        {
            m_status = Status.READ;
            Tutorial.OnViewJob(this);
            if (m_desc.m_type == JobDesc.Type.MESSAGE)
            {
                CareerStatus.Get().OnReadMessage(m_desc.m_id);
            }
        }
    }
    public bool ShowInInbox()
    {
        return !(m_status == Status.DONE);
    }

    /// <summary>
    /// Restores m_desc from the saved id before anything reads it, then refreshes the PC status
    /// text from whichever computer GetComputer returns.
    /// </summary>
    public void OnDeserialization(object sender)
    {
        m_desc = CareerDesc.GetJobDesc(m_descId);
        ComputerSave computer = GetComputer();
        if (computer != null)
        {
            computer.CheckStatus(out m_pcStatus, this);
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the debug flag bypasses both the rating check and the
    /// kudos check.
    /// </summary>
    private bool CanAccept()
    {
        return DebugVars.s_allowAcceptAny || CareerStatus.Get().GetStarRating() >= m_desc.m_minPreReqRating
                                 && CareerStatus.Get().GetKudos() >= m_desc.m_minPreReqKudos;
    }

    /// <summary>
    /// Kudos is checked before rating; a rating of 3 is shown as three star characters.
    /// </summary>
    private string GetAcceptFailText()
    {
        if (CareerStatus.Get().GetKudos() < m_desc.m_minPreReqKudos)
        {
            return string.Format(I2.Loc.ScriptLocalization.Email.PREREQ_LEVEL, LevelProgression.GetLevel(m_desc.m_minPreReqKudos));
        }
        if (CareerStatus.Get().GetStarRating() < m_desc.m_minPreReqRating)
        {
            int rating = m_desc.m_minPreReqRating;
            return string.Format(I2.Loc.ScriptLocalization.Email.PREREQ_RATING, new string('★', rating));
        }
        Debug.LogError("Calling GetAcceptFailText but CanAccept is true");
        return string.Empty;
    }

    /// <summary>
    /// Tag callback passed to RandomText; unknown tags give an empty string.
    /// </summary>
    private string GetTag(string tag)
    {
        if(tag == "ObjectiveText")
        {
            return GetObjectiveText();
        }
        if(tag == "ReviewObjective")
        {
            return GetReviewObjective();
        }
        if(tag == "ReviewAfterthought")
        {
            return GetReviewAfterthought();
        }
        return string.Empty;
    }

    /// <summary>
    /// Starts from the job type's intro term and adds one term per objective type, using only the
    /// first objective of each type and leaving out boot and return-PC. Hidden objectives use the
    /// Hidden term instead of Body, and [OBJPARAM] is replaced with the objective's parameter.
    /// </summary>
    private string GetObjectiveText()
    {
        string output = m_text.GetTerm(GetJobType() + "Intro");
        List<Objective.Type> used = new List<Objective.Type>();
        used.Add(Objective.Type.BOOT_TO_OS);
        used.Add(Objective.Type.RETURN_PC);
        foreach (Objective objective in GetObjectives())
        {
            if (used.Contains(objective.GetType())) continue;
            if (output.Last() != ' ')
                output += " ";
            string objectiveTerm = objective.IsHidden() ? "Hidden" : "Body";
            output += m_text.GetTerm(objective.GetType().ToString() + objectiveTerm)
                .Replace("[OBJPARAM]", objective.GetObjParam());
            used.Add(objective.GetType());
        }
        return output;
    }

    /// <summary>
    /// The key is DIAGNOSE when the job has a diagnose objective; otherwise it is the type of the
    /// first visible objective that is not boot. The suffix is Review on success and Failed
    /// otherwise.
    /// </summary>
    private string GetReviewObjective()
    {
        string lookupkey = string.Empty;
        if (HasDiagnoseObjective())
        {
            lookupkey = "DIAGNOSE";
        }
        else
        {
            lookupkey = GetObjectives().Where(x => x.GetType() != Objective.Type.BOOT_TO_OS && !x.IsHidden()).First().GetType().ToString();
        }

        if (IsSuccess())
            return m_text.GetTerm(lookupkey + "Review");
        else
            return m_text.GetTerm(lookupkey + "Failed");
    }

    /// <summary>
    /// On success, an outright fail wins first. Next comes the first satisfied hidden objective,
    /// which gives a HiddenPass term with s_chanceOfHiddenSuccessReview percent chance and a
    /// generic term otherwise. Then comes the first unmet hidden objective, and finally a generic
    /// term.
    /// </summary>
    private string GetReviewAfterthought()
    {
        if (IsSuccess())
        {
            Objective obj = GetOutrightFail();
            if (obj != null)
                return m_text.GetTerm(obj.GetType() + "HiddenFail");

            obj = GetObjectives().FirstOrDefault(x => x.IsHidden() && x.IsSatisified());
            if (obj != null)
            {
                if (UnityEngine.Random.Range(0, 100) < CareerConstants.s_chanceOfHiddenSuccessReview)
                    return m_text.GetTerm(obj.GetType() + "HiddenPass");
                else
                    return m_text.GetTerm("GenericAfterthought");
            }

            obj = GetObjectives().FirstOrDefault(x => x.IsHidden() && !x.IsSatisified());
            if (obj != null)
                return m_text.GetTerm(obj.GetType() + "HiddenFail");

            return m_text.GetTerm("GenericAfterthought");
        }

        return m_text.GetTerm("GenericFailAfterthought");
    }

    /// <summary>
    /// Single-word tags like [CASH_REWARD] are filled first. The pattern excludes dots, so dotted
    /// tags survive the first pass and are handled by the second.
    /// </summary>
    private string DoBodySubstitutions(string body)
    {
        body = Regex.Replace(body, @"\[(\w+)\]", DoTag);
        return Regex.Replace(body, @"\[(\w+).(\w+)\]", DoDescTag);
    }

    private string DoTag(Match match)
    {
        return DoTag(match.Groups[1].Value);
    }

    /// <summary>
    /// Fills a [Desc.Tag] from a temporary job generated from another description with id 0, so it
    /// gets no computer. An unknown description leaves the text unchanged.
    /// </summary>
    private string DoDescTag(Match match)
    {
        JobDesc desc = CareerDesc.GetJobDesc(match.Groups[1].Value);
        return desc == null ? match.Value : desc.Generate(0).DoTag(match.Groups[2].Value);
    }

    /// <summary>
    /// The reward tags are checked first, then the first objective whose type name equals the tag.
    /// Unknown tags are logged and replaced by an empty string.
    /// </summary>
    private string DoTag(string tag)
    {
        if (tag == "CASH_REWARD")
            return m_cashReward.ToCash();
        if (tag == "KUDOS_REWARD")
            return m_kudosReward.ToString();

        foreach(Objective objective in m_objectives)
        {
            if(objective.GetType().ToString() == tag)
            {
                return objective.GetTagContents(this);
            }
        }

        Debug.LogErrorFormat("Unknown tag {0} in job {1}", tag, m_desc.m_id);
        return string.Empty;
    }

    /// <summary>
    /// Passes the save version to each objective and to the start computer, if there is one.
    /// </summary>
    public void FixForVersion(int version)
    {
        foreach (var objective in m_objectives)
        {
            objective.FixForVersion(version);
        }
        if (m_startComputer != null)
            m_startComputer.FixOldVersions(version);
    }
    public int GetDay()
    {
        return m_reviewDay;
    }
    public virtual string GetPersistPCId()
    {
        return m_desc.GetPersistPCId();
    }
}
