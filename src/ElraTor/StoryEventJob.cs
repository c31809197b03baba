/*
 * Story events that carry a job. StoryEventWithJob holds the job description, category, critical
 * deadline, deadline visibility and delivery mode shared by events that bear a job. StoryEventJob
 * fills these fields from its description, whose parameters are "jobID" or "jobID, delivery". Its
 * Trigger does nothing and returns null.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public abstract class StoryEventWithJob : StoryEventBase
    {
        public JobDesc m_jobDesc;//mostly used for phone
        public EsportsJob.SportsJobCategory m_jobCategory;
        /// <summary>
        /// Stays -1 unless a subclass sets it.
        /// </summary>
        public int m_criticalJobDeadlineDay = -1;
        public bool m_hideCriticalDeadline = false;
        public EsportsJob.JobDelivery m_jobDelivery;
        public StoryEventWithJob(string _id, StoryScheduleEventDesc _storyStoryDesc) : base(_id, _storyStoryDesc)
        {
        }
    }

    public class StoryEventJob : StoryEventWithJob
    {
        public StoryEventJob(string _id, StoryScheduleEventDesc _eventStoryDesc, EsportsJob.SportsJobCategory _jobCategory )
            : base(_id, _eventStoryDesc)
        {
            m_jobCategory = _jobCategory;
            m_criticalJobDeadlineDay = _eventStoryDesc.m_criticalDeadline;
            m_hideCriticalDeadline = _eventStoryDesc.m_hideCriticalDeadline;

            //Error Checking
            if (_jobCategory == EsportsJob.SportsJobCategory.PHONE_Hidden
                || _jobCategory == EsportsJob.SportsJobCategory.PHONE_Normal)
            {
                if (_eventStoryDesc.m_target == null)
                    Debug.LogError("StoryEventJob:This Phone event has no Target and will cause serious issues: " + _id);
            }            
            
            string[] splits = _eventStoryDesc.m_parameters.Split(',');
            for (int i = 0; i < splits.Length; i++)
                splits[i] = splits[i].Trim();

            //if there are two parameters the CriticalDeadline param has been deprecated by the second param.
            if (splits.Length <1 || splits.Length > 2)
            {
                Debug.LogErrorFormat("StoryEventJob:Unuspported number of parameters, must be 1 or 2 [{0}] [{1}]", _id,
                    _eventStoryDesc.m_parameters);
            }
            
            //the first param is the jobDesc.
            m_jobDesc = CareerDesc.GetJobDesc(splits[0]);
            
            //second param is the Delivery type
            if (splits.Length > 1)
            {
                m_jobDelivery = ParseDelivery(splits[1]);
            }

            if (m_jobDesc == null)
            {
                Debug.LogWarningFormat("StoryScheduler:Unable to find matching job for this StoryEvent: {0}  job (comes from the parameters) [{1}]",
                _id, _eventStoryDesc.m_parameters);
            }            
        }

        /// <summary>
        /// Only "INSTANT" is recognised, ignoring case; for example "instant" gives Instant.
        /// Anything else, such as "later", logs an error and returns JobDelivery.Default.
        /// </summary>
        public static EsportsJob.JobDelivery ParseDelivery(string _param)
        {
            //delivery is second parameter 
            if (string.Equals(_param, "INSTANT", StringComparison.OrdinalIgnoreCase))
            {
                return EsportsJob.JobDelivery.Instant;
            }
            else
            {
                Debug.LogErrorFormat("StoryEventJob:ParseDelivery:Unknown delivery type: [{0}], will use Default",
                    _param);
            }
            return EsportsJob.JobDelivery.Default;
        }

        public override Email Trigger()
        {
            return null;
        }
    }
}
