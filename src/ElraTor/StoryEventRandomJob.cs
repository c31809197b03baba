/*
 * A story event that asks the story scheduler to create a random job. The parameters are
 * "difficulty" or "difficulty, delivery". Trigger passes these, the event's sender fields and the
 * days left until the weekend, and returns no email.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class StoryEventRandomJob : StoryEventBase
    {
        //params
        private EsportsJob.JobDelivery m_jobDelivery;
        /// <summary>
        /// 1 is only a starting value: TryParse overwrites it, with 0 when parsing fails.
        /// </summary>
        private int m_difficulty = 1;

        public StoryEventRandomJob(string _id, StoryScheduleEventDesc _eventStoryDesc) : base(_id, _eventStoryDesc)
        {
            string[] splits = _eventStoryDesc.m_parameters.Split(',');
            for (int i = 0; i < splits.Length; i++)
                splits[i] = splits[i].Trim();

            if (splits.Length < 1 || splits.Length > 2)
            {
                Debug.LogErrorFormat("StoryEventRandomJob:Unuspported number of parameters, must be 1 or 2 [{0}] [{1}]", _id,
                    _eventStoryDesc.m_parameters);
            }

            //the first param is the difficulty.
            if (!int.TryParse(splits[0], out m_difficulty))
            {
                Debug.LogErrorFormat("StoryEventRandomJob:Unable to parse difficulty, not a number? [{0}] [{1}]", _id, _eventStoryDesc.m_parameters);
            }

            //the second param is the delivery.
            if (splits.Length >= 2)
            {
                m_jobDelivery = StoryEventJob.ParseDelivery(splits[1]);
            }
        }

        public override Email Trigger()
        {
            int daysUntilWeekend = StoryScheduler.DaysUntilTheWeekend(CareerStatus.Get().GetToday());
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.CreateAndAddRandomJob(m_storyDesc.m_fromCompetitor, m_storyDesc.m_eventFrom, m_jobDelivery, m_difficulty, daysUntilWeekend);
            return null; ;
        }
    }
}
