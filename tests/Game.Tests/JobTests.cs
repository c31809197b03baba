using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Career jobs (generated, accepted and tracked, completed and paid) from the shipped story jobs and objectives, on
    // the scene OSAppsTests sets up.
    // The first story jobs: VIRUS (a fix of client_3 with a virus scan, a deadline and one of two optional objectives)
    // and TIDY (a clean of client_1); LATER (an upgrade of client_2 with a budget) needs VIRUS done first.
    public class JobTests
    {
        internal static OSAppsTests.Scene Start(Dictionary<string, Action<GameObject>> apps = null)
        {
            // With no apps given, an empty set is used.
            OSAppsTests.Scene s = OSAppsTests.StartCareer(apps ?? new Dictionary<string, Action<GameObject>>(), true);
            SaveLoadSystem slsys = WorkshopController.Get().slsys;
            // Emptied so that code walking the bench and post-it slots finds none.
            slsys.benchSlots = new BenchSlot[0];
            slsys.postItSlots = new PostItSlot[0];
            return s;
        }

        internal static Job JobFor(CareerStatus status, string id)
        {
            // Null when no job has the id, which the tests use to show a job is gone or not yet
            // generated; two jobs with one id throw.
            return status.GetJobs().SingleOrDefault(j => j.GetDesc().m_id == id);
        }

        static void EndDay(CareerStatus status)
        {
            // AdvanceDay is a coroutine; ten frames are the margin for it to finish.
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

        // The PC fixed: booted, scanned, cleaned, its thermal paste applied, then put on the delivery bench.
        internal static void Fix(ComputerSave pc)
        {
            // Each line meets one objective: boot, scan, thermal paste, then clean below; delivery
            // is set last.
            pc.m_status.bootedToOS = true;
            pc.m_software.m_needsScan = false;
            pc.thermalPasteApplied = true;
            foreach (PartInstance part in pc.GetAllParts())
            {
                part.SetFilth(0f);
            }
            pc.m_status.inDelivery = true;
        }

        // Starting a career generates the story jobs whose prerequisites are met through CareerDesc.GenerateJob:
        // each gets the boot objective, its own objectives and half of its optional ones, its rewards, and its PC built from
        // its prebuild, locked to the job and made to need what the objectives ask (here a virus scan, and a clean or thermal paste).
        [Fact]
        public void CareerStartGeneratesTheAvailableStoryJobsWithObjectivesRewardsAndPc()
        {
            CareerStatus status = Start().status;
            // Sorted so the check does not depend on the order of generation.
            Assert.Equal(new[] { "TIDY", "VIRUS" }, status.GetJobs().Select(j => j.GetDesc().m_id).OrderBy(x => x));

            Job virus = JobFor(status, "VIRUS");
            Objective.Type[] types = Types(virus);
            Assert.Equal(new[] { Objective.Type.BOOT_TO_OS, Objective.Type.RUN_SCAN, Objective.Type.TIME_LIMIT }, types.Take(3));
            // Two optional objectives, so half of them is exactly one.
            Objective.Type optional = Assert.Single(types.Skip(3));
            Assert.Contains(optional, new[] { Objective.Type.CLEAN, Objective.Type.APPLY_THERMAL_PASTE });
            // The same labour and kudos are paid out in the collection test.
            Assert.Equal(300, virus.GetLabour());
            Assert.Equal(40, virus.GetKudos());
            Assert.Equal(Job.Status.NEW, virus.GetStatus());
            Assert.True(virus.IsUnread());
            Assert.Equal("My PC is acting strangely", virus.GetSubject());
            Assert.Equal(0, virus.GetCreationDay());

            ComputerSave pc = virus.GetStartComputer();
            // The same part ids, in the same order, as a fresh computer from client_3's prebuild.
            Assert.Equal(CareerDesc.GetPreBuild("client_3").GenerateComputer().GetAllParts().Select(p => p.GetPartId()), pc.GetAllParts().Select(p => p.GetPartId()));
            Assert.NotNull(pc.cpuID);
            Assert.Equal(virus.GetId(), pc.m_status.jobID);
            // The parts stay the client's: none of these objectives lets the player replace one
            Assert.All(pc.GetAllParts(), part => Assert.Equal(virus.GetId(), part.GetJobId()));
            Assert.True(pc.m_software.m_needsScan);
            if (optional == Objective.Type.CLEAN)
            {
                // A clean objective leaves at least one part at full filth.
                Assert.Contains(pc.GetAllParts(), part => part.GetFilth() == 1f);
            }
            else
            {
                Assert.False(pc.thermalPasteApplied);
            }
            Assert.False(pc.m_status.bootedToOS);
            Assert.Equal(pc.Get3dMarkScore(), pc.m_status.lastBenchMark);

            // LATER waits for VIRUS; story jobs come once, so a new day brings none
            Assert.Null(JobFor(status, "LATER"));
            EndDay(status);
            // Still the same two jobs after a new day.
            Assert.Equal(2, status.GetJobs().Count());
        }

        // Accepting a job (the e-mail's positive button) sends for its PC, due the next working day, and sets its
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
            // Due five working days after day 0, the day the job was created.
            Assert.Single(calendar.GetEventsOnDay(calendar.GetWorkingDaysAfter(0, 5)), e => e.IsForJob(virus.GetId()));

            ComputerSave pc = Deliver(virus);
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            // Before the fix, only the time limit holds, as the deadline has not passed.
            Assert.Equal(new[] { false, false, true }, virus.GetObjectives().Take(3).Select(o => o.IsSatisified()));

            Fix(pc);
            // Taken off the delivery bench to show that met objectives alone do not finish the
            // job.
            pc.m_status.inDelivery = false;
            virus.UpdateCompletion();
            Assert.True(virus.GetObjectives().Take(4).All(o => o.IsSatisified()));
            // RETURN_PC is not among the generated objectives; it is added once the others are
            // met.
            Assert.Equal(Objective.Type.RETURN_PC, virus.GetObjectives().Last().GetType());
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());
            pc.m_status.inDelivery = true;
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.FINISHED, virus.GetStatus());
            // Repeated updates never add a second RETURN_PC.
            Assert.Single(virus.GetObjectives(), o => o.GetType() == Objective.Type.RETURN_PC);

            // Undoing the scan's work puts the job back in progress
            pc.m_software.m_needsScan = true;
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.ACCEPTED, virus.GetStatus());

            tidy.OnRead();
            // Rejecting a read job marks it DONE and takes it off the list.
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
            // On each day up to the expiry day the job is still READ; the day after, it expires.
            while (status.GetToday() < status.GetCalendar().GetWorkingDaysAfter(0, CareerConstants.s_jobExpiry))
            {
                EndDay(status);
                Assert.Equal(Job.Status.READ, tidy.GetStatus());
            }
            EndDay(status);
            Assert.Equal(Job.Status.EXPIRED, tidy.GetStatus());
        }

        // Collecting a finished job pays its labour and kudos, adds its review to the star rating once reviews are
        // unlocked, marks it completed (which lets the job that needs it come) and takes it off the job list. Unmet
        // objectives earn one star.
        [Fact]
        public void CollectingAJobPaysItAddsItsReviewAndUnlocksTheNextStoryJob()
        {
            OSAppsTests.Scene s = Start();
            CareerStatus status = s.status;
            // Kudos enough for reviews to be unlocked, which the next line checks.
            status.AddKudos(150);
            Assert.True(status.UnlockedReviews());
            float rating = status.GetStarRating();
            int reviews = status.GetReviews().Count;

            Job virus = JobFor(status, "VIRUS");
            virus.OnRead();
            virus.OnPositiveAction();
            ComputerSave pc = Deliver(virus);
            // Story jobs have no outright fails: an overclock without the voltage (which crashes under load) still earns
            // the job's stars once its objectives are met, though the PC fails the "Stable" check
            Assert.True(pc.GetBiosConfig().ChangeCPUMultiplier(6));
            virus.UpdateCompletion();
            // Unmet objectives give one star.
            Assert.Equal(1f, virus.GetStars());
            Fix(pc);
            virus.UpdateCompletion();
            Assert.Equal(Job.Status.FINISHED, virus.GetStatus());
            // Generated just for this check; it is not one of the job's objectives.
            Assert.False(CareerDesc.GetObjective("Stable").Generate(virus).TestSatisifiedBy(virus, pc));
            Assert.Null(virus.GetOutrightFail());
            Assert.Equal(4f, virus.GetStars());

            int cash = status.GetCash();
            int kudos = status.GetKudos();
            virus.OnCollected();
            Assert.Equal(Job.Status.COLLECTED, virus.GetStatus());
            Assert.Equal(cash + 300, status.GetCash());
            Assert.Equal(kudos + 40, status.GetKudos());
            Assert.Null(JobFor(status, "VIRUS"));
            Assert.Equal(reviews + 1, status.GetReviews().Count);
            // The newest review comes first.
            Assert.Same(virus, status.GetReviews()[0]);
            Assert.Equal("Clean as a whistle.", virus.GetReview());
            // The rating averages at most s_numberReviewsForStarRating reviews: with a rating of 3
            // from one earlier review, counted is 2 and the new rating is (3 × 1 + 4) / 2 = 3.5.
            int counted = Math.Min(reviews + 1, CareerConstants.s_numberReviewsForStarRating);
            Assert.Equal((rating * (counted - 1) + 4f) / counted, status.GetStarRating(), 3);

            // The follow-up: an upgrade of client_2 with a parts budget, for more RAM
            EndDay(status);
            Job later = JobFor(status, "LATER");
            Assert.NotNull(later);
            Assert.Equal(JobDesc.Type.UPGRADE, later.GetJobType());
            Assert.Equal(250, later.GetBudget());
            // Index 0 holds the boot objective every job gets.
            Assert.Equal(Objective.Type.RAM, later.GetObjectives()[1].GetType());
        }
    }
}
