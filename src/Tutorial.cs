/*
 * Static hooks, called on gameplay events, that decide which tutorial popups to request through
 * GameController.ShowTutorial, and call CareerStatus.CheckTutorial for steps whose condition is
 * already met. Several hooks find the WorkStation above a transform and read the job ID from its
 * bench slot, where 0 means no job. OnEnterWorkState walks an ordered chain of checks for the
 * job's objectives and stops at the first step still to do. Other hooks react to walking, dropping
 * a PC, accepting or collecting jobs, levelling up, auctions and decorations.
 */
using System.Linq;
using PCBS;
using UnityEngine;

public class Tutorial
{
	/// <summary>
	/// Returns null unless a parent WorkStation exists, its slot holds a job (a nonzero ID), and
	/// that job has an objective of the given type.
	/// </summary>
	private static WorkStation GetWorkStationIfJob(Transform t, Objective.Type type)
	{
		// is this a job being worked on
		var ws = t.GetComponentInParent<WorkStation>();
		if (!ws)
		{
			return null;
		}

		if (ws.m_slot.m_status.jobID == 0)
		{
			return null;
		}

		var job = CareerStatus.Get().GetJob(ws.m_slot.m_status.jobID);
		if (!job.HasObjective(type, false))
		{
			return null;
		}
		return ws;
	}

	public static bool ShowVerboseControls()
	{
		// Verbose controls show only in career mode while the COLLECT_REWARD tutorial is still
		// wanted.
		return GameController.Get().m_gameMode == GameMode.CAREER && CareerStatus.Get().WantsTutorial(GameTutorial.COLLECT_REWARD);
	}

	public static void OnEnterWorkState(Case caseC)
	{
		if (!caseC)
		{
			return;
		}

		// Runs before the workstation and job checks, so CWC_EDIT_MODE can be requested even when
		// no job is on the bench.
		if (CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.WaterShop))
		{
			GameController.Get().ShowTutorial(GameTutorial.CWC_EDIT_MODE);
		}

		var ws = caseC.GetComponentInParent<WorkStation>();
		if (!ws)
		{
			return;
		}

		var jobId = ws.m_slot.m_status.jobID;
		if (jobId == 0)
		{
			return;
		}

		var job = CareerStatus.Get().GetJob(jobId);
		OnEnterWorkState(ws, job);
	}

	//check if the computer is waiting for scan to complete, dont show "return pc to customer" if scan hasnt finished.
	private static bool NeedsScan(WorkStation ws)
	{
		var drive = ws.m_slot.GetComputer().GetBiosConfig().GetBootDrive();
		return ((drive != null) && (drive.m_software != null) && (drive.m_software.m_needsScan));
	}

	private static void OnEnterWorkState(WorkStation ws, Job job)
	{
		var gc = GameController.Get();

		string error;
		// For the START_A job, once no scan is pending and CheckStatus passes, only RETURN_PC is
		// requested and no objective tutorial runs.
		if (job.GetDesc().m_id == "START_A" && !NeedsScan(ws) && ws.m_slot.GetComputer().CheckStatus(out error))
		{
			gc.ShowTutorial(GameTutorial.RETURN_PC);
			return;
		}

		// The else-if chain means only the first matching objective type, in this order, gets
		// handled.
		if (job.HasObjective(Objective.Type.DIAGNOSE, true))
		{
			gc.ShowTutorial(GameTutorial.DIAGNOSTIC_STATE);
		}
		else if (job.HasObjective(Objective.Type.CLEAN, true))
		{
			gc.ShowTutorial(GameTutorial.CLEAN);
		}
		else if (job.HasObjective(Objective.Type.OVERCLOCK_GPU, true))
		{
			// Looks for a USB slot whose GetComponent() result exists and is not a placeholder; if
			// one is found, the job-start tutorial is checked off instead of shown.
			var hasUsb = ws.GetComponentsInChildren<Slot>().Any(x => x.m_slotType == Slot.SlotType.USB && x.GetComponent() && !x.GetComponent().m_isPlaceholder);
			if (!hasUsb)
			{
				gc.ShowTutorial(GameTutorial.GPU_OVERCLOCK_JOB_START);
			}
			else
			{
				CareerStatus.Get().CheckTutorial(GameTutorial.GPU_OVERCLOCK_JOB_START);
			}
		}
		else if (job.HasObjective(Objective.Type.OVERCLOCK_CPU, true))
		{
			var hasUsb = ws.GetComponentsInChildren<Slot>().Any(x => x.m_slotType == Slot.SlotType.USB && x.GetComponent() && !x.GetComponent().m_isPlaceholder);
			if (!hasUsb)
			{
				gc.ShowTutorial(GameTutorial.CPU_OVERCLOCK_JOB_START);
			}
			else
			{
				CareerStatus.Get().CheckTutorial(GameTutorial.CPU_OVERCLOCK_JOB_START);
			}
		}
		else if (job.HasObjective(Objective.Type.RUN_SCAN, true))
		{
			// Steps go in order: plug in, insert USB, power on. Each unmet step shows its tutorial
			// and returns; each met step is checked off. If the PC is plugged in but has no USB,
			// PLUG_IN is checked, INSERT_USB is shown and POWER_ON is untouched. Middle connectors
			// are ignored.
			foreach (var power in ws.m_connectors)
			{
				if (!power.IsMiddle() && !power.IsConnected())
				{
					gc.ShowTutorial(GameTutorial.PLUG_IN);
					return;
				}
			}

			CareerStatus.Get().CheckTutorial(GameTutorial.PLUG_IN);

			var hasUsb = ws.GetComponentsInChildren<Slot>().Any(x => x.m_slotType == Slot.SlotType.USB && x.GetComponent() && !x.GetComponent().m_isPlaceholder);
			if (!hasUsb)
			{
				gc.ShowTutorial(GameTutorial.INSERT_USB);
				return;
			}

			CareerStatus.Get().CheckTutorial(GameTutorial.INSERT_USB);

			var motherboard = ws.GetMotherboard();
			// A missing motherboard counts as met, so POWER_ON is checked rather than shown.
			if (motherboard && !motherboard.GetComputerRunning())
			{
				gc.ShowTutorial(GameTutorial.POWER_ON);
				return;
			}

			CareerStatus.Get().CheckTutorial(GameTutorial.POWER_ON);
		}
	}

	public static void OnEnterMonitor(GameObject camera)
	{
		// is this a job being worked on
		var ws = GetWorkStationIfJob(camera.transform, Objective.Type.RUN_SCAN);
		// Shown only when the monitor belongs to a workstation with a RUN_SCAN job.
		if (!ws)
		{
			return;
		}

		GameController.Get().ShowTutorial(GameTutorial.INSTALL_VIRUS_SCAN);
	}

	public static void OnEnterWalking()
	{
		foreach (var job in CareerStatus.Get().GetJobs())
		{
			// An accepted build job takes precedence, so at most one of BUILD_ASSIGN or
			// PARTS_ARRIVED is requested.
			if (job.GetJobType() == JobDesc.Type.BUILD && job.GetStatus() == Job.Status.ACCEPTED)
			{
				GameController.Get().ShowTutorial(GameTutorial.BUILD_ASSIGN);
				return;
			}
		}

		if (CareerStatus.Get().DeliveriesWaiting())
		{
			GameController.Get().ShowTutorial(GameTutorial.PARTS_ARRIVED);
		}
	}

	public static void OnLongWalking()
	{
		// END_DAY_CHECK is requested only once JOB_COMPLETE is no longer wanted.
		if (!CareerStatus.Get().WantsTutorial(GameTutorial.JOB_COMPLETE))
		{
			GameController.Get().ShowTutorial(GameTutorial.END_DAY_CHECK);
		}
	}

	public static void OnDropPC(BenchSlot slot)
	{
		// Only delivery slots holding a job are considered.
		if (slot.m_type != BenchSlot.Type.DELIVERY || slot.m_status.jobID == 0)
		{
			return;
		}

		var job = CareerStatus.Get().GetJob(slot.m_status.jobID);
		// Completion is refreshed before IsFinished so the check reflects the PC just dropped.
		job.UpdateCompletion();
		if (job.IsFinished())
		{
			GameController.Get().ShowTutorial(GameTutorial.COLLECT_REWARD);
		}
	}

	public static void OnViewJob(Job job)
	{
		if (CareerStatus.Get().UnlockedReviews() && job.HasHiddenObjectives())
		{
			GameController.Get().ShowTutorial(GameTutorial.HIDDEN_TASKS);
		}
	}

	public static void OnAcceptJob(Job job)
	{
		GameController.Get().ShowTutorial(GameTutorial.ACCEPT_JOB);
		if (job.GetJobType() == JobDesc.Type.BUILD)
		{
			GameController.Get().ShowTutorial(GameTutorial.BUILD_ACCEPT);
		}
	}

	public static void OnCollectJob(Job job)
	{
		GameController.Get().ShowTutorial(GameTutorial.JOB_COMPLETE);
	}

	public static void OnAcceptObjective(Objective obj)
	{
		// The first group of types and ESPORTS_DLC_PC_ON_STAGE request nothing; any type not
		// listed also falls through with no action.
		switch (obj.GetType())
		{
			case Objective.Type.BOOT_TO_OS:
			case Objective.Type.SPEND_LESS_THAN:
			case Objective.Type.TIME_LIMIT:
			case Objective.Type.RUN_SCAN:
			case Objective.Type.RETURN_PC:
			case Objective.Type.ALL_NEW_PARTS:
			case Objective.Type.CLEAN:
			case Objective.Type.OPEN_CASE:
			case Objective.Type.APPLY_THERMAL_PASTE:
			case Objective.Type.RUN_BENCHMARK:
				break;
			case Objective.Type.CAN_PLAY:
				GameController.Get().ShowTutorial(GameTutorial.ACCEPT_WILL_IT_RUN);
				break;
			case Objective.Type.BENCHMARK_SCORE:
			case Objective.Type.REPLACE_PART:
			case Objective.Type.RAM:
			case Objective.Type.INSTALL_PART:
			case Objective.Type.UPGRADE_PART:
			case Objective.Type.INSTALL_LIGHTS:
			case Objective.Type.STORAGE:
				GameController.Get().ShowTutorial(GameTutorial.BUY_COMPONENTS);
				break;
			case Objective.Type.DIAGNOSE:
				GameController.Get().ShowTutorial(GameTutorial.DIAGNOSTIC_ACCEPT);
				break;
			case Objective.Type.ESPORTS_DLC_PC_ON_STAGE:
				break;
		}
	}

	public static void OnScanComplete(GameObject focus)
	{
		// is this a job being worked on
		var ws = GetWorkStationIfJob(focus.transform, Objective.Type.RUN_SCAN);
		if (!ws)
		{
			return;
		}

		string error;
		// A failed status check requests REPLACE_PC_PARTS and stops; otherwise that step is
		// checked off before RETURN_PC is requested.
		if (!ws.m_slot.GetComputer().CheckStatus(out error))
		{
			GameController.Get().ShowTutorial(GameTutorial.REPLACE_PC_PARTS);
			return;
		}
		CareerStatus.Get().CheckTutorial(GameTutorial.REPLACE_PC_PARTS);

		GameController.Get().ShowTutorial(GameTutorial.RETURN_PC);
	}

	public static void OnCheckout(int items)
	{
		// Zero or a negative count requests nothing.
		if (items > 0)
		{
			GameController.Get().ShowTutorial(GameTutorial.TIME_DELIVERY);
		}
	}

	public static void OnDaySummary()
	{
		GameController.Get().ShowTutorial(GameTutorial.END_DAY);
		CareerStatus.Get().CheckTutorial(GameTutorial.END_DAY_CHECK);
	}

	public static void OnLevelUp()
	{
		// Each unlock is checked on its own, so one level-up can request several tutorials.
		if (CareerStatus.Get().UnlockedReviews())
		{
			GameController.Get().ShowTutorial(GameTutorial.REVIEWS);
		}

		if (CareerStatus.Get().UnlockedPCBay())
		{
			GameController.Get().ShowTutorial(GameTutorial.PC_BAY_UNLOCK);
		}

		if (CareerStatus.Get().IsPartUnlocked("MARKET"))
		{
			GameController.Get().ShowTutorial(GameTutorial.MARKET_APP);
		}

		// True when any motherboard that can overclock is available in the shop.
		var hasOverclockableMotherboard = PartsDatabase.GetAllParts()
			.Any(x => x.m_type == PartDesc.Type.MOTHERBOARD && (x as PartDescMotherboard).m_canOverclock && CareerStatus.Get().IsAvailableInShop(x));
		if (hasOverclockableMotherboard)
		{
			GameController.Get().ShowTutorial(GameTutorial.CPU_OVERCLOCKING);
		}

		if (CareerStatus.Get().IsPartUnlocked("GPUTUNER"))
		{
			GameController.Get().ShowTutorial(GameTutorial.GPU_OVERCLOCKING);
		}

		if (CareerStatus.Get().IsPartUnlocked("WATERSHOP"))
		{
			GameController.Get().ShowTutorial(GameTutorial.CWC_UNLOCK);
		}

		if (CareerStatus.Get().IsPartUnlocked("PERIPHERALSHOP") && PCBS.WorkshopManager.IsSwapActive)
		{
			GameController.Get().ShowTutorial(GameTutorial.PERIPHERALS_UNLOCK);
		}
	}

	public static void OnAuctionStart()
	{
		GameController.Get().ShowTutorial(GameTutorial.FIRST_AUCTION);
	}

	public static void OnAuctionEnd()
	{
		GameController.Get().ShowTutorial(GameTutorial.FIRST_AUCTION_COMPLETE);
	}

	public static void OnDecorations()
	{
		// Requested only in the workshop with id 1 while the popup is still wanted.
		if (Singleton<WorkshopManager>.Instance.GetCurrentWorkshop().id == 1 && CareerStatus.Get().WantsTutorial(GameTutorial.DECORATIONS_POPUP))
		{
			GameController.Get().ShowTutorial(GameTutorial.DECORATIONS_POPUP);
		}
	}

	public static void OnIntro()
	{
		if (CareerStatus.Get().WantsTutorial(GameTutorial.INTRO))
		{
			GameController.Get().ShowTutorial(GameTutorial.INTRO);
		}
	}

	public static void ShowStarterTutorials()
	{
		Tutorial.OnIntro();
	}
}
