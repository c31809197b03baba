/*
 * A story event that, when triggered, sets the gameplay timer, and optionally a door lock timer,
 * on the story DLC. The parameters are "gameplay" or "door, gameplay", parsed with the invariant
 * culture so that "90.5" reads the same in any locale.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class StoryEventTimer : StoryEventBase
    {
        /// <summary>
        /// float.MinValue marks a timer the parameters did not give, and it is still passed on
        /// unchanged.
        /// </summary>
        float m_gameplayTimer = float.MinValue;
        float m_doorLockTimer = float.MinValue;

        public StoryEventTimer(string _id, StoryScheduleEventDesc _eventStoryDesc) : base(_id, _eventStoryDesc)
        {
            string[] splits = m_storyDesc.m_parameters.Split(',');
            for (int i = 0; i < splits.Length; i++)
                splits[i] = splits[i].Trim();

            //One param means the gameplay timer.
            if (splits.Length == 1)
            {
                // float.Parse throws on non-numeric text, so a malformed parameter makes
                // construction fail.
                m_gameplayTimer = float.Parse(splits[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            //Two params means the door, then the gameplay timer.
            else if (splits.Length == 2)
            {
                m_doorLockTimer = float.Parse(splits[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                m_gameplayTimer = float.Parse(splits[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            else
            {
                // With three or more parameters, the door timer stays unset and the gameplay timer
                // becomes 9999999.
                Debug.LogError("StoryEventTimer:This must have one or two parameters, defaulting to HUGE number: " + _id);
                m_gameplayTimer = 9999999f;
            }
        }

        public override Email Trigger()
        {
            SceneOnlySingleton<EsportsStoryDLC>.Instance.SetGameplayTimer(m_gameplayTimer, m_doorLockTimer);
            return null;
        }
    }
}
