/*
 * Exercises the eSports story's phone conversations, competitor and schedule tables, Monday budget
 * and e-mails, weekly happiness scoring and league table, including what survives a binary save.
 * NewStory builds the story without running its Awake and sets the current event; every test calls
 * it first. Advance moves time one frame and ticks the conversations, so message delays are
 * counted in the seconds passed. Shown flattens a thread into one string for comparison, and
 * RoundTrip copies an object graph through a BinaryFormatter, as a save and load would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using ElraTor;
using UnityEngine;
using Xunit;
using MessageList = ElraTor.MobilePhoneConversationManager.MessageList;
using static Game.Tests.SceneData;

namespace Game.Tests
{
    public class EsportsTests
    {
        // The eSports scene's objects with the shipped tables, and a schedule of its own (a conversation on day 3,
        // storylines, an afternoon e-mail on Monday). EsportsStoryDLC.Awake also needs the music,
        // cheat shop and phone objects of a scene that is not in the repo, so the story object stays
        // un-awoken and is made the scene's instance; its parts are initialised in Awake's order, then the new game
        // joins its first team (SetUpNewGame) and the first day's league (SetupNewDay).
        static EsportsStoryDLC NewStory()
        {
            Host.Reset();
            // The eSports code puts its budget and e-mails on the career state, so a CareerStatus
            // exists first; SetToday and the cash and message checks go through it.
            new GameObject("CareerStatus").AddComponent<CareerStatus>();

            // A face directory holding ALEX_Face and BETH_Photo. ALEX's face is found with the
            // shipped table, while BETH's is found only once a table names BETH_Photo.
            GenericAssetWrangler.AssetDirectory faces = new GenericAssetWrangler.AssetDirectory();
            Set(faces, "m_name", "Competitor_Faces");
            Set(faces, "m_assets", new UnityEngine.Object[] { new Texture2D(1, 1) { name = "ALEX_Face" }, new Texture2D(1, 1) { name = "BETH_Photo" } });
            Set(new GameObject("Assets").AddComponent<GenericAssetWrangler>(), "m_directories", new[] { faces });

            GameObject go = new GameObject("EsportsStoryDLC");
            // Every component added to this inactive object stays unwoken too, so the Initialise
            // calls below are their only setup.
            go.SetActive(false);
            EsportsStoryDLC story = go.AddComponent<EsportsStoryDLC>();
            // Writes the singleton's private static instance field so EsportsStoryDLC.Instance,
            // which Advance uses, returns this story.
            typeof(SceneOnlySingleton<EsportsStoryDLC>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, story);
            Set(story, "m_stageWorkstations", new ExtendedWorkStation[0]);
            Set(story, "m_games", Add<EsportsGames>(go, "m_eSportsGamesDataFile", Resources.Load<TextAsset>("Esports/Games").text));
            Set(story, "m_competitors", Add<EsportsCompetitors>(go, "m_competitorData", Resources.Load<TextAsset>("Esports/Competitors").text));
            Set(story, "m_sponsors", Add<EsportsSponsors>(go, "m_sponsorData", Resources.Load<TextAsset>("Esports/Sponsors").text));
            Set(story, "m_teams", Add<EsportsTeams>(go, "m_teamData", Resources.Load<TextAsset>("Esports/Teams").text));
            Set(story, "m_events", Add<EsportsEvents>(go, "m_eSportsEventsDataFile", Resources.Load<TextAsset>("Esports/Events").text));
            // The rows are ALEX_HELLO on day 3 for any storyline, and on Monday (day 7) several
            // more. Those are BETH's conversation, a conversation limited to COMPANY_B, two
            // automatic e-mails for the budget and the manager's happiness, and a phase 1 manager
            // e-mail for COMPANY_A. The Monday test expects no ALEX thread, so the COMPANY_B row
            // does not fire for this team.
            Set(story, "m_storyScheduler", Add<StoryScheduler>(go, "m_storyScheduleTextAsset", Table(
                "Id|Day|Phase|Storyline|Category|From|Parameters",
                "ALEX_HELLO|3|0|Any|Conversation|ALEX|INTRO",
                "BETH_MONDAY|7|0||Conversation|BETH|BETH_FINAL_MONDAY",
                "B_ONLY|7|0|COMPANY_B|Conversation|ALEX|INTRO",
                "BUDGET_MAIL|7|0|Any|AutoEmail||BUDGET",
                "RESULTS_MAIL|7|0|Any|AutoEmail||MANAGER_HAPPINESS",
                "MANAGER_MAIL|7|1|COMPANY_A|Email|MANAGER|Team/TEAM_A_1_RESULT_HAPPY_1")));
            Set(story, "m_conversations", Add<MobilePhoneConversationManager>(go, "m_conversationData", Resources.Load<TextAsset>("Esports/Conversations").text));
            EsportsPlayerScoring scoring = go.AddComponent<EsportsPlayerScoring>();
            Set(scoring, "m_sponsorScoreBands", new EsportsPlayerScoring.ScoreBands());
            Set(scoring, "m_managerScoreBands", new EsportsPlayerScoring.ScoreBands());
            Set(scoring, "m_competitorScoreBands", new EsportsPlayerScoring.ScoreBands());
            Set(story, "m_scoring", scoring);

            story.Games.Initialise();
            story.Competitors.Initialise();
            story.Sponsors.Initialise();
            story.Teams.Initialise();
            story.Events.Initialise();
            story.StoryScheduler.Initialise();
            story.Conversations.Initialise();
            story.Progression.JoinTeam(story.Teams.GetTeam("TEAM_A_1"));
            // The event is looked up for day 0, the day the tests start on.
            story.Progression.CurrentEvent = story.Events.GetNextEvent(0);
            return story;
        }

        static void SetToday(int day)
        {
            // Only moves the shared calendar's date; no day-end work runs, so tests call
            // StartNewDay or HandleDayHasAdvanced themselves.
            CareerStatus.GetState().m_calendar.SetToday(day);
        }

        // one frame of the given length, then the conversations' tick that EsportsStoryDLC.Update runs
        static void Advance(float seconds)
        {
            Host.Frame(seconds);
            EsportsStoryDLC.Instance.Conversations.Tick();
        }

        // what the conversation shows: text lookups, "day N" for the date separators, "emoji" for emojis, thumbs as "n/m"
        static string Shown(MessageList list)
        {
            // The checks run in this order, so a message reaches the last test only if it matches
            // none of the three types; there, the player's own messages read "me" and any other
            // reads "emoji".
            return string.Join(" ", list.PreviousMessages.Select(m =>
                m is MobilePhoneConversationManager.TextSinglePhoneMessage text ? text.m_textLookUp :
                m is MobilePhoneConversationManager.TimeMarkerSinglePhoneMessage ? "day" + m.m_dayOfCreation :
                m is MobilePhoneConversationManager.OtherThumbsUpSinglePhoneMessage thumbs ? thumbs.m_scoreInfo.GetTextDisplay() :
                m.IsFromPlayer ? "me" : "emoji"));
        }

        /// <summary>
        /// Serialises and deserialises through one stream, giving a new object graph, which the
        /// NotSame checks rely on; SYSLIB0011, the obsolete-API warning for BinaryFormatter, is
        /// silenced only around it.
        /// </summary>
        static T RoundTrip<T>(T saved)
        {
            using (MemoryStream stream = new MemoryStream())
            {
#pragma warning disable SYSLIB0011
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(stream, saved);
                stream.Position = 0;
                return (T)bf.Deserialize(stream);
#pragma warning restore SYSLIB0011
            }
        }

        [Fact]
        public void ScheduledConversationArrivesLineByLineAndReadingClearsItsUnreadCount()
        {
            EsportsStoryDLC story = NewStory();
            SetToday(3);
            // Day 3's start fires ALEX_HELLO, which queues its lines without showing any yet.
            story.StoryScheduler.StartNewDay(3);
            MessageList alex = story.Conversations.FindMessageList("ALEX");
            Assert.NotEmpty(alex.NextMessages);

            // The first line needs three seconds: at 2.5 nothing shows, at 3 it comes with a day3
            // date marker, and only the text line counts as unread.
            Advance(2.5f);
            Assert.Equal("", Shown(alex));
            Assert.Equal(0, alex.NumUnread);

            Advance(0.5f);
            Assert.Equal("day3 Conversation/INTRO_1", Shown(alex));
            Assert.Equal(1, alex.NumUnread);

            // the line without a delay of its own waits the default two seconds
            Advance(1.5f);
            Assert.Equal(1, alex.NumUnread);
            Advance(0.5f);
            Assert.Equal("day3 Conversation/INTRO_1 Conversation/INTRO_2", Shown(alex));
            Assert.Equal(2, alex.NumUnread);
            Assert.Empty(alex.NextMessages);

            // opening the thread in the messenger reads it
            MessageList opened = story.Conversations.GetExistingMessageListOrCreateNewOne("ALEX");
            // For an existing thread the messenger gets the same list back, not a new one.
            Assert.Same(alex, opened);
            opened.ResetUnread();
            Assert.Equal(0, alex.NumUnread);

            // a message on a later day comes under a new date, and its thread goes to the top of the list
            story.Conversations.StartConversation("BETH_FINAL_MONDAY");
            SetToday(4);
            alex.AddOtherMessage("Competitor/GENERIC_GIFT_1");
            Advance(1f);
            Assert.Equal(new[] { "BETH", "ALEX" }, story.Progression.ActiveMessageLists.Select(l => l.m_threadID));
            Advance(1f);
            Assert.Equal("day3 Conversation/INTRO_1 Conversation/INTRO_2 day4 Competitor/GENERIC_GIFT_1", Shown(alex));
            Assert.Equal(1, alex.NumUnread);
            Assert.Equal(new[] { "ALEX", "BETH" }, story.Progression.ActiveMessageLists.Select(l => l.m_threadID));
        }

        [Fact]
        public void ReplyingWithAnEmojiGetsOneBackBeforeTheRestOfTheConversation()
        {
            EsportsStoryDLC story = NewStory();
            // Started directly for ALEX, outside the schedule, on day 0; three seconds show the
            // first line.
            story.Conversations.StartConversation("INTRO", null, "ALEX");
            MessageList alex = story.Conversations.FindMessageList("ALEX");
            Advance(3f);

            // the messenger's reply button: the last sender will react, the player's emoji shows at once
            EsportsCompetitorDesc sender = alex.GetCompetitorForLastMessageNotFromPlayer();
            Assert.Same(story.Competitors.GetCompetitor("ALEX"), sender);
            // The competitor's emoji is queued before the player's message is added. The player's
            // emoji shows at once, counts as one emoji sent and does not raise the unread count.
            alex.AddOtherEmoji(sender);
            alex.AddPlayerMessage(2);
            Assert.Equal("day0 Conversation/INTRO_1 me", Shown(alex));
            Assert.Equal(1, alex.NumUnread);
            Assert.Equal(1, story.Progression.NumEmojisSent);

            // The queued emoji arrives after 1.5 seconds, ahead of INTRO_2, which needs two more;
            // unread then counts INTRO_1, the emoji and INTRO_2.
            Advance(1.5f);
            Assert.Equal("day0 Conversation/INTRO_1 me emoji", Shown(alex));
            Advance(2f);
            Assert.Equal("day0 Conversation/INTRO_1 me emoji Conversation/INTRO_2", Shown(alex));
            Assert.Equal(3, alex.NumUnread);
        }

        [Fact]
        public void EndOfWeekThumbsGoToEachThreadAndOutliveTheWeeksCounters()
        {
            EsportsStoryDLC story = NewStory();
            EsportsStoryDLC.EsportsProgression progression = story.Progression;
            // Competitor 0 met 2 of 3 objectives and the manager 1 of 2 this week; these pairs
            // become the thumbs shown as 2/3 and 1/2.
            progression.UpdateCompetitorObjectiveInfo(0, 2, 3);
            progression.UpdateManagerObjectiveInfo(1, 2);

            // what EsportsPlayerScoring sends after the arena, then the day's end
            story.Conversations.CreateJobCompleteMessage(string.Empty, story.Competitors.GetCompetitor("ALEX"), progression.GetCompetitorObjectiveScoresForWeek(0));
            story.Conversations.CreateTeamJobCompleteMessage("Team/GENERIC_MANAGER_LIKES", story.Teams.GetTeam("TEAM_A_2"), progression.GetManagerObjectiveScoresForWeek());
            story.Conversations.CreateManagerMessage("LeavingWork/GENERIC_LEAVE_TEAM_NOEXIT_1", story.Teams.GetTeam("TEAM_B_1"));
            story.Conversations.FastForwardAllToEnd();
            progression.ResetObjectiveCountersForEndOfWeek();

            MessageList alex = story.Conversations.FindMessageList("ALEX");
            Assert.Equal("day0 2/3", Shown(alex));
            Assert.Equal("2/3", alex.GetLatestScoreInfo().GetTextDisplay());

            // a franchise's managers share the thread of its team for text messages, when that team exists
            MessageList manager = story.Conversations.FindMessageList("TEAM_A_1");
            // The team message named for TEAM_A_2 lands in TEAM_A_1's thread, with the team rather
            // than a competitor as last sender, and the manager message for TEAM_B_1 lands in
            // TEAM_B_2's thread.
            Assert.Equal("day0 Team/GENERIC_MANAGER_LIKES 1/2", Shown(manager));
            Assert.Null(manager.GetCompetitorForLastMessageNotFromPlayer());
            Assert.Same(story.Teams.GetTeam("TEAM_A_1"), manager.GetTeamForLastMessageNotFromPlayer());
            Assert.Null(story.Conversations.FindMessageList("TEAM_A_2"));
            Assert.Equal("day0 LeavingWork/GENERIC_LEAVE_TEAM_NOEXIT_1", Shown(story.Conversations.FindMessageList("TEAM_B_2")));

            // the next day's start shows beside each competitor's stage station the score of the last thumbs
            ExtendedWorkStationList stations = new GameObject("Stations").AddComponent<ExtendedWorkStationList>();
            UnityEngine.UI.Text[] labels = { new GameObject("ALEX").AddComponent<UnityEngine.UI.Text>(), new GameObject("BETH").AddComponent<UnityEngine.UI.Text>() };
            Set(stations, "m_previousWeekScoreLabels", labels);
            new GameObject("Workshop").AddComponent<WorkshopController>().worklist = stations;
            SetToday(7);
            story.HandleDayHasAdvanced();
            Assert.Equal(new[] { "2/3", "" }, labels.Select(l => l.text));
        }

        [Fact]
        public void ThreadsSurviveTheSaveAndCarryOnAfterLoading()
        {
            EsportsStoryDLC story = NewStory();
            // After four seconds INTRO_1 is shown, and INTRO_2, due at five, is still waiting when
            // the progression is saved.
            story.Conversations.StartConversation("INTRO", null, "ALEX");
            Advance(3f);
            Advance(1f);
            MessageList before = story.Conversations.FindMessageList("ALEX");

            // SaveLoadSystem writes the progression with a BinaryFormatter and hands the loaded one to the story
            EsportsStoryDLC.EsportsProgression loaded = RoundTrip(story.Progression);
            // SetProgression swaps in the loaded copy, so the thread found afterwards is a new
            // object with the same messages and unread count.
            story.SetProgression(loaded);
            MessageList alex = story.Conversations.FindMessageList("ALEX");
            Assert.NotSame(before, alex);
            Assert.Equal("day0 Conversation/INTRO_1", Shown(alex));
            Assert.Equal(1, alex.NumUnread);

            // the closed messenger stops the conversations until the phone starts again and restarts the waits
            story.Conversations.StopAll();
            Advance(5f);
            Assert.Equal("day0 Conversation/INTRO_1", Shown(alex));
            story.Conversations.ResetAllConversations();
            Assert.Same(story.Competitors.GetCompetitor("ALEX").Face, alex.m_threadIcon);
            Advance(1.5f);
            Assert.Equal(1, alex.NumUnread);
            Advance(0.5f);
            Assert.Equal("day0 Conversation/INTRO_1 Conversation/INTRO_2", Shown(alex));
            Assert.Equal(2, alex.NumUnread);
        }

        [Fact]
        public void CompetitorsLoadFromTheirTable()
        {
            EsportsStoryDLC story = NewStory();
            EsportsCompetitorDesc alex = story.Competitors.GetCompetitor("ALEX");
            EsportsCompetitorDesc beth = story.Competitors.GetCompetitor("BETH");

            Assert.Equal("ALEX", alex.ID);
            Assert.Equal("PC_ALEX", alex.GetPersistentPCID());
            Assert.Equal("ALEX_FINAL_MONDAY", alex.GetFinalMondayMessageConversationID());
            Assert.Equal("ALEX_Face", alex.Face.name);
            Assert.Null(beth.Face);
            Assert.Equal(new[] { alex, beth }, story.Teams.GetTeam("TEAM_A_1").Competitors);
            // An unknown id, and a null id with false as the second argument, both give null.
            Assert.Null(story.Competitors.GetCompetitor("NOBODY"));
            Assert.Null(story.Competitors.GetCompetitor(null, false));

            // the table's optional columns: a persistent PC other than the game PC, a face and a last conversation of other names
            Set(story.Competitors, "m_competitorData", new TextAsset(Table("Id|Game PC|Persistent PC|Face|Final Monday Conversation", "BETH|PC_BETH|PC_BETH_OLD|BETH_Photo|BETH_GOODBYE")));
            story.Competitors.Initialise();
            beth = story.Competitors.GetCompetitor("BETH");
            Assert.Equal("PC_BETH_OLD", beth.GetPersistentPCID());
            Assert.Equal("BETH_GOODBYE", beth.GetFinalMondayMessageConversationID());
            Assert.Equal("BETH_Photo", beth.Face.name);

            // the gift letters come shuffled, each of them once before any comes again
            List<string> gifts = Enumerable.Range(0, 10).Select(i => story.Competitors.GetRandomGiftMessage()).ToList();
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "Competitor/GENERIC_GIFT_" + i).OrderBy(m => m), gifts.OrderBy(m => m));
            Assert.StartsWith("Competitor/GENERIC_GIFT_", story.Competitors.GetRandomGiftMessage());
        }

        [Fact]
        public void MondayBringsTheBudgetAndEachPhaseItsStoryEvents()
        {
            EsportsStoryDLC story = NewStory();
            StoryScheduler scheduler = story.StoryScheduler;
            SetToday(7);
            // Two of two manager objectives are recorded before the performance e-mails are made;
            // StartNewDay(7) then fires the day's scheduled rows.
            story.Progression.UpdateManagerObjectiveInfo(2, 2);
            story.Scoring.CreateMondayPerformanceEmails();
            scheduler.StartNewDay(7);

            // Monday morning: the budget of the league's second round, the morning's e-mails and this storyline's conversation
            Assert.Equal(6000, CareerStatus.Get().GetCash());
            // Exactly two messages are on the career state, the budget and the raw-id results
            // e-mail, in that order.
            Assert.Equal(new[] { typeof(EsportsEmailBudgetMessage), typeof(EsportsEmailMessageRawIDs) }, CareerStatus.GetState().m_messages.Select(m => m.GetType()));
            Assert.NotEmpty(story.Conversations.FindMessageList("BETH").NextMessages);
            Assert.Null(story.Conversations.FindMessageList("ALEX"));
            // There is no workshop change on day 8, and day 12 changes to the arena scene.
            Assert.Equal(1, scheduler.NumberOfPhasesForDay(7));
            Assert.Null(story.StoryScheduler.CheckForWorkshopChange(8));
            Assert.Equal(EsportsStoryDLC.c_arenaSceneName, story.StoryScheduler.CheckForWorkshopChange(12));

            // the afternoon brings the manager's e-mail; the day's end delivers the messages still on their way
            scheduler.IncrementPhase();
            Assert.Equal(1, story.Progression.Phase);
            Assert.IsType<EsportsEmailMessage>(CareerStatus.GetState().m_messages.Last());
            story.EndDay(7);
            Assert.Equal("day7 Conversation/BETH_FINAL_MONDAY_1", Shown(story.Conversations.FindMessageList("BETH")));

            // Tuesday starts in the morning again, with what is left of the week's budget
            CareerStatus.Get().AddCash(-2500);
            SetToday(8);
            scheduler.StartNewDay(8);
            Assert.Equal(0, story.Progression.Phase);
            Assert.Equal(3500, CareerStatus.Get().GetCash());
        }

        [Fact]
        public void EsportsEmailsGiveTheirSubjectAndBodyAlsoAfterTheSave()
        {
            // English is selected so subjects and bodies can be compared as plain strings.
            I2.Loc.LocalizationManager.CurrentLanguage = "English (United Kingdom)";
            EsportsStoryDLC story = NewStory();
            SetToday(7);
            story.Progression.UpdateManagerObjectiveInfo(2, 2);
            story.Scoring.CreateMondayPerformanceEmails();
            // The three e-mails come from the budget, the manager-happiness result and the
            // scheduled MANAGER_MAIL row. Each is checked as made and again after RoundTrip, so
            // subject, body and sender must all come back from the serialised e-mail.
            List<Email> mails = new List<Email>
            {
                story.Scoring.CreateMondayBudgetEmail(7),
                story.Progression.ManagerHappinessEmail,
                story.StoryScheduler.GetEventsForDay(7).Single(e => e.m_id == "MANAGER_MAIL").Trigger(),
            };

            foreach (List<Email> shown in new[] { mails, RoundTrip(mails) })
            {
                Assert.Equal(new[] { "This week's budget", "Last week's results", "Last week's results" }, shown.Select(m => m.GetSubject()));
                Assert.Equal(new[] { "Your budget for this week is $6,000.", "Great week. Keep it up!", "Great week. Keep it up!" }, shown.Select(m => m.GetBody()));
                Assert.All(shown, m => Assert.Equal("manager@team-a.gg", m.GetFrom()));
            }
        }

        [Fact]
        public void TheWeeksHappinessWeighsCompetitorsManagerAndSponsorAndOverspendingCostsLikes()
        {
            EsportsStoryDLC story = NewStory();
            EsportsPlayerScoring scoring = story.Scoring;
            EsportsStoryDLC.EsportsProgression progression = story.Progression;
            // The manager's objectives count double in the team score.
            Set(scoring, "m_managerObjectiveMultiplier", 2f);
            // With no objective recorded, the week has no score at all.
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.NO_SCORE, scoring.GetTeamHappinessForWeek());

            // Competitor 0 met 1 of 2 and the manager 2 of 2: the team is happy, competitor 0
            // neutral and competitor 1 unscored. A sponsor result of 0 of 2 then pulls the team to
            // neutral, with 5 likes to come.
            progression.UpdateCompetitorObjectiveInfo(0, 1, 2);
            progression.UpdateManagerObjectiveInfo(2, 2);
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.HAPPY, scoring.GetTeamHappinessForWeek());
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.NEUTRAL, scoring.GetCompetitorHappinessForWeek(0));
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.NO_SCORE, scoring.GetCompetitorHappinessForWeek(1));
            progression.UpdateSponsorObjectiveInfo(0, 2);
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.NEUTRAL, scoring.GetTeamHappinessForWeek());
            Assert.Equal(5, progression.GetUpcomingLikes());

            // over budget at the arena: the round's punishment, at most the likes the manager gave, and a thumbs down
            SetToday(12);
            CareerStatus.Get().AddCash(-100);
            scoring.SendOverBudgetWhatsApp();
            story.Conversations.FastForwardAllToEnd();
            Assert.Equal(EsportsPlayerScoring.HappinessLevel.UNHAPPY, scoring.GetTeamHappinessForWeek());
            Assert.Equal(1, progression.GetUpcomingLikes());
            Assert.Matches("^day12 LeavingWork/GENERIC_LEAVE_SPENT_BUDGET_([1-9]|10) -2$", Shown(story.Conversations.FindMessageList("TEAM_A_1")));
        }

        [Fact]
        public void LeagueTableRanksTheTeamsByWinsAndKeepsThemInTheSave()
        {
            EsportsStoryDLC story = NewStory();
            // Before the day 12 round, no team change is needed.
            SetToday(11);
            Assert.False(story.NeedToChangeTeam());
            EsportsEventResults results = EsportsEvents.GetResults(story.Progression.CurrentEvent);
            // In the first round of fake results TEAM_A_1 loses 3 to 5 to TEAM_B_1, and C_1, E_1
            // and H_1 each win 2 to 1.
            story.Events.AddARoundWithFakeResults(new[]
            {
                new EsportsEventResults.FakeResult("TEAM_B_1", 5, "TEAM_A_1", 3),
                new EsportsEventResults.FakeResult("TEAM_C_1", 2, "TEAM_D_1", 1),
                new EsportsEventResults.FakeResult("TEAM_E_1", 2, "TEAM_F_1", 1),
                new EsportsEventResults.FakeResult("TEAM_H_1", 2, "TEAM_G_1", 1),
            });

            // full time at the arena against the round's rival; the other matches are paired at random and go to the abler teams
            SetToday(12);
            // The player's match is won 4 to 2, so TEAM_A_1 ends with 1 win and 1 loss, and
            // TEAM_C_1 also ends 1 and 1, so it lost its second match. Eight teams played two
            // rounds of four matches: eight wins in all, two games for every team, and the table
            // is sorted by wins.
            results.AddRealResultAndCalculateOthers(4, 2);
            List<EsportsEventResults.EsportsEventRoundLeagueTableEntry> table = results.GetLeagueTable();
            Assert.Equal(8, table.Count);
            Assert.Equal(new[] { 1, 1 }, table.Where(e => e.Team.ID == "TEAM_A_1").Select(e => new[] { (int)e.Wins, (int)e.Losses }).Single());
            Assert.Equal(new[] { 1, 1 }, table.Where(e => e.Team.ID == "TEAM_C_1").Select(e => new[] { (int)e.Wins, (int)e.Losses }).Single());
            Assert.All(table, e => Assert.Equal(2, e.Played));
            Assert.Equal(8, table.Sum(e => e.Wins));
            Assert.Equal(table.Select(e => e.Wins).OrderByDescending(w => w), table.Select(e => e.Wins));
            string[] order = table.Select(e => e.Team.ID).ToArray();

            // that was the league's last round: the player picks the next team (LikedIn)
            Assert.True(story.NeedToChangeTeam());
            story.SetNextTeam(story.Teams.GetTeam("TEAM_A_2"));

            // The loaded progression gives the same team object for the next selection, and a new
            // results object with the same table order and leader.
            story.SetProgression(RoundTrip(story.Progression));
            Assert.Same(story.Teams.GetTeam("TEAM_A_2"), story.Progression.NextTeamSelection);
            EsportsEventResults loaded = EsportsEvents.GetResults(story.Progression.CurrentEvent);
            Assert.NotSame(results, loaded);
            Assert.Equal(order, loaded.GetLeagueTable().Select(e => e.Team.ID));
            Assert.Same(story.Teams.GetTeam(order[0]), loaded.GetTeamInPosition(0));
        }
    }
}
