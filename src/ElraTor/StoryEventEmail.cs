/*
 * A story event that returns a new email whose sender and content keys come from the event
 * description.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class StoryEventEmail : StoryEventBase
    {
        public StoryEventEmail(string _id, StoryScheduleEventDesc _eventStoryDesc) : base(_id, _eventStoryDesc)
        {
        }

        public void GetFromAndContentLookUps(out string _fromLookUp, out string _contentLookUp)
        {
            string fromAndAddress = StoryScheduleEventDesc.GetFromLookUp(m_storyDesc.m_eventFrom, m_storyDesc.m_fromCompetitor);
            // When the description's sender fields resolve to a lookup, the whole parameter string
            // is the content key. Otherwise the parameters must be exactly "from, content".
            if (fromAndAddress != null)
            {
                _contentLookUp = m_storyDesc.m_parameters;
                _fromLookUp = fromAndAddress;
            }
            else
            {
                string[] splits = m_storyDesc.m_parameters.Split(',');
                // Example: "boss, intro" gives from "boss" and content "intro". "a,b,c" logs a
                // warning, and both keys fall back to the "Missing:" placeholder.
                if (splits.Length != 2)
                {
                    Debug.LogWarning("StoryEventEmail:There must be 2 parameters, a From and a Content: " + m_id);
                    _fromLookUp = "Missing:";
                    _contentLookUp = "Missing:";
                    return;
                }

                _fromLookUp = splits[0].Trim();
                _contentLookUp = splits[1].Trim();
            }
        }
        public override Email Trigger()
        {
            string fromLookUp;
            string contentLookUp;
            GetFromAndContentLookUps(out fromLookUp, out contentLookUp);

            // The email is dated today; the empty string and null fill the remaining constructor
            // arguments.
            return new EsportsEmailMessage(contentLookUp, fromLookUp, string.Empty, CareerStatus.Get().GetToday(), null);
        }
    }
}
