/*
 * Loads the career data tables when the scene starts and serves them through static lookups on the
 * single instance set in Awake. Awake parses HTML-table text assets into prebuilt computers,
 * program requirements, objectives, story and random jobs, and furniture. Optional additional
 * tables are merged in without overriding existing ids. Start launches a coroutine that, for a new
 * career or esports game, builds workbench furniture and places an office computer on the shop
 * computer slots. GenerateJob is the job entry point: it repeatedly asks GenerateJobInternal for a
 * job, which chooses between matching story jobs and a random job from GetRandomJobDesc, and it
 * keeps the first valid result.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class CareerDesc : MonoBehaviour
{
    /// <summary>
    /// Each text asset holds an HTML table that HTMLTableReader parses in Awake; the two additional
    /// assets are optional.
    /// </summary>
    public TextAsset m_storyJobData;
    public TextAsset m_randomJobData;
    public TextAsset m_objectiveData;
    public TextAsset m_randomObjectiveData;
    public TextAsset m_preBuildData;
    public TextAsset m_programRequirementsData;
    public TextAsset m_furnitureData;
    public TextAsset m_additionalObjectives;
    public TextAsset m_additionalProgramRequirements;

    public Sprite[] m_jobIcons;
    public Sprite m_messageIcon;

    private JobDesc[] m_storyJobs;
    private JobDesc[] m_randomJobs;
    private Dictionary<string, ObjectiveDesc> m_objectives;
    private Dictionary<string, ComputerSpec> m_preBuilds;
    private Dictionary<string, Furniture> m_furniture;
    private Dictionary<string, ProgramRequirementsDesc> m_programRequirements;
    /// <summary>
    /// Filled from CareerConstants in Awake; unlike the other tables, it is public.
    /// </summary>
    public Dictionary<int, int> m_jobBudgetConstants;

    /// <summary>
    /// Assigned in Awake; every static accessor below reads through it, so none of them may be
    /// called before this component has awoken.
    /// </summary>
    private static CareerDesc s_instance;

    public static CareerDesc Get()
    {
        return s_instance;
    }

    private void Awake()
    {
        s_instance = this;
        LoadPreBuildPCsFromFile(m_preBuildData);

        m_programRequirements = HTMLTableReader.GetContents<ProgramRequirementsDesc>(m_programRequirementsData);
        // Uses Unity's object null check; the additional table is merged after the base table, so
        // base ids keep their first definition.
        if (m_additionalProgramRequirements != null)
            AddAdditionalProgramRequirements(m_additionalProgramRequirements);

        m_objectives = HTMLTableReader.GetContents<ObjectiveDesc>(m_objectiveData);
        // Given the objectives dictionary, so random objectives are read into the same lookup as
        // the fixed ones.
        HTMLTableReader.GetContents(m_randomObjectiveData, m_objectives);
        // Merged last, after both base objective tables, so ids already present keep their first
        // definition.
        if (m_additionalObjectives)
            AddAdditionalObjectives(m_additionalObjectives);

        LoadStoryJobsFromFile(m_storyJobData);
        m_randomJobs = HTMLTableReader.GetContentsArray<JobDesc>(m_randomJobData);
        m_furniture = HTMLTableReader.GetContents<Furniture>(m_furnitureData);
        m_jobBudgetConstants = CareerConstants.GetJobBudgetConstants();
    }

    private void Start()
    {
        // Runs as a coroutine because the setup waits frames before it touches the workshop.
        StartCoroutine(SpawnShopComputer());
    }

    void LoadStoryJobsFromFile(TextAsset _jobFile)
    {
        m_storyJobs = HTMLTableReader.GetContentsArray<JobDesc>(_jobFile);
        // Flags every story job; GenerateJob uses the flag to record generated story jobs.
        foreach (JobDesc job in m_storyJobs)
            job.m_isStory = true;
    }

    void LoadPreBuildPCsFromFile(TextAsset _prebuildFile)
    {
        m_preBuilds = HTMLTableReader.GetContents<ComputerSpec>(_prebuildFile);
    }

    IEnumerator SpawnShopComputer()
    {
        // In sandbox mode, or with no game controller, the coroutine waits one extra frame before
        // the common wait below.
        if (GameController.Get() == null || GameController.Get().m_gameMode == GameMode.SANDBOX)
            yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        // With no workshop in the scene there is nothing to set up.
        if (WorkshopController.Get() == null)
            yield break;

        SaveLoadSystem slsys = WorkshopController.Get().slsys;
        // Loaded games already contain their furniture and computers, so only fresh games are set
        // up.
        if (slsys.WasLoadedFromSave())
            yield break;

		if (GameController.Get() != null)
		{
			if (GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
            {
                // Career mode builds only the first WORKBENCH slot it finds; esports mode builds
                // every one.
                bool createAllWorkbenches = false;
                if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
                {
                    createAllWorkbenches = true;
                }

                foreach (var furniture in slsys.furnitureSlots)
				{
					if (furniture.m_furnitureId == "WORKBENCH")
					{
						furniture.DoBuild();

                        if (!createAllWorkbenches)
                        {
                            break;
                        }
					}
				}

				foreach (var slot in slsys.benchSlots)
				{
					if (slot.m_type == BenchSlot.Type.SHOP_COMPUTER)
					{
						slsys.LoadComputerToSlot(CareerDesc.GetPreBuild("office").GenerateComputer(), slot, true);
						// The computer is switched on one frame after it is loaded into its slot.
						yield return new WaitForEndOfFrame();
						slot.AlreadyOn();
					}
				}
			}
		}
    }

    public static ObjectiveDesc GetObjective(string obj)
    {
        // An unknown id returns null without logging, unlike GetPreBuild.
        if (!s_instance.m_objectives.ContainsKey(obj))
            return null;

        return s_instance.m_objectives[obj];
    }

    public static String[] GetComputerIds()
    {
        return s_instance.m_preBuilds.Keys.ToArray();
    }

    public static ComputerSpec GetPreBuild(string spec)
    {
        if (!s_instance.m_preBuilds.ContainsKey(spec))
        {
            Debug.LogWarning("CareerDesc:GetPreBuild:Unable to find PreBuild PC with id: " + spec);
            return null;
        }

        return s_instance.m_preBuilds[spec];
    }

    public static List<ComputerSpec> GetPreBuildFromRoot(string root)
    {
        List<ComputerSpec> rootBuilds = new List<ComputerSpec>();
        // Prefix match on the key, so a root matches itself and any longer id that starts with it;
        // the order follows dictionary enumeration.
        foreach (var build in s_instance.m_preBuilds)
            if (build.Key.StartsWith(root))
                rootBuilds.Add(build.Value);

        return rootBuilds;
    }

    public static Furniture GetFurniture(string id)
    {
        if (!s_instance.m_furniture.ContainsKey(id))
            return null;

        return s_instance.m_furniture[id];
    }

    public static Dictionary<string, ProgramRequirementsDesc> GetProgramRequirements()
    {
        return s_instance.m_programRequirements;
    }

    public static ProgramRequirementsDesc GetProgramRequirements(string id)
    {
        if (!s_instance.m_programRequirements.ContainsKey(id))
            return null;

        return s_instance.m_programRequirements[id];
    }

    public static JobDesc GetJobDesc(string id)
    {
        // Story jobs are searched before random ones, so a story job wins if both tables share an
        // id; an id found in neither logs an error and returns null.
        JobDesc job = Array.Find(s_instance.m_storyJobs, x => x.m_id == id);
        if (job == null)
            job = Array.Find(s_instance.m_randomJobs, x => x.m_id == id);

        if(job == null)
        {
            Debug.LogErrorFormat("Job not found {0}", id);
        }

        return job;
    }

    public static JobDesc[] GetStoryJobs()
    {
        return s_instance.m_storyJobs;
    }

    public static JobDesc[] GetRandomJobs()
    {
        return s_instance.m_randomJobs;
    }

    public Job GenerateJob(int minKudos, int maxKudos, float minStarRating, float maxStarRating, bool includeStory, List<string> completedJobs, IEnumerable<JobDesc> currentJobs, List<string> generatedJobs, bool expandRatingSearch)
    {
        // Limits retries of invalid jobs; a null from GenerateJobInternal means there is no
        // candidate at all, so the method returns at once without retrying.
        const int maxTries = 10;
        int tries = 0;

        bool validJobFound = false;
        Job newJob = null;
        while (!validJobFound && tries < maxTries)
        {
            tries++;
            newJob = GenerateJobInternal(minKudos, maxKudos, minStarRating, maxStarRating, includeStory, completedJobs, currentJobs, generatedJobs, expandRatingSearch);
            if (newJob == null)
            {
                return null;
            }
            if (!newJob.IsValid())
            {
                continue; //an invalid job is discarded and generation is tried again
            }

            validJobFound = true;
            if (newJob.GetDesc().m_isStory)
            {
                // Story job ids are recorded so GenerateJobInternal skips them on later calls for
                // as long as they remain in generatedJobs.
                generatedJobs.Add(newJob.GetDesc().m_id);
            }
        }

        if (!validJobFound)
        {
            // Reached only when all 10 attempts produced invalid jobs.
            Debug.LogErrorFormat("Gave up trying to generate a new job after {0} unsuccessful attempts", tries);
            return null;
        }

        return newJob;
    }

    private bool JobHasObjectivesTooFarInTheFuture(JobDesc _jobDesc, int _numDays)
    {
        // Required and optional objectives are both checked.
        List<ObjectiveDesc> allObjectives = new List<ObjectiveDesc>(_jobDesc.m_objectives);
        allObjectives.AddRange(_jobDesc.m_optionalObjectives);

        for (int i = 0; i < allObjectives.Count; i++)
        {
            ObjectiveDesc objective = allObjectives[i];
            if (objective.m_type == Objective.Type.TIME_LIMIT)
            {
                // A time-limit objective is too far ahead when either its min or its max target
                // exceeds the allowed number of days.
                if (objective.m_minTarget > _numDays || objective.m_maxTarget > _numDays)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public JobDesc GetRandomJobDesc(int minkudos, int maxkudos, float minRating, float maxRating, bool anyStoryJobsFound, List<string> completedJobs, IEnumerable<JobDesc> currentJobs, List<string> generatedJobs, bool expandRatingSearch, int maxDaysAheadDeadline = int.MaxValue)
    {
        List<JobDesc> randomJobs = new List<JobDesc>();
        // If minRating starts at 0 or below, the loop never runs and no random job is returned.
        while (minRating > 0)
        {
            foreach (JobDesc job in m_randomJobs)
            {
                // The kudos window [minkudos, maxkudos] must overlap the job's prerequisite range,
                // whose upper bound is exclusive; the rating window uses an overlap test that is
                // inclusive at both ends.
                if (maxkudos >= job.m_minPreReqKudos //Min Pre Req match
                       && minkudos < job.m_maxPreReqKudos //Max Pre Req match
                       && maxRating >= job.m_minPreReqRating //Min Rating match
                       && minRating <= job.m_maxPreReqRating //Max Rating match
                       && !currentJobs.Contains(job)) //Not already added
                {
                    // Make sure we have fulfilled all pre-reqs

                    if (string.IsNullOrEmpty(job.m_preRequisite) || completedJobs.Contains(job.m_preRequisite))
                    {
                        // Sometimes we want to limit the search for jobs that are timed, and never generate a timed job
                        // too far in the future.
                        if (maxDaysAheadDeadline != int.MaxValue)
                        {
                            if (!JobHasObjectivesTooFarInTheFuture(job, maxDaysAheadDeadline))
                            {
                                randomJobs.Add(job);
                            }
                        }
                        else
                        {
                            randomJobs.Add(job);
                        }
                    }
                }
            }

            // Without expansion only one pass is made. With expansion, each empty pass lowers
            // minRating by 0.5, for example 2.0, 1.5, 1.0, 0.5, and the loop stops once the bound
            // reaches 0.
            if (randomJobs.Count > 0 || !expandRatingSearch)
                break;

            minRating -= 0.5f;
        }

        // When story jobs are also available, a random job is chosen only if Random.Range(0, 100),
        // which yields 0 to 99, is at least s_chanceStoryJob. For example, a value of 30 gives a
        // random job 70% of the time. Otherwise null is returned so that the caller falls back to
        // a story job.
        if (randomJobs.Count > 0)
        {
            //
            // If story jobs are available, only sometimes return a random job
            //
            if (!anyStoryJobsFound || UnityEngine.Random.Range(0, 100) >= CareerConstants.s_chanceStoryJob)
            {
                //Spread out objectives
                Dictionary<string, int> bag = new Dictionary<string, int>();
                // bag counts how many candidate jobs use each objective id; maxCount is the
                // highest of these counts.
                int maxCount = 0;
                for (int i = 0; i < randomJobs.Count; i++)
                    for (int j = 0; j < randomJobs[i].m_objectives.Count; j++)
                    {
                        int count;
                        bag.TryGetValue(randomJobs[i].m_objectives[j].m_id, out count);
                        count++;
                        if (maxCount < count)
                            maxCount = count;

                        bag[randomJobs[i].m_objectives[j].m_id] = count;
                    }

                // Working copy that is updated as duplicates are added, while bag keeps the
                // original counts that drive the outer loop.
                Dictionary<string, int> bag2 = new Dictionary<string, int>(bag);

                // For each under-represented objective, candidates containing it are duplicated in
                // randomJobs so that it is likelier to be picked. A candidate is duplicated only
                // if none of its objectives has yet reached maxCount in bag2.
                foreach (var p in bag)
                    if (maxCount > p.Value)
                    {
                        int deficit = maxCount - p.Value;
                        int sanity = 0;
                        // Stops when deficit, which rises by one per duplicate, reaches maxCount,
                        // or after 1000 draws; the draw limit also ends the loop when no candidate
                        // qualifies.
                        while (maxCount > deficit && ++sanity < 1000)
                        {
                            var job = randomJobs[UnityEngine.Random.Range(0, randomJobs.Count)];
                            bool contains = true;

                            for (int j = 0; j < job.m_objectives.Count; j++)
                                if (maxCount <= bag2[job.m_objectives[j].m_id])
                                {
                                    contains = false;
                                    break;
                                }

                            if (contains)
                                for (int j = 0; j < job.m_objectives.Count; j++)
                                    if (job.m_objectives[j].m_id == p.Key)
                                    {
                                        // Every objective of the duplicated job is counted, not
                                        // only the one being balanced.
                                        for (int k = 0; k < job.m_objectives.Count; k++)
                                        {
                                            int count;
                                            bag2.TryGetValue(job.m_objectives[k].m_id, out count);
                                            count++;
                                            bag2[job.m_objectives[k].m_id] = count;
                                        }
                                        randomJobs.Add(job);
                                        deficit++;
                                        break;
                                    }
                        }
                    }

                // Duplicates raise each job's share of this uniform pick.
                var randomJob = randomJobs[UnityEngine.Random.Range(0, randomJobs.Count)];

                // Check if the job contains 3DMark
                if (CareerConstants.s_chance3DMarkJob < UnityEngine.Random.Range(1, 100))
                {
                    // Rerolling happens when s_chance3DMarkJob is below Random.Range(1, 100),
                    // which yields 1 to 99; for example, a value of 20 rerolls on rolls 21 to 99.
                    // The loop redraws until the job has no objective id containing "Benchmark".
                    bool found3DMarkJob = true;
                    int failsafeCount = 0;
                    do
                    {
                        found3DMarkJob = true;

                        for (int j = 0; j < randomJob.m_objectives.Count; j++)
                        {
                            if (randomJob.m_objectives[j].m_id.Contains("Benchmark"))
                            {
                                found3DMarkJob = false;
                                randomJob = randomJobs[UnityEngine.Random.Range(0, randomJobs.Count)];
                                break;
                            }
                        }

                        if (found3DMarkJob) break;
                    } while (++failsafeCount < 100);

                    // After 100 draws an error is logged, and the last job drawn is returned even
                    // if it still has a benchmark objective.
                    if (failsafeCount >= 100)
                    {
                        Debug.LogError("3DMark failsafeCount: " + failsafeCount);
                    }
                }

                return randomJob;
            }            
        }

        return null;
    }

    private Job GenerateJobInternal(int minkudos, int maxkudos, float minRating, float maxRating, bool includeStory, List<string> completedJobs, IEnumerable<JobDesc> currentJobs, List<string> generatedJobs, bool expandRatingSearch)
    {
        List<JobDesc> storyJobs = new List<JobDesc>();
        // Story candidates use the same prerequisite ranges as random jobs, and they also must not
        // already be generated or completed.
        if (includeStory)
        {
            foreach (JobDesc job in m_storyJobs)
            {
                if (maxkudos >= job.m_minPreReqKudos //Min Pre Req match
                    && minkudos < job.m_maxPreReqKudos //Max Pre Req match
                    && maxRating >= job.m_minPreReqRating //Min Rating match
                    && minRating <= job.m_maxPreReqRating //Max Rating match
                    && !generatedJobs.Contains(job.m_id) //Not already being generated
                    && !completedJobs.Contains(job.m_id)) //Not already completed
                {
                    //Make sure we have fulfilled all pre-reqs
                    if (job.m_preRequisite == string.Empty || completedJobs.Contains(job.m_preRequisite))
                    {
                        storyJobs.Add(job);
                    }
                }
            }
        }

        // Passing whether story candidates exist lets GetRandomJobDesc return null on purpose,
        // which hands the slot to a story job.
        var randomJob = GetRandomJobDesc(minkudos, maxkudos, minRating, maxRating, storyJobs.Count > 0, completedJobs, currentJobs, generatedJobs, expandRatingSearch);
        if (randomJob != null)
        {
            // Every generated job takes the next id from the career status.
            return randomJob.Generate(CareerStatus.Get().GetNextJobId());
        }
        else
        {
            //
            // Give preference to message jobs.
            //
            var firstMessageJob = storyJobs.FirstOrDefault(x => x.m_type == JobDesc.Type.MESSAGE);
            if (firstMessageJob != null)
            {
                return firstMessageJob.Generate(CareerStatus.Get().GetNextJobId());
            }
            //
            // No messages available. Return a random story job from those found.
            //
            else if (storyJobs.Count > 0)
            {
                var nexJob = storyJobs[UnityEngine.Random.Range(0, storyJobs.Count)];
                return nexJob.Generate(CareerStatus.Get().GetNextJobId());
            }
            else
            {
                // With no random or story candidate, GenerateJob returns null immediately.
                return null;
            }
        }
    }

    void AddAdditionalObjectives(TextAsset _additionalObjectives)
    {
        Dictionary<string, ObjectiveDesc> additionalObjectives = HTMLTableReader.GetContents<ObjectiveDesc>(_additionalObjectives);
        foreach (KeyValuePair<string, ObjectiveDesc> addObjective in additionalObjectives)
        {
            // A duplicate id keeps the existing entry and is skipped with a warning.
            if (m_objectives.ContainsKey(addObjective.Key))
            {
                Debug.LogWarning("CareerDesc:AddAdditionalObjectives:Objectives already contain an objective with this ID, new one will be ignored. Please fix: " + addObjective.Key);
                continue;
            }
            m_objectives.Add(addObjective.Key, addObjective.Value);
        }
    }

    void AddAdditionalProgramRequirements(TextAsset _additionalPrograms)
    {
        Dictionary<string, ProgramRequirementsDesc> additionalProgReqs = HTMLTableReader.GetContents<ProgramRequirementsDesc>(_additionalPrograms);
        foreach (KeyValuePair<string, ProgramRequirementsDesc> addObjective in additionalProgReqs)
        {
            // The same rule as for objectives applies: the first definition of an id wins.
            if (m_programRequirements.ContainsKey(addObjective.Key))
            {
                Debug.LogWarning("CareerDesc:AddAdditionalProgramRequirements:Program Requirements already contain an objective with this ID, new one will be ignored. Please fix: " + addObjective.Key);
                continue;
            }
            m_programRequirements.Add(addObjective.Key, addObjective.Value);
        }
    }
}
