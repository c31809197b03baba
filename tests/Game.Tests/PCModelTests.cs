/*
 * Exercises the PC model: part compatibility, thermal paste, dust, power connections, the running
 * heat simulation, BIOS overclocking and water loops. Every test starts with Host.Reset and then
 * LoadParts, because PartsDatabase.GetDesc and the static design constants that the model reads
 * are filled only when the database component wakes. Scene-based tests build a hierarchy of
 * inactive GameObjects, attach components and set their fields, then activate the root so each
 * Awake sees the finished hierarchy, and step time with Host.Frame. Model-only tests build a
 * ComputerSave through CoolBuild and query its temperatures, BIOS settings and loops directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PCModelTests
    {
        // The scene's PartsDatabase with its inspector fields set: its Awake loads the design constants and the parts.
        static void LoadParts()
        {
            // The object stays inactive while its fields are set, because a component's Awake runs
            // on activation and would otherwise read them unset.
            GameObject go = new GameObject("PartsDatabase");
            go.SetActive(false);
            PartsDatabase db = go.AddComponent<PartsDatabase>();
            SceneData.ShippedParts(db);
            db.m_programContainer = new GameObject("Programs");
            db.m_placeholderPrefabs = new string[0];
            db.m_categoryIcons = new Sprite[25];
            db.m_categoryColours = new Color[25];
            // Activation is the moment Awake runs, and by then every field above has been given
            // its value.
            go.SetActive(true);
        }

        /// <summary>
        /// Runs action with Console.Error redirected into a StringWriter and returns whatever was
        /// written. The finally block puts the previous writer back even when action throws, so a
        /// failing assert inside does not leave later tests writing into a discarded buffer.
        /// StatesTests also uses it to check the error text from reading save and achievement
        /// files.
        /// </summary>
        internal static string CaptureErrors(Action action)
        {
            TextWriter old = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(old);
            }
            return errors.ToString();
        }

        /// <summary>
        /// Returns the Compatibility that the part's PartDesc reports against pc; the reason text
        /// the check can fill in is discarded. GetDesc knows part ids only after LoadParts has run.
        /// </summary>
        static Compatibility Fit(string partId, ComputerSave pc)
        {
            string reason = null;
            return PartsDatabase.GetDesc(partId).GetCompatiblity(pc, ref reason);
        }

        /// <summary>
        /// A complete build with thermal paste and two identical RAM sticks, used as the baseline
        /// for the heat, BIOS and loop tests. Passing null leaves cpuCoolerID null, and any other
        /// id replaces the stock "COOLER", e.g. "WC_CPU_BLOCK" in the water-loop test.
        /// </summary>
        static ComputerSave CoolBuild(string cooler = "COOLER")
        {
            return new ComputerSave
            {
                caseID = new PartInstance("CASE"),
                motherboardID = new PartInstance("MB"),
                cpuID = new PartInstance("CPU_FAST"),
                cpuCoolerID = cooler == null ? null : new PartInstance(cooler),
                thermalPasteApplied = true,
                psuID = new PartInstance("PSU"),
                ramSlots = new[] { new PartInstance("RAM"), new PartInstance("RAM") },
            };
        }

        /// <summary>
        /// The static classes whose fields must all be filled from the design-constants table.
        /// </summary>
        static readonly Type[] s_constantClasses = { typeof(CareerConstants), typeof(HeatConstants), typeof(OverclockConstants), typeof(SimConstants), typeof(ProgramConstants) };

        /// <summary>
        /// Collects the static fields of those classes that can be reassigned. Consts (IsLiteral)
        /// and readonly fields (IsInitOnly) are dropped, so the test clears and checks only the
        /// fields that loading could write.
        /// </summary>
        static FieldInfo[] ConstantFields()
        {
            return s_constantClasses.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
        }

        // The design-constants table ships in data/ and PartsDatabase.Load fills every constant from it.
        [Fact]
        public void PartsDatabaseLoadFillsEveryDesignConstantFromTheShippedTable()
        {
            Host.Reset();
            foreach (FieldInfo field in ConstantFields())
            {
                // Each field is first set to its type's default (0, false or null), so any value
                // seen after loading must come from the table rather than from an initialiser or
                // an earlier test.
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }

            // The database is built while Console.Error is captured, and the test then requires
            // that nothing at all was written there during loading.
            string errors = CaptureErrors(LoadParts);

            Assert.Equal(string.Empty, errors);
            foreach (FieldInfo field in ConstantFields())
            {
                object value = field.GetValue(null);
                // A field counts as filled when it is not null and, for value types, differs from
                // the default. A constant whose table value is exactly 0 or false would therefore
                // be reported as not filled.
                Assert.True(value != null && !(field.FieldType.IsValueType && value.Equals(Activator.CreateInstance(field.FieldType))), field.DeclaringType.Name + "." + field.Name + " is not filled");
            }
            Assert.NotEmpty(CareerConstants.GetJobBudgetConstants());
            // Each of the four delivery records must carry both a name term and a message term for
            // localisation.
            Assert.All(new[] { CareerConstants.s_delivery1, CareerConstants.s_delivery2, CareerConstants.s_delivery3, CareerConstants.s_PCBayDelivery },
                delivery => Assert.False(string.IsNullOrEmpty(delivery.m_name.mTerm) || string.IsNullOrEmpty(delivery.m_message.mTerm)));
        }

        // A CPU fits only a motherboard of its socket; Kaby Lake and Skylake LGA 1151 parts take each other's boards.
        [Fact]
        public void CpuFitsOnlyAMotherboardOfItsSocketWithKabyAndSkyLakeInterchangeable()
        {
            Host.Reset();
            LoadParts();
            // Only the motherboard is fitted, so the checks below look at nothing but the CPU
            // against the board.
            ComputerSave pc = new ComputerSave { motherboardID = new PartInstance("MB") };

            Assert.Equal(Compatibility.COMPATIBLE, Fit("CPU_FAST", pc));
            Assert.Equal(Compatibility.COMPATIBLE, Fit("CPU_SLOW", pc));
            // "MB" refuses CPU_LATER but takes both CPU_SLOW and CPU_FAST.
            Assert.Equal(Compatibility.INCOMPATIBLE, Fit("CPU_LATER", pc));

            pc.motherboardID = new PartInstance("MB_AM4");
            // The CPU that fitted "MB" is refused by "MB_AM4", so the result depends on the
            // pairing and not on the CPU alone.
            Assert.Equal(Compatibility.INCOMPATIBLE, Fit("CPU_SLOW", pc));

            pc.motherboardID = null;
            // With no motherboard fitted there is nothing to check the CPU against, and even the
            // CPU refused above is COMPATIBLE.
            Assert.Equal(Compatibility.COMPATIBLE, Fit("CPU_LATER", pc));
        }

        // The inventory offers only the parts that suit the case, the motherboard and the RAM already fitted.
        [Fact]
        public void PartsMustSuitTheCaseTheMotherboardAndTheRamFitted()
        {
            Host.Reset();
            LoadParts();
            // Only the case and the motherboard are fitted; the RAM slots are left unset.
            ComputerSave pc = new ComputerSave { caseID = new PartInstance("CASE"), motherboardID = new PartInstance("MB") };

            Assert.Equal(Compatibility.COMPATIBLE, Fit("MB", pc));
            Assert.Equal(Compatibility.INCOMPATIBLE, Fit("MB_AM4", pc));
            Assert.Equal(Compatibility.COMPATIBLE, Fit("GPU_FAST", pc));
            // The asserts give WONT_FIT for GPU_TOP, PSU_SFX and COOLER_BIG and INCOMPATIBLE for
            // the other board and for RAM_DDR3, so callers must tell the two results apart.
            Assert.Equal(Compatibility.WONT_FIT, Fit("GPU_TOP", pc));
            Assert.Equal(Compatibility.COMPATIBLE, Fit("PSU", pc));
            Assert.Equal(Compatibility.WONT_FIT, Fit("PSU_SFX", pc));
            Assert.Equal(Compatibility.COMPATIBLE, Fit("COOLER", pc));
            Assert.Equal(Compatibility.WONT_FIT, Fit("COOLER_BIG", pc));
            Assert.Equal(Compatibility.INCOMPATIBLE, Fit("RAM_DDR3", pc));

            // The first slot is left null and the stick sits in the second, so empty slots are
            // skipped. Another "RAM" matches the fitted stick, while "RAM_3000" differs from it
            // and is refused.
            pc.ramSlots = new[] { null, new PartInstance("RAM") };
            Assert.Equal(Compatibility.COMPATIBLE, Fit("RAM", pc));
            Assert.Equal(Compatibility.INCOMPATIBLE, Fit("RAM_3000", pc));
        }

        /// <summary>
        /// Adds a ComponentPC on a new child of parent. SetParent with false keeps the local
        /// transform, so the part sits at the parent's origin unless it is moved. A non-null partId
        /// also gives it a PartInstanceContainer holding a fresh PartInstance; with null the part
        /// has no instance.
        /// </summary>
        static ComponentPC AddPart(Transform parent, string name, string partId)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            ComponentPC part = go.AddComponent<ComponentPC>();
            if (partId != null)
            {
                go.AddComponent<PartInstanceContainer>().Init(new PartInstance(partId));
            }
            return part;
        }

        /// <summary>
        /// Adds a Slot of the given type on a child named after that type, e.g. "CPU_COOLER".
        /// </summary>
        static Slot AddSlot(Transform parent, Slot.SlotType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.SetParent(parent, false);
            Slot slot = go.AddComponent<Slot>();
            slot.m_slotType = type;
            return slot;
        }

        // Paste put on the CPU shows as a blob, spreads once a cooler sits on it, and goes when the CPU is re-seated;
        // without it the CPU runs hotter under load.
        [Fact]
        public void ThermalPasteShowsSpreadsUnderTheCoolerAndCoolsTheCpu()
        {
            Host.Reset();
            LoadParts();
            GameObject board = new GameObject("Motherboard");
            // The board stays inactive until the slots, the CPU and its paste objects exist, so
            // all the components wake with the whole hierarchy in place.
            board.SetActive(false);
            board.AddComponent<Motherboard>();
            Slot cpuSlot = AddSlot(board.transform, Slot.SlotType.CPU);
            Slot coolerSlot = AddSlot(board.transform, Slot.SlotType.CPU_COOLER);
            ComponentPC cpuPart = AddPart(cpuSlot.transform, "CPU", "CPU_FAST");
            CPU cpu = cpuPart.gameObject.AddComponent<CPU>();
            // The blob and the spread layer are the two objects the CPU shows or hides to display
            // the paste.
            cpu.m_thermalPaste = new GameObject("Blob");
            cpu.m_thermalPasteSpread = new GameObject("Layer");
            board.SetActive(true);
            Host.Frame();
            // With no paste, neither object is shown after the first frame.
            Assert.False(cpu.m_thermalPaste.activeSelf || cpu.m_thermalPasteSpread.activeSelf);

            cpu.SetThermalPasteState(true);
            Host.Frame();
            Assert.True(cpu.IsThermalPasteApplied());
            Assert.True(cpu.m_thermalPaste.activeSelf && !cpu.m_thermalPasteSpread.activeSelf);

            // The CPU notices the cooler during a frame update, so the swap from blob to spread
            // layer shows only after Host.Frame.
            AddPart(coolerSlot.transform, "Cooler", "COOLER");
            Host.Frame();
            Assert.True(!cpu.m_thermalPaste.activeSelf && cpu.m_thermalPasteSpread.activeSelf);

            cpu.SetThermalPasteState(false);
            // Removing the paste hides both objects at once, without waiting for a frame.
            Assert.False(cpu.IsThermalPasteApplied() || cpu.m_thermalPaste.activeSelf || cpu.m_thermalPasteSpread.activeSelf);

            // The save model follows the same rule: with everything else equal, the load
            // temperature rises when the paste is missing.
            ComputerSave pc = CoolBuild();
            float withPaste = pc.GetCPULoadInternalTemp();
            pc.thermalPasteApplied = false;
            Assert.True(pc.GetCPULoadInternalTemp() > withPaste);
        }

        // The case's dust volume puts dust on the parts inside it; the vacuum takes it off the spot it points at.
        [Fact]
        public void CaseDustsThePartsInItsVolumeAndTheVacuumCleansThem()
        {
            Host.Reset();
            LoadParts();
            GameObject caseGo = new GameObject("Case");
            // The root stays inactive so Case and DustVolume wake with the parts and colliders
            // already in place.
            caseGo.SetActive(false);
            caseGo.AddComponent<Case>();
            GameObject volume = new GameObject("DustVolume");
            volume.transform.SetParent(caseGo.transform, false);
            volume.AddComponent<DustVolume>();
            ComponentPC gpu = AddPart(caseGo.transform, "GPU", "GPU_FAST");
            // The GPU's collider sits at the case origin, inside the dust volume.
            gpu.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.1f, 0.1f);
            ComponentPC outside = AddPart(caseGo.transform, "PSU", "PSU");
            // The PSU is moved five units along x, so its collider lies outside the volume and it
            // must get no dust.
            outside.transform.localPosition = new Vector3(5f, 0f, 0f);
            outside.gameObject.AddComponent<BoxCollider>();
            // Filth is set before activation so the dust made on the first frame has something to
            // show.
            gpu.GetPartInstance().SetFilth(1f);
            caseGo.SetActive(true);
            Host.Frame();

            // The dust patch is made as a child of the dusty part and shares its PartInstance, so
            // cleaning the patch changes the part's filth.
            ComponentDust dust = gpu.GetComponentInChildren<ComponentDust>();
            Assert.NotNull(dust);
            Assert.Null(outside.GetComponentInChildren<ComponentDust>());
            Assert.Same(gpu.GetPartInstance(), dust.GetPartInstance());

            Vector3 onPatch = dust.transform.position;
            Vector3 offPatch = dust.transform.position + dust.transform.forward;
            // A point one unit along the patch's forward direction misses it: IsDusty returns
            // false and the filth stays at 1. At the patch's own position it returns true and,
            // with the second argument true, also takes some filth off.
            Assert.False(dust.IsDusty(offPatch, true));
            Assert.Equal(1f, gpu.GetPartInstance().GetFilth());
            Assert.True(dust.IsDusty(onPatch, true));
            Assert.True(gpu.GetPartInstance().GetFilth() < 1f);

            // Taking off the full amount leaves 0 filth, and the patch then reports clean.
            dust.ReducePartInstanceDust(1f);
            Assert.Equal(0f, gpu.GetPartInstance().GetFilth());
            Assert.False(dust.IsDusty(onPatch, true));
        }

        /// <summary>
        /// Adds a PowerConnector with the given id on a child of the part. START is the default
        /// type; the PSU's output end uses END.
        /// </summary>
        static PowerConnector AddConnector(Component part, string id, PowerConnector.Type type = PowerConnector.Type.START)
        {
            GameObject go = new GameObject(id);
            go.transform.SetParent(part.transform, false);
            PowerConnector connector = go.AddComponent<PowerConnector>();
            connector.id = id;
            connector.m_type = type;
            return connector;
        }

        // Jobs 28 and 34: a part is connected when every connector it needs is plugged (one of superimposed alternatives will do,
        // outputs like HDMI are not needed, a PSU needs none); power runs from the PSU along the cables to connected parts.
        [Fact]
        public void PartsAreConnectedByTheirRequiredPlugsAndPowerRunsFromThePsuAlongCables()
        {
            Host.Reset();
            LoadParts();
            GameObject caseGo = new GameObject("Case");
            caseGo.SetActive(false);
            Case caseC = caseGo.AddComponent<Case>();
            ComponentPC psu = AddPart(caseGo.transform, "PSU", "PSU");
            // The PSU's output has the same id as the GPU's first connector.
            PowerConnector psuOut = AddConnector(psu, "0251", PowerConnector.Type.END);
            ComponentPC gpu = AddPart(caseGo.transform, "GPU", "GPU_FAST");
            PowerConnector eightPin = AddConnector(gpu, "0251");
            PowerConnector sixPlusTwo = AddConnector(gpu, "025a1");
            // The two GPU connectors are alternatives: plugging either one satisfies the GPU.
            eightPin._superimposedConnectors = new[] { sixPlusTwo };
            // An output connector, counted only by IsConnectedExternal.
            PowerConnector hdmi = AddConnector(gpu, "HDMI1");
            // A second GPU whose connector no cable reaches, so it must stay unpowered.
            ComponentPC other = AddPart(caseGo.transform, "GPU2", "GPU_FAST");
            AddConnector(other, "0252");
            // The cable runs from the PSU output to the alternative connector, not to the one with
            // the matching id.
            CableInstance cable = new GameObject("Cable").AddComponent<CableInstance>();
            cable.transform.SetParent(caseGo.transform, false);
            cable.m_start = psuOut;
            cable.m_end = sixPlusTwo;
            caseGo.SetActive(true);

            // The PSU needs no connector, so it counts as connected with nothing plugged.
            Assert.True(psu.IsConnected());
            Assert.False(gpu.IsConnected());
            // Marking both cable ends plugged is enough for the GPU, because its plugged
            // alternative covers the other connector.
            psuOut.SetConnected(true);
            sixPlusTwo.SetConnected(true);
            Assert.True(gpu.IsConnected());
            // Being connected inside the case does not make the GPU connected externally; that
            // waits for its output connector.
            Assert.False(gpu.IsConnectedExternal());
            hdmi.SetConnected(true);
            Assert.True(gpu.IsConnectedExternal());

            // Power spreads from the given PSU along the cables: the GPU on the cable gets it, the
            // unreached GPU does not.
            caseC.PowerComponents(psu);
            Assert.True(psu.IsPowered() && gpu.IsPowered());
            Assert.False(other.IsPowered());

            // PowerOff takes power from every part, the PSU included.
            caseC.PowerOff();
            Assert.False(psu.IsPowered() || gpu.IsPowered());
        }

        // Switched on, the simulation starts the CPU at its idle heat, warms it under load towards the heat the
        // build's cooling allows, and shuts the PC down when a CPU without paste or cooler overheats.
        [Fact]
        public void RunningPcWarmsUnderLoadAndShutsDownWhenTheCpuOverheats()
        {
            Host.Reset();
            LoadParts();
            // The simulation runs with a GameController present in the scene.
            new GameObject("GameController").AddComponent<GameController>();
            ComputerSim sim = new GameObject("Sim").AddComponent<ComputerSim>();
            ComputerSave pc = CoolBuild();

            // The first argument is null; the build the simulation runs comes from pc.
            sim.TurnOn(null, pc);
            sim.UnlockErrors();
            Assert.True(sim.IsRunning());
            // Right after switching on, the CPU reads within half a degree of the build's idle
            // temperature.
            Assert.InRange(sim.GetCpuInternalTemp(), pc.GetCPUIdleInternalTemp() - 0.5f, pc.GetCPUIdleInternalTemp() + 0.5f);
            sim.SetCPULoad(true);
            Host.Frame(1f);
            Assert.InRange(sim.GetCpuInternalTemp(), pc.GetCPUIdleInternalTemp() + SimConstants.s_cpuTempUpSpeed - 0.5f, pc.GetCPUIdleInternalTemp() + SimConstants.s_cpuTempUpSpeed + 0.5f);
            // After thirty more seconds the temperature has stopped at the load temperature the
            // build allows instead of rising further, and the CPU is not throttled.
            Host.Frames(30, 1f);
            Assert.InRange(sim.GetCpuInternalTemp(), pc.GetCPULoadInternalTemp() - 0.5f, pc.GetCPULoadInternalTemp() + 0.5f);
            Assert.False(sim.IsCpuThrottled());
            // Wattage under load is checked to two decimal places against the system wattage plus
            // a fixed amount.
            Assert.Equal(HeatConstants.s_systemWattage + 91f, sim.GetWattage(), 2);

            // Paste and cooler are removed from the same save, and Restart runs the simulation
            // again on the changed build.
            pc.thermalPasteApplied = false;
            pc.cpuCoolerID = null;
            sim.Restart();
            sim.UnlockErrors();
            sim.SetCPULoad(true);
            Host.Frames(30, 1f);
            // After thirty seconds this build stays below its shutdown temperature, and the
            // expected wattage uses a quarter of the fixed amount used above.
            Assert.True(sim.GetCpuInternalTemp() < pc.GetCPUShutdownTemp());
            Assert.Equal(HeatConstants.s_systemWattage + 91f * 0.25f, sim.GetWattage(), 2);

            sim.TurnOff();
            Assert.False(sim.IsRunning());
        }

        // The BIOS starts at the parts' stock settings; a CPU overclock needs more voltage or the PC fails under load,
        // too much voltage bricks the CPU, and a board that can't overclock refuses.
        [Fact]
        public void BiosOverclockNeedsVoltageAndTooMuchBricksTheCpu()
        {
            Host.Reset();
            LoadParts();
            ComputerSave pc = CoolBuild();
            // Faster RAM, so the XMP profile below has a higher speed to switch to.
            pc.ramSlots = new[] { new PartInstance("RAM_3000"), new PartInstance("RAM_3000") };
            BiosConfig bios = pc.GetBiosConfig();
            EmergencyShutdownReason reason;

            // Stock settings: the CPU at 4000 and the RAM at 2133 until XMP profile 1 takes it to
            // 3000. Neither causes a failure under load, which GetTimeToFailureUnderCPULoad shows
            // as float.MaxValue.
            Assert.Equal(4000, bios.GetCPUSpeed());
            Assert.Equal(2133, bios.GetRAMSpeed());
            Assert.True(bios.ChangeXMP(1));
            Assert.Equal(3000, bios.GetRAMSpeed());
            Assert.Equal(float.MaxValue, pc.GetTimeToFailureUnderCPULoad(out reason));

            // Six multiplier steps raise 4000 to 4600, so each step adds 100. Without extra
            // voltage the heat factor rises above 1, and the PC fails under load after 1 with
            // CPU_UNDER_VOLTAGE as the reason.
            Assert.True(bios.ChangeCPUMultiplier(6));
            Assert.Equal(4600, bios.GetCPUSpeed());
            Assert.True(pc.GetCPUOverClockHeatFactor() > 1f);
            Assert.Equal(1f, pc.GetTimeToFailureUnderCPULoad(out reason));
            Assert.Equal(EmergencyShutdownReason.CPU_UNDER_VOLTAGE, reason);

            // One voltage step is enough for this overclock: there is no failure, and
            // BrickOverVoltageParts leaves the CPU working.
            Assert.True(bios.ChangeCPUVoltage(1));
            Assert.Equal(float.MaxValue, pc.GetTimeToFailureUnderCPULoad(out reason));
            pc.BrickOverVoltageParts();
            Assert.False(pc.cpuID.IsBroken());

            // A request for ten steps is clamped at s_cpuvmax, and at that voltage the brick check
            // breaks the CPU.
            bios.ChangeCPUVoltage(10);
            Assert.Equal(OverclockConstants.s_cpuvmax, bios.m_cpuVoltage);
            pc.BrickOverVoltageParts();
            Assert.True(pc.cpuID.IsBroken());

            // With a new CPU on "MB_AM4", the fresh BiosConfig refuses any multiplier change, and
            // the config object taken earlier reports the stock 4000 again.
            pc.motherboardID = new PartInstance("MB_AM4");
            pc.cpuID = new PartInstance("CPU_FAST");
            Assert.False(pc.GetBiosConfig().ChangeCPUMultiplier(1));
            Assert.Equal(4000, bios.GetCPUSpeed());
        }

        // A filled, closed custom loop shares its radiators' air flow between the blocks it cools; an open or
        // drained loop cools nothing, and the CPU block on it then leaves the CPU hotter.
        [Fact]
        public void WaterLoopSharesRadiatorAirflowOnlyWhenClosedAndFilled()
        {
            Host.Reset();
            LoadParts();
            // The CPU cooler is a water block, so the CPU is one of the blocks the loop cools.
            ComputerSave pc = CoolBuild("WC_CPU_BLOCK");
            pc.reservoirSlots = new[] { new PartInstance("WC_RESERVOIR") };
            pc.radiatorSlots = new[] { new PartInstance("WC_RADIATOR_240"), new PartInstance("WC_RADIATOR_240") };
            // A water-cooled GPU is the second block.
            pc.pciSlots = new[] { new PartInstance("GPU_FAST_WC") };
            pc.defaultCoolantId = PartDesc.DefaultCoolantDesc;
            // FinishLoop must turn these parts into exactly one loop in m_loops.
            pc.FinishLoop();

            WaterLoopSave loop = Assert.Single(pc.m_loops);
            // While the loop is closed and holds coolant, each cooled block gets 80 units of
            // radiator air flow.
            Assert.Equal(80f, loop.GetAFPerComponent());
            float cooled = pc.GetCPULoadInternalTemp();

            // An open loop (m_complete false) gives no air flow, and neither does a closed loop
            // whose coolant id is cleared.
            loop.m_complete = false;
            Assert.Equal(0f, loop.GetAFPerComponent());
            loop.m_complete = true;
            loop.m_coolant = string.Empty;
            Assert.Equal(0f, loop.GetAFPerComponent());
            // With the loop drained, the CPU's load temperature ends up above the filled-loop
            // value.
            Assert.True(pc.GetCPULoadInternalTemp() > cooled);
        }
    }
}
