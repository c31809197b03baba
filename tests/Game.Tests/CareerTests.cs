/*
 * Drives a freshly started classic career through money, kudos, share offers, calendar bills,
 * component markets, auctions and a save round trip. It checks each result both on CareerStatus
 * and on the e-mails the status hands a listener. Each test calls StartCareer first: it resets the
 * host, seeds Unity's random generator and wakes a whole workshop scene, so CareerStatus.Get, the
 * achievements and the constants it changes hold that test's state. Inbox is registered before the
 * action under test so its list grows with each new e-mail. EndDay and EndDaysUntil move the
 * calendar by running the real day-end coroutine frame by frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CareerTests
    {

        /// <summary>
        /// A table with a header row holding one Id column and no data rows after it, so a loader
        /// given it reads zero entries.
        /// </summary>
        const string c_noRows = "<table><tr><td>Id</td></tr></table>";

        // The career objects of the workshop scene with their inspector fields, woken in one go; the frames run
        // CareerStatus.Start, which starts a classic career with the shipped parts. The job and program tables have no rows (no job e-mails come).
        static CareerStatus StartCareer()
        {
            Host.Reset();
            // A fixed seed makes draws from Unity's random generator during start-up repeat from
            // run to run.
            Random.InitState(1);
            GameObject scene = new GameObject("Workshop");
            // Kept inactive while components are added and their fields filled, so no Awake runs
            // against half-set fields; activating it below wakes them all together.
            scene.SetActive(false);
            scene.AddComponent<GameController>().m_gameMode = GameMode.CAREER;

            PartsDatabase parts = scene.AddComponent<PartsDatabase>();
            SceneData.ShippedParts(parts);
            parts.m_programContainer = new GameObject("Programs");
            parts.m_categoryIcons = new Sprite[25];
            parts.m_categoryColours = new Color[25];

            scene.AddComponent<Achievements>().m_achievementDesc = Resources.Load<TextAsset>("Achievements");

            CareerDesc career = scene.AddComponent<CareerDesc>();
            career.m_preBuildData = Resources.Load<TextAsset>("PreBuilds");
            career.m_furnitureData = Resources.Load<TextAsset>("Furniture");
            // Chained assignment: the story and random job fields share the same empty table
            // object.
            career.m_storyJobData = career.m_randomJobData = new TextAsset(c_noRows);
            career.m_objectiveData = Resources.Load<TextAsset>("Objectives");
            career.m_randomObjectiveData = Resources.Load<TextAsset>("RandomObjectives");
            career.m_programRequirementsData = new TextAsset(c_noRows);

            // The career description is linked before activation, so it is in place when the
            // component wakes and starts.
            scene.AddComponent<CareerStatus>().m_career = career;
            scene.AddComponent<SaveLoadSystem>();
            scene.AddComponent<WorkshopController>();
            scene.SetActive(true);

            // Run after waking so every achievement starts uncompleted, which the kudos test's
            // hard-mode check depends on.
            Achievements.ResetAll();
            // The scene has no part models to build whole PCs from, so PCBay offers parts only
            CareerConstants.s_percentageOffersPCs = 0;
            Host.Frames(3);
            return CareerStatus.Get();
        }

        // What the e-mail app is handed: the inbox so far, then each new e-mail.
        static List<IEmail> Inbox(CareerStatus status)
        {
            List<IEmail> emails = new List<IEmail>();
            // The callback gets each e-mail with a flag for whether it is new, and both kinds are
            // appended, so the list starts as the current inbox. Calling Inbox again later gives a
            // fresh snapshot of what is still shown, which is how paid bills and bought offers are
            // checked as gone.
            status.RegisterEmailListener((email, isNew) => emails.Add(email));
            return emails;
        }

        // The day summary's "end day": CareerStatus.AdvanceDay run as a coroutine.
        static void EndDay(CareerStatus status)
        {
            // AdvanceDay returns an enumerator, so it runs only as frames step it; ten frames are
            // given for it to finish before the caller reads the new day.
            status.StartCoroutine(status.AdvanceDay());
            Host.Frames(10);
        }

        static void EndDaysUntil(CareerStatus status, int day)
        {
            // Stops as soon as today reaches the target; if today is already there no day is
            // ended, and if a day end moved past it the equality check fails.
            while (status.GetToday() < day)
            {
                EndDay(status);
            }
            Assert.Equal(day, status.GetToday());
        }

        [Fact]
        public void SpendingAndEarningMoveTheAccountThroughItsStatusesWithBankEmails()
        {
            CareerStatus status = StartCareer();
            Assert.Equal(CareerConstants.s_startingCash, status.GetCash());
            List<IEmail> inbox = Inbox(status);
            int emails = inbox.Count;

            // Starting cash is 1000 (the -600 checked below follows 1,600 spent), so this leaves
            // -200: the first drop below zero changes the status and sends one bank e-mail, with
            // no charges yet.
            Assert.True(status.SpendCash(1200));
            Assert.Equal(CareerStatus.AccountStatus.FreeOverdrawn, status.GetAccountStatus());
            Assert.Equal(++emails, inbox.Count);
            Assert.False(status.IsBankCharging());

            // -300 stays in the same band, so there is no status change and no e-mail.
            Assert.True(status.SpendCash(100));
            Assert.Equal(emails, inbox.Count);

            // At -600 the account becomes Overdrawn, the bank starts charging and writes again.
            Assert.True(status.SpendCash(300));
            Assert.Equal(CareerStatus.AccountStatus.Overdrawn, status.GetAccountStatus());
            Assert.Equal(++emails, inbox.Count);
            Assert.True(status.IsBankCharging());

            // Refused because it would take the balance to -2100; a refused spend leaves the cash
            // at -600.
            Assert.False(status.SpendCash(1500));
            Assert.Equal(-600, status.GetCash());

            // Reaching -1600 freezes the account.
            Assert.True(status.SpendCash(1000));
            Assert.Equal(CareerStatus.AccountStatus.Frozen, status.GetAccountStatus());
            Assert.Equal(++emails, inbox.Count);

            // A frozen account refuses even 1 with no new e-mail; the second argument forces the
            // spend through to -1601, and that does send one.
            Assert.False(status.SpendCash(1));
            Assert.Equal(emails, inbox.Count);
            Assert.True(status.SpendCash(1, true));
            Assert.Equal(-1601, status.GetCash());
            Assert.Equal(++emails, inbox.Count);

            // +200 lifts the balance to -1401, back into Overdrawn with an e-mail; +2000 then
            // gives 599, in credit, and that step sends none.
            status.AddCash(200);
            Assert.Equal(CareerStatus.AccountStatus.Overdrawn, status.GetAccountStatus());
            Assert.Equal(++emails, inbox.Count);
            status.AddCash(2000);
            Assert.Equal(CareerStatus.AccountStatus.Black, status.GetAccountStatus());
            Assert.Equal(emails, inbox.Count);
        }

        [Fact]
        public void KudosLevelUpsSendLevelEmailsAndUnlockReviewsPCBayAndHardMode()
        {
            CareerStatus status = StartCareer();
            List<IEmail> inbox = Inbox(status);
            Assert.False(status.UnlockedReviews());
            Assert.False(status.UnlockedPCBay());

            // 150 kudos passes exactly one level threshold, which opens reviews and PCBay but not
            // hard mode.
            status.AddKudos(150);
            Assert.Single(inbox.OfType<LevelUpMessage>());
            Assert.True(status.UnlockedReviews());
            Assert.True(status.UnlockedPCBay());
            Assert.False(Achievements.IsHardModeUnlocked());

            // Adding the maximum on top of 150 still leaves kudos at the maximum, so it is capped.
            // One level-up e-mail comes for each threshold after the first, and the top level
            // completes LEVEL_5 both locally and in the GOG Galaxy stats, which unlocks hard mode.
            status.AddKudos(LevelProgression.GetMaxKudos());
            Assert.Equal(LevelProgression.GetMaxKudos(), status.GetKudos());
            Assert.Equal(LevelProgression.s_levelKudosThreshold.Length - 1, inbox.OfType<LevelUpMessage>().Count());
            Assert.True(Achievements.IsCompleted("LEVEL_5"));
            Assert.True(GogGalaxyManager.StatsAndAchievements.GetAchievement("LEVEL_5"));
            Assert.True(Achievements.IsHardModeUnlocked());
        }

        [Fact]
        public void ShareOfferIsBoughtFromItsEmailUnlessTheBankRefuses()
        {
            CareerStatus status = StartCareer();
            List<IEmail> inbox = Inbox(status);
            // 300 kudos brings exactly one share offer.
            status.AddKudos(300);
            ShareOfferMessage first = Assert.Single(inbox.OfType<ShareOfferMessage>());

            // Accepting buys 10 shares for 2,500, taking the 1,000 starting cash to -1,500, and
            // the offer leaves the inbox.
            first.OnPositiveAction();
            Assert.Equal(10, status.GetShares());
            Assert.Equal(CareerConstants.s_startingCash - 2500, status.GetCash());
            Assert.False(first.ShowInInbox());

            // A different offer arrived after the single-offer check above. Accepting it is
            // refused, so the shares stay at 10 and the offer stays shown, also in a fresh
            // snapshot.
            ShareOfferMessage second = inbox.OfType<ShareOfferMessage>().Last();
            Assert.NotSame(first, second);
            second.OnPositiveAction();
            Assert.Equal(10, status.GetShares());
            Assert.True(second.ShowInInbox());
            Assert.Contains(second, Inbox(status));
        }

        [Fact]
        public void BillsComeFromTheCalendarAndArePaidFromTheirEmails()
        {
            CareerStatus status = StartCareer();
            List<IEmail> inbox = Inbox(status);

            // 10 January: the electricity used so far (8 days with the light on)
            EndDaysUntil(status, 9);
            // The first bill is for electricity at 12 a day: 8 days here, and 41 for the later
            // total.
            EmailBill electricity = Assert.Single(inbox.OfType<EmailBill>());
            Assert.Equal(EmailBill.Type.UTILITY, electricity.BillType);

            // 25 January: the rent, which a frozen account can't pay
            EndDaysUntil(status, 24);
            EmailBill rent = inbox.OfType<EmailBill>().Last();
            Assert.Equal(EmailBill.Type.RENT, rent.BillType);
            // Spending cash+1600 leaves exactly -1600, the frozen level, so paying the rent is
            // refused and the bill stays; adding the same amount back restores the balance before
            // the rent is paid.
            int cash = status.GetCash();
            Assert.True(status.SpendCash(cash + 1600));
            rent.OnPositiveAction();
            Assert.True(rent.ShowInInbox());
            status.AddCash(cash + 1600);
            rent.OnPositiveAction();
            Assert.Equal(cash - CareerConstants.s_startingRent, status.GetCash());
            Assert.False(rent.ShowInInbox());
            Assert.DoesNotContain(rent, Inbox(status));

            // 12 February (the 10th is a Saturday): the unpaid bill is replaced by one for all the electricity so far
            EndDaysUntil(status, 42);
            // The unpaid first bill is off the inbox by now and a single bill for 41 days at 12
            // takes its place; paying it leaves no bill.
            Assert.False(electricity.ShowInInbox());
            EmailBill total = Assert.Single(Inbox(status).OfType<EmailBill>());
            Assert.Equal(EmailBill.Type.UTILITY, total.BillType);
            cash = status.GetCash();
            total.OnPositiveAction();
            Assert.Equal(41 * 12, cash - status.GetCash());
            Assert.Empty(Inbox(status).OfType<EmailBill>());
        }

        [Fact]
        public void OffersFollowTheMarketWhichMovesWithinItsLimitsThroughBoomsAndSlumps()
        {
            CareerStatus status = StartCareer();
            // The fan's shop category name serves as the market key for the day-by-day checks.
            string category = PartsDatabase.GetDesc("FAN").m_shopCategory.ToString();

            List<Offer> offers = status.GetTodaysOffers().ToList();
            Assert.Equal(CareerConstants.s_numberOffers, offers.Count);
            foreach (Offer offer in offers)
            {
                PartDesc part = PartsDatabase.GetDesc(offer.m_id);
                Assert.True(status.IsAvailableInShop(part) && !part.IsOneTimePurchase());
                // An offer's cost is the sell price scaled by its category's market value as a
                // percentage and cut to an integer, then scaled by its manufacturer's and cut
                // again: a sell price of 200 at 110 and 95 gives 220, then 209.
                int cost = (int)((int)(part.m_sellPrice * status.GetMarketValue(part.m_shopCategory.ToString()) / 100.0f) * status.GetMarketValue(part.m_manufacturer) / 100.0f);
                Assert.Equal(cost, offer.m_cost);
            }

            // Reading the same days twice gives the same values, so a market's value is fixed for
            // each day rather than drawn anew on each call; more than ten distinct values show
            // that it moves over the year.
            float[] values = Enumerable.Range(0, 365).Select(day => status.GetMarketValue(category, day)).ToArray();
            Assert.Equal(values, Enumerable.Range(0, 365).Select(day => status.GetMarketValue(category, day)));
            Assert.True(values.Distinct().Count() > 10);
            foreach (PartsDatabase.MarketEntry market in PartsDatabase.MarketCategories())
            {
                Assert.All(Enumerable.Range(0, 365), day => Assert.InRange(status.GetMarketValue(market.m_key, day), CareerConstants.s_minMarketValue, CareerConstants.s_maxMarketValue));
            }

            // Four trends come back, ordered strongest first.
            List<ComponentMarket.TrendStrength> trends = status.GetTrends(30).ToList();
            Assert.Equal(4, trends.Count);
            Assert.Equal(trends.OrderByDescending(x => x.m_strength), trends);

            // Over a year some markets boom and some slump (a slump discounts PCBay offers)
            HashSet<ComponentMarket.Trend> seen = new HashSet<ComponentMarket.Trend>();
            foreach (int day in Enumerable.Range(0, 365))
            {
                seen.UnionWith(PartsDatabase.MarketCategories().Select(market => status.GetMarketTrend(market, day).m_trend));
            }
            Assert.Contains(ComponentMarket.Trend.HighMarket, seen);
            Assert.Contains(ComponentMarket.Trend.LowMarket, seen);
        }

        // PCBayApp's sell button starts the auction; CareerStatus.AdvanceDay ends each day of every auction once PCBay is
        // unlocked, with the day's PCBay e-mail (JobTests runs it); here the auction's days are ended directly. A hard disk
        // is sold: the bid follows the square of the time gone, so a cheap fan's first bid can round to nothing.
        [Fact]
        public void AuctionBidsRiseEachDayToAMarketPriceThatCollectingPays()
        {
            CareerStatus status = StartCareer();
            PartInstance disk = new PartInstance("HDD");
            status.AddItemToInventory(disk);
            status.StartAuction(disk);
            Auction auction = status.GetAuction(disk);
            Assert.Equal(CareerConstants.s_daysForAuction, auction.m_daysToGo);

            auction.OnDayEnd();
            Assert.Equal(CareerConstants.s_daysForAuction - 1, auction.m_daysToGo);
            int firstBid = auction.m_bid;
            Assert.True(firstBid > 0);
            Assert.True(auction.m_numberBids > 0);

            for (int day = 1; day < CareerConstants.s_daysForAuction; day++)
            {
                auction.OnDayEnd();
            }
            Assert.Equal(0, auction.m_daysToGo);
            // The expected price is the disk's resale value scaled by its category's and Acme's
            // market percentages. The last bid must fall within 20% of it, for example 400 to 600
            // for a value of 500.
            int value = (int)(disk.GetResaleValue() * status.GetMarketValue(disk.GetPart().m_shopCategory.ToString()) / 100.0f * status.GetMarketValue("Acme") / 100.0f);
            Assert.InRange(auction.m_bid, value * 80 / 100, value * 120 / 100);
            Assert.True(auction.m_bid > firstBid);

            // Once no days are left, a further day end leaves the bid as it is.
            int bid = auction.m_bid;
            auction.OnDayEnd();
            Assert.Equal(bid, auction.m_bid);

            // Collecting pays the final bid, takes the disk out of the inventory and drops the
            // auction.
            int cash = status.GetCash();
            status.CollectAuction(auction);
            Assert.Equal(cash + bid, status.GetCash());
            Assert.DoesNotContain(disk, status.GetInventory());
            Assert.Empty(status.GetAuctions());
        }

        [Fact]
        public void CareerStateWithBillsAuctionsAndMarketsComesBackFromASave()
        {
            CareerStatus status = StartCareer();
            PartInstance fan = new PartInstance("FAN");
            status.AddItemToInventory(fan);
            status.StartAuction(fan);
            // One auction day has run, so the auction has one day fewer to go when it is saved.
            status.GetAuction(fan).OnDayEnd();
            EndDaysUntil(status, 9);
            // Day 20's value is read before the save and must match after loading.
            float market = status.GetMarketValue("Acme", 20);

            MemoryStream file = new MemoryStream();
            // The whole career state goes through a BinaryFormatter as a save file would, and
            // SetState takes the copy with the current save version.
            new BinaryFormatter().Serialize(file, CareerStatus.GetState());
            file.Position = 0;
            CareerStatus.SetState((CareerStatus.State)new BinaryFormatter().Deserialize(file), SaveLoadSystem.kCurrentSaveVersion);

            Assert.Equal(market, status.GetMarketValue("Acme", 20));
            Assert.Equal(CareerConstants.s_daysForAuction - 1, Assert.Single(status.GetAuctions()).m_daysToGo);
            EmailBill bill = Assert.Single(Inbox(status).OfType<EmailBill>());
            int cash = status.GetCash();
            bill.OnPositiveAction();
            // The restored bill still covers the 8 days of electricity at 12 a day.
            Assert.Equal(8 * 12, cash - status.GetCash());
            Assert.Empty(Inbox(status).OfType<EmailBill>());
        }
    }
}
