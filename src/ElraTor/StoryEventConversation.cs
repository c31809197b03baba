/*
 * A story event that starts a phone conversation, optionally tied to a job. The parameters are
 * "conversationID" or "conversationID, jobID", each trimmed, and giving a job also sets the
 * category to PHONE_Hidden. Trigger starts the conversation, passing the sending competitor's ID
 * when there is one, and returns no email.
 */
using UnityEngine;

namespace ElraTor
{
    public class StoryEventConversation : StoryEventWithJob
    {
        public string m_conversationID;
        public StoryEventConversation(string _id, StoryScheduleEventDesc _eventStoryDesc) : base(_id, _eventStoryDesc)
        {
            // Example: "chat1, job2" splits and trims into "chat1" and "job2".
            string[] splits = m_storyDesc.m_parameters.Split(',');
            for (int i = 0; i < splits.Length; i++)
                splits[i] = splits[i].Trim();

            m_conversationID = splits[0];

            //the second parameter is the job.
            if (splits.Length > 1)
            {
                m_jobDesc = CareerDesc.GetJobDesc(splits[1]);
                if (m_jobDesc == null)
                {
                    Debug.LogWarningFormat("StoryEventConveration: Unable to match the job if [{0}] for this Story Event [{1}] make sure you specified two parameters correctly",
                        splits[1], _id);
                }
                // The hidden category is set whenever a job ID is given, even if that job was not
                // found.
                m_jobCategory = EsportsJob.SportsJobCategory.PHONE_Hidden;//conversations are always hidden.
            }
        }
        public override Email Trigger()
        {
            EsportsStoryDLC storyDLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            MobilePhoneConversationManager convMan = storyDLC.Conversations;
            string competitor = null;
            if (m_storyDesc.m_fromCompetitor != null)
            {
                competitor = m_storyDesc.m_fromCompetitor.ID;
            }
            convMan.StartConversation(m_conversationID, null, competitor);
            return null;
        }
    }
}
