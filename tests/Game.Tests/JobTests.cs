using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.SceneData;

namespace Game.Tests
{
    // Career jobs (JOBS.md F, jobs 54-56) from small story-job and objective tables, on the scene OSAppsTests sets up.
    public class JobTests
    {
        // The objectives the jobs below and every job (boot, the outright fails, the return) use.
        internal static readonly string s_objectives = Table(
            "Id|Type|Min Target|Max Target",
            "BootToOS|BOOT_TO_OS||",
            "Stable|STABLE||",
            "NoThermalThrottle|NO_THERMAL_THROTTLE||",
            "ReturnPC|RETURN_PC||",
            "RunScan|RUN_SCAN||",
            "Benchmark|RUN_BENCHMARK||",
            "Ram16|RAM|16|16",
            "Deadline|TIME_LIMIT|5|5");

        // A virus scan on the office PC with a deadline and one of two optional objectives, a clean of an empty PC, and a
        // follow-up on the office PC that needs the virus job done first.
        internal static readonly string s_jobs = Table(
            "Id|Type|Prerequisite|Min Kudos|Prereq Rating|Prereq Max Rating|Cash Labour|Kudos Reward|Star Rating|PreBuild Id|Objective/Limit|Objective/Limit|Optional Objective/Limit|Optional Objective/Limit",
            "VIRUS|SCAN||0|0|5|300|40|4|office|RunScan|Deadline|Benchmark|Ram16",
            "TIDY|CLEAN||0|0|5|100|10|3||Benchmark|||",
            "LATER|FIX|VIRUS|0|0|5|200|20|3|office|Benchmark|||");

        internal static OSAppsTests.Scene Start(Dictionary<string, Action<GameObject>> apps = null)
        {
            OSAppsTests.Scene s = OSAppsTests.StartCareer(apps ?? new Dictionary<string, Action<GameObject>>(), s_jobs, s_objectives);
            SaveLoadSystem slsys = WorkshopController.Get().slsys;
            slsys.benchSlots = new BenchSlot[0];
            slsys.postItSlots = new PostItSlot[0];
            return s;
        }

        internal static Job JobFor(CareerStatus status, string id)
        {
            return status.GetJobs().SingleOrDefault(j => j.GetDesc().m_id == id);
        }

        static void EndDay(CareerStatus status)
        {
            status.StartCoroutine(status.AdvanceDay());
            Host.Frames(10);
        }

        static Objective.Type[] Types(Job job)
        {
            return job.GetObjectives().Select(o => o.GetType()).ToArray();
        }

        // The accepted job's PC as delivered and put away in the storage cupboard (the delivery bench's scene is not in the repo).
        internal static ComputerSave Deliver(Job job)
        {
            ComputerSave pc = job.GetStartComputer();
            WorkshopController.Get().slsys.localSaveGame.computersInStorage.Add(pc);
            job.OnArrived();
            return pc;
        }

        // The PC fixed: booted, scanned and benchmarked, then put on the delivery bench.
        internal static void Fix(ComputerSave pc)
        {
            pc.m_status.bootedToOS = true;
            pc.m_software.m_needsScan = false;
            pc.m_status.ranBenchMark = true;
            pc.m_status.inDelivery = true;
        }

        // Job 54: starting a career generates the story jobs whose prerequisites are met through CareerDesc.GenerateJob:
        // each gets the boot objective, its own objectives and half of its optional ones, its rewards, and its PC built from
        // its prebuild, locked to the job and made to need what the objectives ask (here a virus scan).
        [Fact]
        public void CareerStartGeneratesTheAvailableStoryJobsWithObjectivesRewardsAndPc()
        {
            CareerStatus status = Start().status;
            Assert.Equal(new[] { "TIDY", "VIRUS" }, status.GetJobs().Select(j => j.GetDesc().m_id).OrderBy(x => x));

            Job virus = JobFor(status, "VIRUS");
            Objective.Type[] types = Types(virus);
            Assert.Equal(new[] { Objective.Type.BOOT_TO_OS, Objective.Type.RUN_SCAN, Objective.Type.TIME_LIMIT }, types.Take(3));
            Assert.Single(types.Skip(3), t => t == Objective.Type.RUN_BENCHMARK || t == Objective.Type.RAM);
            Assert.Equal(300, virus.GetLabour());
            Assert.Equal(40, virus.GetKudos());
            Assert.Equal(Job.Status.NEW, virus.GetStatus());
            Assert.True(virus.IsUnread());
            Assert.Equal("My PC is acting strangely", virus.GetSubject());
            Assert.Equal(0, virus.GetCreationDay());

            ComputerSave pc = virus.GetStartComputer();
            Assert.Equal("CPU_SLOW", pc.cpuID.GetPartId());
            Assert.Equal(virus.GetId(), pc.m_status.jobID);
            // The parts stay the client's, except those an objective lets the player replace
            Assert.All(new[] { pc.caseID, pc.motherboardID, pc.cpuID, pc.pciSlots[0], pc.storageSlots[0] }, part => Assert.Equal(virus.GetId(), part.GetJobId()));
            Assert.True(pc.m_software.m_needsScan);
            Assert.False(pc.m_status.bootedToOS);
            Assert.Equal(pc.Get3dMarkScore(), pc.m_status.lastBenchMark);

            // A story job without a prebuild brings an empty PC; story jobs come once, so a new day brings none
            Assert.Null(JobFor(status, "TIDY").GetStartComputer().cpuID);
            EndDay(status);
            Assert.Equal(2, status.GetJobs().Count());
        }

        // Job 55: accepting a job (the e-mail's positive button) sends for its PC, due the next working day, and sets its
        // deadline; once delivered, its objectives follow the PC until all are met, then it must go back on the delivery bench
        // before it can be collected. Rejecting removes a job, and a job left unanswered expires.
        [Fact]
        public void AcceptedJobIsDeliveredTrackedByItsObjectivesAndFinishedOnTheDeliveryBench()
        {
            CareerStatus status = Start().status;
            Job virus = JobFor(status, "VIRUS");
            Job tidy = JobFor(status, "TIDY");

            virus.OnRead();
            Assert.Equal(Job.Status.READ, virus.GetStatus());
            virus.OnPositiveAction();
            Assert.Equal(Job.Status.IN_TRANSIT, virus.GetStatus());
            Calendar calendar = status.GetCalendar();
            // Delivered on Tuesday; due five working days after it came in
            Assert.Single(calendar.GetEventsOnDay(1), e => e.IsForJob(virus.GetId()));
            Assert.Single(calendar.GetEventsOnDay(calendar.GetWorkingDaysAfter(0, 5)), e => e.IsForJob(virus.GetId()));

            ComputerSave pc = Deliver(virus);
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            Assert.Equal(new[] { false, false, true }, virus.GetObjectives().Take(3).Select(o => o.IsSatisified()));

            pc.m_status.bootedToOS = true;
            pc.m_software.m_needsScan = false;
            pc.m_status.ranBenchMark = true;
            virus.UpdateCompletion();
            Assert.True(virus.GetObjectives().Take(4).All(o => o.IsSatisified()));
            Assert.Equal(Objective.Type.RETURN_PC, virus.GetObjectives().Last().GetType());
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            pc.m_status.inDelivery = true;
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.FINISHED, virus.GetStatus());
            Assert.Single(virus.GetObjectives(), o => o.GetType() == Objective.Type.RETURN_PC);

            // Undoing the scan's work puts the job back in progress
            pc.m_software.m_needsScan = true;
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());

            tidy.OnRead();
            tidy.OnNegativeAction();
            Assert.Equal(Job.Status.DONE, tidy.GetStatus());
            Assert.Null(JobFor(status, "TIDY"));
        }

        [Fact]
        public void UnansweredJobExpiresAfterItsWorkingDays()
        {
            CareerStatus status = Start().status;
            Job tidy = JobFor(status, "TIDY");
            tidy.OnRead();
            while (status.GetToday() < status.GetCalendar().GetWorkingDaysAfter(0, CareerConstants.s_jobExpiry))
            {
                EndDay(status);
                Assert.Equal(Job.Status.READ, tidy.GetStatus());
            }
            EndDay(status);
            Assert.Equal(Job.Status.EXPIRED, tidy.GetStatus());
        }

        // Job 56: collecting a finished job pays its labour and kudos, adds its review to the star rating once reviews are
        // unlocked, marks it completed (which lets the job that needs it come) and takes it off the job list. Unmet
        // objectives earn one star.
        [Fact]
        public void CollectingAJobPaysItAddsItsReviewAndUnlocksTheNextStoryJob()
        {
            OSAppsTests.Scene s = Start();
            CareerStatus status = s.status;
            status.AddKudos(150);
            Assert.True(status.UnlockedReviews());
            float rating = status.GetStarRating();
            int reviews = status.GetReviews().Count;

            Job virus = JobFor(status, "VIRUS");
            virus.OnRead();
            virus.OnPositiveAction();
            ComputerSave pc = Deliver(virus);
            Fix(pc);
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.FINISHED, virus.GetStatus());
            Assert.Equal(4f, virus.GetStars());

            int cash = status.GetCash();
            int kudos = status.GetKudos();
            virus.OnCollected();
            Assert.Equal(Job.Status.COLLECTED, virus.GetStatus());
            Assert.Equal(cash + 300, status.GetCash());
            Assert.Equal(kudos + 40, status.GetKudos());
            Assert.Null(JobFor(status, "VIRUS"));
            Assert.Equal(reviews + 1, status.GetReviews().Count);
            Assert.Same(virus, status.GetReviews()[0]);
            Assert.Equal("Clean as a whistle.", virus.GetReview());
            int counted = Math.Min(reviews + 1, CareerConstants.s_numberReviewsForStarRating);
            Assert.Equal((rating * (counted - 1) + 4f) / counted, status.GetStarRating(), 3);

            EndDay(status);
            Job later = JobFor(status, "LATER");
            Assert.NotNull(later);

            // Story jobs have no outright fails: an overclock without the voltage (which crashes under load) still earns
            // the job's stars once its objectives are met, though the PC fails the "Stable" check
            later.OnRead();
            later.OnPositiveAction();
            pc = Deliver(later);
            Assert.True(pc.GetBiosConfig().ChangeCPUMultiplier(6));
            later.UpdateCompletion();
            Assert.Equal(1f, later.GetStars());
            Fix(pc);
            later.UpdateCompletion();
            Assert.Equal(Job.Status.FINISHED, later.GetStatus());
            Assert.False(CareerDesc.GetObjective("Stable").Generate(later).TestSatisifiedBy(later, pc));
            Assert.Null(later.GetOutrightFail());
            Assert.Equal(3f, later.GetStars());
        }
    }
}
