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

		private static void UpdateCountAchievement(Achievements.Trigger _id, int _newCount)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_id);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				Achievements.DLCSetProgress(achievementDesc, _newCount);
			}
		}

		private static void TriggerUnderLimitAchievement(Achievements.Trigger _trigger, float _checkVal)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_trigger);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				if (_checkVal <= (float)achievementDesc.m_intParam)
				{
					Achievements.DLCSetProgress(achievementDesc, 1);
				}
			}
		}

		private static void TriggerOverLimitAchievement(Achievements.Trigger _trigger, float _checkVal)
		{
			IEnumerable<AchievementDesc> achievements = Achievements.GetAchievements(_trigger);
			foreach (AchievementDesc achievementDesc in achievements)
			{
				if (_checkVal >= (float)achievementDesc.m_intParam)
				{
					Achievements.DLCSetProgress(achievementDesc, 1);
				}
			}
		}

		public static void CheckTeamJoinAchievements()
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
			EsportsEventDesc secondLastEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetSecondLastEvent();
			for (int i = 0; i < secondLastEvent.EndLeagueTeamChoice.Length; i++)
			{
				EsportsTeamDesc esportsTeamDesc = secondLastEvent.EndLeagueTeamChoice[i];
				if (!dictionary.ContainsKey(esportsTeamDesc.Franchise))
				{
					dictionary.Add(esportsTeamDesc.Franchise, false);
				}
			}
			ReadOnlyCollection<string> prevTeamsJoined = progression.PrevTeamsJoined;
			foreach (string text in prevTeamsJoined)
			{
				EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(text, true);
				dictionary[team.Franchise] = true;
			}
			bool flag = true;
			bool flag2 = true;
			foreach (KeyValuePair<string, bool> keyValuePair in dictionary)
			{
				if (!keyValuePair.Value)
				{
					flag = false;
				}
				if (keyValuePair.Value && !string.Equals(keyValuePair.Key, "COMPANY_A", StringComparison.OrdinalIgnoreCase))
				{
					flag2 = false;
				}
			}
			if (flag)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_ALL_FRANCHISE);
			}
			int eventCount = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEventCount();
			if (prevTeamsJoined.Count >= eventCount && flag2)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_TEAM_A);
			}
		}

		public static void CheckPlayedAgainstAchievement(EsportsTeamDesc _rival)
		{
			EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
			EsportsTeamDesc currentTeam = progression.CurrentTeam;
			bool flag = false;
			ReadOnlyCollection<string> prevTeamsJoined = progression.PrevTeamsJoined;
			foreach (string text in prevTeamsJoined)
			{
				EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(text, true);
				if (team.Franchise == _rival.Franchise)
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_TRAITOR);
			}
		}

		public static void CheckGiftAchievements()
		{
			EsportsStoryDLC.EsportsProgression.GiftDictionary giftData = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetGiftData();
			int num = 0;
			int num2 = 0;
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			foreach (KeyValuePair<string, EsportsGift.GiftLevel> keyValuePair in giftData.Dictionary)
			{
				if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(keyValuePair.Key, false) == null)
				{
					num++;
					if (EsportsGift.IsSignedGift(keyValuePair.Key))
					{
						num2++;
					}
				}
				else
				{
					flag |= (int)keyValuePair.Value >= 0;
					flag2 |= (int)keyValuePair.Value >= 1;
					flag3 |= (int)keyValuePair.Value >= 2;
				}
			}
			ESportsAchievements.UpdateCountAchievement(Achievements.Trigger.DLC_ESPORTS_GIFT, num);
			ESportsAchievements.UpdateCountAchievement(Achievements.Trigger.DLC_ESPORTS_SIGNED_GIFT, num2);
			if (flag)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_BRONZE_WATCH);
			}
			if (flag2)
			{
				ESportsAchievements.TriggerOneShotAchievement(Achievements.Trigger.DLC_ESPORTS_SILVER_WATCH);
			}
			if (flag3)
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
