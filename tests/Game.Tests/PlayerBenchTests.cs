using System;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;
using static Game.Tests.PlayerTests;

namespace Game.Tests
{
    // Bench work on the player's part models.
    public class PlayerBenchTests
    {
        // Free Build's prebuilds on the three workbenches: the one with two drives is complete; at the dusty one the side
        // panel comes off (the parts carry their dust), a water-cooled GPU, a pump-reservoir and a radiator go in, pipes
        // laid between their fittings close the loop, the pump's light shows while the PC is on, and coolant fills the loop
        // and drains.
        [Fact]
        public void FreeBuildPrebuildsAreCompleteAndTakeACustomWaterLoop()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click freePlay", "click Workshop_V2", "click confirm", "wait 300", "click dismiss");
                // Sorted by name, bench1, bench2 and bench3 fall at 0, 1 and 2: the complete
                // prebuild is benches[0] and the dusty one benches[1]. Only objects named "bench…"
                // count.
                WorkStation[] benches = UnityEngine.Object.FindObjectsOfType<WorkStation>().Where(w => w.name.StartsWith("bench")).OrderBy(w => w.name).ToArray();
                Assert.All(benches, b => Assert.NotNull(b.m_slot.GetComputer()));
                Assert.True(benches[0].m_slot.GetComputer().CheckStatus(out _));
                // The case is taken before its side panel comes off, so the dust check below reads
                // the parts of that same case.
                Case dusty = benches[1].m_slot.GetCaseInSlot();
                Run("look bench2", "key Left Mouse Button", "key 2", "look bench2/sidePanel", "hold Left Mouse Button 60", "wait 120");
                Assert.Contains("text: " + ScriptLocalization.PCStatus.INCOMPLETE_CASE, Screen());
                Assert.Contains(dusty.GetComponentsInChildren<ComponentDust>(), d => d.GetPartInstance().GetFilth() > 0f);

                Run("look bench2/GPU_SLOW", "hold Left Mouse Button 60", "wait 120",
                    "key 1", "type searchBar Hydro", "wait 20", "click installBtn", "look GPU_FAST_WC", "hold Left Mouse Button 60", "wait 200",
                    "key 1", "type searchBar Pump", "wait 20", "click installBtn", "look WC_RESERVOIR", "hold Left Mouse Button 60", "wait 200",
                    "key 1", "type searchBar Rad", "wait 20", "click installBtn", "wait 10", "look WC_RADIATOR_240", "hold Left Mouse Button 60", "wait 200",
                    "key 4", "look reservoirOut", "hold Left Mouse Button 60", "look gpuBlockIn", "hold Left Mouse Button 60",
                    "look gpuBlockOut", "hold Left Mouse Button 60", "look radiatorIn", "hold Left Mouse Button 60",
                    "look radiatorOut", "hold Left Mouse Button 60", "look reservoirIn", "hold Left Mouse Button 60", "wait 5");
                // The loop is read through the reservoir now in the dusty case's first reservoir
                // slot. It is complete only once all six fittings are piped, in the order above.
                WaterLoop loop = dusty.reservoirSlots[0].GetComponent().m_loop;
                Assert.True(loop.IsComplete());
                // Switched on, the pump-reservoir's light shows in its colour; off, no light
                Run("key P", "wait 60");
                // Each P toggles the power, so the second P switches the PC off and the light goes
                // with it.
                Assert.Contains("(light: WC_RESERVOIR #FFFFFF)", Screen());
                Run("key P", "wait 60");
                Assert.DoesNotContain("(light:", Screen());
                // Coolant poured in at the reservoir fills the loop; in disassembly mode a click on the reservoir drains it
                Run("key 1", "type searchBar Coolant", "wait 20", "click Clear Coolant/installBtn", "wait 60", "look WC_RESERVOIR", "hold Left Mouse Button 3200", "wait 2000");
                Assert.True(loop.IsFull());
                // Key 2 is disassembly mode, where one click on the reservoir drains it rather
                // than pouring.
                Run("key 2", "look WC_RESERVOIR", "key Left Mouse Button", "wait 3000");
                Assert.False(loop.IsFull());
            });
        }

        // The lines of one of the player's example inputs (README's).
        static string[] Example(string name)
        {
            string dir = AppContext.BaseDirectory;
            // Walks up from the test's output folder until player/name is found. Past the root,
            // GetDirectoryName gives null and Path.Combine throws, so a missing file ends in an
            // exception rather than a hang.
            while (!File.Exists(Path.Combine(dir, "player", name)))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return File.ReadAllLines(Path.Combine(dir, "player", name));
        }

        // player/bench.txt: at bench1 the card and a memory stick come out and go back, a CPU for another socket is
        // refused (pointed at, its card says why), the card's cable is plugged, unplugged and plugged, the CPU comes
        // out of its socket only with the lever and bracket open and goes back, it gets paste under its cooler, the
        // keyboard is swapped, and the PC, switched on with the BIOS key held, takes a higher CPU ratio, boots to its
        // OS and shows its temperatures and wattage in HW Monitor; then the Free Build options switch a tool off and
        // reset the workshop.
        [Fact]
        public void FreeBuildBenchWorkFromPartsToBiosAndTheWorkshopsOptions()
        {
            InPlayer(() =>
            {
                string[] lines = Example("bench.txt");
                // The file is cut at marker lines so the game can be checked between the cuts. In
                // order, card ≤ open ≤ back ≤ closed ≤ keyboard ≤ options must hold, or a slice
                // runs nothing or repeats lines.
                int keyboard = Array.FindIndex(lines, l => l.StartsWith("# The bench's keyboard"));
                int options = Array.FindIndex(lines, l => l.StartsWith("# The pause menu"));
                int card = Array.IndexOf(lines, "look Mortoni R5 1600/incompatible") + 1;
                int open = Array.IndexOf(lines, "look bench1/CPUHandle");
                // Searched from open, so the first "key 1" after the handle is taken, not any
                // earlier one.
                int back = Array.IndexOf(lines, "key 1", open);
                // The +1 runs that "screen" line with the slice that puts the CPU back.
                int closed = Array.IndexOf(lines, "screen", back) + 1;
                Run(lines.Take(card).ToArray());
                Assert.Contains("title: Mortoni R5 1600 needs a AM4 socket", Screen());
                Run(lines.Skip(card).Take(open - card).ToArray());
                Slot socket = GameObject.Find("bench1").GetComponentsInChildren<Slot>().First(s => s.m_slotType == Slot.SlotType.CPU);
                Assert.NotNull(socket.GetComponent());
                Run(lines.Skip(open).Take(back - open).ToArray());
                Assert.Null(socket.GetComponent());
                Run(lines.Skip(back).Take(closed - back).ToArray());
                Assert.NotNull(socket.GetComponent());
                // Every part that blocks the socket (lever, bracket) blocks it again once closed.
                Assert.All(socket.blockedBy, p => Assert.True(p.IsBlocking(socket)));
                Run(lines.Skip(closed).Take(keyboard - closed).ToArray());
                Assert.Contains("name: Power draw", Screen());
                Assert.Contains("name: PSU wattage", Screen());
                // The BIOS hint went with the start-up screen
                Assert.DoesNotContain(Screen(), l => l.StartsWith("biosError"));
                WorkStation bench = GameObject.Find("bench1").GetComponent<WorkStation>();
                ComputerSave pc = bench.m_slot.GetComputer();
                // Empty slots come back as nulls, which are dropped before the ids are read.
                string[] parts = pc.GetAllParts().Where(x => x != null).Select(x => x.GetPartId()).ToArray();
                Assert.Equal("CPU_FAST", pc.cpuID.GetPartId());
                Assert.Contains("GPU_FAST", parts);
                Assert.Equal(2, parts.Count(x => x == "RAM"));
                Assert.True(pc.CheckStatus(out _) && pc.thermalPasteApplied);
                // The BIOS ratio set with the key held; after the workshop's reset it is 40 again.
                Assert.Equal(42f, pc.GetBiosConfig().m_cpuMultiplier);
                Assert.True(bench.GetComponentInChildren<VirtualComputer>().InOS());
                Run(lines.Skip(keyboard).Take(options - keyboard).ToArray());
                Assert.Equal("KB_RGB", bench.GetComponentInChildren<KeyboardPerifSlot>().GetComponentInChildren<Peripheral>().Instance.GetPartId());

                // The options up to the confirmation switch AutoBuild off; the "click yes" that
                // resets the workshop brings it back.
                Run(lines.Skip(options).TakeWhile(l => !l.StartsWith("click yes")).ToArray());
                Assert.False(CareerStatus.Get().IsUpgradeActive("AutoBuild"));
                Run(lines.SkipWhile(l => !l.StartsWith("click yes")).ToArray());
                Assert.True(CareerStatus.Get().IsUpgradeActive("AutoBuild"));
                // The bench is found anew after the reset rather than reusing bench.
                Assert.Equal(40f, GameObject.Find("bench1").GetComponent<WorkStation>().m_slot.GetComputer().GetBiosConfig().m_cpuMultiplier);
            });
        }

        // player/job.txt: the dusty PC's story job taken from its e-mail to the workbench and back, and collected: the
        // invoice shows its labour, and OK leaves the career paid, with its kudos (reviews come with a later level).
        [Fact]
        public void CareerJobIsCarriedToTheBenchCleanedReturnedAndPaidFromItsInvoice()
        {
            InPlayer(() =>
            {
                string[] lines = Example("job.txt");
                int ok = Array.IndexOf(lines, "click ok");
                Run(lines.Take(ok).ToArray());
                // The invoice is checked before OK, which closes it.
                Assert.Contains("labour: $100", Screen());
                Run(lines.Skip(ok).ToArray());
                Assert.False(WorkshopUI.m_jobResult.gameObject.activeSelf);
                Assert.Contains("TIDY", CareerStatus.Get().GetCompletedJobs());
                // Paid exactly the $100 labour the invoice showed, on top of the starting cash.
                Assert.Equal(CareerConstants.s_startingCash + 100, CareerStatus.Get().GetCash());
                Assert.Equal(10, CareerStatus.Get().GetKudos());
            });
        }

        // player/howtobuild.txt: the tutorial's steps, each part picked, put in and plugged, to the power button; it ends
        // back at the menu, its achievement earned.
        [Fact]
        public void HowToBuildAPcRunsThroughItsStepsBackToTheMenu()
        {
            InPlayer(() =>
            {
                Run(Example("howtobuild.txt"));
                Assert.Equal("Menu_V2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Equal(1, Achievements.GetProgress("HBPC"));
            });
        }
    }
}
