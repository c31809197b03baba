using System;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsCompetitorSitNextToObjective : Objective
    {
        Job                     m_ownerJob;

        string                  m_otherCompetitorID;
        // Cache this because it would take a while to get it once per frame, and we won't even want to call that every frame.
        [NonSerialized] EsportsCompetitorDesc m_otherCompetitor;

        // How many spaces away from the other competitor                       
        int m_distance;

        public EsportsCompetitorSitNextToObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_ownerJob = forJob;
            m_distance = desc.GetTarget();
            // A zero distance is only warned about, and TestSatisifiedBy then always returns
            // false.
            if (m_distance == 0)
            {
                Debug.LogWarningFormat("EsportsCompetitorSitNextToObjective:Distance (Target) cannot be 0: {0}", desc.m_id);
            }
            // This requires at least one parameter, the other competitor's ID.
            m_otherCompetitorID = desc.m_params[0];
        }
        EsportsCompetitorDesc OtherCompetitor
        {
            get
            {
                if (m_otherCompetitor == null)
                {
                    // Don't allow invalid, we should be safe, all CompetitorIDs on a job should be defined
                    m_otherCompetitor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetCompetitor(m_otherCompetitorID, true);
                }
                return m_otherCompetitor;
            }
        }
        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            string name = OtherCompetitor.GetLocalisedName();

            // Distances other than -1 and 1 keep this default key.
            string LOC_KEY = "SPEAK TO BRANDT";

            if (m_distance == -1)
            {
                LOC_KEY = "Objectives/ESPORTS_DLC_SIT_NEXT_TO_BESIDE";
            }
            else if (m_distance == 1)
            {
                LOC_KEY = "Objectives/ESPORTS_DLC_SIT_NEXT_TO_AWAY";
            }

            return string.Format(LOC_KEY.Localized(), name);
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            ExtendedWorkStation station = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);
            ExtendedWorkStation other = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForCompetitorID(m_otherCompetitorID);
            // If either stage station is missing, the objective fails.
            if (station == null || other == null)
            {
                return false;
            }
            int myPos = (int)station.m_benchID;
            int otherPos = (int)other.m_benchID;
            // Get distance between the PCs
            int actDist = Mathf.Abs(otherPos - myPos);
            // If looking for beside (-1, -2...), return true if actual distance is in that range.
            if (m_distance < 0)
            {
                return actDist <= Mathf.Abs(m_distance);
            }
            // Must be looking for "greater than"
            if (m_distance > 0)
            {
                return actDist > Mathf.Abs(m_distance);
            }
            Debug.LogWarning("EsportsCompetitorSitNextToObjective:Distance of 0, this is not supported");
            return false;
        }

    }

}
