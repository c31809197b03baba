/*
 * Keeps the whole career save state for the workshop game (cash, kudos, star rating, jobs, emails,
 * inventory, component markets, daily offers, auctions, shares and calendar bills) and applies the
 * game rules that change it. Awake publishes the component through a static instance. Start then
 * waits for the game mode and either initialises a new career or esports run, or only tops up the
 * inventory when a save was loaded; a loaded State arrives through SetState, which migrates it.
 * The AdvanceDay coroutine drives each day: new jobs, finishing calendar days, accruing utility
 * and bank charges, new offers, job expiry and the autosave. Email listeners hear of every job and
 * message added through AddJob and AddEmailMessage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;
using PCBS;

/// <summary>
/// Scene singleton. GetState, SetState and IsInventoryTabUnlocked dereference s_instance directly,
/// so Awake must have run first; only IsHardMode tests it for null.
/// </summary>
public class CareerStatus : MonoBehaviour
{
	/// <summary>
	/// Ordered cash bands, from a non-negative balance down to beyond the maximum overdraft;
	/// GetAccountStatus picks one.
	/// </summary>
	public enum AccountStatus { Black, FreeOverdrawn, Overdrawn, Frozen }

	/// <summary>
	/// newlyGenerated is false when RegisterEmailListener replays items that already exist, and
	/// true for items added later through AddJob or AddEmailMessage.
	/// </summary>
	public delegate void EmailAddedHandler(IEmail email, bool newlyGenerated);

	/// <summary>
	/// Every persisted career value. The component's own m_state field is NonSerialized, so saving
	/// and loading go through GetState and SetState; OnDeserialization runs once the object graph
	/// has been rebuilt.
	/// </summary>
	[Serializable]
	public class State : System.Runtime.Serialization.IDeserializationCallback
	{
		/// <summary>
		/// Set to true by each of the three start-up branches in WaitForModeDetermination.
		/// </summary>
		public bool m_initialised						= false;

		/// <summary>
		/// AddReview recomputes this as the mean of the newest reviews; SetStarRating overwrites it
		/// directly.
		/// </summary>
		public float m_starRating 						= 1.0f;

		/// <summary>
		/// An empty name makes GetBusinessName return the localised default company name.
		/// </summary>
		public string m_businessName					= string.Empty;

		public bool m_isHardMode						= false;

		/// <summary>
		/// Clamped to LevelProgression.GetMaxKudos() in AddKudos and in FixForVersion.
		/// </summary>
		public int m_kudos 								= 0;

		/// <summary>
		/// May go negative; GetAccountStatus maps the balance onto the overdraft bands.
		/// </summary>
		public int m_cash								= 0;
		/// <summary>
		/// Starts at 0 and is only ever lowered with Mathf.Min, by SpendCash and AddCash.
		/// </summary>
		public int m_minCash 							= 0;		// minimum cash history

		public int m_numberJobsCompleted				= 0;

		/// <summary>
		/// Set by AddKudos once the BONGLE part unlocks. Until then AddReview accepts only
		/// DummyReview entries.
		/// </summary>
		public bool m_unlockedReviews					= false;

		/// <summary>
		/// Set by AddKudos once PCBAY unlocks; AdvanceDay sends the PC bay email only while this is
		/// true.
		/// </summary>
		public bool m_unlockedPCBay						= false;

		public bool m_visitedReservoirCompatibility		= false;

		/// <summary>
		/// GetNextJobId post-increments this, so a fresh state hands out 1 first.
		/// </summary>
		public int m_nextJobId							= 1;

		/// <summary>
		/// Active jobs, message and expired jobs included. Collected jobs move to m_doneJobs and
		/// stay there until OnDiscard.
		/// </summary>
		public List<Job> m_jobs 						= new List<Job>();
		public List<Job> m_doneJobs 					= new List<Job>();
		/// <summary>
		/// Ids appended by OnCollect (the job desc id) and OnReadMessage; passed to
		/// m_career.GenerateJob together with m_generatedJobs.
		/// </summary>
		public List<string> m_completedJobs				= new List<string>();
		public List<string> m_generatedJobs				= new List<string>();
		public List<IReview> m_reviews					= new List<IReview>();
		/// <summary>
		/// Keyed by persistent PC id and written by UpdatePersistentPC. Values may be null, and
		/// GetPersistentPC handles that case.
		/// </summary>
		public Dictionary<string, ComputerSave> m_persistentPCs = new Dictionary<string, ComputerSave>();
		public List<Email> m_messages					= new List<Email>();
		/// <summary>
		/// One trolley per shop; GetShopTrolley picks the list by ShopID.
		/// </summary>
		public List<ShopEntry> m_shopTrolley			= new List<ShopEntry>();
		public List<ShopEntry> m_wcShopTrolley			= new List<ShopEntry>();
		public List<ShopEntry> m_perifShopTrolley		= new List<ShopEntry>();
		public List<Auction> m_currentAuctions 			= new List<Auction>();

		public Calendar m_calendar						= new Calendar();

		/// <summary>
		/// Outstanding rent. OnRentDue adds the rent charge each time it is due, so unpaid rent
		/// accumulates; PayRent subtracts what was paid.
		/// </summary>
		public int m_rent								= 0;
		/// <summary>
		/// Accrues a daily amount in AdvanceDay. OnUtilityDue moves it into m_utilityCostCharged,
		/// the amount actually billed and reduced by PayUtility.
		/// </summary>
		public int m_utilityCost						= 0;
		public int m_utilityCostCharged					= 0;
		/// <summary>
		/// Grows by s_overdraftCost for each finished day spent below the free overdraft, and is
		/// zeroed by PayBankCharges.
		/// </summary>
		public int m_bankingCharges						= 0;

		/// <summary>
		/// Chooses the daily utility rate in AdvanceDay: 12 with the light on, 6 with it off.
		/// </summary>
		public bool m_lightOn							= true;
		/// <summary>
		/// Rebuilt by GenerateTodaysOffers, which also clears m_seenTodaysOffers.
		/// </summary>
		public List<Offer> m_todaysOffers				= new List<Offer>();
		public bool m_seenTodaysOffers					= false;

		/// <summary>
		/// Compared against 100 in BuyShare.
		/// </summary>
		public int m_sharesOwned						= 0;
		/// <summary>
		/// m_nextOfferNumber is the index of the next entry in s_shareOffers. m_offersGenerated is
		/// the highest offer number already emailed; offer numbers are the index plus one.
		/// </summary>
		public int m_nextOfferNumber					= 0;
		public int m_offersGenerated					= 0;

		/// <summary>
		/// Ids of teaser emails already sent, so that each teaser is sent once.
		/// </summary>
		public List<string> m_teasersGenerated			= new List<string>();

		/// <summary>
		/// Length of the current run of skipped days, passed to the achievements.
		/// </summary>
		public int m_skippedDays						= 0;

		/// <summary>
		/// One market per category or manufacturer key, created lazily by GetMarketValue and
		/// GetMarketTrend.
		/// </summary>
		public Dictionary<string, ComponentMarket> m_market = new Dictionary<string, ComponentMarket>();

		public List<string> m_seenTutorial      		= new List<string>();

		/// <summary>
		/// Bought parts waiting for CollectDeliveries.
		/// </summary>
		public List<PartInstance> m_deliveries			= new List<PartInstance>();
		/// <summary>
		/// m_inventory holds non-peripheral parts and m_peripheralInventory holds peripherals;
		/// AddItemToInventory routes between them.
		/// </summary>
		public List<PartInstance> m_inventory  			= new List<PartInstance>();
		public List<PartInstance> m_peripheralInventory	= new List<PartInstance>();
		/// <summary>
		/// Used as a set: values are always true and only the key's presence is checked, by
		/// EverHad.
		/// </summary>
		public Dictionary<string, bool> m_itemsEverInInventory = new Dictionary<string, bool>();

		/// <summary>
		/// Replaces a null done-job list or null trolley with an empty list so later code can use
		/// it without null checks; other collections are left untouched here.
		/// </summary>
		public void OnDeserialization(object sender)
		{
			if (m_doneJobs == null)
			{
				m_doneJobs = new List<Job>();
			}
			if (m_shopTrolley == null)
			{
				m_shopTrolley = new List<ShopEntry>();
			}
			if (m_wcShopTrolley == null)
			{
				m_wcShopTrolley = new List<ShopEntry>();
			}
			if (m_perifShopTrolley == null)
			{
				m_perifShopTrolley = new List<ShopEntry>();
			}
		}

		/// <summary>
		/// Migrates a loaded state to the given version. It drops inventory parts whose own
		/// FixForVersion returns false, fixes persistent PCs, offer computers and jobs, clamps
		/// kudos, removes sub-part items, rolls back one share offer if its email is gone, and
		/// makes sure the teaser list exists.
		/// </summary>
		public void FixForVersion(int version)
		{
			// Rejected parts are collected first and removed afterwards, because removing from
			// m_inventory inside its foreach would invalidate the enumerator.
			List<PartInstance> toRemove = new List<PartInstance>();
			foreach (PartInstance pi in m_inventory)
			{
				if (!pi.FixForVersion(version))
				{
					toRemove.Add(pi);
				}
			}
			foreach (ComputerSave comp in m_persistentPCs.Values)
			{
				if (comp != null)
				{
					comp.FixOldVersions(version);
				}
			}
			m_inventory.RemoveAll(x=>toRemove.Contains(x));
			m_kudos = Math.Min(m_kudos, LevelProgression.GetMaxKudos());
			foreach (Offer offer in m_todaysOffers)
			{
				if (offer.m_computer != null)
				{
					offer.m_computer.FixOldVersions(version);
				}
			}
			foreach (Job job in m_jobs)
			{
				job.FixForVersion(version);
			}
			//remove sub-parts (e.g. leftover memory)
			m_inventory.RemoveAll(x => x.GetPart().m_subPart != null);

			// If no ShareOfferMessage is left in the inbox and exactly one offer beyond
			// m_nextOfferNumber was generated, the counter is stepped back so GenerateShareOffer
			// resends it. Example: next 2, generated 3, no message gives generated 2; then the
			// check 2+1 > 2 passes and offer 3 is emailed again.
			if (!m_messages.Any(x => x as ShareOfferMessage != null) && m_nextOfferNumber + 1 == m_offersGenerated)
				m_offersGenerated--;

			if (m_teasersGenerated == null)
				m_teasersGenerated = new List<string>();
		}
	}

	/// <summary>
	/// Set in Awake; read by Get and by every static accessor.
	/// </summary>
	private static CareerStatus s_instance;

	/// <summary>
	/// Job generator used when a career starts and by the daily job generation.
	/// </summary>
	public CareerDesc m_career;

	public static CareerStatus Get()
	{
		return s_instance;
	}
	
	/// <summary>
	/// Excluded from serialisation; the save system reads it through GetState and writes it through
	/// SetState.
	/// </summary>
	[System.NonSerialized]
	private State m_state											= new State();
	/// <summary>
	/// Returns the live State object, so a caller's changes act on the career directly.
	/// </summary>
	public static State GetState()
	{
		return s_instance.m_state;
	}

	/// <summary>
	/// Installs a loaded state. The order matters: migrate first, then generate story emails from
	/// the migrated counters, then notify calendar listeners, then refresh the tutorials.
	/// </summary>
	public static void SetState(State state, int version)
	{
		s_instance.m_state = state;
		s_instance.m_state.FixForVersion(version);
		// Runs after FixForVersion so that a share offer rolled back at the offer-counter check
		// can be emailed again right away.
		s_instance.GenerateStoryEmails();
		if (s_updateCalenderEvent != null)
		{
			s_updateCalenderEvent();
		}
		// always refresh tutorial knowledge
		Tutorial.OnLevelUp();
	}

	//CALLBACKS
	public static event Action	s_updateCalenderEvent;
	/// <summary>
	/// A plain Action field, not an event, so outside code may assign or invoke it directly;
	/// AdvanceDay invokes it once per day.
	/// </summary>
	public static Action	s_onDayEnd;
	public static event Action	s_onStockChange;
	public static event Action	s_onInventoryUpdated;
	public static event Action	s_onBusinessNameChanged;

	public static event Action	s_onNewReview;

	public void SetHardMode(bool hard)
	{
		m_state.m_isHardMode = hard;
	}

	/// <summary>
	/// Private event invoked by AddJob and AddEmailMessage(Email), always with newlyGenerated true.
	/// </summary>
	event EmailAddedHandler m_emailAdded;

	public Calendar GetCalendar()
	{
		return m_state.m_calendar;
	}

	public int GetToday()
	{
		return m_state.m_calendar.GetToday();
	}

	public string GetBusinessName()
	{
		// A null or empty stored name falls back to the localised default.
		return String.IsNullOrEmpty(m_state.m_businessName) ? I2.Loc.ScriptLocalization.ReviewApp.DEFAULT_COMPANY_NAME : m_state.m_businessName;
	}
	
	public void SetBusinessName(string name)
	{
		m_state.m_businessName = name;
		if (s_onBusinessNameChanged != null)
		{
			s_onBusinessNameChanged();
		}
	}

	/// <summary>
	/// Subscribes the handler, then replays the existing active jobs, done jobs and messages to it,
	/// in that order, with newlyGenerated false, so a late listener catches up with everything.
	/// </summary>
	public void RegisterEmailListener(EmailAddedHandler handler)
	{
		m_emailAdded += handler;
		foreach (Job job in m_state.m_jobs)
		{
			handler(job, false);
		}
		foreach (Job doneJob in m_state.m_doneJobs)
		{
			handler(doneJob, false);
		}
		foreach (Email email in m_state.m_messages)
		{
			handler(email, false);
		}
	}

	public void RemoveEmailListener(EmailAddedHandler handler)
	{
		m_emailAdded -= handler;
	}

	public int GetCash()
	{
		return m_state.m_cash;
	}

	public int GetKudos()
	{
		return m_state.m_kudos;
	}

	public float GetStarRating()
	{
		return m_state.m_starRating;
	}

	public bool UnlockedReviews()
	{
		return m_state.m_unlockedReviews;
	}

	public bool UnlockedPCBay()
	{
		return m_state.m_unlockedPCBay;
	}

	public void OnVisitedReservoirCompatibility()
	{
		m_state.m_visitedReservoirCompatibility = true;
	}
	public bool HasVisitedReservoirCompatibility()
	{
		return m_state.m_visitedReservoirCompatibility;
	}

	public List<IReview> GetReviews()
	{
		return m_state.m_reviews;
	}

	/// <summary>
	/// Returns the current value and then increments it, so each call yields a new id.
	/// </summary>
	public int GetNextJobId()
	{
		return m_state.m_nextJobId++;
	}

	/// <summary>
	/// Worked example with an assumed free overdraft of 100 and maximum of 500: cash 10 gives
	/// Black, -50 gives FreeOverdrawn, -300 gives Overdrawn and -600 gives Frozen. The bands only
	/// separate while s_freeOverdraft is below s_maxOverdraft.
	/// </summary>
	public AccountStatus GetAccountStatus()
	{
		if (m_state.m_cash >= 0)
			return AccountStatus.Black;
		else if (m_state.m_cash >= -CareerConstants.s_freeOverdraft)
			return AccountStatus.FreeOverdrawn;
		else if (m_state.m_cash >= -CareerConstants.s_maxOverdraft)
			return AccountStatus.Overdrawn;
		else
			return AccountStatus.Frozen;
	}

	/// <summary>
	/// True in the Overdrawn and Frozen bands; AdvanceDay adds a daily charge while it holds.
	/// </summary>
	public bool IsBankCharging()
	{
		return m_state.m_cash < -CareerConstants.s_freeOverdraft;
	}

	/// <summary>
	/// Deducts cash and returns whether it did. Unless forced, a positive spend is refused with no
	/// change when the account is already frozen, or when it would take the balance below
	/// -s_hardLimit. It then records the minimum, reports to the achievements and sends bank emails
	/// for band changes.
	/// </summary>
	public bool SpendCash(int cash, bool force = false)
	{
		// In the esports mode every spend attempt locks the easy-mode budget, even one that is
		// refused below.
		if ( GameController.IsEsportsDLC() )
		{
			ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance;
			dlc.Progression.EasyModeData.BudgetLocked = true;
		}

		// Only logged; a zero or negative amount is still applied, and a negative one raises the
		// balance.
		if (cash <= 0)
			Debug.LogWarningFormat("'Spending' 0 or less cash ({0})", cash);

		if (!force)
		{
			// The frozen test uses the band before spending; the hard-limit test uses the balance
			// after it.
			if (cash > 0 && GetAccountStatus() == AccountStatus.Frozen)
				return false;
            //old functional check player budget limit
            if (cash > 0 && m_state.m_cash - cash < -CareerConstants.s_hardLimit)
                return false;
		}
		AccountStatus before = GetAccountStatus();
		m_state.m_cash -= cash;
		AccountStatus after = GetAccountStatus();

		m_state.m_minCash = Mathf.Min(m_state.m_minCash, m_state.m_cash);
		Achievements.OnCash(m_state.m_minCash, m_state.m_cash);
		// Band-change emails go out only when the band actually moved, and never in the esports
		// mode.
		if (after != before && !GameController.IsEsportsDLC())
		{
			if (after == AccountStatus.FreeOverdrawn)
				AddEmailMessage("ACCOUNT_FREE_OVERDRAWN", "FROM_BANK", CareerConstants.s_freeOverdraft.ToCash());
			if (after == AccountStatus.Overdrawn)
				AddEmailMessage("ACCOUNT_OVERDRAWN", "FROM_BANK", CareerConstants.s_overdraftCost.ToCash());
		}
		// Sent on every spend that ends frozen, whatever the band was before and in any mode. The
		// amount is how far the balance sits below the maximum overdraft: with a maximum of 500
		// and a balance of -620 it is 120.
		if (after == AccountStatus.Frozen)
			AddEmailMessage("ACCOUNT_FROZEN", "FROM_BANK", (-CareerConstants.s_maxOverdraft - m_state.m_cash).ToCash());

		return true;
	}

	/// <summary>
	/// Adds the amount without any checks. For a positive amount, the only way to land newly in
	/// Overdrawn is to rise out of Frozen, which triggers the unfrozen email.
	/// </summary>
	public void AddCash(int amount)
	{
		AccountStatus before = GetAccountStatus();
		m_state.m_cash += amount;
		AccountStatus after = GetAccountStatus();

		m_state.m_minCash = Mathf.Min(m_state.m_minCash, m_state.m_cash);
		Achievements.OnCash(m_state.m_minCash, m_state.m_cash);
		if (after != before && after == AccountStatus.Overdrawn)
			AddEmailMessage("ACCOUNT_UNFROZEN", "FROM_BANK", CareerConstants.s_maxOverdraft.ToCash());
	}

	/// <summary>
	/// Sets the balance to zero without touching m_minCash and without sending any email.
	/// </summary>
	public void ResetCash()
	{
		m_state.m_cash = 0;
	}

	/// <summary>
	/// The email quotes the charges before they are taken. The spend is forced so it applies even
	/// to a frozen account; with zero charges SpendCash only logs its warning.
	/// </summary>
	public void PayBankCharges()
	{
		AddEmailMessage("PENALTY_CHARGES", "FROM_BANK", m_state.m_bankingCharges.ToCash());
		SpendCash(m_state.m_bankingCharges, true);
		m_state.m_bankingCharges = 0;
	}
	/// <summary>
	/// Adds kudos up to the maximum. For each level crossed it sends a LevelUpMessage listing the
	/// headline parts of that level's kudos band and of the next band. Example: old zero-indexed
	/// level 2 and new level 4 loop over i = 3 and 4, mailing levels 4 and 5. The shop parts newly
	/// unlocked appear only in the first of these mails.
	/// </summary>
	public void AddKudos(int kudos)
	{
		int oldKudos = m_state.m_kudos;

		int oldLevel = LevelProgression.GetZeroIndexedLevel(m_state.m_kudos);
		m_state.m_kudos += kudos;
		m_state.m_kudos = Math.Min(m_state.m_kudos, LevelProgression.GetMaxKudos());
		int level = LevelProgression.GetZeroIndexedLevel(m_state.m_kudos);
		// Computed once, from the old total up to the new clamped total, before the level loop.
		List<string> ids = GetUnlockedComponentsIDs(oldKudos);
		for (int i = oldLevel + 1; i <= level; i++)
		{
			int currentLevelThreshold = LevelProgression.GetThreshold(i);
			int nextLevelThreshold = LevelProgression.GetThreshold(i + 1);
			IEnumerable<string> levelUpNewParts = this.GetUnlockedComponentsHeadlines(currentLevelThreshold, nextLevelThreshold);
			int nextNextLevelThreshold = LevelProgression.GetThreshold(i + 2);
			IEnumerable<string> levelUpFutureParts = this.GetUnlockedComponentsHeadlines(nextLevelThreshold, nextNextLevelThreshold);

			AddEmailMessage(new LevelUpMessage(GetToday(), i + 1, levelUpNewParts.ToList(), ids.ToList(), levelUpFutureParts.ToList()));
			// Cleared after the first level mail, so the parts list is not repeated and the
			// NEW_PARTS email below fires only when no level was crossed.
			ids.Clear();
		}
		// Unlock checks, the hard-mode check, the tutorial refresh and the stock notification run
		// only when the level rose or new shop parts unlocked.
		if (level > oldLevel || ids.Count > 0)
		{
			if (!m_state.m_unlockedReviews && IsPartUnlocked("BONGLE"))
			{
				m_state.m_unlockedReviews = true;
				AddEmailMessage("BONGLE", "FROM_WELLWISHER", string.Empty);
			}
			if (!m_state.m_unlockedPCBay && IsPartUnlocked("PCBAY"))
			{
				m_state.m_unlockedPCBay = true;
			}
			// The hard-mode state is sampled before OnLevel so that only the transition sends the
			// email.
			bool wasHardUnlocked = Achievements.IsHardModeUnlocked();
			Achievements.OnLevel(level);
			if (!wasHardUnlocked && Achievements.IsHardModeUnlocked())
			{
				AddEmailMessage("UNLOCK_HARDMODE", "FROM_PCBS", string.Empty);
			}

			Tutorial.OnLevelUp();

			if (s_onStockChange != null)
			{
				s_onStockChange();
			}
		}

		// Runs on every call, even for zero kudos, so share and teaser emails follow the current
		// level.
		GenerateStoryEmails();

		if (ids.Count > 0)
		{
			this.AddEmailMessage("NEW_PARTS", "FROM_SHOP", ids.Select(x => PartsDatabase.GetDesc(x).m_uiName).ToBulletPoints());
		}
	}

	/// <summary>
	/// Selects parts whose unlock lies in [min, max), that have a headline and are usable on this
	/// platform and DLC set, and that pass both swap filters. Each becomes a "Headline/" key. The
	/// query is lazy; ToList in AddKudos evaluates it.
	/// </summary>
	private IEnumerable<string> GetUnlockedComponentsHeadlines(int minKudosThreshold, int maxKudosThreshold)
	{
		IEnumerable<string> items = from x in PartsDatabase.GetAllParts()
									where x.m_kudosUnlock >= minKudosThreshold && x.m_kudosUnlock < maxKudosThreshold && x.m_headline != string.Empty && !x.m_isPlatformLocked && (!x.m_isDLC || x.m_isDLCInstalled) && IsPeripheralSwapFriendly(x) && IsMonitorSwapFriendly(x)
									select "Headline/" + x.m_headline;

		return items;
	}

	/// <summary>
	/// Returns the shop parts whose unlock lies in (oldKudos, current kudos]. The lower bound is
	/// exclusive so parts already unlocked at the old total are not listed again.
	/// </summary>
	private List<string> GetUnlockedComponentsIDs(int oldKudos)
	{
		List<string> unlockedComponentsNames = (from x in PartsDatabase.GetAllParts()
												where x.m_kudosUnlock > oldKudos && x.m_kudosUnlock <= m_state.m_kudos && x.m_inShop && !x.m_isPlatformLocked && (!x.m_isDLC || x.m_isDLCInstalled) && IsPeripheralSwapFriendly(x) && IsMonitorSwapFriendly(x)
												select x.m_id).ToList();

		return unlockedComponentsNames;
	}
	
	/// <summary>
	/// Peripherals and the PERIPHERALSHOP entry pass only while WorkshopManager.IsSwapActive is
	/// set.
	/// </summary>
	private bool IsPeripheralSwapFriendly(PartDesc comp)
	{
		return PCBS.WorkshopManager.IsSwapActive || (!PartDesc.s_peripheralTypes.Contains(comp.m_type) && comp.m_id != "PERIPHERALSHOP");
	}

	/// <summary>
	/// Monitors pass only while WorkshopManager.IsMonitorSwapActive is set.
	/// </summary>
	private bool IsMonitorSwapFriendly(PartDesc comp)
	{
		return PCBS.WorkshopManager.IsMonitorSwapActive || comp.m_type != PartDesc.Type.Monitors;
	}

	public int GetShares()
	{
		return m_state.m_sharesOwned;
	}

	/// <summary>
	/// s_shareOffers is a comma-separated list of colon-separated entries. The first field is the
	/// required level; the second and third go to ShareOfferMessage as integers. The entry at
	/// m_nextOfferNumber is emailed once the level allows and its number has not been sent yet.
	/// </summary>
	private void GenerateShareOffer()
	{
		if ( GameController.Get().m_gameMode == GameMode.DLC_ESPORTS )
		{
			return;
		}

		int level = LevelProgression.GetLevel(m_state.m_kudos);

		// shares for cash
		string[] offers = CareerConstants.s_shareOffers.Split(new char[] { ',' });
		if (m_state.m_nextOfferNumber < offers.Length)
		{
			int nextOfferNumber = m_state.m_nextOfferNumber;
			string[] deets = offers[nextOfferNumber].Split(new char[] { ':' });
			int req_level = int.Parse(deets[0]);
			
			// Example: next 0 and generated 0 with the level met set generated to 1 and send offer
			// 1. A repeat call fails 1 > 1 and sends nothing until BuyShare moves
			// m_nextOfferNumber on.
			if ((level >= req_level) && (nextOfferNumber + 1 > m_state.m_offersGenerated))
			{
				m_state.m_offersGenerated = nextOfferNumber + 1;
				AddEmailMessage(new ShareOfferMessage(GetToday(), nextOfferNumber + 1, int.Parse(deets[1]), int.Parse(deets[2])));
			}
        }
	}

	/// <summary>
	/// s_teaserEmails is a comma-separated list of id:sender:level entries. Each entry whose level
	/// has been reached and whose id has not been sent yet is emailed once. The whole scan is
	/// skipped once the sent count equals the number of entries; entries that fail TeaserEmail.Read
	/// are skipped.
	/// </summary>
	public void GenerateTeaserEmail()
	{
		if ( GameController.IsEsportsDLC() )
		{
			return;
		}

		string[] teasers = CareerConstants.s_teaserEmails.Split(new char[] { ',' });
		if (m_state.m_teasersGenerated.Count != teasers.Length)
		{
			int level = LevelProgression.GetLevel(m_state.m_kudos);
			for (int i = 0; i < teasers.Length; i++)
			{
				TeaserEmail email = new TeaserEmail();
				if (email.Read(teasers[i]))
				{
					if (level >= email.m_unlockLevel)
					{
						if (!m_state.m_teasersGenerated.Contains(email.m_id))
						{
							m_state.m_teasersGenerated.Add(email.m_id);
							AddEmailMessage(email.m_id, email.m_sender, string.Empty);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Called at start-up, after a load and after every kudos change.
	/// </summary>
	private void GenerateStoryEmails()
	{
		GenerateShareOffer();
		GenerateTeaserEmail();
	}

	/// <summary>
	/// Buys shares through a normal, unforced spend, so it fails with no change when cash rules
	/// refuse. Because emailed offers carry index+1, storing offerNumber points the index at the
	/// following entry. Example: buying offer 1 sets the index to 1, and GenerateShareOffer then
	/// considers offer 2.
	/// </summary>
	public bool BuyShare(int offerNumber, int share, int cost)
	{
		if (!SpendCash(cost))
			return false;

		m_state.m_sharesOwned += share;
		// open wellwishers when you reach 100% ownership
		if (m_state.m_sharesOwned >= 100)
		{
			// Reaching 100 or more switches the UI to the credits screen.
			UIState state = new UIState(WorkshopUI.m_credits.gameObject, null);
			GameController.Get().SetCurrentState(state);
		}
		List<string> extraParams = new List<string>();
		extraParams.Add(GetBusinessName());
		m_state.m_nextOfferNumber = offerNumber;
		AddEmailMessage(new EmailMessage("SHARES_OWNED", "FROM_BANK", m_state.m_sharesOwned.ToPercentage(), GetToday(), extraParams));
		// immediately generate new shares offer
		GenerateShareOffer();
		Achievements.OnShares(m_state.m_sharesOwned);
		return true;
	}

	/// <summary>
	/// Overwrites the rating and notifies review listeners, without reporting to the achievements.
	/// </summary>
	public void SetStarRating(float rating)
	{
		m_state.m_starRating = rating;
		if (s_onNewReview != null)s_onNewReview();
	}

	/// <summary>
	/// Before reviews unlock only DummyReview entries are kept. Each review goes to the front, and
	/// the rating is the mean of the first min(count, s_numberReviewsForStarRating) entries.
	/// Example: 5, 4 and 3 stars with a limit of at least 3 give 4.0. The count is at least 1
	/// because a review was just inserted.
	/// </summary>
	private void AddReview(IReview job)
	{
		if (!UnlockedReviews() && !(job is DummyReview))
			return;

		m_state.m_reviews.Insert(0, job);
		float total = 0;
		int count = Mathf.Min(m_state.m_reviews.Count, CareerConstants.s_numberReviewsForStarRating);
		for (int i = 0; i < count; i++)
		{
			total += m_state.m_reviews[i].GetStars();
		}
		m_state.m_starRating = total / count;
		Achievements.OnStarRating(m_state.m_starRating);
		if (s_onNewReview != null)s_onNewReview();
	}

	/// <summary>
	/// Unpaid rent carries over; the new bill replaces the previous rent bill and shows the whole
	/// outstanding amount.
	/// </summary>
	public void OnRentDue()
	{
		m_state.m_rent += CareerConstants.s_startingRent;
		AddEmailBill(EmailBill.Type.RENT);
	}
	
	public void OnRentRemind()
	{
		if (m_state.m_rent > 0)
			AddEmailMessage("RENT_FAIL", "FROM_LANDLORD", m_state.m_rent.ToCash());
	}

	/// <summary>
	/// The outstanding rent is reduced only when SpendCash accepted the payment.
	/// </summary>
	public bool PayRent(int payment)
	{
		if (!SpendCash(payment))
			return false;
		m_state.m_rent -= payment;
		AddEmailMessage("RENT_TAKEN", "FROM_LANDLORD", payment.ToCash());
		return true;
	}
	
	/// <summary>
	/// Moves the accrued cost into the charged amount and restarts accrual. The bill shows
	/// everything charged so far, including unpaid earlier bills.
	/// </summary>
	public void OnUtilityDue()
	{
		m_state.m_utilityCostCharged += m_state.m_utilityCost;
		m_state.m_utilityCost = 0;
		AddEmailBill(EmailBill.Type.UTILITY);
	}
	
	public void OnUtilityRemind()
	{
		if (m_state.m_utilityCostCharged > 0)
			AddEmailMessage("ELECTRIC_FAIL", "FROM_ELECTRICITY", m_state.m_utilityCostCharged.ToCash());
	}

	/// <summary>
	/// Reduces the charged amount only when SpendCash accepted the payment.
	/// </summary>
	public bool PayUtility(int payment)
	{
		if (!SpendCash(payment))
			return false;
		m_state.m_utilityCostCharged -= payment;
		AddEmailMessage("ELECTRIC_TAKEN", "FROM_ELECTRICITY", payment.ToCash());
		return true;
	}

	/// <summary>
	/// In FREEBUILD every tab is open. Otherwise the tab's enum value indexes m_shopIDStrings to
	/// find the shop's own part, and that part's kudos, platform and DLC rules decide.
	/// </summary>
	public static bool IsInventoryTabUnlocked(PartDesc.ShopID tab)
	{
		if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
		{
			return true;
		}

		string id = PartDesc.m_shopIDStrings[(int)tab];
		PartDesc desc = PartsDatabase.GetDesc(id);
		return s_instance.GetKudos() >= desc.m_kudosUnlock && !desc.m_isPlatformLocked && (!desc.m_isDLC || desc.m_isDLCInstalled);
	}

	public IEnumerable<Offer> GetTodaysOffers()
	{
		return m_state.m_todaysOffers;
	}

	public bool HaveTodaysOffersBeenSeen()
	{
		return m_state.m_seenTodaysOffers;
	}

	public void MarkTodaysOffersSeen()
	{
		m_state.m_seenTodaysOffers = true;
	}
	/// <summary>
	/// Removes the first entry that is reference-equal to the offer; it does nothing if none
	/// matches.
	/// </summary>
	public void ConsumeOffer(Offer offer)
	{
		for (int i = 0; i < m_state.m_todaysOffers.Count; i++)
		{
			if (m_state.m_todaysOffers[i] == offer)
			{
				m_state.m_todaysOffers.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Fills up to s_numberOffers slots. The first slots, one per low-market trend among the top
	/// four trends, are discounted parts. Later slots become a PC bay computer with
	/// s_percentageOffersPCs chance, otherwise a random part. A part's price is its sell price
	/// scaled by the category and then the manufacturer market value as percentages: 200 at 90 and
	/// 110 gives 180, then 198, truncated at each step.
	/// </summary>
	private void GenerateTodaysOffers()
	{
		m_state.m_todaysOffers.Clear();
		IEnumerable<PartDesc> parts = PartsDatabase.GetAllParts().Where(x => IsAvailableInShop(x) && !x.IsOneTimePurchase());
		DeliveryOption option = CareerConstants.s_PCBayDelivery;

		int partCount = parts.Count();

		IEnumerable<ComponentMarket.TrendStrength> discountedTrends = GetTrends(GetToday()).Where(x => x.m_trend == ComponentMarket.Trend.LowMarket);
		int numDiscounted = discountedTrends.Count();

		for (int i=0; i<CareerConstants.s_numberOffers; i++)
		{
			Offer offer = new Offer();
			// Discounted slots never become computers.
			if (i >= numDiscounted && UnityEngine.Random.Range(0, 100) < CareerConstants.s_percentageOffersPCs)
			{
				offer.m_computer = RandomJobComputer.GeneratePCBay();
				offer.m_computer.Finish();
				if (UnityEngine.Random.Range(0, 100) < CareerConstants.s_percentageOfferPCsBroken)
				{
					// A broken offer has one random part broken and no benchmark. Otherwise the
					// computer is marked booted with a current 3D benchmark score.
					offer.m_computer.GetAllParts().ChooseRandom().SetBroken();
				}
				else
				{
					offer.m_computer.m_status.bootedToOS = true;
					offer.m_computer.m_status.lastBenchMark = offer.m_computer.Get3dMarkScore();
					offer.m_computer.m_status.benchMarkIsCurrent = true;
				}
				offer.m_cost = offer.m_computer.GetResaleValue();
				offer.m_rrp = offer.m_computer.GetAllParts().Sum(x => x.GetPart().m_price);
			}
			else
			{
				PartDesc part = null;
				if (i < numDiscounted)
				{
					ComponentMarket.TrendStrength trend = discountedTrends.ElementAt(i);
					// If picking from the parts affected by the trend yields null, the code below
					// takes a random shop part instead.
					part = parts.Where(x => trend.AffectsPart(x)).ChooseRandom();
				}
				if (part == null)
				{
					// The integer Random.Range excludes its upper bound, so the index stays within
					// 0 to partCount-1.
					part = parts.ElementAt(UnityEngine.Random.Range(0, partCount));
				}
				offer.m_id = part.m_id;
				offer.m_cost = (int)(part.m_sellPrice * GetMarketValue(part.m_shopCategory.ToString()) / 100.0f);
				offer.m_cost = (int)(offer.m_cost * GetMarketValue(part.m_manufacturer) / 100.0f);
				offer.m_rrp = part.m_price;
			}
			// The +1 makes the maximum working days reachable, because the integer Range excludes
			// its upper bound.
			offer.m_delivery = UnityEngine.Random.Range(option.m_minWorkingDays, option.m_maxWorkingDays + 1);

			string reason = string.Empty;
			SaveLoadSystem saveLoadSystem = FindObjectOfType<SaveLoadSystem>();
			// Only computer offers are checked. One that the SaveLoadSystem reports as unbuildable
			// is dropped, so the list can end up shorter than s_numberOffers.
			if (offer.m_computer != null && saveLoadSystem && !saveLoadSystem.IsComputerBuildable(offer.m_computer, out reason))
			{
				Debug.LogWarningFormat("GenerateTodaysOffers: Couldn't generate a computer, reason: {0}", reason);
			}
			else
			{
				m_state.m_todaysOffers.Add(offer);
			}
		}
		m_state.m_seenTodaysOffers = false;
	}

	/// <summary>
	/// int.MaxValue stands for today. An unknown key gets a new ComponentMarket stored under it, so
	/// every call for a key leaves a market in the saved state.
	/// </summary>
	public float GetMarketValue(string cat, int day = int.MaxValue)
	{
		if (day == int.MaxValue)
		{
			day = GetToday();
		}
		if (!m_state.m_market.ContainsKey(cat))
		{
			m_state.m_market[cat] = new ComponentMarket();
		}
		return m_state.m_market[cat].GetValue(day, CareerConstants.s_minMarketValue, CareerConstants.s_maxMarketValue);
	}

	/// <summary>
	/// Creates the category's market lazily, like GetMarketValue.
	/// </summary>
	public ComponentMarket.TrendStrength GetMarketTrend(PartsDatabase.MarketEntry cat, int day)
	{
		if (!m_state.m_market.ContainsKey(cat.m_key))
		{
			m_state.m_market[cat.m_key] = new ComponentMarket();
		}
		return m_state.m_market[cat.m_key].GetTrend(cat, day);
	}

	/// <summary>
	/// The four strongest trends of the day across all market categories, strongest first.
	/// </summary>
	public IEnumerable<ComponentMarket.TrendStrength> GetTrends(int day)
	{
		return PartsDatabase.MarketCategories().Select(x => GetMarketTrend(x, day)).OrderByDescending(x => x.m_strength).Take(4);
	}

	/// <summary>
	/// A null job is ignored, so generator failures can be passed straight in.
	/// </summary>
	public void AddJob(Job job)
	{
		if (job == null)
			return;
		m_state.m_jobs.Add(job);
		if (m_emailAdded != null)
		{
			m_emailAdded(job, true);
		}
	}

	/// <summary>
	/// Not part of State, so it is not saved. AdvanceDay clears it before each FinishDay, which
	/// allows one missed-delivery email per finished day.
	/// </summary>
	private bool m_sentMissedDelivery;

	public void AddMissedDelivery()
	{
		if (m_sentMissedDelivery)
			return;
		m_sentMissedDelivery = true;
		// The flag is set in the esports mode too, although no email is sent there.
		if ( GameController.IsEsportsDLC() )
		{
			// Don't want any missed deliveries in Esports
		}
		else
		{
			AddEmailMessage("MISSED_DELIVERY", "FROM_POST", string.Empty);
		}
	}

	public void AddEmailMessage(string id, string fromid, string param)
	{
		AddEmailMessage(new EmailMessage(id, fromid, param, GetToday()));
	}
	/// <summary>
	/// The previous bill of this type first gets OnNegativeAction. The new bill carries the full
	/// outstanding rent or charged utility amount.
	/// </summary>
	public void AddEmailBill(EmailBill.Type type)
	{
		RemoveLastEmailBill(type);
		AddEmailMessage(new EmailBill(type, type == EmailBill.Type.RENT ? m_state.m_rent : m_state.m_utilityCostCharged, m_state.m_calendar.GetToday()));
	}
	private void RemoveLastEmailBill(EmailBill.Type type)
	{
		// Matches the exact EmailBill type, not subclasses, and Find acts on the first such bill
		// only.
		Email email = m_state.m_messages.Find(x => x.GetType() == typeof(EmailBill) && ((EmailBill)x).BillType == type);
		email?.OnNegativeAction();
	}

	public void AddEmailMessage(Email msg)
	{
		m_state.m_messages.Add(msg);
		if (m_emailAdded != null)
		{
			m_emailAdded(msg, true);
		}
	}

	/// <summary>
	/// Removes without notifying email listeners.
	/// </summary>
	public void RemoveEmailMessage(Email msg)
	{
		m_state.m_messages.Remove(msg);
	}

	/// <summary>
	/// Done jobs are not checked, only active jobs and messages.
	/// </summary>
	public bool AnyNewEmails()
	{
		foreach (Job job in m_state.m_jobs)
		{
			if (job.IsUnread())
				return true;
		}
		foreach (Email email in m_state.m_messages)
		{
			if (email.IsUnread())
				return true;
		}

		return false;
	}

	public void SetLightOn(bool on)
	{
		m_state.m_lightOn = on;
	}

	public bool IsLightOn()
	{
		return m_state.m_lightOn;
	}

	public IEnumerable<Job> GetJobs()
	{
		return m_state.m_jobs;
	}

	public List<string> GetCompletedJobs()
	{
		return m_state.m_completedJobs;
	}

	public List<string> GetGeneratedJobs()
	{
		return m_state.m_generatedJobs;
	}

	/// <summary>
	/// Linear search of the active jobs only; returns null when no job has the id.
	/// </summary>
	public Job GetJob(int id)
	{
		foreach (Job job in m_state.m_jobs)
		{
			if (job.GetId() == id)
				return job;
		}
		return null;
	}

	public void OnJobTimeOut(int jobId)
	{
	}

	public void OnReadMessage(string jobId)
	{
		m_state.m_completedJobs.Add(jobId);
	}

	public void OnReject(Job job)
	{
		RemoveJob(job);
	}
	
	/// <summary>
	/// Pays the rewards, marks the job desc completed and clears its calendar events. It saves the
	/// persistent PC, keeps the job as done, adds its review, removes the job and counts
	/// completions.
	/// </summary>
	public void OnCollect(Job job)
	{
		AddKudos(job.GetKudos());
		AddCash(job.GetCash());

		// Bodge to track jobs that shouldn't be serialised
		m_state.m_completedJobs.Add(job.GetDesc().m_id);

		m_state.m_calendar.RemoveJobEvents(job.GetId());

		if (job.GetPersistPCId() != string.Empty)
		{
			// Must come before RemoveJob, which removes the job's computer from the workshop.
			UpdatePersistentPC(job.GetPersistPCId(), WorkshopController.Get().GetComputerForJob(job));
		}

		m_state.m_doneJobs.Add(job);

		// Ignored by AddReview while reviews are still locked.
		AddReview(job);
		RemoveJob(job);
		Achievements.OnJobComplete(++m_state.m_numberJobsCompleted);
	}

	public void UpdatePersistentPC(string _id, ComputerSave _computer)
	{
		m_state.m_persistentPCs[_id] = _computer;
	}

	/// <summary>
	/// For a build job, detaches the computer from the job and refreshes the post-it on its bench
	/// slot. Unlike rejecting or abandoning, quitting still adds the job's review.
	/// </summary>
	public void OnQuit(Job job)
	{
		WorkshopController wc = WorkshopController.Get();
		if (job.GetJobType() == JobDesc.Type.BUILD)
		{
			int bayIndex = wc.GetBenchSlotIDForJob(job);

			ComputerSave comp = wc.GetComputerForJob(job);
			if (comp != null)
			{
				comp.m_status.jobID =  0;
			}
			// -1 means the job's computer is not on a bench slot.
			if (bayIndex != -1)
			{
				wc.slsys.benchSlots[bayIndex].UpdatePostIt();
			}
		}
		AddReview(job);
		RemoveJob(job);
	}

	/// <summary>
	/// Only drops the job from the done list; the active list is untouched.
	/// </summary>
	public void OnDiscard(Job job)
	{
		m_state.m_doneJobs.Remove(job);
	}

	public void OnAbandonJob(Job job)
	{
		RemoveJob(job);
	}

	/// <summary>
	/// Removes the job's workshop computer, the job itself, its calendar events and every inventory
	/// part tagged with its id.
	/// </summary>
	private void RemoveJob(Job job)
	{
		WorkshopController.Get().slsys.RemoveJobComputer(job);
		m_state.m_jobs.Remove(job);
		m_state.m_calendar.RemoveJobEvents(job.GetId());
		m_state.m_inventory.RemoveAll(x => x.GetJobId() == job.GetId());
	}

	/// <summary>
	/// A missing or null entry logs an error unless suppressed, and yields a fresh computer from
	/// the "empty" prebuild. The fallback is not stored.
	/// </summary>
	public ComputerSave GetPersistentPC( string id, bool _showError = true )
	{
		if (m_state.m_persistentPCs.ContainsKey(id))
		{
			ComputerSave computer = m_state.m_persistentPCs[id];
			if (computer != null)
			{
				return computer;
			}
		}

		if ( _showError )
			Debug.LogErrorFormat( "Required PC has not been generated {0}", id );

		return CareerDesc.GetPreBuild( "empty" ).GenerateComputer();
	}

	/// <summary>
	/// Parts visible before unlock need only m_inShop; all others also need enough kudos, platform
	/// availability and an installed DLC if they are DLC parts.
	/// </summary>
	public bool IsAvailableInShop (PartDesc part)
	{
		return part.IsVisibleInShopBeforeUnlock() ? part.m_inShop : part.m_inShop && m_state.m_kudos >= part.m_kudosUnlock && !part.m_isPlatformLocked && (!part.m_isDLC || part.m_isDLCInstalled);
	}

	/// <summary>
	/// The same unlock test as the shop, but regardless of m_inShop.
	/// </summary>
	public bool IsPartUnlocked(string id)
	{
		PartDesc part = PartsDatabase.GetDesc(id);
		return m_state.m_kudos >= part.m_kudosUnlock && !part.m_isPlatformLocked && (!part.m_isDLC || part.m_isDLCInstalled);
	}

	/// <summary>
	/// Sets the singleton before any Start runs.
	/// </summary>
	void Awake()
	{
		s_instance = this;
	}

	void Start()
	{
		StartCoroutine(WaitForModeDetermination());
	}

	/// <summary>
	/// Polls once per frame until a GameController exists and has decided the mode. A workshop
	/// loaded from a save only tops up the inventory, since its state comes through SetState.
	/// Otherwise the mode-specific setup runs; any other mode gets the top kudos threshold and
	/// 1000000 cash.
	/// </summary>
	IEnumerator WaitForModeDetermination()
	{
		while (!GameController.Get() || GameController.Get().m_gameMode == GameMode.UNDETERMINED)
			yield return new WaitForEndOfFrame();

		if (WorkshopController.Get() && WorkshopController.Get().slsys.WasLoadedFromSave())
		{
			EnsureStartingInventory(GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.DLC_ESPORTS);
			yield break;
		}

		if (GameController.Get().m_gameMode == GameMode.CAREER)
		{
			InitClassicCareerMode();
		}
		else if ( GameController.Get().m_gameMode == GameMode.DLC_ESPORTS )
		{
			InitESportsCareerMode();
		}
		else
		{
			m_state.m_initialised = true;
			// The last threshold entry is the highest level's kudos.
			m_state.m_kudos = LevelProgression.s_levelKudosThreshold[LevelProgression.s_levelKudosThreshold.Length - 1];
			m_state.m_cash = 1000000;
		}
		EnsureStartingInventory(GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.DLC_ESPORTS);
	}

	/// <summary>
	/// Starts a classic career: cash and the rent, utility and bank schedules; the dummy reviews
	/// (accepted while reviews are locked) to seed the rating; the teaser emails; s_maxJobs job
	/// attempts; the welcome email; every market; and the first offers.
	/// </summary>
	void InitClassicCareerMode()
	{
		m_state.m_initialised = true;

		m_state.m_rent = 0;
		m_state.m_cash = CareerConstants.s_startingCash;
		m_state.m_calendar.ScheduleRent(CareerConstants.s_startingRent);
		m_state.m_calendar.ScheduleUtility();
		m_state.m_calendar.ScheduleBankCharges();

		// Dummy reviews are numbered from 1 until one returns an empty text.
		int reviewCount = 1;
		List<DummyReview> reviews = new List<DummyReview>();
		while (true)
		{
			DummyReview review = new DummyReview(reviewCount++);
			if (!string.IsNullOrEmpty(review.GetReview()))
			{
				reviews.Add(review);
				AddReview(review);
			}
			else
			{
				// Reviews are in order so no point continuing once you have null review..
				break;
			}
		}
		// AddReview put the last-created review at the front, so it gets the latest day. Each
		// earlier review goes back a further 3 to 9 days; with today at 20 the latest lands
		// between 6-9 and 6-3.
		int day = GetToday() - 14;
		//Put the latest review last in the array
		for (int i = reviews.Count - 1; i >= 0; i--)
		{
			day -= UnityEngine.Random.Range(3, 10);
			reviews[i].SetDay(day);
		}

		GenerateTeaserEmail();

		for (int i=0; i<CareerConstants.s_maxJobs; i++)
		{
			bool includeTutorials = true;
			bool hackTypes = false;
			// Each attempt passes the descs of the jobs added so far. A null result is dropped by
			// AddJob.
			AddJob(m_career.GenerateJob(m_state.m_kudos, m_state.m_kudos, 1.0f, 1.0f, includeTutorials, m_state.m_completedJobs, GetJobs().Select(x => x.GetDesc()), m_state.m_generatedJobs, hackTypes));
		}

		AddEmailMessage("WELCOME", "FROM_WELLWISHER", string.Empty);

		foreach (PartsDatabase.MarketEntry cat in PartsDatabase.MarketCategories())
		{
			// Called only for its side effect of creating each category's market.
			GetMarketValue(cat.m_key);
		}

		GenerateTodaysOffers();
	}

	/// <summary>
	/// Teleports the player to the workshop spawn and may force the day and team for an external
	/// beta config. It starts the delayed new-day setup for today and creates every market.
	/// SetUpComplete runs once that coroutine reaches its first yield, not when it finishes.
	/// </summary>
	void InitESportsCareerMode()
	{
		m_state.m_initialised = true;

		ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance; 

		Transform spawnTransform = dlc.GetSpawnPosition( ElraTor.EsportsSpawnPosition.SpawnPosType.WORKSHOP );
		WorkshopController.Get().TeleportPlayer( spawnTransform );
		if ( dlc.DebugSceneConfig.ExternalBetaBuild )
		{
			int day = 7;
			string newTeam = "TEAM_B_2";
			Debug.LogErrorFormat("CareerStatus:WaitForModeDetermination:Forcing External Beta day [{0}] and team [{1}]: ", day, newTeam);
			EsportsForceDayAndTeam( day, newTeam );
		}

		StartCoroutine( dlc.SetupNewDayDelayed( GetToday() ) );

		foreach (PartsDatabase.MarketEntry cat in PartsDatabase.MarketCategories())
		{
			GetMarketValue(cat.m_key);
		}

		dlc.SetUpComplete();
	}

	/// <summary>
	/// A day of -1 picks the first event day in the arena scene, or day 0 elsewhere, without
	/// changing team. Any other day joins the named team and sets the next event after that day,
	/// with LEAGUE_4 as the fallback. Either way the calendar moves to the day and every
	/// CalendarWidget refocuses on it.
	/// </summary>
	void EsportsForceDayAndTeam( int _day, string _newTeam )
	{
		ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance;
		if ( _day == -1 )
		{
			if (dlc.IsCurrentSceneTheArena())
			{
				_day = dlc.Events.GetDayOfFirstEvent();
			}
			else
			{
			_day = 0;
			}
		}
		else
		{
			string problemBecause = string.Format( "CareerStatus:Forcing the day ({0}) and team ({1}). This is fine for testing, but reset the values before submitting the scene.", _day, _newTeam );
			Debug.LogErrorFormat( problemBecause );
			dlc.Progression.JoinTeam( dlc.Teams.GetTeam( _newTeam ) );

			dlc.Progression.CurrentEvent = dlc.Events.GetNextEvent( _day );
			if ( dlc.Progression.CurrentEvent == null )
			{
				Debug.LogError( "CareerStatus:WaitForModeDetermination:No CurrentEvent found. This is fine if you used the SceneConfig to start on the final Monday, and very bad if not... PLEASE TELL ROBIN" );
				dlc.Progression.CurrentEvent = dlc.Events.GetEvent( "LEAGUE_4" );
			}
		}
		m_state.m_calendar.SetToday( _day );

		CalendarWidget[] calendars = GameObject.FindObjectsOfType<CalendarWidget>();
		// Note that there are two copies of the CalendarWidget, so they're not always available...
		if ( calendars == null )
		{
			Debug.LogWarning( "CareerStatus:WaitForModeDetermination:Unable to find any CalendarWidget. Probably missing in the scene?" );
		}

		foreach ( CalendarWidget calWidget in calendars )
		{
			calWidget.FocusToday();
		}
	}

	/// <summary>
	/// Gives the career or freebuild starter set; the esports full-inventory option forces the
	/// freebuild set. Items ever owned are not given again. The method then purges platform-locked
	/// and missing-DLC items from both inventories, adds the fixed esports items, and notifies
	/// inventory, achievements and tutorials.
	/// </summary>
	void EnsureStartingInventory(bool career)
	{
		// HACK because the esports scene doesn't have the correct config. Yuck!
		if ( GameController.Get().m_gameMode == GameMode.DLC_ESPORTS )
		{
			ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance;
			if (dlc.DebugSceneConfig.StartWithFullInventory)
			{
				career = false;
			}
		}

		if (m_state.m_peripheralInventory == null)
		{
			m_state.m_peripheralInventory = new List<PartInstance>();
		}

		IEnumerable<PartDesc> all = career  ? PartsDatabase.GetAllParts().Where(x => x.m_inCareerInventory) 
											: PartsDatabase.GetAllParts().Where(x => x.m_inFreebuildInventory);

		foreach (PartDesc desc in all)
		{
			// The ever-owned record keeps starter items from coming back after they leave the
			// inventory. The record is dropped for items that are now platform-locked or need a
			// missing DLC.
			if (EverHad(desc.m_id))
			{
				if ( desc.m_isPlatformLocked || desc.m_isDLC && !desc.m_isDLCInstalled)
				{
					m_state.m_itemsEverInInventory.Remove( desc.m_id );
				}
				continue;
			}
			if ( desc.m_isPlatformLocked && desc.m_isDLC && !desc.m_isDLCInstalled )
			{
				continue;
			}
			PartInstance part = new PartInstance(desc.m_id);
			part.SetNew();
			MarkEverInInventory(desc.m_id);
			AddItemToInventory(part);
		}
		if (m_state.m_inventory != null && m_state.m_inventory.Count > 0)
		{
			m_state.m_inventory.RemoveAll(item => item.GetPart().m_isPlatformLocked || ( item.GetPart().m_isDLC && !item.GetPart().m_isDLCInstalled ) );
		}
		if ( m_state.m_peripheralInventory != null && m_state.m_peripheralInventory.Count > 0 )
		{
			m_state.m_peripheralInventory.RemoveAll(item => item.GetPart().m_isPlatformLocked || (item.GetPart().m_isDLC && !item.GetPart().m_isDLCInstalled));
		}

		if ( GameController.IsEsportsDLC() )
		{
			//HACK: add things which are permanent but won't fit in the normal PartsData currently
			AddItemToInventory(new PartInstance( "AutoConnect" ));
			AddItemToInventory(new PartInstance( "USBDrive2" ));
			AddItemToInventory(new PartInstance( "USBDrive3" ));
			AddItemToInventory(new PartInstance("ScrewUpgrade"));
			AddItemToInventory(new PartInstance("QuickCable"));
			AddItemToInventory(new PartInstance("AutoStandOffs"));
			AddItemToInventory(new PartInstance("InstallSpeedUpgrade"));
			AddItemToInventory(new PartInstance("AutoBuild"));
			AddItemToInventory(new PartInstance("InternalAutoConnect"));
			AddItemToInventory(new PartInstance("WILL_IT_RUN"));
			AddItemToInventory(new PartInstance("HWINFO"));
			AddItemToInventory(new PartInstance("GPUTUNER"));
			AddItemToInventory(new PartInstance("WATERSHOP"));
			AddItemToInventory(new PartInstance("RANK"));
			AddItemToInventory(new PartInstance("OCCT"));
			AddItemToInventory(new PartInstance( "PERIPHERALSHOP" )); // Don't display any peripherals, but invoke the PERIPHERALSHOP window.
		}

		if (s_onInventoryUpdated != null)
		{
			s_onInventoryUpdated();
		}
		Achievements.OnInventory(m_state.m_inventory);
		Tutorial.ShowStarterTutorials();
	}

	/// <summary>
	/// Message jobs and expired jobs do not count toward the s_maxJobs limit.
	/// </summary>
	bool WantsJobs()
	{
		return m_state.m_jobs.Count(x => x.GetJobType() != JobDesc.Type.MESSAGE && x.GetStatus() != Job.Status.EXPIRED) < CareerConstants.s_maxJobs;
	}

	/// <summary>
	/// CheckDirty is only called when someone subscribes, because the &amp;&amp; stops early.
	/// </summary>
	void Update()
	{
		if (s_updateCalenderEvent != null && Get().GetCalendar().CheckDirty())
		{
			s_updateCalenderEvent();
		}
	}

	public IEnumerable<JobDesc> GetCurrentJobDesc()
	{
		return m_state.m_jobs.Where(x => x.GetStatus() != Job.Status.EXPIRED).Select(x => x.GetDesc());
	}

	/// <summary>
	/// A 5-star rating, or a 49 in 100 chance (51 to 99), targets the next level's kudos band with
	/// both star values 0. Otherwise it uses the current kudos and stars from rating+0.1 to
	/// rating+1. Example: zero-indexed level 2 gives the band GetThreshold(3) to GetThreshold(4).
	/// </summary>
	bool GeneratePreviewJob()
	{
		// Generate preview jobs for the current or next level. That allows you to bring forward jobs for the next level which might become available through the day
		bool previewNextLevel = GetStarRating() >= 5.0f || UnityEngine.Random.Range(0, 100) > 50;
		int levelNum = LevelProgression.GetZeroIndexedLevel(m_state.m_kudos) + 1;
		int minKudos = previewNextLevel ? LevelProgression.GetThreshold(levelNum) : m_state.m_kudos;
		int maxKudos = previewNextLevel ? LevelProgression.GetThreshold(levelNum+1) : m_state.m_kudos;
		float minStars = previewNextLevel ? 0.0f : GetStarRating() + 0.1f;
		float maxStars = previewNextLevel ? 0.0f : GetStarRating() + 1f;
		bool includeTutorials = false;
		bool hackTypes = false;
		Job job = m_career.GenerateJob(minKudos, maxKudos, minStars, maxStars, includeTutorials, m_state.m_completedJobs, GetCurrentJobDesc(), m_state.m_generatedJobs, hackTypes);
		if (job != null)
		{
			AddJob(job);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the exact current kudos and rating, with tutorials included and hackTypes on.
	/// </summary>
	bool GenerateJob()
	{
		bool includeTutorials = true;
		bool hackTypes = true;
		Job job = m_career.GenerateJob(m_state.m_kudos, m_state.m_kudos, GetStarRating(), GetStarRating(), includeTutorials, m_state.m_completedJobs, GetCurrentJobDesc(), m_state.m_generatedJobs, hackTypes);
		if (job != null)
		{
			AddJob(job);
			return true;
		}
		return false;
	}

	public void StartDay()
	{
		m_state.m_skippedDays = 0;
	}

	/// <summary>
	/// In the esports mode every day except Sunday is a working day; otherwise the calendar
	/// decides.
	/// </summary>
	bool IsWorkingDay()
	{
		if ( GameController.Get().m_gameMode == GameMode.DLC_ESPORTS )
		{
			return !ElraTor.StoryScheduler.IsSunday( GetToday() );
		}
		return	m_state.m_calendar.IsWorkingDay(m_state.m_calendar.GetToday());
	}

	/// <summary>
	/// Ends the day after waiting two frames. It generates jobs, or hands the end of day to the
	/// esports DLC. It then finishes calendar days up to the next working day, refreshes offers and
	/// auctions, expires jobs, fires s_onDayEnd and either sets up the esports day or autosaves.
	/// </summary>
	public IEnumerator AdvanceDay(bool skip = false)
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		if (!skip)
			m_state.m_skippedDays = 0;
		// Consecutive skips report 1, 2, 3, and so on; a normal advance reports 0.
		Achievements.OnSkipDay(skip ? ++m_state.m_skippedDays : 0);

		// The rate is fixed when the call starts and applies to every day finished in this call.
		int utilityCostPerDay = (m_state.m_lightOn) ? 12 : 6;

		// GENERATE NEW DAYS JOBS
		if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
		{
			ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance;

			// Check for Arena Day - THE FINAL DAY!
			int currentDay = this.GetCalendar().GetToday();
			// Tomorrow is checked. On the final day the coroutine stops at once, with no day
			// finishing and no save.
			bool isFinalDay = dlc.DoGameResetAtEndOfGame( currentDay + 1 );
			if ( isFinalDay )
			{
				// Nothing else we can do, game is over (and reset all data) so get outta here!
				yield break;
			}

			dlc.EndDay( currentDay );
		}
		else
		{
			// Picks between s_minJobsPerDay and s_maxJobsPerDay jobs (inclusive) and one index for
			// the preview attempt. Example: three jobs with preview index 1 tries the preview on
			// the second slot and falls back to GenerateJob if it fails.
			int newJobs = UnityEngine.Random.Range(CareerConstants.s_minJobsPerDay, CareerConstants.s_maxJobsPerDay + 1);
			int previewJob = UnityEngine.Random.Range(0, newJobs);
			for (int i = 0; i < newJobs; i++)
			{
				if (!WantsJobs())
					break;
				bool generated = false;
				if (i == previewJob)
				{
					generated = GeneratePreviewJob();
				}
				if (!generated)
				{
					if (!GenerateJob())
						break;
					// The message job stays in the list. Since message jobs do not count in
					// WantsJobs, i-- retries the slot.
					if (m_state.m_jobs[m_state.m_jobs.Count - 1].GetJobType() == JobDesc.Type.MESSAGE)
					{
						//We shouldn't include a message job so retry
						i--;
					}
				}
				// Generation is spread over frames, one job per frame.
				yield return new WaitForEndOfFrame();
			}
		}

		// Always finishes at least one day and keeps going past non-working days, charging each
		// one. Example: two non-working days after today finish three days, with three days of
		// utility.
		do
		{
			//Allow the missed delivery message to be shown again
			m_sentMissedDelivery = false;
			yield return m_state.m_calendar.FinishDay();
			m_state.m_utilityCost += utilityCostPerDay;
			if (IsBankCharging())
			{
				m_state.m_bankingCharges += CareerConstants.s_overdraftCost;
			}
		}
		while (!IsWorkingDay());

		if (IsPartUnlocked("PCBAY") && !GameController.IsEsportsDLC() )		// Only generate after PCBAY has been unlocked - it's in the same Kudos unlock group as the Bongle
		{
			GenerateTodaysOffers();
            // Offers start once the PCBAY part is unlocked, but the email needs the
            // m_unlockedPCBay flag that AddKudos sets.
            if (UnlockedPCBay())
            {
	            AddEmailMessage(new PCBayEmail(GetToday(), m_state.m_todaysOffers));
			}

			foreach (Auction auction in m_state.m_currentAuctions)
			{
				auction.OnDayEnd();
			}
		}
		foreach (Job job in m_state.m_jobs)
		{
			job.CheckExpiry();
		}
		if (s_onDayEnd != null)
		{
			s_onDayEnd();
		}

		Achievements.OnYear(GetCalendar().GetDate(GetToday()).Year);

		// The esports day is either set up in place or needs a scene change; the autosave is
		// skipped when the scene changes.
		bool doAutoSave = true;
		if ( GameController.Get().m_gameMode == GameMode.DLC_ESPORTS )
		{
			// Not ready for the new day yet!
			ElraTor.EsportsStoryDLC dlc = ElraTor.EsportsStoryDLC.Instance;
			dlc.Progression.HasNewDayBeenSetUp = false;

			bool isSceneChangeNeeded = dlc.SceneChangeNeededForNewDay();
			if ( isSceneChangeNeeded == false )
			{
				dlc.SetupNewDay( GetToday() );
			}
			else
			{
				dlc.DoSceneChange();
			}
			doAutoSave = !isSceneChangeNeeded;
		}
		if ( doAutoSave )
		{
			WorkshopController.Get().slsys.AutoSave();
		}
	}

	//INVENTORY
	public void AddItemToInventory(PartInstance part)
	{
		// Peripheral types go to the peripheral list. Only non-peripheral parts mark ever-owned
		// and raise the inventory event.
		if (PartDesc.s_peripheralTypes.Contains(part.GetPart().m_type))
		{
			AddPeripheralToInventory(part);
		}
		else
		{
			AddPartToInventory(part);
		}
	}

	public void RemoveItemFromInventory(PartInstance part)
	{
		if (PartDesc.s_peripheralTypes.Contains(part.GetPart().m_type))
		{
			RemovePeripheralFromInventory(part);
		}
		else
		{
			RemovePartFromInventory(part);
		}
	}

	public IEnumerable<PartInstance> GetPeripheralInventory()
	{
		return m_state.m_peripheralInventory;
	}

	/// <summary>
	/// No duplicate check, ever-owned mark or event for peripherals.
	/// </summary>
	void AddPeripheralToInventory(PartInstance part)
	{
		m_state.m_peripheralInventory.Add(part);
	}

	/// <summary>
	/// Linear scan; stops at the first instance whose desc equals the given part.
	/// </summary>
	public bool IsInPeripheralInventory(PartDesc part)
	{
		bool found = false;
		foreach (PartInstance piInstance in m_state.m_peripheralInventory)
		{
			if (piInstance.GetPart() == part)
			{
				found = true;
				break;
			}
		}
		return found;
	}

	void RemovePeripheralFromInventory(PartInstance part)
	{
		m_state.m_peripheralInventory.Remove(part);
	}

	public IEnumerable<PartInstance> GetInventory()
	{
		return m_state.m_inventory;
	}

	/// <summary>
	/// Skips null entries. PartDesc.Type.None means any type, and Distinct drops repeated
	/// references.
	/// </summary>
	public PartInstance[] GetJobPartsInInventory(int jobID, PartDesc.Type type = PartDesc.Type.None)
	{
		IEnumerable<PartInstance> parts = m_state.m_inventory.Where(x => x != null && x.GetJobId() == jobID);
		if (type != PartDesc.Type.None)
		{
			parts = parts.Where(x => x.GetPart().m_type == type);
		}
		return parts.Distinct().ToArray();
	}

	/// <summary>
	/// A second USB drive with an id already held is dropped silently, with no event.
	/// </summary>
	void AddPartToInventory(PartInstance part)
	{
		if (part.GetPart().m_type == PartDesc.Type.USB_DRIVE && m_state.m_inventory.Any(x => x.GetPartId() == part.GetPartId()))
		{
			//USB drives are unique so dont just add more because they "have a lower number"
			return;
		}
		MarkEverInInventory(part.GetPartId());
		m_state.m_inventory.Add(part);

		if (s_onInventoryUpdated != null)
		{
			s_onInventoryUpdated();
		}
		Achievements.OnInventory(m_state.m_inventory);
	}

	/// <summary>
	/// Raises the inventory event even if the part was not present; achievements are not updated.
	/// </summary>
	void RemovePartFromInventory(PartInstance part)
	{
		m_state.m_inventory.Remove(part);

		if (s_onInventoryUpdated != null)
		{
			s_onInventoryUpdated();
		}
	}

	public void MarkEverInInventory(string partId)
	{
		m_state.m_itemsEverInInventory[partId] = true;
	}

	/// <summary>
	/// Active as long as any inventory instance has that part id.
	/// </summary>
	public bool IsUpgradeActive(string upgrade)
	{
		return m_state.m_inventory.Any(x => x.GetPartId() == upgrade);
	}

	public bool EverHad(string id)
	{
		return m_state.m_itemsEverInInventory.ContainsKey(id);
	}

	/// <summary>
	/// Ids that are not programs count as available; a program must be in the inventory.
	/// </summary>
	public bool IsProgramAvailableForInstall( string progId )
	{
		bool isProgram = PartsDatabase.GetAllParts().Any( x => x.m_type == PartDesc.Type.PROGRAM && x.m_id == progId );
		if ( !isProgram )
		{
			return true;
		}

		return m_state.m_inventory.Any( x => x.GetPartId() == progId );
	}

	/// <summary>
	/// The esports mode shows the date and the team's localised name; otherwise the date, formatted
	/// cash and kudos.
	/// </summary>
	public string GenerateProgressSummary()
	{
		if (GameController.IsEsportsDLC())
		{
			return string.Format("{0} - {1}", GetCalendar().GetDateString(GetCalendar().GetToday(), "d"), ElraTor.EsportsStoryDLC.Instance.Progression.CurrentTeam.GetLocalisedName() );
		}

		return string.Format("{0} {1} K:{2}", GetCalendar().GetDateString(GetCalendar().GetToday(), "d"), m_state.m_cash.ToCash(), m_state.m_kudos);
	}

	public bool DeliveriesWaiting()
	{
		return m_state.m_deliveries.Count > 0;
	}

	public void AddDelivery(PartInstance part)
	{
		m_state.m_deliveries.Add(part);
	}

	public IEnumerable<PartInstance> ListDeliveries()
	{
		return m_state.m_deliveries;
	}

	/// <summary>
	/// Every delivery goes through AddItemToInventory, so duplicate USB drives are dropped, and the
	/// list is then emptied.
	/// </summary>
	public void CollectDeliveries()
	{
		foreach(PartInstance pi in m_state.m_deliveries)
		{
			AddItemToInventory(pi);
		}
		m_state.m_deliveries.Clear();
	}

	public bool WantsTutorial(GameTutorial tutorial)
	{
		return !m_state.m_seenTutorial.Contains(tutorial.ToString());
	}
	
	/// <summary>
	/// Returns true only the first time a tutorial is checked, recording it as seen.
	/// </summary>
	public bool CheckTutorial(GameTutorial tutorial)
	{
		if (m_state.m_seenTutorial.Contains(tutorial.ToString()))
		{
			return false;
		}
		m_state.m_seenTutorial.Add(tutorial.ToString());
		return true;
	}

	/// <summary>
	/// Returns the live saved list, so edits change the trolley. An unknown shop logs an error and
	/// gets a new empty list that is not kept.
	/// </summary>
	public List<ShopEntry> GetShopTrolley(PartDesc.ShopID shop)
	{
		var trolley = new List<ShopEntry>();
		switch (shop)
		{
			case PartDesc.ShopID.PartsShop: trolley = m_state.m_shopTrolley; break;
			case PartDesc.ShopID.WaterShop: trolley = m_state.m_wcShopTrolley; break;
			case PartDesc.ShopID.PeripheralShop: trolley = m_state.m_perifShopTrolley; break;
			default: Debug.LogErrorFormat("The trolley for this shop ID ({0}) couldn't be found", shop.ToString()); break;
		}
		return trolley;
	}

	/// <summary>
	/// Auctions last s_daysForAuction days. AdvanceDay calls OnDayEnd on each only after PCBAY
	/// unlocks and outside the esports mode.
	/// </summary>
	public void StartAuction(PartInstance pi)
	{
		m_state.m_currentAuctions.Add(new Auction(pi, CareerConstants.s_daysForAuction));
	}

	public void StartAuction(ComputerSave comp)
	{
		m_state.m_currentAuctions.Add(new Auction(comp, CareerConstants.s_daysForAuction));
	}

	public void RemoveAuction(Auction auction)
	{
		m_state.m_currentAuctions.Remove(auction);
	}

	/// <summary>
	/// A case sale removes the whole workshop computer built on that case; anything else leaves the
	/// inventory. The winning bid is then paid through AddCash.
	/// </summary>
	public void CollectAuction(Auction auction)
	{
		m_state.m_currentAuctions.Remove(auction);

		if (auction.m_item.GetPart().m_type == PartDesc.Type.CASE)
		{
			WorkshopController.Get().slsys.RemoveComputer(x => x.caseID == auction.m_item);
		}
		else
		{
			RemoveItemFromInventory(auction.m_item);
		}

		AddCash(auction.m_bid);
	}

	public IEnumerable<Auction> GetAuctions()
	{
		return m_state.m_currentAuctions;
	}

	/// <summary>
	/// Matches the item by reference; null if no auction holds it.
	/// </summary>
	public Auction GetAuction(PartInstance pi)
	{
		foreach (Auction auction in m_state.m_currentAuctions)
		{
			if (auction.m_item == pi) return auction;
		}
		return null;
	}

	/// <summary>
	/// A computer's auction is found through its case part instance.
	/// </summary>
	public Auction GetAuction(ComputerSave comp)
	{
		return GetAuction(comp.caseID);
	}



	/// <summary>
	/// True only with a live instance, the hard-mode flag set and CAREER mode.
	/// </summary>
	public static bool IsHardMode()
	{
		return s_instance && s_instance.m_state.m_isHardMode && GameController.Get().m_gameMode == GameMode.CAREER;
	}

	/// <summary>
	/// Parses one teaser entry of the form id:sender:level. Extra fields are ignored; too few
	/// fields or a bad level are logged and return false.
	/// </summary>
	struct TeaserEmail
	{
		public string m_id;
		public int m_unlockLevel;
		public string m_sender;

		public bool Read(string data)
		{
			try
			{
				string[] items = data.Split(new char[] { ':' });
				if (items.Length >= 3)
				{
					m_id = items[0];
					m_sender = items[1];
					m_unlockLevel = int.Parse(items[2]);
				}
				else
				{
					Debug.LogError("Couldn't load Teaser Email data : not enough parameters or incorrect format, please check the database");
					return false;
				}
			}
			catch (Exception e)
			{
				Debug.LogErrorFormat("Couldn't load Teaser Email data : {0}", e);
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// Only swaps in a fresh default State: no events fire and no start-up or calendar setup runs.
	/// </summary>
	public void ResetGame()
	{
		m_state = new State();
	}
}
