/*
 * Records one event's match results round by round and derives a sorted league table from them.
 * Initialise creates one table entry per event team. Each Add method builds a round whose
 * AddMatchResult marks the table dirty, appends that round and calls UpdateLeagueTable, which
 * recounts wins and losses from all rounds and then sorts. Descriptor and team references are not
 * serialized: after loading, they are looked up again from the stored IDs through the
 * EsportsStoryDLC singleton, and each round gets its parent back.
 */
using ElraTor;
using System.Collections.Generic;
using System.Linq;
using Crosstales.ExtensionMethods;
using UnityEngine;
using System;
using System.Runtime.Serialization;

namespace ElraTor
{
[Serializable]
public class EsportsEventResults : IDeserializationCallback
{
	/// <summary>
	/// The event and player team references are not serialized; the ID fields beside them are, and
	/// OnDeserialization looks both up again.
	/// </summary>
	[NonSerialized] EsportsEventDesc		m_eventDesc;
	[SerializeField] string m_currEventID;
	[NonSerialized] EsportsTeamDesc			m_playerTeam;
	[SerializeField] string m_playerTeamID;
	List<EsportsEventRoundResults>			m_roundResults=new List<EsportsEventRoundResults>();
	List<EsportsEventRoundLeagueTableEntry>	m_currentLeagueTable=new List<EsportsEventRoundLeagueTableEntry>();
	/// <summary>
	/// Set by AddMatchResult in any round; GetLeagueTable rebuilds the table before returning
	/// whenever it is set.
	/// </summary>
	bool m_leagueTableNeedsUpdated;

	public EsportsEventDesc EventDesc { get { return m_eventDesc; } }
	public EsportsTeamDesc PlayerTeam { get { return m_playerTeam; } }

	public void Initialise( EsportsEventDesc _event, EsportsTeamDesc _playerTeam )
	{
		m_eventDesc = _event;
		m_currEventID = m_eventDesc.ID;
		m_playerTeam = _playerTeam;
		m_playerTeamID = m_playerTeam.ID;
		for( int i = 0; i < m_eventDesc.Teams.Length; i++ )
		{
			EsportsEventRoundLeagueTableEntry entry = new EsportsEventRoundLeagueTableEntry(m_eventDesc.Teams[i]);
			m_currentLeagueTable.Add(entry);
		}
	}

	public void OnDeserialization( System.Object sender )
	{
		m_eventDesc = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEvent(m_currEventID);
		m_playerTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_playerTeamID,true);
		// Rounds need their parent restored because that reference is not serialized and
		// AddMatchResult calls back into it.
		for( int i = 0; i < m_roundResults.Count; i++ )
		{
			m_roundResults[i].SetParent(this);
		}
	}


	public void SetLeagueTableDirty()
	{
		m_leagueTableNeedsUpdated = true;
	}

	EsportsEventRoundLeagueTableEntry GetLeagueTableEntryForTeam( EsportsTeamDesc _team )
	{
		for( int i = 0; i < m_currentLeagueTable.Count; i++ )
		{
			// Compares by reference, so the team must be the same descriptor object the entry was
			// built with; returns null when the team is not in this event.
			if( m_currentLeagueTable[i].Team == _team )
			{
				return m_currentLeagueTable[i];
			}
		}
		return null;
	}

	public EsportsTeamDesc GetTeamInPosition( int _index )
	{
		// Position 0 is the top of the table once UpdateLeagueTable has sorted it.
		if( _index >= m_currentLeagueTable.Count )
		{
			Debug.LogError("EsportsEventResults:GetTeamInPosition:Index out of range: "+ _index);
			return null;
		}
		else
		{
			return m_currentLeagueTable[_index].Team;
		}
	}

	void ResetCurrentLeagueTable()
	{
		for( int i = 0; i < m_currentLeagueTable.Count; i++ )
		{
			m_currentLeagueTable[i].Reset();
		}
	}

	public void UpdateLeagueTable()
	{
		// Recounts from scratch over every stored round rather than adding only the newest one, so
		// repeated calls give the same table.
		ResetCurrentLeagueTable();
		for( int i = 0; i < m_roundResults.Count; i++ )
		{
			List<EsportsEventMatchResult> matches = m_roundResults[i].MatchResults;
			for( int j = 0; j < matches.Count; j++ )
			{
				EsportsTeamDesc winner,loser;
				matches[j].GetWinnerAndLoser(out winner, out loser);
				EsportsEventRoundLeagueTableEntry winnerEntry = GetLeagueTableEntryForTeam(winner);
				EsportsEventRoundLeagueTableEntry loserEntry = GetLeagueTableEntryForTeam(loser);
				winnerEntry.AddWin();
				loserEntry.AddLoss();
			}
		}

		// Sorting uses the entry's CompareTo: most wins first, then fewest played, then team ID.
		m_currentLeagueTable.Sort();
	}

	public List<EsportsEventRoundLeagueTableEntry> GetLeagueTable()
	{
		if( m_leagueTableNeedsUpdated )
		{
			UpdateLeagueTable();
		}
		return m_currentLeagueTable;
	}

	public void CreateFakeResultsForSingleRound()
	{
		EsportsEventRoundResults fakeResults = new EsportsEventRoundResults();
		fakeResults.Initialise(this);
		// Pairs teams 0-1, 2-3 and so on with a fixed 5-3 home win, stopping two short of the end:
		// with 6 teams only the pairs (0,1) and (2,3) are played.
		for( int i = 0; i < m_eventDesc.Teams.Length-2; i+=2 )
		{
			fakeResults.AddMatchResult(m_eventDesc.Teams[i],5,m_eventDesc.Teams[i+1],3);
		}
		m_roundResults.Add(fakeResults);

		UpdateLeagueTable();
	}

	public static void GetHalfTimeWinnerAndLoserScores(out int _winner, out int _loser)
	{
		_loser = UnityEngine.Random.Range(0,3);
		// Unity's integer Random.Range excludes its maximum, so the loser gets 0 to 2 and the
		// winner exactly one more, e.g. 2 and 3.
		_winner = UnityEngine.Random.Range(_loser+1,_loser+2);
	}

	public static void GetFullTimeWinnerAndLoserScores(ref int _winner, ref int _loser)
	{
		// The loser gains 0 or 1 over the incoming winner score, and the winner then leads by 1 or
		// 2; starting from 0 and 0 the possible results are 1-0, 2-0, 2-1 and 3-1.
		_loser = _winner + UnityEngine.Random.Range(0,2);
		_winner = _loser+UnityEngine.Random.Range(1,3);
	}

	/// <summary>Checks to see if teams have played each other before adding in the next round
	/// </summary>
	bool PlayedAlready( EsportsTeamDesc _teamA, EsportsTeamDesc _teamB )
	{
		// Scans every match of every stored round; passing the same team twice returns true for
		// any match involving it.
		for( int i = 0; i < m_roundResults.Count; i++ )
		{
			EsportsEventRoundResults results = m_roundResults[i];
			for( int j = 0; j < results.MatchResults.Count; j++ )
			{
				EsportsEventMatchResult match = results.MatchResults[j];
				if( match.IsEitherTeam(_teamA) && match.IsEitherTeam(_teamB) )
				{
					return true;
				}
			}
		}
		return false;
	}

	public class FakeResult
	{
		/// <summary>
		/// The team fields hold IDs, which AddARoundWithFakeResults resolves through the Teams
		/// lookup.
		/// </summary>
		public string m_homeTeam;
		public int m_homeScore;
		public string m_awayTeam;
		public int m_awayScore;

		public FakeResult( string _homeTeam, int _homeScore, string _awayTeam, int _awayScore )
		{
			m_homeTeam = _homeTeam;
			m_homeScore = _homeScore;
			m_awayTeam = _awayTeam;
			m_awayScore = _awayScore;
		}
	}

	public void AddARoundWithFakeResults( FakeResult[] _results )
	{
		EsportsEventRoundResults roundResults = new EsportsEventRoundResults();
		roundResults.Initialise(this);
		EsportsStoryDLC storyDLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;
		for( int i = 0; i < _results.Length; i++ )
		{
			FakeResult result = _results[i];
			EsportsTeamDesc home = storyDLC.Teams.GetTeam(result.m_homeTeam,true);
			EsportsTeamDesc away = storyDLC.Teams.GetTeam(result.m_awayTeam,true);
			// Scores are narrowed to short; a team already in this round is skipped by
			// AddMatchResult with a warning.
			roundResults.AddMatchResult(home,(short)result.m_homeScore,away,(short)result.m_awayScore);
		}
		m_roundResults.Add(roundResults);
		UpdateLeagueTable();
	}

	public void AddRealResultAndCalculateOthers( int _ourScore, int _rivalScore )
	{
		EsportsEventRoundResults roundResults = new EsportsEventRoundResults();
		roundResults.Initialise(this);

		// The player's own match is added first, between the current team and the progression's
		// current rival.
		EsportsTeamDesc rivalTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetCurrentRival();

		roundResults.AddMatchResult(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam,(short)_ourScore,rivalTeam,(short)_rivalScore);

		// The remaining teams come from the progression's current event, not from m_eventDesc;
		// Remove takes out the first occurrence and does nothing if the team is absent.
		List<EsportsTeamDesc> unmatchedTeams = new List<EsportsTeamDesc>(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent.Teams);
		unmatchedTeams.Remove(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam);
		unmatchedTeams.Remove(rivalTeam);

		// Shuffling before pairing neighbours gives random fixtures.
		unmatchedTeams.CTShuffle();

		// Each pass pairs the first two remaining teams, since the inner loop always breaks after
		// one match, and safety caps the passes at 100. A single leftover team is never removed,
		// so that case ends only when safety runs out and the error is logged.
		int safety=100;
		while( unmatchedTeams.Count > 0 && safety > 0 )
		{
			safety--;
			EsportsTeamDesc teamOne = unmatchedTeams[0];

			int j=1;
			while(j < unmatchedTeams.Count)
			{
				EsportsTeamDesc otherTeam = unmatchedTeams[j];

				int winner = 0;
				int loser = 0;

				GetFullTimeWinnerAndLoserScores( ref winner, ref loser );

				// Each ability is scaled by a random factor from 0.9 to 1.1, so upsets happen:
				// abilities 80 and 85 give ranges 72-88 and 76.5-93.5. Ties go to teamOne.
				float teamOneAbility = teamOne.Ability * UnityEngine.Random.Range(0.9f,1.1f);
				float otherTeamAbility = otherTeam.Ability * UnityEngine.Random.Range(0.9f,1.1f);

				if( teamOneAbility >= otherTeamAbility )//teamOne won, they're the winner team...
				{
					roundResults.AddMatchResult(teamOne,(short)winner,otherTeam,(short)loser);
				}
				else
				{
					roundResults.AddMatchResult(otherTeam,(short)winner,teamOne,(short)loser);
				}

				unmatchedTeams.Remove(teamOne);
				unmatchedTeams.Remove(otherTeam);
				break;
			}

		}
		
		if( safety <= 0 )
		{
			Debug.LogError("EsportsEventResults:Something went wrong when auto-generating other results. Speak to Alex.");
		}
		

		m_roundResults.Add(roundResults);

		UpdateLeagueTable();
	}

	/// <summary>
	/// One match in a round; team IDs are stored next to the non-serialized references so that
	/// OnDeserialization can restore them.
	/// </summary>
	[Serializable]
	class EsportsEventMatchResult : IDeserializationCallback
	{
		public EsportsEventMatchResult( EsportsTeamDesc _homeTeam, short _homeScore, EsportsTeamDesc _awayTeam, short _awayScore )
		{
			m_home_Team = _homeTeam;
			m_homeTeamID = m_home_Team.ID;
			m_homeScore = _homeScore;
			m_away_Team = _awayTeam;
			m_awayTeamID = m_away_Team.ID;
			m_awayScore = _awayScore;
		}

		[NonSerialized] EsportsTeamDesc			m_home_Team;
		string m_homeTeamID;
		short									m_homeScore;
		[NonSerialized] EsportsTeamDesc			m_away_Team;
		string m_awayTeamID;
		short									m_awayScore;
		public EsportsTeamDesc HomeTeam { get { return m_home_Team; } }
		public short HomeScore { get { return m_homeScore; } }
		public EsportsTeamDesc AwayTeam { get { return m_away_Team; } }
		public short AwayScore { get { return m_awayScore; } }

		public void OnDeserialization( System.Object sender )
		{
			m_home_Team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_homeTeamID,true);
			m_away_Team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_awayTeamID,true);
		}

		EsportsTeamDesc Winner 
		{ 
			get { 

				// Equal scores give no winner, so null is returned.
				if( m_homeScore > m_awayScore )
				{
					return m_home_Team;
				}
				
				if( m_awayScore > m_homeScore )
				{
					return m_away_Team;
				}

				return null; 

			} 
		}

		public bool IsEitherTeam( EsportsTeamDesc _team )
		{
			return m_home_Team == _team || m_away_Team == _team;
		}

		public void GetWinnerAndLoser( out EsportsTeamDesc _winner, out EsportsTeamDesc _loser )
		{
			_winner = Winner;
			// When equal scores give a null winner, the comparison fails and the home team is
			// reported as the loser.
			if( _winner == m_home_Team )
			{
				_loser = m_away_Team;
			}
			else
			{
				_loser = m_home_Team;
			}
		}
	}

	/// <summary>
	/// A team's row in the league table; wins and losses are reset and recounted by
	/// UpdateLeagueTable rather than kept incrementally.
	/// </summary>
	[Serializable]
	public class EsportsEventRoundLeagueTableEntry : IComparable<EsportsEventRoundLeagueTableEntry>, IDeserializationCallback
	{
		const int c_winPoints = 1;
		[NonSerialized] EsportsTeamDesc m_team;
		string m_teamID;
		short m_numWins;
		short m_numLosses;

		public EsportsEventRoundLeagueTableEntry( EsportsTeamDesc _team )
		{
			m_team = _team;
			// A null team leaves m_teamID unset.
			if( m_team != null )
			{
				m_teamID = m_team.ID;
			}
		}
		public EsportsTeamDesc Team { get { return m_team; } }

		public void OnDeserialization( System.Object sender )
		{
			m_team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_teamID,true);
		}

		public void Reset()
		{
			m_numWins = 0;
			m_numLosses = 0;
		}

		public void AddWin()
		{
			m_numWins++;
		}

		public void AddLoss()
		{
			m_numLosses++;
		}
		
		public int CompareTo( EsportsEventRoundLeagueTableEntry _other )
		{
			// Example: A with 3 wins from 4 played, B with 3 from 3 and C with 4 from 6 sort as C,
			// B, A.
			if( Wins == _other.Wins )
			{
				if( Played != _other.Played )
				{
					return Played.CompareTo(_other.Played);
				}
				return m_team.ID.CompareTo(_other.Team.ID); //the sort relies on this comparison being consistent, so ties are broken by team ID
			}
			return _other.Wins.CompareTo(Wins);
		}

		public short Wins { get { return m_numWins; } }
		public short Losses { get { return m_numLosses; } }
		public short Played { get { return (short)(m_numWins+m_numLosses); } }
		public short Points { get { return m_numWins; } }
	}

	/// <summary>
	/// EsportsEventRoundResults
	/// Records the match results of a single round of an event.
	/// </summary>
	[Serializable]
	class EsportsEventRoundResults
	{
		/// <summary>
		/// Needed by AddMatchResult to mark the league table dirty; it is set by Initialise or,
		/// after loading, by the parent's OnDeserialization.
		/// </summary>
		[NonSerialized]EsportsEventResults				m_parentResults;
		List<EsportsEventMatchResult>					m_matchResults=new List<EsportsEventMatchResult>();

		public EsportsEventRoundResults()
		{}

		public List<EsportsEventMatchResult> MatchResults { get { return m_matchResults; } }
	
		public void Initialise( EsportsEventResults _event )
		{
			SetParent(_event);
			m_matchResults.Clear();
		}

		public void SetParent( EsportsEventResults _parent )
		{
			m_parentResults = _parent;
		}
		
		public void AddMatchResult( EsportsTeamDesc _homeTeam, short _homeScore, EsportsTeamDesc _awayTeam, short _awayScore )
		{
			//early out
			for( int i = 0; i < m_matchResults.Count; i++ )
			{
				if( m_matchResults[i].IsEitherTeam(_homeTeam) )
				{
					Debug.LogWarning("EsportsEventRoundResults:AddMatchResult:We already have a result for this team:"+_homeTeam.ID);
					return;
				}
				
				if( m_matchResults[i].IsEitherTeam(_awayTeam) )
				{
					Debug.LogWarning("EsportsEventRoundResults:AddMatchResult:We already have a result for this team:"+_awayTeam.ID);
					return;
				}
			}
			
			EsportsEventMatchResult matchResult = new EsportsEventMatchResult(_homeTeam,_homeScore,_awayTeam,_awayScore);
			m_matchResults.Add(matchResult);
			m_parentResults.SetLeagueTableDirty();
		}
	}


}

}
