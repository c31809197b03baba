using UnityEngine;

namespace ElraTor
{
	/// <summary>
	/// Description of a story event on the story schedule
	/// Example of a story event; A phone call from a JOB_PHONE competitor, player can either accept or reject.
	/// </summary>
	public class StoryScheduleEventDesc : HTMLTableReadable
	{
		/// <summary>
		/// Types of story events
		/// </summary>
		public enum Category
		{
			/// <summary>
			/// ImportProp never assigns UNKNOWN.
			/// </summary>
			UNKNOWN = -1,
			JOB_EMAIL = 0,
			JOB_PHONE,
			CONVERSATION,
			EMAIL,
			AUTO_EMAIL,
			JOB_EMAIL_RANDOM,
			TIMER,
			CHANGE_SPONSOR
		}

		/// <summary>
		/// Email or IM from...
		/// </summary>
		public enum StoryEventFrom
		{
			/// <summary>
			/// Remains UNSET when the From cell is empty or unmatched.
			/// </summary>
			UNSET = -1,
			MANAGER = 0,
			SPONSOR,
			COMPETITOR,
			CEO
		}

		/// <summary>
		/// ID, must be unique
		/// </summary>
		public string m_id;

		/// <summary>
		/// Monday starts on day 1, this is the day to trigger the story event
		/// </summary>
		public int m_day;

		/// <summary>
		/// If true, the Critical Deadline won't be shown on the HUD, but will still act exactly the same
		/// </summary>
		public bool m_hideCriticalDeadline;

		/// <summary>
		/// 0=morning, 1=afternoon
		/// </summary>
		public int m_phase;

		/// <summary>
		/// Story-line that this event is relevant to
		/// </summary>
		public string m_storylineID;

		/// <summary>
		/// Category of this story event
		/// </summary>
		public Category m_category;

		/// <summary>
		/// Target; this is who the story event affects (i.e. who's email we should receive). For example, lookup that person's specific email etc
		/// </summary>
		public EsportsCompetitorDesc m_target;

		/// <summary>
		/// This StoryScheduleEvent is relevant after another has triggered. Needed for after the prologue
		/// </summary>
		public string m_prerequisiteStoryEvent;   // The story event that needs to trigger before we'll trigger this one. Doesn't have to be in the same storyline

		/// <summary>
		/// In some cases we want the contact details to be parametrized later
		/// </summary>
		public StoryEventFrom m_eventFrom = StoryEventFrom.UNSET;

		/// <summary>
		/// If it's from a competitor we need to link here, too
		/// </summary>
		public EsportsCompetitorDesc m_fromCompetitor;

		/// <summary>
		/// Parameters, used per category
		/// </summary>
		public string m_parameters;

		/// <summary>
		/// Critical deadline to trigger this event by, if it's player-dependent (-1 when the Critical Deadline is not set).
		/// A negative value in the imported data hides the deadline on the HUD.
		/// </summary>
		public int m_criticalDeadline = -1;

		/// <summary>
		/// Column name to case index. It is built once and shared by all instances.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, int> s_flags;

		public bool ImportProp(string name, string value, GetString errorStack)
		{
			if (name != null)
			{
				if (s_flags == null)
				{
					System.Collections.Generic.Dictionary<string, int> flagTable = new System.Collections.Generic.Dictionary<string, int>(10);
					flagTable.Add("Day", 0);
					flagTable.Add("Phase", 1);
					flagTable.Add("Storyline", 2);
					flagTable.Add("Category", 3);
					flagTable.Add("Target", 4);
					flagTable.Add("From", 5);
					flagTable.Add("Parameters", 6);
					flagTable.Add("Comment", 7);
					flagTable.Add("Critical Deadline", 8);
					flagTable.Add("Prerequisite", 9);
					// Assigned only after every entry is added, so s_flags is never seen half
					// filled.
					s_flags = flagTable;
				}
				int flags;
				// Keys use the default comparer, so column names are case-sensitive: "day" is not
				// matched and the method returns false.
				if (s_flags.TryGetValue(name, out flags))
				{
					switch (flags)
					{
						case 0:	// Day
							m_day = HTMLTableReader.GetIntFromString(errorStack, value);
							return true;
						case 1:  // Phase
							m_phase = HTMLTableReader.GetIntFromString(errorStack, value);
							return true;
						case 2:  // Storyline
							m_storylineID = value;
							return true;
						case 3:  // Category
							// Table spellings differ from the enum names: "JobTimer" maps to TIMER
							// and "Job_Random" maps to JOB_EMAIL_RANDOM. An unmatched value only
							// logs a warning, and m_category keeps its previous value, which is
							// JOB_EMAIL (0) for a new instance.
							if (value.Equals("Job_Email", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.JOB_EMAIL;
							}
							else if (value.Equals("Job_Phone", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.JOB_PHONE;
							}
							else if (value.Equals("Conversation",System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.CONVERSATION;
							}
							else if (value.Equals("Email", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.EMAIL;
							}
							else if (value.Equals("JobTimer", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.TIMER;
							}
							else if (value.Equals("ChangeSponsor", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.CHANGE_SPONSOR;
							}
							else if (value.Equals("AutoEmail", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.AUTO_EMAIL;
							}
							else if (value.Equals("Job_Random", System.StringComparison.OrdinalIgnoreCase))
							{
								m_category = StoryScheduleEventDesc.Category.JOB_EMAIL_RANDOM;
							}
							else
							{
								Debug.LogWarning("StoryScheduleEventDesc:ImportProp:Unknown Category type, please fix: " + value);
							}
							return true;
						case 4:  // Target
							// An empty Target leaves m_target unchanged.
							if (!string.IsNullOrEmpty(value))
							{
								m_target = EsportsStoryDLC.Instance.Competitors.GetCompetitor(value, true);
								if (m_target == null)
								{
									Debug.LogWarning("StoryScheduleEventDesc:ImportProp:Unable to match Target: " + value);
								}
							}
							return true;
						case 5:  // From
							if (!string.IsNullOrEmpty(value))
							{
								if (value.Equals("MANAGER", System.StringComparison.OrdinalIgnoreCase))
								{
									m_eventFrom = StoryScheduleEventDesc.StoryEventFrom.MANAGER;
								}
								else if (value.Equals("SPONSOR", System.StringComparison.OrdinalIgnoreCase))
								{
									m_eventFrom = StoryScheduleEventDesc.StoryEventFrom.SPONSOR;
								}
								else if (value.Equals("COMPETITOR", System.StringComparison.OrdinalIgnoreCase))
								{
									// The plain "COMPETITOR" keyword does not set
									// m_fromCompetitor.
									m_eventFrom = StoryScheduleEventDesc.StoryEventFrom.COMPETITOR;
								}
								else if (value.Equals("CEO",System.StringComparison.OrdinalIgnoreCase))
								{
									m_eventFrom = StoryScheduleEventDesc.StoryEventFrom.CEO;
								}
								else 
								{
									// Possible competitor
									EsportsCompetitorDesc competitor = EsportsStoryDLC.Instance.Competitors.GetCompetitor(value, true);
									if (competitor != null)
									{
										m_eventFrom = StoryScheduleEventDesc.StoryEventFrom.COMPETITOR;
										m_fromCompetitor = competitor;
									}
									else
									{
										Debug.LogWarning("StoryScheduleEventDesc:ImportProp:Unable to match 'From' category: " + value);
									}
								}
							}
							return true;
						case 6:  // Parameters
							m_parameters = value;
							return true;
						case 7:  // Comment
							// do nothing with comments
							return true;
						case 8:  // Critical Deadline
							if (!string.IsNullOrEmpty(value))
							{
								m_criticalDeadline = HTMLTableReader.GetIntFromString(errorStack, value);

								// A negative imported deadline is stored as its absolute value and
								// only flags the HUD to hide it, so "-3" gives a deadline of 3
								// with m_hideCriticalDeadline true. An empty cell leaves the
								// default -1, meaning no deadline.
								if (m_criticalDeadline < 0)  // If we want the HUD to remain hidden, we need to reverse it
								{
									m_criticalDeadline = -m_criticalDeadline;
									m_hideCriticalDeadline = true;
								}
							}
							return true;
						case 9:  // Pre-requisite story event
							m_prerequisiteStoryEvent = value;
							return true;
					}
				}
			}
			// Returns false only for a null name or an unknown column. Known columns return true
			// even when the value is unmatched.
			return false;
		}

		/// <summary>
		/// The id is not read from a table column, so it must be set here.
		/// </summary>
		public void Init(string _id)
		{
			m_id = _id;
		}

		/// <summary>
		/// For COMPETITOR the caller must pass a non-null competitor. UNSET and any other value
		/// return null.
		/// </summary>
		public static string GetFrom(StoryScheduleEventDesc.StoryEventFrom _from, EsportsCompetitorDesc _competitor)
		{
			switch (_from)
			{
				case StoryEventFrom.COMPETITOR:
					return _competitor.GetLocalisedEmailAddress();
				case StoryEventFrom.MANAGER:
					return EsportsStoryDLC.Instance.Progression.CurrentTeam.GetLocalisedEmailAddress();
				case StoryEventFrom.CEO:
					return EsportsStoryDLC.Instance.Progression.CurrentTeam.GetLocalisedCEOEmailAddress();
				case StoryEventFrom.SPONSOR:
					return EsportsStoryDLC.Instance.Progression.CurrentSponsor.GetLocalisedEmailAddress();
			}
			return null;
		}

		/// <summary>
		/// Only a competitor has a display name. The fixed roles give an empty string, and UNSET
		/// gives null.
		/// </summary>
		public static string GetFromAsName(StoryScheduleEventDesc.StoryEventFrom _from, EsportsCompetitorDesc _competitor)
		{
			switch (_from)
			{
				case StoryEventFrom.COMPETITOR:
					return _competitor.GetLocalisedName();
				case StoryEventFrom.MANAGER:
					return string.Empty;
				case StoryEventFrom.CEO:
					return string.Empty;
				case StoryEventFrom.SPONSOR:
					return string.Empty;
			}
			return null;
		}

		/// <summary>
		/// Mirrors GetFrom but returns the lookup key instead of the localised address.
		/// </summary>
		public static string GetFromLookUp(StoryScheduleEventDesc.StoryEventFrom _from, EsportsCompetitorDesc _competitor)
		{
			switch (_from)
			{
				case StoryEventFrom.COMPETITOR:
					return _competitor.GetEmailAddressLookUp();
				case StoryEventFrom.MANAGER:
					return EsportsStoryDLC.Instance.Progression.CurrentTeam.GetEmailAddressLookUp();
				case StoryEventFrom.CEO:
					return EsportsStoryDLC.Instance.Progression.CurrentTeam.GetCEOEmailAddressLookUp();
				case StoryEventFrom.SPONSOR:
					return EsportsStoryDLC.Instance.Progression.CurrentSponsor.GetEmailAddressLookUp();
			}
			return null;
		}
	}
}
