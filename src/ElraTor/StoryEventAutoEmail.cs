/*
 * A scheduled story event that, when triggered, produces one of four automatic emails chosen from
 * the event's parameter text. The constructor maps the parameter, ignoring case, to an email type.
 * Trigger either builds a weekly budget email through Scoring or hands over an email already
 * prepared on Progression and clears that slot. Each type expects to fire on a Monday but only
 * logs a warning otherwise.
 */
using System;
using UnityEngine;

namespace ElraTor
{    
    public class StoryEventAutoEmail : StoryEventBase
    {
        enum AutoEmailType
        {
            /// <summary>
            /// None marks an unrecognised parameter. Such an event logs warnings and triggers no
            /// email.
            /// </summary>
            None = -1,
            BUDGET,
            MANAGER_HAPPINESS,
            SPONSOR_HAPPINESS,
            MANAGER_GIFT
        }

        AutoEmailType m_emailType = AutoEmailType.None;

        public StoryEventAutoEmail(string _id, StoryScheduleEventDesc _eventStoryDesc) : base(_id, _eventStoryDesc)
        {
            if (CompareStrings(_eventStoryDesc.m_parameters, "BUDGET"))
                m_emailType = AutoEmailType.BUDGET;
            else if (CompareStrings(_eventStoryDesc.m_parameters, "MANAGER_HAPPINESS"))
                m_emailType = AutoEmailType.MANAGER_HAPPINESS;
            else if (CompareStrings(_eventStoryDesc.m_parameters, "SPONSOR_HAPPINESS"))
                m_emailType = AutoEmailType.SPONSOR_HAPPINESS;
            else if (CompareStrings(_eventStoryDesc.m_parameters, "MANAGER_GIFT"))
                m_emailType = AutoEmailType.MANAGER_GIFT;
            else Debug.LogWarningFormat("StoryEventAutoEmail: [{0}] Unknown event type [{1}]", _eventStoryDesc.m_id,
                _eventStoryDesc.m_parameters);
        }
        private bool CompareStrings(string _stringA, string _stringB)
        {
            // Throws if _stringA is null, so m_parameters must be set.
            if (_stringA.Equals(_stringB, StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }
        private void CheckMonday(int _day, AutoEmailType _type)
        {
            // This is only a warning; the email is still produced on other days.
            if (!StoryScheduler.IsMonday(_day))
                Debug.LogWarningFormat("StoryEventAutoEmail:Trigger: [{0}] [{1}] email is being triggered, but it's not a Monday. Is this intentional?",
                    m_storyDesc.m_id, _type.ToString());
        }
        public override Email Trigger()
        {
            EsportsStoryDLC esportsDLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            int day = CareerStatus.Get().GetToday();
            Email emailAdded = null;
            switch (m_emailType)
            {
                case AutoEmailType.BUDGET:
                    CheckMonday(day, m_emailType);
                    emailAdded = esportsDLC.Scoring.CreateMondayBudgetEmail(day);
                    break;
                case AutoEmailType.MANAGER_HAPPINESS:
                    CheckMonday(day, m_emailType);
                    // The stored email is taken and its slot cleared. A second trigger before
                    // Progression fills the slot again returns null rather than a duplicate.
                    emailAdded = esportsDLC.Progression.ManagerHappinessEmail;
                    esportsDLC.Progression.ManagerHappinessEmail = null;
                    break;
                case AutoEmailType.SPONSOR_HAPPINESS:
                    CheckMonday(day, m_emailType);
                    emailAdded = esportsDLC.Progression.SponsorHappinessEmail;
                    esportsDLC.Progression.SponsorHappinessEmail = null;
                    break;
                case AutoEmailType.MANAGER_GIFT:
                    CheckMonday(day, m_emailType);
                    emailAdded = esportsDLC.Progression.ManagerGiftEmail;
                    esportsDLC.Progression.ManagerGiftEmail = null;
                    break;
                default:
                    Debug.LogWarningFormat("StoryEventAutoEmail:Trigger: [{0}] Unknown event type", m_storyDesc.m_id);
                    break;
            }
            // Null means there is no email, for example for an unknown type or an empty slot.
            return emailAdded;          
        }
    }
}
