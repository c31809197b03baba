/*
 * Holds one league event read from an HTML table row. ImportProp stores raw property strings, and
 * Initialise must then run to set the ID and start day and to turn the game, team, rival and
 * end-of-league choice names into descriptors through the EsportsStoryDLC singleton. Rounds fall
 * seven days apart from FirstDay, and the day methods map a calendar day onto a round index or -1.
 * GetRivalForRound picks each round's opponent from the player's team history, the configured
 * rivals or an unused event team.
 */
using ElraTor;
using System;
using UnityEngine;

namespace ElraTor
{
public class EsportsEventDesc : HTMLTableReadable
{
	//Supplied by Import
	string			m_id;
	/// <summary>
	/// Also spaces the event out, since round i is played on FirstDay + i*7.
	/// </summary>
	int				m_numRounds;
	int				m_firstDay;
	string			m_gameName;
	EsportsGameDesc	m_game;
	string[]		m_teamNames;
	EsportsTeamDesc[]	m_teams;
	/// <summary>
	/// Rival names in round order; the word RANDOM, in any case, leaves a null slot in m_rivals
	/// that GetRivalForRound fills when it is called.
	/// </summary>
	string[]			m_rivalNames;
	EsportsTeamDesc[]	m_rivals;
	/// <summary>
	/// Only trimmed in Initialise; GetRivalTeamThatPlayerHasBeenAMemberOf looks these up to find a
	/// team sharing a franchise with one of the player's former teams.
	/// </summary>
	string[]			m_playerTeamNames;
	string[]			m_endLeagueTeamChoiceNames;
	EsportsTeamDesc[]	m_endLeagueTeamChoices;



	// ===============================================================
	//  
	// ===============================================================
	public string ID
	{
		get { return m_id; }
	}

	public EsportsGameDesc Game
	{
		get { return m_game; }
	}

	public EsportsTeamDesc[] Teams
	{
		get{ return m_teams; }
	}

	public int Rounds
	{
		get{ return m_numRounds; }
	}

	public int FirstDay
	{
		get{ return m_firstDay; }
	}

	public EsportsTeamDesc[] EndLeagueTeamChoice
	{ 
		get { return m_endLeagueTeamChoices; } 
	}

	public bool IsLastEvent 
	{
		// An event with no end-of-league team choices, either never set or left empty by the
		// split, counts as the last one.
		get { return ( m_endLeagueTeamChoices == null || m_endLeagueTeamChoices.Length == 0 ); } 
	}
	
	public EsportsTeamDesc[] Rivals
	{
		get{ return m_rivals; }
	}

	// ===============================================================
	// ImportProp
	// ===============================================================
	public bool ImportProp( string name, string value, GetString errorStack)
	{
		// Property names match exactly and case-sensitively; true tells the reader the column was
		// consumed, false leaves an unknown name for it to handle.
		if (name != null)
		{
			switch (name)
			{

			case "Num Rounds":
				m_numRounds = HTMLTableReader.GetIntFromString(errorStack, value);//pass the error checking onto the helper function
				return true;
			case "Game":
				m_gameName = value ;
				return true;
			case "Teams":
				// Splitting on commas drops empty entries but keeps surrounding spaces, e.g. "A,
				// B,,C" gives "A", " B", "C"; Initialise trims them later.
				m_teamNames = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				return true;
			case "Player Teams":
				m_playerTeamNames = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				return true;
			case "Rivals":
				m_rivalNames = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				return true;
			case "Team Choice":
				m_endLeagueTeamChoiceNames = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				return true;
			case "Comment":
				return true;
			}
		}//if not a specific prop then return false
		return false;
	}

	/// <summary>
	/// Must follow the ImportProp calls, because it reads the stored name strings; an unknown game
	/// name only logs a warning and leaves Game null.
	/// </summary>
	public void Initialise( string _id, int _eventFirstDay )
	{
		m_id = _id;
		m_firstDay = _eventFirstDay;
		m_game = SceneOnlySingleton<EsportsStoryDLC>.Instance.Games.GetGame(m_gameName);

		if( m_game == null )
		{
			Debug.LogWarning("EsportsEventDesc:ImportProp:Unable to match event to a game: "+ID+" : "+m_gameName);
		}

		if( m_teamNames.Length <= 0 )
		{
			Debug.LogWarning("EsportsEventDesc:ImportProp:No teams allocated: "+ID);
		}
		else
		{
			m_teams = new EsportsTeamDesc[m_teamNames.Length];
		}
		for (int i=0; i<m_teamNames.Length; ++i)
		{
			m_teamNames[i] = m_teamNames[i].Trim();
			m_teams[i] = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_teamNames[i],true);
		}

		if( m_rivalNames.Length <= 0 )
		{
			Debug.LogWarning("EsportsEventDesc:ImportProp:No rivals allocated:"+ID);
		}
		else
		{
			m_rivals = new EsportsTeamDesc[m_rivalNames.Length];
		}

		// A mismatch is only warned about; GetRivalForRound treats rounds past the end of the
		// rivals array as out of bounds.
		if( m_rivalNames.Length != Rounds)
		{
			Debug.LogWarning("EsportsEventDesc:ImportProp:The number of rivals does not match the number of rounds. This needs fixed:"+ID);
		}
		for (int i=0; i<m_rivalNames.Length; ++i)
		{
			m_rivalNames[i] = m_rivalNames[i].Trim();
			if( m_rivalNames[i].Equals("RANDOM", StringComparison.InvariantCultureIgnoreCase))
			{
				m_rivals[i] = null;
			}
			else
			{
				m_rivals[i] = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_rivalNames[i],true);
			}
		}

		if( m_endLeagueTeamChoiceNames.Length <= 0 )
		{
			// The warning is skipped for the event ID LEAGUE_4, compared ignoring case.
			if(!m_id.Equals("LEAGUE_4", StringComparison.InvariantCultureIgnoreCase))
			{
				Debug.LogWarning("EsportsEventDesc:ImportProp:No player teams allocated: "+ID);
			}
		}
		else
		{
			m_endLeagueTeamChoices = new EsportsTeamDesc[m_endLeagueTeamChoiceNames.Length];
		}
		for (int i=0; i<m_endLeagueTeamChoiceNames.Length; ++i)
		{
			m_endLeagueTeamChoiceNames[i] = m_endLeagueTeamChoiceNames[i].Trim();
			m_endLeagueTeamChoices[i] = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_endLeagueTeamChoiceNames[i],true);
		}

		for (int i=0; i<m_playerTeamNames.Length; ++i)
		{
			m_playerTeamNames[i] = m_playerTeamNames[i].Trim();
		}
	}

	public string GetLocalisedName()
	{
		string prefix = "League/";
		string suffix = "_NAME";

		string stringID=prefix+ID+suffix;
		// Builds the key League/<ID>_NAME and resolves it with the Localized extension.
		return stringID.Localized(true);
	}

	public string GetLocalisedDescription()
	{
		string prefix = "League/";
		string suffix = "_DESCRIPTION";
		
		string stringID=prefix+ID+suffix;
		return stringID.Localized(true);
	}

	public string GetAllTeamsAsSingleString()
	{
		string allTeams = string.Empty;
		for (int i=0; i<m_teamNames.Length; ++i)
		{
			allTeams += m_teams[i].GetLocalisedName();
			allTeams += "\n";
		}
		return allTeams;
	}

	public int GetWeekForToday( int day )
	{
		// Integer division: day 13 gives week 1, day 14 gives week 2.
		return day/7;
	}

	public int GetRoundForToday( int _today )
	{
		int firstStartDay = m_firstDay;

		if( _today + 7 < firstStartDay )//we check for the next day as we want the user to be able to view the events before it happens, on the day before.
		{
			return -1;
		}

		int round = -1;
		
		// Match day of the final round; with FirstDay 5 and 3 rounds it is 5 + 2*7 = 19.
		int lastDayOfEvent = firstStartDay + ( (Rounds-1)*7 );

		if( _today > lastDayOfEvent )
		{
			return -1;
		}


		// Round i is reported for the seven days ending on its match day, FirstDay + i*7. With
		// FirstDay 5 and 3 rounds, days -1 to 5 give 0, days 6 to 12 give 1, days 13 to 19 give 2,
		// and day 20 gives -1.
		for (int i = 0; i < Rounds; ++i)
		{
			if (_today <= firstStartDay + (i*7))
			{
				
				if (_today + 7 > firstStartDay + (i*7))
				{

					round = i;

					break;
				}
				
			}

		}
		
		return round;
	}

	public int GetRoundForThisDayButIfDayIsAfterEndOfEventThenThatIsOkay( int _today )
	{
		int round = GetRoundForToday( _today );
		// Only days after the final match day map to Rounds, e.g. day 20 gives 3 in the example
		// above; days before the event still give -1.
		if( round == -1 && _today > m_firstDay + ((Rounds-1)*7) )
		{
			return Rounds;
		}
		return round;
	}

	public int LastDay()
	{
		return m_firstDay + ((Rounds-1)*7);
	}

	EsportsTeamDesc GetRivalTeamThatPlayerHasBeenAMemberOf()
	{
		EsportsStoryDLC.EsportsProgression progress = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
		
		// Walks former teams in join order and returns on the first match, so earlier-joined
		// franchises come first; former teams in the current team's franchise are skipped.
		for( int i = 0; i < progress.PrevTeamsJoined.Count; i++ )
		{
			EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(progress.PrevTeamsJoined[i],true);
			if( team.Franchise != progress.CurrentTeam.Franchise )
			{
				for( int p = 0; p < m_playerTeamNames.Length; p++ )
				{
					EsportsTeamDesc playerTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_playerTeamNames[p],true);
					if( playerTeam.Franchise == team.Franchise )
					{
						return playerTeam;
					}
				}
			}
		}
		return null;
	}

	public EsportsTeamDesc GetRivalForRound( int _round )
	{
		// Round 0 first prefers one of the event's player teams from a franchise the player has
		// left, and falls back to the configured rival only when none is found.
		if( _round == 0 )
		{
			EsportsTeamDesc rivalByPlayerProgression = GetRivalTeamThatPlayerHasBeenAMemberOf();
			if( rivalByPlayerProgression != null )
			{
				return rivalByPlayerProgression;
			}
		}
		
		if( _round >= 0 && _round < m_rivals.Length )
		{
			EsportsTeamDesc rival = m_rivals[_round];
			if( rival != null )
			{
				return rival;
			}

			//find an appropriate valid team
			//if there are no appropriate teams return a null as it will NEVER play
			for (int i = 0; i < m_teams.Length; ++i)
			{
				EsportsTeamDesc team = m_teams[i];

				if( team == SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam )
				{
					continue;
				}
				
				//search the rivals, if this team is used then skip it
				bool usedAsRival = false;
				for (int j = 0; j < m_rivalNames.Length; ++j)
				{
					if ( m_rivals[j] == team)
					{
						usedAsRival = true;
						break;
					}

				}

				if( !usedAsRival )
				{
					return team; //if we've got this far then its a team but has not been recorded as a rival, we'll use that
				}
				
			}



			
		}
		// Reached both for rounds outside the rivals array and when the fallback search finds no
		// unused team.
		Debug.LogWarning("EsportsEventDesc:GetRivalForRound:Round is out of bounds, returning null: "+_round);
		return null;
	}

	public string GetCalendarRoundNameLookUp( int _round )
	{
		// Returns the key only, without localising it; event E1 and round 2 give
		// League/E1_NAME_ROUND_2.
		return "League/" + ID+"_NAME_ROUND_"+_round;
	}
}

}//end namespace
