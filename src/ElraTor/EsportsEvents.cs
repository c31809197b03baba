/*
 * Loads every event from an HTML table text asset into a dictionary keyed by event ID and gives
 * each one a start day. It then answers lookups by ID, day, team and order, so Initialise must run
 * before any other method. Start days run on from day 5, with each event taking Rounds weeks, in
 * the dictionary's enumeration order. Per-event results live in the progression's EventResults
 * list, which GetResults searches and SetUpNewEvent fills.
 */
using UnityEngine;
using System.Collections.Generic;
using Crosstales.ExtensionMethods;
using ElraTor;

namespace ElraTor
{
public class EsportsEvents : MonoBehaviour
{
	[SerializeField] UnityEngine.TextAsset		m_eSportsEventsDataFile;//This refers in particular to the HTML export from excel
	Dictionary<string,EsportsEventDesc>	m_esportsEvents;
	// Use this for initialization
	public void Initialise ()
	{
		m_esportsEvents=HTMLTableReader.GetContents<EsportsEventDesc>(m_eSportsEventsDataFile);
		int firstDay=5;
		foreach( KeyValuePair<string,EsportsEventDesc> eventDesc in m_esportsEvents )
		{
			eventDesc.Value.Initialise(eventDesc.Key,firstDay);
			// Each event starts the week after the previous event's last round: events with 4 and
			// 6 rounds start on days 5 and 33.
			firstDay += eventDesc.Value.Rounds * 7;
		}
	}

	public EsportsEventDesc GetEvent( string _id )
	{
		if( !m_esportsEvents.ContainsKey(_id))
		{
			Debug.LogWarning("EsportsEvents:GetEvent:Unable to find Event for: "+_id);
			return null;
		}
		else
		{
			return m_esportsEvents[_id];
		}
	}

	public void AddEventsToCalendar()
	{
		Calendar calendar = CareerStatus.Get().GetCalendar();
		
		int firstDay = -1;
		foreach( EsportsEventDesc desc in m_esportsEvents.Values )
		{
			// Starts from the first enumerated event's FirstDay and then advances by Rounds weeks,
			// as Initialise does.
			if( firstDay == -1 )
			{
				firstDay = desc.FirstDay;
			}

			calendar.ScheduleEsportsEvent(desc,firstDay);

			firstDay += desc.Rounds * 7;
		}
	}

	public void GenerateMessagesForStartOfDay( int _day )
	{

	}

	public static EsportsEventResults GetResults( EsportsEventDesc _event )
	{
		List<EsportsEventResults> results = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults;
		
		for( int i = 0; i < results.Count; i++ )
		{
			// Matches by reference to the descriptor object.
			if( results[i].EventDesc == _event )
			{
				return results[i];
			}
		}
		return null;
	}

	public void SetUpNewEvent( EsportsEventDesc _event )
	{
		EsportsEventResults results = GetResults(_event);
		// Creating a record only when none exists keeps repeated calls from adding a second
		// results record for the same event.
		if( results == null )
		{
			EsportsEventResults newResults = new EsportsEventResults();
			newResults.Initialise(_event, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam );
			SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Add(newResults);
		}
	}

	public EsportsEventDesc GetEventThatHappensOnThisDay( int _day )
	{
		foreach (EsportsEventDesc desc in m_esportsEvents.Values)
		{
			for( int round = 0; round < desc.Rounds; round++ )
			{
				// Only exact match days count: with FirstDay 5 and 3 rounds, days 5, 12 and 19
				// match, and the days between do not.
				if ( desc.FirstDay + (round * 7) == _day )
				{
					return desc;
				}
			}
		}
		return null;
	}

	public EsportsEventDesc GetNextEvent( int _day )
	{
		foreach (EsportsEventDesc desc in m_esportsEvents.Values)
		{
			int lastRoundID = desc.Rounds - 1;
			int lastDay = desc.FirstDay + (lastRoundID*7);
			// Returns the first enumerated event whose last match day is today or later, which
			// includes an event already in progress.
			if ( _day <= lastDay )
			{
				return desc;
			}
		}
		return null;
	}

	public void FakeResultsForCurrentEvent()
	{
		EsportsEventResults results = GetResults(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent);
		if( results != null )
		{
			results.CreateFakeResultsForSingleRound();
		}
	}

	public void AddARoundWithFakeResults( EsportsEventResults.FakeResult[] _results )
	{
		EsportsEventResults results = GetResults(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent);
		if( results != null )
		{
			results.AddARoundWithFakeResults(_results);
		}
	}

	public int GetDayOfFirstEvent()
	{
		// Stays int.MaxValue when there are no events.
		int firstDay = int.MaxValue;
		foreach( KeyValuePair<string,EsportsEventDesc> eventDesc in m_esportsEvents )
		{
			if( eventDesc.Value.FirstDay < firstDay )
			{
				firstDay = eventDesc.Value.FirstDay;
			}
		}
		return firstDay;
	}

	public EsportsEventDesc GetFinalEvent()
	{
		int lastDay = -1;
		EsportsEventDesc lastEvent = null;
		foreach( KeyValuePair<string,EsportsEventDesc> eventDesc in m_esportsEvents )
		{
			// The strict comparison keeps the first event seen when two share the latest start
			// day.
			if( eventDesc.Value.FirstDay > lastDay )
			{
				lastEvent = eventDesc.Value;
				lastDay = eventDesc.Value.FirstDay;
			}
		}
		return lastEvent;
	}

	public EsportsEventDesc GetSecondLastEvent()
	{
		int lastDay = -1;
		EsportsEventDesc secondLastEvent = null;
		EsportsEventDesc lastEvent = null;
		foreach( KeyValuePair<string,EsportsEventDesc> eventDesc in m_esportsEvents )
		{
			if( eventDesc.Value.FirstDay > lastDay )
			{
				// secondLastEvent takes the previous holder of the running latest start each time
				// a later start replaces it.
				secondLastEvent = lastEvent;
				lastEvent = eventDesc.Value;
				lastDay = eventDesc.Value.FirstDay;
			}
		}
		return secondLastEvent;
	}

	public int GetEventCount()
	{
		return m_esportsEvents.Count;
	}

	public EsportsEventDesc GetEventFromTeam( EsportsTeamDesc _team )
	{
		foreach( KeyValuePair<string,EsportsEventDesc> eventDesc in m_esportsEvents )
		{
			for( int i = 0; i < eventDesc.Value.Teams.Length; i++ )
			{
				// Compares by reference, so the first event listing the team is returned.
				if( eventDesc.Value.Teams[i] == _team )
				{
					return eventDesc.Value;
				}
			}
		}
		return null;
	}
}

}//End Namespace
