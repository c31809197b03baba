/*
 * Builds random computers for career jobs, the PC bay and program-requirement upgrades by drawing
 * parts from a shared static pool, s_currentParts. UseAllAvailableParts refills that pool with
 * every shop-available part, sorted by ascending quality. FilterParts and InstallReservoir then
 * narrow it, and GetPart, GetBestPart, Change and SelectFirst pick from it. Every public entry
 * point that generates a computer resets the pool first, because a reset throws away any earlier
 * narrowing. For job computers, Generate also records how often each part was used in
 * partOcurrences. GetPart reads those counts when it ranks candidates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public static class RandomJobComputer
{
    /// <summary>
    /// Counts how many times each part appeared in a computer that Generate accepted. The
    /// dictionary is static, so the counts add up across every job generated while the program
    /// runs.
    /// </summary>
    private static Dictionary<PartDesc, int> partOcurrences = new Dictionary<PartDesc, int>();
    /// <summary>
    /// The working pool of candidate parts, in ascending quality order. Selection helpers rely on
    /// this order: first means lowest quality and last means highest.
    /// </summary>
    private static PartDesc[] s_currentParts;

    /// <summary>
    /// Serves both as the retry limit in GenerateComputer and as the scale for percentage rolls.
    /// Random.Range(0, 100) with ints returns 0..99, so a check "&lt; chance" passes chance times
    /// out of 100.
    /// </summary>
    private const int m_kFailsafeTries = 100;

    /// <summary>
    /// Returns null when the generated pair fails validation, so the caller can try again. partCost
    /// is the summed price of the parts the requirement computer has that the starting computer
    /// lacks.
    /// </summary>
    public static ComputerSave Generate(Job job, List<Objective> objectives, out int partCost)
    {
        UseAllAvailableParts();

        ComputerSave comp = null;
        ComputerSave compReq = null;
        partCost = 0;

        // Setting the custom water chance to 100 makes the roll Range(0,100) < 100 always pass.
        // The previous value is kept so it can be put back once generation has run.
        int previousCustomWaterChance = CareerConstants.s_customWaterChance;

        foreach(var objective in objectives)
        {
            if (objective.StartWaterCooled())
            {
                //If we need water cooled components we have a high water cool chance
                CareerConstants.s_customWaterChance = m_kFailsafeTries;
            }
        }

        comp = GenerateComputer();
        if (comp != null)
        {
            CareerConstants.s_customWaterChance = previousCustomWaterChance;

            //Clone the computer and remove all the parts that the requirement computer can upgrade
            compReq = comp.Clone();
            FilterParts(compReq);
            
            // All objectives condition the computers first, and only then does any objective
            // derive its target. This way each target sees every objective's changes.
            foreach(var objective in objectives)
            {
                objective.ConditionRandomComputer(job, comp, compReq);
            }
            foreach (var objective in objectives)
            {
                objective.DeriveRandomTarget(compReq);
            }

            job.GenerateHiddenObjectives(comp, compReq);

            // In build jobs the player receives an empty prebuild in place of the generated one.
            // Other job types keep the generated computer with freshly installed software.
            if (job.GetJobType() == JobDesc.Type.BUILD)
            {
                comp = CareerDesc.GetPreBuild("empty").GenerateComputer();
            }
            else
            {
                InstallOS(comp);
            }

            // This runs after comp may have been swapped for the empty prebuild. For build jobs,
            // the cost therefore covers everything compReq needs.
            partCost = ComputerSave.GetNewParts(comp, compReq).Sum(x => x.GetPart().m_price);

            compReq.FixLoops();
            comp.Finish();
            compReq.Finish();

            if (!compReq.IsValidForJob(job) || comp.PhysicalComputerHasCollisions(job.GetDesc()))
            {
                return null; //Don't display it, try again
            }

            // Only accepted computers feed the occurrence counts that bias later GetPart choices.
            SaveOcurrences(comp);
            return comp;
        }
        return null;
    }

    public static ComputerSave GenerateRandom()
    {
        UseAllAvailableParts();
        return GenerateComputer();
    }
    /// <summary>
    /// GenerateComputer has already installed client software and user files. Software from a
    /// random prebuild under the "empty" root is then applied to the result.
    /// </summary>
    public static ComputerSave GeneratePCBay()
    {
        UseAllAvailableParts();
        ComputerSave comp = GenerateComputer();

        CareerDesc.GetPreBuildFromRoot("empty").ChooseRandom().SetSoftware(comp);

        return comp;
    }
    /// <summary>
    /// The chosen case, motherboard and PSU are seeded into a blank save.
    /// GetPartOrCurrentIfInstalled keeps them during generation. This calls the single-attempt
    /// overload, so there is no retry loop, and it skips InstallRandomUserFiles.
    /// </summary>
    public static ComputerSave GenerateRandomKeep(ComputerSave save, bool keepCase, bool keepMb, bool keepPSU)
    {
        UseAllAvailableParts();

        ComputerSave comp = new ComputerSave();

        if (keepCase)
        {
            comp.caseID = save.caseID;
        }
        if (keepMb)
        {
            comp.motherboardID = save.motherboardID;
        }
        if (keepPSU)
        {
            comp.psuID = save.psuID;
        }
        comp = GenerateComputer(comp);

        CareerDesc.GetPreBuildFromRoot("client").ChooseRandom().SetSoftware(comp);

        return comp;
    }

    private static void UseAllAvailableParts()
    {
        // Re-querying the shop discards any earlier narrowing of the pool, including GPU length
        // limits from a reservoir.
        var availableParts = PartsDatabase.GetAllParts().Where(x => CareerStatus.Get().IsAvailableInShop(x));
        //Sorting is needed so that they are in some sort of progression
        s_currentParts = availableParts.OrderBy(x => x.GetQuality()).ToArray();
    }

    /// <summary>
    /// Narrows the pool to parts compatible with the given computer. The compatibility check runs
    /// as if the first PCI slot and all RAM were empty, so GPUs and RAM are not rejected for slots
    /// that computer already fills.
    /// </summary>
    public static void FilterParts(ComputerSave filter)
    {
        string idontcarewhy = null;
        var caseCopy = filter.pciSlots[0];
        filter.pciSlots[0] = null;
        var ramCopy = filter.ramSlots;
        filter.ramSlots = new PartInstance[0];

        // ToArray forces the query to run now, while the slots are cleared. A deferred query would
        // run only after the slots were restored below.
        s_currentParts = s_currentParts
            .Where(x => x.GetCompatiblity(filter, ref idontcarewhy) == Compatibility.COMPATIBLE)
            .ToArray();

        filter.pciSlots[0] = caseCopy;
        filter.ramSlots = ramCopy;
    }

    public static void FilterParts(Func<PartDesc, bool> predicate)
    {
        s_currentParts = s_currentParts.Where(predicate).ToArray();
    }

    /// <summary>
    /// Retries the full build with a blank save until one attempt returns a computer or the
    /// failsafe count runs out. Only a successful computer gets an OS.
    /// </summary>
    private static ComputerSave GenerateComputer()
    {
        ComputerSave comp = null;

        int count = 0;
        do
        {
            comp = GenerateComputer(new ComputerSave());
            if (comp != null)
            {
                break;
            }
        }
        while (count++ < m_kFailsafeTries);
        if (count >= m_kFailsafeTries)
        {
            Debug.LogError("GenerateComputer: Couldn't generate a computer");
        }

        if (comp != null)
        {
            InstallOS(comp);
        }

        return comp;
    }


    private static void InstallOS(ComputerSave comp)
    {
        CareerDesc.GetPreBuildFromRoot("client").ChooseRandom().SetSoftware(comp);
        comp.InstallRandomUserFiles();
    }


    /// <summary>
    /// Fills the save in dependency order: cable, then case, then motherboard. Slots are laid out
    /// from the case and board before any part that needs them is chosen. The method returns null
    /// only when no motherboard fits; other missing parts are simply left null.
    /// </summary>
    private static ComputerSave GenerateComputer(ComputerSave comp)
    {
        comp.defaultCableId = GetPart(comp, PartDesc.Type.CABLE).GetPartId();

        comp.caseID = GetPartOrCurrentIfInstalled(comp, PartDesc.Type.CASE);
        comp.motherboardID = GetPartOrCurrentIfInstalled(comp, PartDesc.Type.MOTHERBOARD);
        if(comp.motherboardID == null)
        {
            Debug.LogError($"Couldn't find a compatible motherboard for the case: {comp.caseID.GetPartId()}");
            return null;
        }
        Case casePrefab = PartsDatabase.GetPrefab(comp.caseID.GetPartId()).GetComponent<Case>();

        // A case that disallows motherboard GPU slots always uses case slots. Otherwise the case
        // needs GPU slots and the roll must be 51..99, which is 49 chances in 100.
        comp.gpuSlotsInCase = casePrefab.m_disallowMotherboardGPUSlots ? true : casePrefab.gpuSlots.Length > 0 && UnityEngine.Random.Range(0, m_kFailsafeTries) > 50; //Some mobos will still have gpu slots even in cases without motherboard

        comp.InitForCase(casePrefab);

        Motherboard mbPrefab = PartsDatabase.GetPrefab(comp.motherboardID.GetPartId()).GetComponent<Motherboard>();
        comp.InitForMB(casePrefab, mbPrefab);

        InstantiateFans(comp, casePrefab, mbPrefab);

        // PSU and case are kept if already set. The CPU is always chosen fresh.
        comp.psuID = GetPartOrCurrentIfInstalled(comp, PartDesc.Type.PSU);
        comp.cpuID = GetPart(comp, PartDesc.Type.CPU);

        PartInstance reservoir = null;
        // A custom loop needs three things beyond the roll: a reservoir in the pool, a reservoir
        // slot in the case, and a case flagged for water-cooling jobs. This happens before GPUs
        // are chosen because InstallReservoir can remove long GPUs from the pool.
        if (UnityEngine.Random.Range(0, m_kFailsafeTries) < CareerConstants.s_customWaterChance)
        {
            if(s_currentParts.Any(x=>x.m_type == PartDesc.Type.RESERVOIR) && comp.reservoirSlots.Any() && comp.caseID.GetPart().m_useForWCJobs)
            {
                reservoir = GetPart(comp, PartDesc.Type.RESERVOIR);
                InstallReservoir(reservoir, comp, casePrefab);
            }            
        }        

        comp.pciSlots[0] = GetPart(comp, PartDesc.Type.GPU);
        if (comp.pciSlots.Length > 1 && UnityEngine.Random.Range(0, m_kFailsafeTries) < CareerConstants.s_doubleGPUChance)
        {
            comp.pciSlots[1] = GetPart(comp, PartDesc.Type.GPU);
        }

        comp.storageSlots[0] = GetPart(comp, PartDesc.Type.HDD);

        // When both an SSD and an M.2 drive are available, a 50/50 roll keeps just one. M.2 is
        // only considered if the motherboard prefab has M.2 slots.
        if (UnityEngine.Random.Range(0, m_kFailsafeTries) < CareerConstants.s_SSDChance)
        {
            PartInstance ssd = GetPart(comp, PartDesc.Type.SSD);
            PartInstance m2 = mbPrefab.m2Slots.Length > 0 ? GetPart(comp, PartDesc.Type.M2) : null;

            if (ssd != null && m2 != null)
            {
                //Only get one or the other for max storage
                if (UnityEngine.Random.Range(0, m_kFailsafeTries) < 50)
                {
                    ssd = null;
                }
                else
                {
                    m2 = null;
                }
            }

            if (ssd != null)
            {
                comp.storageSlots[1] = ssd;
            }
            else if(m2 != null)
            {
                comp.m2Slots[0] = m2;
            }
        }
        
        // Only the first RAM slot is filled here.
        comp.ramSlots[0] = GetPart(comp, PartDesc.Type.RAM);

        comp.thermalPasteApplied = true;

        bool finished = false;

        if(reservoir != null)
        {
            bool swapGpusForWc = UnityEngine.Random.Range(0, m_kFailsafeTries) < CareerConstants.s_waterCooledGPUChance && s_currentParts.Any(x => x.m_type == PartDesc.Type.WATER_COOLED_GPU);
            bool installCPU = true;
            finished = FinishLoop(comp, reservoir, casePrefab, installCPU, swapGpusForWc);
        }
        
        // An all-in-one liquid cooler is tried only when no custom loop was completed, gated by
        // its own chance roll.
        if(!finished)
        {
            if (s_currentParts.Any(x => x.m_type == PartDesc.Type.LIQUID_COOLER) && UnityEngine.Random.Range(0, m_kFailsafeTries) < CareerConstants.s_waterCoolChance)
            {
                PartInstance waterCooler = GetPart(comp, PartDesc.Type.LIQUID_COOLER);
                comp.InstallWaterCooler(waterCooler, casePrefab);
            }
        }

        // An air cooler is the fallback whenever no CPU cooler is reported active after the
        // water-cooling steps.
        if(comp.GetActiveCPUCooler() == null)
        {
            comp.cpuCoolerID = GetPart(comp, PartDesc.Type.AIR_COOLER);
        }

        return comp;
    }

    /// <summary>
    /// Empties every PCI slot and then refills them from index 0 with water-cooled GPUs, the same
    /// number as before. Each new GPU is also added to the loop. For example, GPUs in slots 0 and 2
    /// are replaced by new ones in slots 0 and 1. If no water-cooled GPU fits, that slot stays
    /// empty.
    /// </summary>
    private static void SwapGPUsForWaterCooled(ComputerSave comp, List<PartInstance> loop)
    {
        int nrOfCurrentGpus = 0;
        for (int i = 0; i<comp.pciSlots.Length; ++i)
        {
            if(comp.pciSlots[i] != null)
            {
                comp.pciSlots[i] = null;
                nrOfCurrentGpus++;
            }
        }
        for (int i = 0; i < nrOfCurrentGpus; ++i)
        {
            PartInstance wcGpu = GetPart(comp,PartDesc.Type.WATER_COOLED_GPU);
            if(wcGpu != null)
            {
                comp.pciSlots[i] = wcGpu;
                loop.Add(wcGpu);
            }
        }
    }

    /// <summary>
    /// Installs a case's preset fan in a slot only if some case cable runs from that fan slot's
    /// generic connector to a power connector on the chosen motherboard. Fans the board cannot
    /// power are left out.
    /// </summary>
    private static void InstantiateFans(ComputerSave comp, Case casePrefab, Motherboard mbPrefab)
    {
        Cable[] caseCables = casePrefab.GetComponentsInChildren<Cable>();
        PowerConnector[] mbPowerConnectors = mbPrefab.GetComponentsInChildren<PowerConnector>();

        for (int i = 0; i < casePrefab.caseFanSlots.Length; i++)
        {
            Slot slot = casePrefab.caseFanSlots[i];
            if (slot.m_autoInstantiatePartID != string.Empty)
            {
                // The connector id is looked up by the case-fan generic group and the slot's order
                // number.
                string connectorStringId = Cable.genericIds[(int)Cable.GenericId.CaseFan][slot.slotOrderNumber];
                bool foundPowerCable = false;
                foreach(var cable in caseCables)
                {
                    if (cable.GetOriginPoints().Contains(connectorStringId))
                    {
                        foreach(var powerConnector in mbPowerConnectors)
                        {
                            if (cable.GetEndPoints().Contains(powerConnector.id))
                            {
                                foundPowerCable = true;
                                break;
                            }
                        }
                    }
                    // Stops scanning cables as soon as any cable links the fan connector to a
                    // board power connector.
                    if (foundPowerCable) break;
                }

                if (foundPowerCable)
                {
                    comp.caseFanSlots[i] = new PartInstance(slot.m_autoInstantiatePartID);
                    if(slot.m_autoInstantiateDecorationID != string.Empty)
                    {
                        comp.caseFanSlots[i].SetDecorationId(slot.m_autoInstantiateDecorationID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts the reservoir in a random case reservoir slot and removes whatever parts block that
    /// slot.
    /// </summary>
    public static void InstallReservoir(PartInstance reservoir, ComputerSave comp, Case casePrefab)
    {
        int i = UnityEngine.Random.Range(0, casePrefab.reservoirSlots.Length);
        comp.reservoirSlots[i] = reservoir;

        comp.RemovePartsBlocking(casePrefab, casePrefab.reservoirSlots[i], casePrefab.reservoirSlots[i]);

        // A positive limit permanently drops longer air-cooled and water-cooled GPUs from the
        // pool. The limit stays in force until the pool is refilled.
        int gpuLimit = casePrefab.reservoirSlots[i].m_restrictGPULength;
        if(gpuLimit > 0)
        {
            FilterParts(x => 
            {
                if(x.m_type == PartDesc.Type.GPU ||  x.m_type == PartDesc.Type.WATER_COOLED_GPU)
                {
                    var gpu = x as PartDescGPU;
                    return gpu.m_length <= gpuLimit;
                }
                return true;
            });
        }
    }

    /// <summary>
    /// Sets the default pipe, connector and coolant ids. It then builds the loop from reservoir and
    /// radiator, adding a CPU block and water-cooled GPUs if requested. The return value is whether
    /// the computer accepted the loop; false makes the caller fall back to other cooling.
    /// </summary>
    public static bool FinishLoop(ComputerSave comp, PartInstance reservoir, Case casePrefab, bool installCPU, bool swapGPUs)
    {
        comp.defaultPipeId = GetPart(comp, PartDesc.Type.PIPES).GetPartId();
        comp.defaultPipeConnectorId = GetPart(comp, PartDesc.Type.PIPE_CONNECTORS).GetPartId();
        comp.defaultCoolantId = GetPart(comp, PartDesc.Type.PIPE_COOLANT).GetPartId();

        List<PartInstance> loop = new List<PartInstance>()
        {
            reservoir,
            GetPart(comp,PartDesc.Type.RADIATOR),
        };
        if (installCPU)
        {
            loop.Add(GetPart(comp,PartDesc.Type.CPU_BLOCK));
        }

        if (swapGPUs)
        {
            SwapGPUsForWaterCooled(comp, loop);
        }

        return comp.InstallCustomWaterCooling(loop, casePrefab);
    }

    /// <summary>
    /// Keeps a part already set on the save, which is how kept parts survive regeneration. Only
    /// empty types get a random pick.
    /// </summary>
    public static PartInstance GetPartOrCurrentIfInstalled(ComputerSave forComputer, PartDesc.Type type)
    {
        var part = forComputer.GetPart(type);
        if (part != null)
            return part;

        return GetPart(forComputer, type);
    }

    /// <summary>
    /// Picks from compatible parts of the given type. With more than three candidates, the strictly
    /// lowest and highest qualities are dropped, unless nothing would remain. For example,
    /// qualities 1,2,2,3,5 leave 2,2,3. Candidates are then ordered by how often they were used,
    /// and ChooseRandomSlope(10) picks one. With three or fewer candidates, the pick is a plain
    /// random one.
    /// </summary>
    public static PartInstance GetPart(ComputerSave forComputer, PartDesc.Type type)
    {
        var reason = string.Empty;
        // The reason string holds whatever the compatibility checks last wrote, which is what the
        // warning reports.
        var availableParts = s_currentParts.Where(x => x.m_type == type && x.GetCompatiblity(forComputer, ref reason) == Compatibility.COMPATIBLE)
            .ToArray();

        if (availableParts.Length == 0)
        {
            Debug.LogWarningFormat("Can't fit any {0} to random computer because {1}", type, reason);
            return null;
        }

        PartDesc choice;
        if (availableParts.Length > 3)
        {
            float minQuality = availableParts[0].GetQuality();
            float maxQuality = availableParts[availableParts.Length - 1].GetQuality();
            var onlyAboveMinAndBelowMax = availableParts.Where(x => x.GetQuality() > minQuality && x.GetQuality() < maxQuality);

            if (onlyAboveMinAndBelowMax.Any())
            {
                availableParts = onlyAboveMinAndBelowMax.ToArray();
            }
            choice = availableParts.OrderByDescending(x => !partOcurrences.ContainsKey(x) ? 0 : partOcurrences[x]).ChooseRandomSlope(10);
        }
        else
        {
            choice = availableParts.ChooseRandom();
        }

        return new PartInstance(choice.m_id);
    }

    /// <summary>
    /// Because the pool is sorted ascending, the last compatible part of the type is the highest
    /// quality one.
    /// </summary>
    public static PartInstance GetBestPart(ComputerSave forComputer, PartDesc.Type type)
    {
        string compatError = null;
        var partToUse = s_currentParts
            .Where(x => x.m_type == type && x.GetCompatiblity(forComputer, ref compatError) == Compatibility.COMPATIBLE)
            .LastOrDefault();

        if (partToUse == null)
        {
            Debug.LogWarning("Can't fit any " + type + " to random computer");
            return null;
        }

        return new PartInstance(partToUse.m_id);
    }

    /// <summary>
    /// The pick is chosen only by type and strictly higher quality, at random among those.
    /// Compatibility with any computer is not checked. Null means nothing better exists in the
    /// pool.
    /// </summary>
    public static PartInstance Upgrade(PartInstance part)
    {
        float quality = part.GetPart().GetQuality();
        var type = part.GetPart().m_type;
        return Change(part, x => x.m_type == type && x.GetQuality() > quality);
    }

    public static PartInstance Downgrade(PartInstance part)
    {
        float quality = part.GetPart().GetQuality();
        var type = part.GetPart().m_type;
        return Change(part, x => x.m_type == type && x.GetQuality() < quality);
    }

    /// <summary>
    /// Returns a random pool part that matches the predicate, or null if none does.
    /// </summary>
    private static PartInstance Change(PartInstance part, Func<PartDesc, bool> predicate)
    {
        var availableParts = s_currentParts.Where(predicate).ToArray();

        if (availableParts.Length == 0)
        {
            Debug.LogWarning("Can't fit any part to random computer");
            return null;
        }

        var partToUse = availableParts[UnityEngine.Random.Range(0, availableParts.Length)];
        return new PartInstance(partToUse.m_id);
    }

    /// <summary>
    /// Returns the lowest quality part of the type that satisfies the predicate, since the pool is
    /// sorted ascending.
    /// </summary>
    public static PartInstance SelectFirst(PartInstance part, PartDesc.Type type, Func<PartDesc, bool> predicate)
    {
        var availableParts = s_currentParts.Where(x=> x.m_type == type).Where(predicate).ToArray();

        if (availableParts.Length == 0)
        {
            Debug.LogWarning("Can't fit any " + type + " to random computer");
            return null;
        }

        var partToUse = availableParts[0];
        return new PartInstance(partToUse.m_id);
    }


    /// <summary>
    /// Adds case fans to empty fan slots that are not blocked by an installed part, stopping after
    /// a random count. Random.Range(1, n) with ints gives 1..n-1 fans, so a case with four fan
    /// slots gets one to three new fans.
    /// </summary>
    public static void UpgradeCooling(ComputerSave save)
    {
        if(save.caseID == null)
        {
            return;
        }
        var casePrefab = PartsDatabase.GetPrefab(save.caseID.GetPart()).GetComponent<Case>();
        var caseFanSlots = casePrefab.caseFanSlots;
        var caseRadiatorSlots = casePrefab.radiatorSlots;

        var emptyFanSlots = Random.Range(1, caseFanSlots.Length);

        var allSlotPairs = save.SlotPairs(casePrefab).ToArray();

        for (int i = 0; i < caseFanSlots.Length; ++i)
        {
            bool hasConnectedPart = false;
            if (save.caseFanSlots[i] != null)
            {
                hasConnectedPart = true;
            }
            else
            {
                foreach(var generic in caseFanSlots[i].blockedBy)
                {
                    Slot slot = generic as Slot;
                    if (slot)
                    {
                        if(save.GetPartForPrefabSlot(slot, casePrefab, allSlotPairs) != null)
                        {
                            hasConnectedPart = true;
                            break;
                        }
                    }
                }
            }

            if (hasConnectedPart)
            {
                continue;
            }

            // Only fans the slot accepts, given the case's radiator slots, are candidates. A null
            // pick leaves the slot empty and does not use up the count.
            var fanDesc = s_currentParts.Where(x => x.m_type == PartDesc.Type.CASE_FAN && caseFanSlots[i].CanInstallFanOrRadiator(casePrefab, x as PartDescCooler, caseRadiatorSlots)).ChooseRandom();
            if(fanDesc != null)
            {
                save.caseFanSlots[i] = new PartInstance(fanDesc.m_id);

                emptyFanSlots--;
                if (emptyFanSlots == 0)
                    break;
            }

            
        }
    }

    /// <summary>
    /// First upgrades the caller's computer in place. If that fails, it builds the best possible
    /// rig, narrows the pool to parts compatible with it, and tries again. On success it replaces
    /// the caller's save through the ref parameter.
    /// </summary>
    public static bool UpgradeToRun(ref ComputerSave save, ProgramRequirementsDesc d)
    {
        if(InternalUpgradeToRun(save, d))
        {
            return true;
        }

        var compMax = BuildBestPossibleRig();
        if(compMax == null)
        {
            return false;
        }
        FilterParts(compMax);

        if (!InternalUpgradeToRun(compMax, d))
        {
            return false;
        }

        save = compMax;
        return true;
    }

    /// <summary>
    /// Replaces each component that falls below the requirement with the lowest quality pool part
    /// that meets it. It may already have changed some parts when it returns false. It also returns
    /// false if CPU, first GPU, first RAM or first storage slot is still empty at the end.
    /// </summary>
    public static bool InternalUpgradeToRun(ComputerSave save, ProgramRequirementsDesc d)
    {
        if (save.cpuID != null)
        {
            var cpu = save.cpuID.GetPart() as PartDescCPU;
            if (cpu.Test() < d.m_cpu.Test())
            {
                var newCpu = SelectFirst(save.cpuID, PartDesc.Type.CPU, x => (x as PartDescCPU).Test() > d.m_cpu.Test());
                if (newCpu == null)
                {
                    return false;
                }
                save.cpuID = newCpu;
            }
        }

        if (save.pciSlots[0] != null)
        {
            var gpu = save.pciSlots[0].GetPart() as PartDescGPU;
            if (gpu.Test() < d.m_gpu.Test() || gpu.m_vramGb < d.m_gpu.m_vramGb)
            {
                var newGpu = SelectFirst(save.pciSlots[0], PartDesc.Type.GPU, x => (x as PartDescGPU).Test() > d.m_gpu.Test() && (x as PartDescGPU).m_vramGb >= d.m_gpu.m_vramGb);
                if (newGpu == null)
                {
                    return false;
                }
                save.pciSlots[0] = newGpu;
            }
        }

        // The first pass asks for sticks larger than the requirement split over the RAM slots
        // already filled. It fills slot 0 and the other occupied slots with that stick. For
        // example, 16 needed with 2 filled slots wants sticks over 8. If none exist, the second
        // pass splits over every slot and fills them all.
        if (save.GetRAM() < d.m_ram)
        {
            var nonNull = save.ramSlots.Count(x => x!=null);
            for (int i = 0; i < 2; ++i)
            {
                var ram = SelectFirst(save.ramSlots[0], PartDesc.Type.RAM, x => (x as PartDescRAM).m_sizeGb > d.m_ram / nonNull);
                if (ram != null)
                {
                    save.ramSlots[0] = ram;

                    for (int s = 1; s < save.ramSlots.Length; s++)
                    {
                        if (i == 1 || save.ramSlots[s] != null)
                        {
                            save.ramSlots[s] = new PartInstance(ram.GetPartId());
                        }
                    }
                    break;
                }
                else
                {
                    nonNull = save.ramSlots.Length;
                }
            }
        }

        if (save.GetStorage() < d.m_storage)
        {
            var newStorage = SelectFirst(save.ramSlots[0], PartDesc.Type.HDD, x => (x as PartDescStorage).m_sizeGb > d.m_storage);
            if (newStorage == null)
            {
                return false;
            }
            save.storageSlots[0] = newStorage;
        }

        if(save.cpuID == null || save.pciSlots[0] == null || save.ramSlots[0] == null || save.storageSlots[0] == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Refills the pool, then walks CPUs from highest quality down. For each CPU it looks for the
    /// best motherboard with a matching socket, then the best case that accepts that board's size.
    /// The first CPU with both gets best-available PSU, air cooler, GPU, HDD and RAM. It returns
    /// null if no CPU has a matching board and case.
    /// </summary>
    public static ComputerSave BuildBestPossibleRig()
    {
        UseAllAvailableParts();
        var cpus = s_currentParts.Where(x => x.m_type == PartDesc.Type.CPU).ToArray();

        for (int i = cpus.Length - 1; i >= 0; i--)
        {
            var bestCpu = cpus[i] as PartDescCPU;

            var bestCompatMb = s_currentParts.Where(x => x.m_type == PartDesc.Type.MOTHERBOARD && (x as PartDescMotherboard).m_socket == bestCpu.m_socket).LastOrDefault() as PartDescMotherboard;

            if (bestCompatMb == null)
                continue;

            var bestCase = s_currentParts.Where(x => x.m_type == PartDesc.Type.CASE && (x as PartDescCase).m_motherboardTypes.Contains(bestCompatMb.m_size)).LastOrDefault();
            if (bestCase == null)
                continue;

            ComputerSave comp = new ComputerSave();
            comp.cpuID = new PartInstance(bestCpu.m_id);
            comp.motherboardID = new PartInstance(bestCompatMb.m_id);
            comp.caseID = new PartInstance(bestCase.m_id);

            Case casePrefab = PartsDatabase.GetPrefab(comp.caseID.GetPartId()).GetComponent<Case>();
            comp.gpuSlotsInCase = casePrefab.m_disallowMotherboardGPUSlots;

            comp.InitForCase(casePrefab);

            Motherboard mbPrefab = PartsDatabase.GetPrefab(comp.motherboardID.GetPartId()).GetComponent<Motherboard>();
            comp.InitForMB(casePrefab, mbPrefab);

            comp.psuID = GetBestPart(comp, PartDesc.Type.PSU);
            comp.cpuCoolerID = GetBestPart(comp, PartDesc.Type.AIR_COOLER);
            comp.pciSlots[0] = GetBestPart(comp, PartDesc.Type.GPU);
            comp.storageSlots[0] = GetBestPart(comp, PartDesc.Type.HDD);
            comp.ramSlots[0] = GetBestPart(comp, PartDesc.Type.RAM);

            comp.thermalPasteApplied = true;

            return comp;
        }

        return null;
    }

    /// <summary>
    /// Increments the usage count for every part in the computer. GetPart uses these counts to
    /// order its candidates.
    /// </summary>
    private static void SaveOcurrences(ComputerSave start)
    {
        var parts = start.GetAllParts().ToArray();
        for (int i = 0; i < parts.Length; ++i)
        {
            if (!partOcurrences.ContainsKey(parts[i].GetPart()))
            {
                partOcurrences.Add(parts[i].GetPart(), 1);
            }
            else
            {
                partOcurrences[parts[i].GetPart()]++;
            }
        }
    }



}
