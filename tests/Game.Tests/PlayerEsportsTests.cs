using System;
using System.IO;
using System.Linq;
using ElraTor;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.PlayerTests;

namespace Game.Tests
{
    // The eSports career from the player's input lines, with the add-on owned.
    public class PlayerEsportsTests
    {
        // A new career, its difficulty menu (`no`: new to the game, the easy budget) continued and its first pop-ups dismissed.
        static void NewCareer(string playedBefore)
        {
            Run("wait 150", "click eSportsCareer", "click newGame", "wait 300", "click " + playedBefore, "wait 5");
            Assert.Contains("[continue]", Screen());
            Run("click continue", "wait 5", "click ok", "wait 60");
            Assert.Contains("title: Your phone", Screen());
            Run("click OK", "click OK", "wait 5");
        }

        // `body` in the player with the add-on owned; no exception is printed.
        static void InEsports(Action body)
        {
            TextWriter error = Console.Error;
            StringWriter printed = new StringWriter();
            Console.SetError(printed);
            try
            {
                InPlayer(body, OwnTheAddOn);
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.DoesNotContain("Exception:", printed.ToString());
        }

        [Fact]
        public void EasyModeGivesTheEasyBudgetThePhoneHasItsAppsAndTheGamesInstall()
        {
            InEsports(() =>
            {
                NewCareer("no");
                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Assert.True(story.Progression.EasyModeData.ExtraBudget);
                Assert.Equal(story.Progression.CurrentTeam.GetEasyBudget(0), CareerStatus.Get().GetCash());
                Assert.True(story.Progression.HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE));

                // Messenger: the first conversation, and a reply
                Run("key F", "wait 30", "click Messenger", "wait 30", "click Alex", "wait 30");
                Assert.Contains("otherPersonMessage: Hi! I'm Alex. Welcome to the team!", Screen());
                Run("click reply1", "wait 200");
                Assert.Contains(story.Progression.ActiveMessageLists.SelectMany(l => l.PreviousMessages), m => m is MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage);
                // LikedIn's teams to join, Sports' league table and games, Settings' sound
                Run("click phoneBack", "click phoneBack", "click LikedIn", "wait 5");
                Assert.Contains("teamMessage: You need 5 likes to join this team", Screen());
                Run("click phoneBack", "click Sports", "click leagues", "wait 5");
                Assert.Contains("leagueTitle: Starter League", Screen());
                Run("click phoneBack", "click games", "wait 5");
                Assert.Contains("gameName: Lane Legends", Screen());
                Run("click home", "click Settings", "click sound");
                Assert.True(story.Progression.EasyModeData.m_phoneMuted);

                // the games are programs: Lane Legends installed on the desk PC (which meets its minimum specs) opens its window
                Run("key F", "wait 5", "look monitor", "key Left Mouse Button", "wait 5", "click Add or remove programs", "click Add or remove programs",
                    "click Lane Legends", "click Lane Legends", "wait 300", "click restartYes", "wait 900", "click Lane Legends", "click Lane Legends", "wait 5");
                Assert.Contains("title: Lane Legends", Screen());
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<EsportsGameApp>());
                ComputerSave desk = UnityEngine.Object.FindObjectsOfType<BenchSlot>().First(b => b.m_type == BenchSlot.Type.SHOP_COMPUTER).GetCaseInSlot().m_computer;
                Assert.True(CareerDesc.GetProgramRequirements("GAME_1_min").Assess(desk));
            });
        }

        // The first match day. Its critical jobs need bench work, so the test ends Friday as the day's end does (the
        // story's scene change); the arena then loads from the save, the stage is set, the interval and full time show
        // the score, and the day's end leads back to the workshop on Monday.
        [Fact]
        public void ArenaDayRunsToFullTimeAndBackToTheWorkshop()
        {
            InEsports(() =>
            {
                NewCareer("yes");
                CareerStatus.GetState().m_calendar.SetToday(5);
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.HasNewDayBeenSetUp = false;
                SceneOnlySingleton<EsportsStoryDLC>.Instance.DoSceneChange();
                Run("wait 400");
                Assert.Equal(EsportsStoryDLC.c_arenaSceneName, SceneManager.GetActiveScene().name);
                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Assert.Equal(5, story.StageWorkStations.Count);
                Assert.Contains("title: The arena", Screen());

                Run("click OK", "wait 3600", "key Return", "wait 5", "click yes", "wait 600");
                Assert.Contains("text: Interval", Screen());
                Run("wait 3600");
                Assert.Contains($"score: {story.Progression.OurArenaScore}-{story.Progression.RivalArenaScore}", Screen());
                Assert.Contains("podium1: " + story.Progression.EventResults.Last().GetTeamInPosition(0).GetLocalisedName(), Screen());

                Run("key Return", "wait 900");
                Assert.Equal("Workshop_DLC1_Starter", SceneManager.GetActiveScene().name);
                Assert.Equal(7, CareerStatus.Get().GetToday());
            });
        }

        [Fact]
        public void EsportsCareerSavesAndContinues()
        {
            InEsports(() =>
            {
                NewCareer("yes");
                Run("key Escape", "click save", "click New Save", "type enterSaveName My team", "click back", "click mainMenu", "click yes", "wait 300");
                Assert.Equal("Menu_V2", SceneManager.GetActiveScene().name);

                Run("click eSportsCareer", "click continue", "wait 400");
                Assert.Equal("Workshop_DLC1_Starter", SceneManager.GetActiveScene().name);
                Assert.Equal(GameMode.DLC_ESPORTS, GameController.Get().m_gameMode);
                Assert.Equal("TEAM_A_1", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.ID);
                Run("key Escape", "wait 5");
                Assert.Contains("[save]", Screen());
            });
        }
    }
}
