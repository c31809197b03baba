/*
 * A story event that, when triggered, makes the sponsor named by its parameters the current
 * sponsor, and returns no email.
 */
using UnityEngine;

namespace ElraTor
{
    public class StoryEventChangeSponsor : StoryEventBase
    {
        public EsportsSponsorDesc m_sponsor = null;

        public StoryEventChangeSponsor(string _id, StoryScheduleEventDesc _eventStoryDesc ) : base(_id, _eventStoryDesc)
        {
            m_sponsor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Sponsors.GetSponsor(_eventStoryDesc.m_parameters, true);
            // An unmatched sponsor is only logged; triggering still sets the current sponsor to
            // null.
            if (m_sponsor == null)
            {
                Debug.LogWarning("StoryEventChangeSponsor:Unable to match sponsor: " + _eventStoryDesc.m_parameters);
            }
        }
        public override Email Trigger()
        {
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentSponsor = m_sponsor;
            return null;
        }
    }
}
