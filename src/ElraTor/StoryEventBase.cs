/*
 * Base for scheduled story events, each holding an ID and its schedule description; Trigger may
 * return an Email.
 */
namespace ElraTor
{
    public abstract class StoryEventBase : System.IComparable<StoryEventBase>
    {
        public string m_id;
        public StoryScheduleEventDesc m_storyDesc;

        public abstract Email Trigger();

        public StoryEventBase(string _id, StoryScheduleEventDesc _storyStoryDesc)
        {
            m_id = _id;
            m_storyDesc = _storyStoryDesc;          
        }        

        public int CompareTo(StoryEventBase _other)
        {
            // Example: day 3 phase 1 sorts before day 3 phase 2, and both sort before day 4 phase
            // 0.
            if (m_storyDesc.m_day == _other.m_storyDesc.m_day)
            {
                return m_storyDesc.m_phase.CompareTo(_other.m_storyDesc.m_phase);
            }
            else return m_storyDesc.m_day.CompareTo(_other.m_storyDesc.m_day);            
        }
    }
}
