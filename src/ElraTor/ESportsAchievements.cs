/*
 * Evaluates esports DLC achievements from the scene's EsportsStoryDLC state and reports progress
 * through Achievements.DLCSetProgress. Public Check methods take game events or read progression
 * themselves, decide which triggers apply, and pass them to four private helpers. Each helper
 * looks up every achievement registered for a trigger. The one-shot and count helpers set progress
 * unconditionally, while the limit helpers first compare a value with each achievement's
 * m_intParam. The class holds no state, so calling a check again just sets the same progress
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace ElraTor
{
	public static class ESportsAchievements
	{
		private static void TriggerOneShotAchievement(Achievements.Trigger _id)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_id);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				Achievements.DLCSetProgress(achievementDesc, 1);
			}
		}

		/// <summary>
		/// Sets progress to the count itself rather than adding to it, so callers pass a running
		/// total such as the number of emojis sent so far.
		/// </summary>
		private static void UpdateCountAchievement(Achievements.Trigger _id, int _newCount)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_id);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				Achievements.DLCSetProgress(achievementDesc, _newCount);
			}
		}

		/// <summary>
		/// Fires each achievement whose m_intParam is at least the value; a time of 45 s meets a
		/// limit of 60 but not one of 30.
		/// </summary>
		private static void TriggerUnderLimitAchievement(Achievements.Trigger _trigger, float _checkVal)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_trigger);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				if (_checkVal <= achievementDesc.m_intParam)
				{
					Achievements.DLCSetProgress(achievementDesc, 1);
				}
			}
		}

		/// <summary>
		/// Fires each achievement whose m_intParam is at most the value; 12 likes meets a limit of
		/// 10 but not one of 15.
		/// </summary>
		private static void TriggerOverLimitAchievement(Achievements.Trigger _trigger, float _checkVal)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_trigger);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				if (_checkVal >= achievementDesc.m_intParam)
				{
					Achievements.DLCSetProgress(achievementDesc, 1);
				}
			}
		}

		public static void CheckTeamJoinAchievements()
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			// Maps each franchise to whether any of its teams was joined, seeded all false from
			// the team choices offered after the second-last event.
			Dictionary<string, bool> franchiseJoined = new Dictionary<string, bool>();
			EsportsEventDesc secondLastEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetSecondLastEvent();
			for (int i = 0; i < secondLastEvent.EndLeagueTeamChoice.Length; i++)
			{
				EsportsTeamDesc esportsTeamDesc = secondLastEvent.EndLeagueTeamChoice[i];
				if (!franchiseJoined.ContainsKey(esportsTeamDesc.Franchise))
				{
					franchiseJoined.Add(esportsTeamDesc.Franchise, false);
				}
			}
			ReadOnlyCollection<string> prevTeamsJoined = progression.PrevTeamsJoined;
			foreach (string teamId in prevTeamsJoined)
			{
				EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(teamId, true);
				// The indexer adds a franchise missing from the choices instead of failing, and
				// that entry then counts as joined.
				franchiseJoined[team.Franchise] = true;
			}
			bool joinedAllFranchises = true;
			bool onlyJoinedCompanyA = true;
			foreach (KeyValuePair<string, bool> franchiseEntry in franchiseJoined)
			{
				if (!franchiseEntry.Value)
				{
					joinedAllFranchises = false;
				}
				// Any joined franchise other than COMPANY_A, compared ignoring case, rules out the
				// single-franchise achievement.
				if (franchiseEntry.Value && !string.Equals(franchiseEntry.Key, "COMPANY_A", StringComparison.OrdinalIgnoreCase))
				{
					onlyJoinedCompanyA = false;
				}
			}
			if (joinedAllFranchises)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_ALL_FRANCHISE);
			}
			int eventCount = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEventCount();
			// An empty history leaves onlyJoinedCompanyA true, so the count check is what requires
			// real joins; with 5 events, 5 earlier joins all under COMPANY_A qualify.
			if (prevTeamsJoined.Count >= eventCount && onlyJoinedCompanyA)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_TEAM_A);
			}
		}

		public static void CheckPlayedAgainstAchievement(EsportsTeamDesc _rival)
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			EsportsTeamDesc currentTeam = progression.CurrentTeam;
			bool joinedRivalBefore = false;
			ReadOnlyCollection<string> prevTeamsJoined = progression.PrevTeamsJoined;
			foreach (string teamId in prevTeamsJoined)
			{
				EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(teamId, true);
				// Franchises are compared with ordinal, case-sensitive equality; a match means a
				// team of the rival's franchise was joined before.
				if (team.Franchise == _rival.Franchise)
				{
					joinedRivalBefore = true;
					break;
				}
			}
			if (joinedRivalBefore)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_TRAITOR);
			}
		}

		public static void CheckGiftAchievements()
		{
			EsportsStoryDLC.EsportsProgression.GiftDictionary giftData = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetGiftData();
			int giftCount = 0;
			int signedGiftCount = 0;
			bool hasBronzeWatch = false;
			bool hasSilverWatch = false;
			bool hasGoldWatch = false;
			foreach (KeyValuePair<string, EsportsGift.GiftLevel> giftEntry in giftData.Dictionary)
			{
				// Keys naming no team are item gifts and are counted, with signed ones also
				// counted separately; keys naming a team hold a watch level.
				if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(giftEntry.Key, false) == null)
				{
					giftCount++;
					if (EsportsGift.IsSignedGift(giftEntry.Key))
					{
						signedGiftCount++;
					}
				}
				else
				{
					// Levels build on each other: level 1 sets bronze and silver, level 2 sets all
					// three, and any non-negative level sets bronze.
					hasBronzeWatch |= (int)giftEntry.Value >= 0;
					hasSilverWatch |= (int)giftEntry.Value >= 1;
					hasGoldWatch |= (int)giftEntry.Value >= 2;
				}
			}
			ESportsAchievements.UpdateCountAchievement(Achievements.Trigger.DLC_ESPORTS_GIFT, giftCount);
			ESportsAchievements.UpdateCountAchievement(Achievements.Trigger.DLC_ESPORTS_SIGNED_GIFT, signedGiftCount);
			if (hasBronzeWatch)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_BRONZE_WATCH);
			}
			if (hasSilverWatch)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_SILVER_WATCH);
			}
			if (hasGoldWatch)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_GOLD_WATCH);
			}
		}

		public static void CheckEmojisAchievements()
		{
			ESportsAchievements.UpdateCountAchievement(Achievements.Trigger.DLC_ESPORTS_SENT_EMOJIS, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.NumEmojisSent);
		}

		public static void CheckMatchResultsAchievements(bool _didWeWin)
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			EsportsEventResults results = EsportsEvents.GetResults(progression.CurrentEvent);
			List<EsportsEventResults.EsportsEventRoundLeagueTableEntry> leagueTable = results.GetLeagueTable();
			if (!_didWeWin)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_LOST_MATCH);
			}
			for (int i = 0; i < leagueTable.Count; i++)
			{
				// Matches the team by reference and stops at our row, so only index 0 triggers the
				// top-league achievement.
				if ((object)leagueTable[i].Team == (object)progression.CurrentTeam)
				{
					if (i == 0)
					{
						ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_TOP_LEAGUE);
					}
					break;
				}
			}
		}

		public static void CheckCompetitorLikes(int _numLikes)
		{
			ESportsAchievements.TriggerOverLimitAchievement(Achievements.Trigger.DLC_ESPORTS_HAPPY_COMPETITOR, (float)_numLikes);
		}

		public static void CheckNewWorkshop(string _workshopName)
		{
			// Names are compared ignoring case under the invariant culture; any other workshop
			// triggers nothing.
			if (_workshopName.Equals("Workshop_DLC1_Office", StringComparison.InvariantCultureIgnoreCase))
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_UNOCK_SECOND_WORKSHOP);
			}
			else if (_workshopName.Equals("Workshop_DLC1_TopTier", StringComparison.InvariantCultureIgnoreCase))
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_UNLOCK_THIRD_WORKSHOP);
			}
		}

		public static void CheckSideJob(EsportsJob _job)
		{
			// Only CEO jobs count, and failed ones end without triggering anything.
			if (_job.GetFromType() != StoryScheduleEventDesc.StoryEventFrom.CEO)
			{
				return;
			}
			if (_job.IsSuccess())
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_COMPLETE_CEO_SIDE_JOB);
				return;
			}
		}

		public static void CheckCompleteArenaSetUp(float _timeTakenInSeconds, bool _isInterval)
		{
			// The interval flag picks the disaster-time trigger instead of the set-up-time
			// trigger; either passes when the time is within the limit.
			if (!_isInterval)
			{
				ESportsAchievements.TriggerUnderLimitAchievement(Achievements.Trigger.DLC_ESPORTS_COMPLETE_ARENA_SET_UP_TIME, _timeTakenInSeconds);
			}
			else
			{
				ESportsAchievements.TriggerUnderLimitAchievement(Achievements.Trigger.DLC_ESPORTS_COMPLETE_ARENA_DISASTER_TIME, _timeTakenInSeconds);
			}
		}

		public static void TriggerNoCheatAchievement()
		{
			ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_COMPLETE_NO_CHEAT);
		}
	}
}
