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
        internal static void NewCareer(string playedBefore)
        {
            // playedBefore is the name of the button clicked on the difficulty menu; "no" picks
            // the easy mode.
            Run("wait 150", "click eSportsCareer", "click newGame", "wait 300", "click " + playedBefore, "wait 5");
            Assert.Contains("[continue]", Screen());
            Run("click continue", "wait 5", "click ok", "wait 60");
            Assert.Contains("title: Your phone", Screen());
            // Two pop-ups follow the phone's; each takes an OK.
            Run("click OK", "click OK", "wait 5");
        }

        /// <summary>
        /// Easy mode's budget and flags, the phone's Messenger, LikedIn, Sports and Settings apps,
        /// and a game installed as a program on the desk PC.
        /// </summary>
        [Fact]
        public void EasyModeGivesTheEasyBudgetThePhoneHasItsAppsAndTheGamesInstall()
        {
            InPlayer(() =>
            {
                NewCareer("no");
                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Assert.True(story.Progression.EasyModeData.ExtraBudget);
                // The starting cash is the team's easy budget, with nothing added.
                Assert.Equal(story.Progression.CurrentTeam.GetEasyBudget(0), CareerStatus.Get().GetCash());
                Assert.True(story.Progression.HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE));

                // Messenger: the first conversation, and a reply
                Run("key F", "wait 30", "click Messenger", "wait 30", "click Alex", "wait 30");
                Assert.Contains("otherPersonMessage: Hi! I'm Alex. Welcome to the team!", Screen());
                // The phone opens straight into Alex's thread: no conversation list is shown.
                Assert.DoesNotContain(Screen(), l => l.Contains("ConversationListEntry"));
                Run("click reply1", "wait 200");
                // The reply is kept among the thread's previous messages as a player emoji
                // message.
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
                // The desk PC is the one in the SHOP_COMPUTER bench slot.
                ComputerSave desk = UnityEngine.Object.FindObjectsOfType<BenchSlot>().First(b => b.m_type == BenchSlot.Type.SHOP_COMPUTER).GetCaseInSlot().m_computer;
                // The requirements are assessed against that PC's parts, not the bench's.
                Assert.True(CareerDesc.GetProgramRequirements("GAME_1_min").Assess(desk));
            }, OwnTheAddOn);
        }

        // The day's end at the door, and the next day's start.
        static readonly string[] EndDay = { "look door", "key Left Mouse Button", "wait 5", "click endDay", "wait 300", "click startWork", "wait 300" };

        // A PC carried from one bench to another.
        static string[] Carry(string from, string to)
        {
            // Right mouse picks the PC up, left mouse puts it down at the target.
            return new[] { "look " + from, "key Right Mouse Button", "wait 5", "look " + to, "key Left Mouse Button", "wait 5" };
        }

        // At bench1, with the PC off: the USB drive in, the PC on, Lane Legends installed from its monitor, the drive out.
        static readonly string[] InstallLaneLegends =
        {
            "key 1", "wait 5", "click Miscellaneous", "wait 5", "click OS Installer USB Drive/installBtn", "wait 5", "look bench1/USB",
            "hold Left Mouse Button 90", "wait 30", "key P", "wait 900", "key Escape", "wait 5", "look monitor1", "key Left Mouse Button", "wait 5",
            "click Add or remove programs", "click Add or remove programs", "wait 5", "click Lane Legends", "click Lane Legends", "wait 300",
            "click restartYes", "wait 900", "key Escape", "wait 5", "look bench1", "key Left Mouse Button", "wait 5", "key 2", "wait 5",
            "look USBDrive", "hold Left Mouse Button 60", "wait 60", "key Escape", "wait 5",
        };

        // The first league played: the week's e-mail jobs done at the bench (Lane Legends installed on Alex's PC, which
        // meets its specs, and on Beth's, which is cleaned), the first match day's phone jobs on stage to the interval (a
        // spill mopped up) and full time; the second week's job and match day, then LikedIn's offer taken for another
        // team, whose workshop opens on Monday; saved, back to the menu and continued.
        [Fact]
        public void FirstLeagueIsPlayedToATeamSwitchSavedAndContinued()
        {
            InPlayer(() =>
            {
                NewCareer("no");
                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Run("look monitor", "key Left Mouse Button", "wait 5", "click Add or remove programs", "click Add or remove programs", "wait 5",
                    "click E-mail", "click E-mail", "wait 300", "click restartYes", "wait 900", "click E-mail", "click E-mail", "wait 5",
                    "click My PC before the first match", "wait 5", "click positive", "wait 5", "key Escape", "wait 5");
                // The e-mail job accepted, the PC to work on is at deliveryBench the next day.
                Run(EndDay);
                Run(Carry("deliveryBench", "bench1"));
                Run("key Left Mouse Button", "wait 5");
                Run(InstallLaneLegends);
                Run(Carry("bench1", "deliveryBench"));
                Job alex = CareerStatus.Get().GetJobs().First(j => j.GetDesc().m_id == "ALEX_PC");
                Assert.True(alex.IsFinished());
                Assert.Contains(alex.GetObjectives(), o => o is EsportsInstalledAndPlayableObjective);
                // IsSatisified is the objectives' own name; every one of them must hold, not only
                // the install.
                Assert.All(alex.GetObjectives(), o => Assert.True(o.IsSatisified()));

                Run("look monitor", "key Left Mouse Button", "wait 5", "click My PC keeps crashing", "wait 5", "click positive", "wait 5", "key Escape", "wait 5");
                Run(EndDay);
                Run(Carry("deliveryBench2", "bench1"));
                // The side panel comes off, the vacuum is held on the board for 1300 frames, and
                // the panel goes back on.
                Run("key Left Mouse Button", "wait 5", "key 2", "look bench1/sidePanel", "hold Left Mouse Button 60", "wait 120", "key 1", "wait 5",
                    "click Miscellaneous", "wait 5", "click Vacuum Cleaner/installBtn", "wait 5", "look bench1/MB", "hold Left Mouse Button 1300", "wait 5",
                    "key 2", "wait 5", "look bench1/sidePanel", "hold Left Mouse Button 60", "wait 200");
                Run(InstallLaneLegends);
                Run(Carry("bench1", "deliveryBench2"));
                Run(EndDay);
                Run(EndDay);

                // Friday ends: the arena, where the players' PCs arrive backstage and go on stage
                Run("look door", "key Left Mouse Button", "wait 5", "click endDay", "wait 300");
                Assert.Equal(EsportsStoryDLC.c_arenaSceneName, SceneManager.GetActiveScene().name);
                Assert.Equal(5, CareerStatus.Get().GetToday());
                Assert.Contains("title: The arena", Screen());
                Assert.Null(UnityEngine.Object.FindObjectOfType<CompanyNamePlate>());
                // Looked up again in the arena's scene rather than kept from the workshop's.
                story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Run("click OK", "wait 5");
                Run(Carry("deliveryBench", "stageTable1"));
                Run(Carry("deliveryBench2", "stageTable2"));
                // Both PCs are switched on; 3400 frames pass before Return and yes start the
                // match.
                Run("look stageTable1", "key P", "wait 5", "look stageTable2", "key P", "wait 3400", "key Return", "wait 5", "click yes", "wait 600");
                Assert.Contains("text: Interval", Screen());
                // The interval's spill appears on stageTable2 and is mopped with the sponge held
                // for 200 frames.
                Run("wait 900", "click OK", "wait 5", "click OK", "wait 5", "look stageTable2", "key Left Mouse Button", "wait 5", "key 1", "wait 5",
                    "click Miscellaneous", "wait 5", "click Sponge/installBtn", "wait 5", "look stageTable2/Spill(Clone)", "hold Left Mouse Button 200", "wait 5",
                    "key Escape", "wait 5", "key Return", "wait 5", "click yes", "wait 1200");
                // The match must be won for the scores and podium below to hold.
                Assert.True(story.Progression.OurArenaScore > story.Progression.RivalArenaScore);
                Assert.Contains($"score: {story.Progression.OurArenaScore}-{story.Progression.RivalArenaScore}", Screen());
                Assert.Contains("podium1: " + story.Progression.EventResults.Last().GetTeamInPosition(0).GetLocalisedName(), Screen());
                // the week's likes: its objectives, each times its multiplier
                Assert.Equal(story.Progression.GetUpcomingLikes(), story.Progression.LeagueLikes);
                Run("key Return", "wait 900");
                Assert.Equal("Workshop_DLC1_Starter", SceneManager.GetActiveScene().name);
                // Back from the arena, the workshop opens on day 7.
                Assert.Equal(7, CareerStatus.Get().GetToday());

                // Messenger's threads (loaded with the save on the way back) keep their names: Beth's is answered
                Run("click yes", "wait 5", "key F", "wait 30", "click Messenger", "wait 30");
                Assert.Contains("[ConversationListEntry(Clone): Apex Foxes]", Screen());
                Run("click Beth", "wait 30", "click reply1", "wait 200", "click phoneBack", "click phoneBack", "key F", "wait 30");
                // Fetched again, since the workshop scene loaded at the Return.
                story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Assert.Contains(story.Progression.ActiveMessageLists.First(l => l.m_threadTitle == "Beth").PreviousMessages, m => m is MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage);

                // the second week: Alex's upgrade, and the second match day
                Run(EndDay);
                Run("look monitor", "key Left Mouse Button", "wait 5", "click E-mail", "click E-mail", "wait 5", "click More power for round two", "wait 5",
                    "click positive", "wait 5", "key Escape", "wait 5");
                Run(EndDay);
                Run(Carry("deliveryBench", "bench1"));
                Run("key P", "wait 900");
                Run(Carry("bench1", "deliveryBench"));
                Run(EndDay);
                Run(EndDay);
                // The second Friday again goes to the arena without startWork.
                Run("look door", "key Left Mouse Button", "wait 5", "click endDay", "wait 300");
                story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                Run(Carry("deliveryBench", "stageTable1"));
                Run(Carry("deliveryBench2", "stageTable2"));
                Run("look stageTable1", "key P", "wait 5", "look stageTable2", "key P", "wait 900", "key Return", "wait 5", "click yes", "wait 600",
                    "key Return", "wait 5", "click yes", "wait 1500");
                Assert.Contains($"score: {story.Progression.OurArenaScore}-{story.Progression.RivalArenaScore}", Screen());

                // the league's likes earn LikedIn's offers: another team taken, with its workshop
                Run("key Return", "wait 30", "click LikedIn", "wait 30");
                Assert.Contains("leagueLikes: " + story.Progression.LeagueLikes, Screen());
                // Checked against the league's total, which the screen shows just above.
                Assert.True(story.Progression.LeagueLikes >= 10);
                Run("click Blue Comets", "wait 30", "click accept", "wait 60", "click finalAccept", "wait 60", "key F", "wait 30", "key Return", "wait 900");
                Assert.Equal("Workshop_DLC1_Office", SceneManager.GetActiveScene().name);
                Assert.Equal("TEAM_B_2", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.ID);
                // the display case shows the gifts given to the competitors, and no other
                EsportsGift[] gifts = UnityEngine.Object.FindObjectOfType<GiftDisplayCase>().GetComponentsInChildren<EsportsGift>(true);
                Assert.Contains(gifts, g => g.gameObject.activeSelf);
                // A gift's name less "_Gift" is its competitor. It shows exactly when that
                // competitor's gift level isn't NONE.
                Assert.All(gifts, g => Assert.Equal(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetGiftForCompetitorOrManager(g.name.Replace("_Gift", "")) != EsportsGift.GiftLevel.NONE, g.gameObject.activeSelf));

                // Saved under the name "My team", then left to the menu.
                Run("click OK", "wait 5", "key Escape", "click save", "click New Save", "type enterSaveName My team", "click back", "click mainMenu", "wait 300");
                Assert.Equal("Menu_V2", SceneManager.GetActiveScene().name);
                // Continue loads the save just made: the new team's office, mode and team.
                Run("click eSportsCareer", "click continue", "wait 400");
                Assert.Equal("Workshop_DLC1_Office", SceneManager.GetActiveScene().name);
                Assert.Equal(GameMode.DLC_ESPORTS, GameController.Get().m_gameMode);
                Assert.Equal("TEAM_B_2", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.ID);
                Run("key Escape", "wait 5");
                Assert.Contains("[save]", Screen());
                // every load found the stage tables the save's peripherals stand on, and the PCs put back on them their cables
                Assert.DoesNotContain(s_printed.ToString().Split('\n'), l => l.Contains("Unable to find this benchID") || l.Contains("Ignored this cable"));
            }, OwnTheAddOn);
        }
    }
}
