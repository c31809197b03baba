using System;
using UnityEngine;

namespace ElraTor
{
    /// <summary>
    /// Per-objective visibility data for esports jobs. UpdateRevealStatus sets m_revealDayIsPast,
    /// and ShouldBeHiddenOnUI reads it.
    /// </summary>
    [System.Serializable]
    public class EsportsObjective
    {
        /// <summary>
        /// Only the three _HIDDEN values count as hidden in IsHiddenObjectiveType. UNSET is 0, so a
        /// default-constructed objective has it and is treated as critical.
        /// </summary>
        public enum EsportsObjectiveType
        {
            UNSET = 0,
            MANAGER,
            COMPETITOR,
            SPONSOR,
            MANAGER_HIDDEN,
            COMPETITOR_HIDDEN,
            SPONSOR_HIDDEN
        }
        // Enum of in-game criteria (Manager, Competitor, "Hacker"/sponsor)
        // These can get displayed as part of a job with the icon, or no-icon.
        public EsportsObjectiveType  m_objectiveType;
        // The day on which we need to reveal this objective (either via UI or action)
        // Default is 0, which is Day 1. Suggestion is to be explicit with this.
        public int m_objectiveRevealDay; 
        /// <summary>
        /// This is recomputed from scratch on every UpdateRevealStatus call, so it always reflects
        /// the latest call only.
        /// </summary>
        public bool m_revealDayIsPast;

        public EsportsObjective()
        {
        }

        /// <summary>
        /// Hidden objectives may be shown if any of these is set:
        /// - Debug variable/config option (globally for all save files)
        /// - Hint flag is set (per save file)
        /// - Debug scene cheat to reveal hidden objectives
        /// </summary>
        public static bool ShouldShowHiddenObjectives()
        {
            // Any one of the three flags is enough to show hidden objectives.
            EsportsStoryDLC dlc = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            if (DebugVars.s_showHiddenObjectives ||
                dlc.Progression.EasyModeData.ShowHiddenObjectives ||
                dlc.DebugSceneConfig.ForceActiveRevealHiddenObjectivesCheat)
            {
                return true;
            }
            return false;
        }

        public bool IsHiddenObjectiveType()
        {
            switch (m_objectiveType)
            {
                case (EsportsObjectiveType.MANAGER_HIDDEN):
                case (EsportsObjectiveType.COMPETITOR_HIDDEN):
                case (EsportsObjectiveType.SPONSOR_HIDDEN):
                    return true;
            }
            return false;
        }
        /// <summary>
        /// A hidden type stays hidden unless its reveal day has passed and showing hidden
        /// objectives is enabled. Non-hidden types are never hidden.
        /// </summary>
        public bool ShouldBeHiddenOnUI()
        {
            if (IsHiddenObjectiveType())
            {
                if (m_revealDayIsPast && ShouldShowHiddenObjectives())
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is this objective a critical objective, or some mandatory arbitary objective we NEED?
        /// </summary>
        public bool IsCritical()
        {
            // Every non-hidden type is critical, including UNSET.
            if (IsHiddenObjectiveType())
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Mostly a convenience function in case we need more complex logic.
        /// Suggestion is to explicilty set the reveal days.
        /// Execptions is for (a) optional jobs like "Place a Bet", (b) call a person which is forced, (c) and the job "Coolant Containment" which is not story mode.
        /// </summary>
        public void UpdateRevealStatus(EsportsJob _job, Objective _objective, int _today, bool _pastJobDeadline)
        {
            // Default
            m_revealDayIsPast = false;

            // A side job, the reveal date is irrelevant.
            if (_job.IsASideJob())
            {
                m_revealDayIsPast = true;
            }
            // From an illegal phone call
            if (_job.IsPhoneJob())
            {
                m_revealDayIsPast = true;
            }

            // Past reveal day for this objective
            if (m_objectiveRevealDay != 0 && _today >= m_objectiveRevealDay)
            {
                m_revealDayIsPast = true;
            }

            // We're active, but can't find our reveal day, force it if we are past the job deadline
            if (IsHiddenObjectiveType() && !m_revealDayIsPast)
            {
                // This fallback applies only to hidden types. Non-hidden types are shown whatever
                // this flag holds.
                if (_pastJobDeadline)
                {
                    Debug.LogWarningFormat("EsportsObjective:UpdateRevealStatus:Objective [{0}] in job [{1}] does not have a Reveal Day set, or it's after the deadline for the job. Showing now as a fallback.", _objective.GetDescID(), _job.GetDesc().m_id);
                    m_revealDayIsPast = true;
                }
            }
        }
    }
}
