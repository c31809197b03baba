/*
 * Stores one assembled computer: which part instance sits in each case and motherboard slot, the
 * cables and water loops that join them, the BIOS settings and the career status. From that state
 * it works out performance, temperature, power, value and readiness. The slot arrays line up by
 * index with the slot arrays of the case and motherboard prefabs found through PartsDatabase.
 * InitForCase and InitForMB must size them before parts go in. Finish, FinishLoop and the
 * water-cooling installers then rebuild cables, power connector ids and loops from what is
 * installed. Many getters call GetBiosConfig, which refreshes the shared BiosConfig from this
 * save, and CPU and GPU temperatures feed back through the case temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unity's serializer stores the public fields. ISerializationCallbackReceiver supplies the
/// OnAfterDeserialize hook further down.
/// </summary>
[Serializable]
public class ComputerSave : ISerializationCallbackReceiver
{
    /// <summary>
    /// One saved cable between two connector ids. It is a struct, so an edited copy has no effect
    /// until it is written back into cablesInstalled, as FixOldVersions does.
    /// </summary>
    [Serializable]
    public struct CableSave
    {
        /// <summary>
        /// For every cable built in this class, this is the id found on the origin side of the
        /// cable prefab's point lists.
        /// </summary>
        public string m_from;

        /// <summary>
        /// For cables built here, this is the id found on the end side of the cable prefab's point
        /// lists.
        /// </summary>
        public string m_to;

        /// <summary>
        /// Cable part id. AddCable fills it from defaultCableId.
        /// </summary>
        public string m_desc;

        /// <summary>
        /// AddCable sets this to true on each cable it creates.
        /// </summary>
        public bool m_playerChoice;
    }

    /// <summary>
    /// Career data read by this class: the job id, whether the PC booted to the OS, benchmark
    /// freshness and score, and the scan flag moved to the boot drive in FixOldVersions.
    /// </summary>
    public ComputerCareerStatus m_status = new ComputerCareerStatus();

    /// <summary>
    /// Created on demand by GetBiosConfig, which also refreshes it from this save. Reading it
    /// through GetBiosConfig keeps it in step with the installed parts.
    /// </summary>
    public BiosConfig m_biosConfig;

    /// <summary>
    /// One flag per PCI cover position of the case prefab. Finish sets each flag to true, then to
    /// false where an installed card's slot range covers that position.
    /// </summary>
    public bool[] casePciCovers = new bool[0];

    /// <summary>
    /// CheckStatus reports an incomplete case while any entry here is false.
    /// </summary>
    public bool[] miscCaseSlots = new bool[0];

    /// <summary>
    /// Lines up with the case prefab's optionalSlots. A false entry makes storage bays below that
    /// slot, or filled by it, unusable in SortStorage. RemovePartInPrefabSlot sets entries to
    /// false.
    /// </summary>
    public bool[] optionalCaseSlots = new bool[0];

    /// <summary>
    /// Lines up with the case prefab's storageSlots (the 3.5, 2.5 and 5.25 bays). SortStorage
    /// reallocates and refills it during Finish.
    /// </summary>
    public PartInstance[] storageSlots = new PartInstance[0];

    /// <summary>
    /// Lines up with the case prefab's caseFanSlots. ConnectFans wires the fans placed here.
    /// </summary>
    public PartInstance[] caseFanSlots = new PartInstance[0];

    /// <summary>
    /// Lines up with the case prefab's radiatorSlots. A cooler spanning several slots keeps the
    /// real part in its chosen slot and proxies from PartInstance.CreateProxy in the rest.
    /// GetAllParts skips those proxies, so the part is counted once.
    /// </summary>
    public PartInstance[] radiatorSlots = new PartInstance[0];

    /// <summary>
    /// Lines up with the case prefab's reservoirSlots. FinishLoop creates a loop only when this
    /// array is not empty.
    /// </summary>
    public PartInstance[] reservoirSlots = new PartInstance[0];

    public PartInstance caseID;

    public PartInstance motherboardID;

    public PartInstance cpuID;

    /// <summary>
    /// When false, the cooling factor is scaled by s_noThermalPasteFactor and the CPU load
    /// temperature falls back to the 140-per-die figure.
    /// </summary>
    public bool thermalPasteApplied;

    /// <summary>
    /// Holds either an air cooler or a CPU water block. An AIO liquid cooler sits in radiatorSlots
    /// instead, which is why IsCPUCooled, GetCPUCooler and GetActiveCPUCooler also look there.
    /// </summary>
    public PartInstance cpuCoolerID;

    public PartInstance psuID;

    /// <summary>
    /// Lines up with the case's gpuSlots when gpuSlotsInCase is set, otherwise with the
    /// motherboard's. Holds both air-cooled and water-cooled GPUs.
    /// </summary>
    public PartInstance[] pciSlots = new PartInstance[0];

    /// <summary>
    /// Lines up with the motherboard prefab's ramSlots. Sized by InitForMB.
    /// </summary>
    public PartInstance[] ramSlots = new PartInstance[0];

    /// <summary>
    /// InitForCase and InitForMB do not size this array. GetAllParts, RemovePart and ReplacePart do
    /// not search it.
    /// </summary>
    public PartInstance[] usbSlots = new PartInstance[0];

    /// <summary>
    /// Lines up with the motherboard prefab's m2Slots. allStorageSlots lists these before the bay
    /// drives.
    /// </summary>
    public PartInstance[] m2Slots = new PartInstance[0];

    public List<GameObjectRelativePath> m_openPins;

    /// <summary>
    /// Each loop lists its components, coolant and completeness flag. GetLoop finds a component's
    /// loop here to get the airflow used for water-cooling factors.
    /// </summary>
    public List<WaterLoopSave> m_loops = new List<WaterLoopSave>();

    /// <summary>
    /// Finish replaces this array with a new one. IsFullyConnected checks GPU power connectors
    /// against the endpoints stored here.
    /// </summary>
    public CableSave[] cablesInstalled = new CableSave[0];

    /// <summary>
    /// FinishLoop sets this to null. FixOldVersions filters it only when it is not null.
    /// </summary>
    public WaterPipeSave[] pipesInstalled = new WaterPipeSave[0];

    /// <summary>
    /// Selects whether PCI slots follow the case prefab or the motherboard prefab. It must be set
    /// before InitForMB and Finish, which both read it.
    /// </summary>
    public bool gpuSlotsInCase;

    /// <summary>
    /// Used by AddCable for every generated cable. Finish fills it from
    /// PartsDatabase.GetDefaultCables when it is null.
    /// </summary>
    public string defaultCableId;

    public string defaultPipeId;

    public string defaultPipeConnectorId;

    /// <summary>
    /// Copied into each loop made by FinishLoop and InstallCustomWaterCooling. CheckStatus reports
    /// a loop whose coolant is null or empty.
    /// </summary>
    public string defaultCoolantId;

    /// <summary>
    /// Re-entry guard for GetBiosConfig, so a nested call made while BiosConfig.Update runs does
    /// not start another update.
    /// </summary>
    private bool m_biosUpdating;

    public int m_bsodCount;

    public bool toLoad;

    public bool cpuCoolerChangedByPlayer;

    /// <summary>
    /// Built lazily, with M.2 slots first and then bay slots, null entries included. Each
    /// enumeration reads the current arrays.
    /// </summary>
    public IEnumerable<PartInstance> allStorageSlots
    {
        get
        {
            return m2Slots.Concat(storageSlots);
        }
    }

    /// <summary>
    /// Software lives on the drive that the BIOS reports as the boot drive. Changing the boot drive
    /// therefore changes what this returns, and it is null when there is no boot drive.
    /// </summary>
    public ComputerSoftware m_software
    {
        get
        {
            PartInstance bootDrive = GetBiosConfig().GetBootDrive();
            if (bootDrive != null)
            {
                return bootDrive.m_software;
            }

            return null;
        }
    }

    /// <summary>
    /// Adds the sizes of active sticks only, so inactive or empty slots count as 0. Example: active
    /// 8 and 8 GB sticks plus an inactive 16 GB stick gives 16.
    /// </summary>
    public int GetRAM()
    {
        return ramSlots.Sum((PartInstance x) => (!IsActive(x)) ? 0 : (x.GetPart() as PartDescRAM).m_sizeGb);
    }

    /// <summary>
    /// Finds the slowest rated speed of any RAM stick, active or not, using 0 as the "none found
    /// yet" marker. It returns 0 when no RAM is present. Example: sticks rated 3200 and 2666 give
    /// 2666.
    /// </summary>
    public int GetMinRAMRating()
    {
        int minSpeedMhz = 0;
        for (int i = 0; i < ramSlots.Length; i++)
        {
            if (ramSlots[i] != null)
            {
                PartDesc part = ramSlots[i].GetPart();
                if (part != null && part is PartDescRAM)
                {
                    PartDescRAM partDescRAM = part as PartDescRAM;
                    if (minSpeedMhz == 0 || partDescRAM.m_speedMhz < minSpeedMhz)
                    {
                        minSpeedMhz = partDescRAM.m_speedMhz;
                    }
                }
            }
        }

        return minSpeedMhz;
    }

    /// <summary>
    /// Sums the capacity of active drives across M.2 and bay slots. Parts whose description is not
    /// PartDescStorage are filtered out before the sum.
    /// </summary>
    public int GetStorage()
    {
        return allStorageSlots.Where((PartInstance x) => IsActive(x)).Where((PartInstance x) => x.GetPart() as PartDescStorage != null).Sum((PartInstance x) => (x.GetPart() as PartDescStorage).m_sizeGb);
    }

    /// <summary>
    /// Reports the VRAM of the card picked by GetGPU, or 0 when no PCI part is active.
    /// </summary>
    public int GetVRAM()
    {
        PartInstance gpu = GetGPU();
        if (gpu != null)
        {
            return (gpu.GetPart() as PartDescGPU).m_vramGb;
        }

        return 0;
    }

    /// <summary>
    /// An AIO in a radiator slot that is also active. Proxies are included in the search, so a
    /// proxy can be returned if it is active.
    /// </summary>
    public PartInstance GetActiveAIOWaterCooler()
    {
        return radiatorSlots.FirstOrDefault((PartInstance x) => IsActive(x) && x.GetPart().m_type == PartDesc.Type.LIQUID_COOLER);
    }

    /// <summary>
    /// Same search without the active check, used by GetCPUCooler when no cooler is in the CPU
    /// socket.
    /// </summary>
    public PartInstance GetAIOWaterCooler()
    {
        return radiatorSlots.FirstOrDefault((PartInstance x) => x != null && x.GetPart().m_type == PartDesc.Type.LIQUID_COOLER);
    }

    public bool IsUSBDriveInserted()
    {
        return usbSlots.Any((PartInstance x) => x != null);
    }

    /// <summary>
    /// Sorts active PCI parts by ascending core clock and takes the first, so it returns the
    /// lowest-clocked active card. OrderBy is stable, so ties keep slot order. The result is null
    /// when no card is active. Benchmarks and VRAM are based on this card.
    /// </summary>
    public PartInstance GetGPU()
    {
        return pciSlots.Where((PartInstance x) => IsActive(x)).OrderBy((PartInstance x) => (x.GetPart() as PartDescGPU).m_coreClockFreq).FirstOrDefault((PartInstance z) => true);
    }

    /// <summary>
    /// The CPU counts as cooled through either an active socket cooler or an active AIO in a
    /// radiator slot.
    /// </summary>
    public bool IsCPUCooled()
    {
        return IsActive(cpuCoolerID) || GetActiveAIOWaterCooler() != null;
    }

    /// <summary>
    /// Returns the description of the slowest active stick. The stable sort keeps the earlier slot
    /// on equal speeds. The result is null when no stick is active.
    /// </summary>
    public PartDescRAM GetBaseRAM()
    {
        return ramSlots.Where((PartInstance x) => x != null && x.IsActive()).Select((PartInstance x) => x.GetPart() as PartDescRAM).OrderBy((PartDescRAM x) => x.m_speedMhz)
            .FirstOrDefault();
    }

    /// <summary>
    /// Returns the instance matching GetBaseRAM. The strict less-than keeps the earliest slot among
    /// sticks of equal speed.
    /// </summary>
    public PartInstance GetBaseRAMInstance()
    {
        PartInstance slowestRam = null;
        int lowestSpeedMhz = int.MaxValue;
        PartInstance[] ramParts = ramSlots;
        foreach (PartInstance partInstance in ramParts)
        {
            if (partInstance != null && partInstance.IsActive())
            {
                PartDescRAM partDescRAM = partInstance.GetPart() as PartDescRAM;
                if (partDescRAM.m_speedMhz < lowestSpeedMhz)
                {
                    slowestRam = partInstance;
                    lowestSpeedMhz = partDescRAM.m_speedMhz;
                }
            }
        }

        return slowestRam;
    }

    /// <summary>
    /// Returns the active part with the strictly lowest quality, keeping the first one on ties. It
    /// returns null when the array has no active parts.
    /// </summary>
    public static PartInstance FindPartWithLowestQuality(PartInstance[] partInstances)
    {
        PartInstance result = null;
        float lowestQuality = float.MaxValue;
        foreach (PartInstance partInstance in partInstances)
        {
            if (partInstance != null && partInstance.IsActive() && partInstance.GetPart().GetQuality() < lowestQuality)
            {
                result = partInstance;
                lowestQuality = partInstance.GetPart().GetQuality();
            }
        }

        return result;
    }

    /// <summary>
    /// Reports the RAM speed set in the refreshed BIOS config, not a stick's rated speed.
    /// </summary>
    public int GetMemoryClock()
    {
        BiosConfig biosConfig = GetBiosConfig();
        return biosConfig.GetRAMSpeed();
    }

    /// <summary>
    /// Limited by both the CPU's channel count and the number of active sticks. Example: a
    /// 2-channel CPU with 4 sticks gives 2; with 1 stick it gives 1. It returns 0 without a CPU.
    /// </summary>
    public int GetMemoryChannels()
    {
        if (cpuID == null)
        {
            return 0;
        }

        PartDescCPU partDescCPU = cpuID.GetPart() as PartDescCPU;
        return Mathf.Min(partDescCPU.m_maxMemoryChannels, ramSlots.Count((PartInstance x) => IsActive(x)));
    }

    /// <summary>
    /// Weighted harmonic mean with 85% GPU and 15% CPU weight. Example: GPU 10000 and CPU 5000 give
    /// 1/(0.000085 + 0.00003) = 8695.
    /// </summary>
    public int Get3dMarkScore()
    {
        return (int)(1f / (0.85f / (float)Get3dMarkGPUScore() + 0.15f / (float)Get3dMarkCPUScore()));
    }

    /// <summary>
    /// Harmonic combination of the two GPU tests, scaled by 328. Example: tests 60 and 60 give
    /// 328/(1/60 + 1/60) = 9840. A test score of 0 makes its inverse infinite and the quotient 0,
    /// so the result falls to s_min3DMarkGPU.
    /// </summary>
    public int Get3dMarkGPUScore()
    {
        float invTest1Score = 1f / Get3dMarkGPUTestScore(1);
        float invTest2Score = 1f / Get3dMarkGPUTestScore(2);
        return Mathf.Max(OverclockConstants.s_min3DMarkGPU, (int)(328f / (invTest1Score + invTest2Score)));
    }

    /// <summary>
    /// Scales the CPU test score by 298, with s_min3DMarkCPU as the floor.
    /// </summary>
    public int Get3dMarkCPUScore()
    {
        return Mathf.Max(OverclockConstants.s_min3DMarkCPU, (int)(298f * Get3dMarkCPUTestScore()));
    }

    /// <summary>
    /// The CPU counts as throttled when its load temperature reaches the shutdown temperature.
    /// </summary>
    public float Get3dMarkCPUTestScore()
    {
        if (cpuID == null)
        {
            return 0f;
        }

        return Get3dMarkCPUTestScore(GetCPULoadInternalTemp() >= GetCPUShutdownTemp());
    }

    /// <summary>
    /// Unthrottled, the CPU is tested at the BIOS CPU speed. Throttled, it runs at the stock
    /// m_freqMhz and the result is divided by 8. Both paths use the current channel count and BIOS
    /// RAM speed.
    /// </summary>
    public float Get3dMarkCPUTestScore(bool throttled)
    {
        if (cpuID == null)
        {
            return 0f;
        }

        PartDescCPU partDescCPU = cpuID.GetPart() as PartDescCPU;
        BiosConfig biosConfig = GetBiosConfig();
        return (!throttled) ? partDescCPU.Test(biosConfig.GetCPUSpeed(), GetMemoryChannels(), biosConfig.GetRAMSpeed()) : (partDescCPU.Test(partDescCPU.m_freqMhz, GetMemoryChannels(), biosConfig.GetRAMSpeed()) / 8f);
    }

    /// <summary>
    /// At most two active cards count towards multi-GPU scaling. The test uses the card chosen by
    /// GetGPU with the BIOS core and memory clocks. It returns 0 when no PCI part is active.
    /// </summary>
    public float Get3dMarkGPUTestScore(int test)
    {
        int activeGpuCount = Math.Min(pciSlots.Count((PartInstance x) => IsActive(x)), 2);
        if (activeGpuCount == 0)
        {
            return 0f;
        }

        BiosConfig biosConfig = GetBiosConfig();
        return (GetGPU().GetPart() as PartDescGPU).Test(biosConfig.m_gpuClock, biosConfig.m_gpuMemClock, test, activeGpuCount);
    }

    /// <summary>
    /// Creates the config on first use and refreshes it from this save on each call. If Update
    /// calls back into GetBiosConfig, the guard makes the nested call return the config without
    /// another update, which prevents endless recursion.
    /// </summary>
    public BiosConfig GetBiosConfig()
    {
        if (m_biosConfig == null)
        {
            m_biosConfig = new BiosConfig();
        }

        if (!m_biosUpdating)
        {
            m_biosUpdating = true;
            m_biosConfig.Update(this);
            m_biosUpdating = false;
        }

        return m_biosConfig;
    }

    /// <summary>
    /// The new config is refreshed on the next GetBiosConfig call, not here.
    /// </summary>
    public void SetBiosConfig(BiosConfig bc)
    {
        m_biosConfig = bc;
    }

    /// <summary>
    /// Points each loop component that is no longer installed at the first installed part of the
    /// same type. GetAllParts is evaluated again on each check, so it reflects replacements made
    /// earlier in the loop.
    /// </summary>
    public void FixLoops()
    {
        if (m_loops == null)
        {
            return;
        }

        foreach (WaterLoopSave loop in m_loops)
        {
            for (int i = 0; i < loop.m_components.Length; i++)
            {
                if (!GetAllParts().Contains(loop.m_components[i]))
                {
                    loop.m_components[i] = GetAllParts().FirstOrDefault((PartInstance x) => x.GetPart().m_type == loop.m_components[i].GetPart().m_type);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds derived state from the case and motherboard prefabs: PCI covers, bay layout, power
    /// connector ids, generated cables and fan wiring. It does nothing when either prefab is
    /// missing. cablesInstalled is replaced only at the end.
    /// </summary>
    public void Finish()
    {
        Case casePrefab = caseID == null ? null : PartsDatabase.GetPrefab(caseID.GetPartId()).GetComponent<Case>();
        Motherboard motherboard = motherboardID == null ? null : PartsDatabase.GetPrefab(motherboardID.GetPartId()).GetComponent<Motherboard>();
        if (motherboard == null || casePrefab == null)
        {
            return;
        }

        // pciSlots lines up with this array, so the same choice must match what InitForMB used.
        Slot[] slots = gpuSlotsInCase ? casePrefab.gpuSlots : motherboard.gpuSlots;
        // Reallocated to the prefab's cover count. If the next condition fails, every flag keeps
        // the default false.
        casePciCovers = new bool[casePrefab.pciCoverSlots.Length];
        int i;
        if (casePciCovers.Length > 0 && pciSlots.Length > 0)
        {
            for (i = 0; i < casePciCovers.Length; i++)
            {
                casePciCovers[i] = true;
            }

            for (i = 0; i < slots.Length; i++)
            {
                if (pciSlots[i] != null)
                {
                    ComponentPC gpuComponent = PartsDatabase.GetPrefab(pciSlots[i].GetPart()).GetComponent<ComponentPC>();
                    Slot gpuSlot = slots[i].GetComponent<Slot>();
                    // Clears the covers a card spans, starting at its slot's firstSlotOccupied.
                    // Example: first slot 2 and a card occupying 2 slots clears covers 2 and 3;
                    // positions past the array end are skipped.
                    for (int j = gpuSlot.firstSlotOccupied; j < gpuSlot.firstSlotOccupied + gpuComponent.numberOfSlotsOccupied && j < casePciCovers.Length; j++)
                    {
                        casePciCovers[j] = false;
                    }
                }
            }
        }

        // Every connector id present in the build is collected first. The cable loop below pairs
        // only ids in this list.
        List<string> powerConnectorIds = new List<string>();
        // Single parts use slot order number 0. For the case, the single-part overload reaches its
        // Case branch when the prefab has no ComponentPC.
        AddPowerConnectorIds(casePrefab, 0, caseID, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, 0, motherboardID, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, 0, cpuID, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, 0, cpuCoolerID, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, 0, psuID, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, ramSlots, motherboard.ramSlots, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, pciSlots, slots, powerConnectorIds);
        AddPowerConnectorIds(casePrefab, reservoirSlots, casePrefab.reservoirSlots, powerConnectorIds);
        // SortStorage rebuilds storageSlots and adds connector ids for each drive it places, so it
        // must run before cable matching.
        SortStorage(casePrefab, casePrefab.storageSlots, storageSlots, powerConnectorIds);
        // Only real AIO liquid coolers add connectors, suffixed with their prefab slot order.
        // Proxies and plain radiators add none.
        for (i = 0; i < radiatorSlots.Length; i++)
        {
            if (radiatorSlots[i] != null && !radiatorSlots[i].IsProxy() && radiatorSlots[i].GetPart().m_type == PartDesc.Type.LIQUID_COOLER)
            {
                AddPowerConnectorIds(casePrefab, casePrefab.radiatorSlots[i].slotOrderNumber, radiatorSlots[i], powerConnectorIds);
            }
        }

        List<CableSave> cables = new List<CableSave>();
        if (defaultCableId == null)
        {
            defaultCableId = PartsDatabase.GetDefaultCables().m_id;
        }

        // Each prefab cable is matched against the collected ids: the first origin present in the
        // list pairs with the first other end present in the list.
        Cable[] caseCables = casePrefab.GetComponentsInChildren<Cable>(true);
        foreach (Cable cable in caseCables)
        {
            List<string> endPoints = cable.GetEndPoints();
            foreach (string origin in cable.GetOriginPoints())
            {
                if (powerConnectorIds.Find((string x) => x == origin) != null)
                {
                    foreach (string end in endPoints)
                    {
                        if (end != origin && powerConnectorIds.Find((string x) => x == end) != null)
                        {
                            AddCable(origin, end, cables);
                            // Used ids are blanked rather than removed. This keeps the list
                            // indices stable and stops one connector from taking a second cable,
                            // since string.Empty never equals a real id.
                            powerConnectorIds[powerConnectorIds.IndexOf(origin)] = string.Empty;
                            powerConnectorIds[powerConnectorIds.IndexOf(end)] = string.Empty;
                            // A given origin takes at most one cable. The search moves on to the
                            // cable's next origin.
                            break;
                        }
                    }
                }
            }
        }

        // Fans are wired after power cables so their cables append to the same list.
        ConnectFans(casePrefab, motherboard, cables);
        cablesInstalled = cables.ToArray();
    }

    /// <summary>
    /// Wires every non-AIO fan or radiator fan in case fan and radiator slots. One fan at a time
    /// goes directly to a free motherboard or case header, then as many others as possible
    /// daisy-chain from the open chain points. The outer loop starts a fresh chain when the current
    /// one cannot grow, and logs a warning and stops when no remaining fan reaches a header.
    /// </summary>
    private void ConnectFans(Case caseCreated, Motherboard mbCreated, List<CableSave> cables)
    {
        Slot[] caseFanSlots = caseCreated.caseFanSlots;
        Cable[] cableCands = caseCreated.GetComponentsInChildren<Cable>(true);
        // Free header ids from both the motherboard and the case. ConnectFan removes each one as
        // it is used.
        List<string> caseMBConnectors = (from x in mbCreated.GetComponentsInChildren<PowerConnector>().Concat(caseCreated.GetComponentsInChildren<PowerConnector>())
            select x.id).ToList();
        // Materialised once so each GetPartForPrefabSlot call reuses the same slot-to-part pairs.
        KeyValuePair<Slot[], PartInstance[]>[] slotPairs = SlotPairs(caseCreated).ToArray();
        List<KeyValuePair<Slot, PartInstance>> fans = (from x in caseFanSlots.Concat(caseCreated.radiatorSlots).Select((Slot x) => new KeyValuePair<Slot, PartInstance>(x, GetPartForPrefabSlot(x, caseCreated, slotPairs)))
            where x.Value != null && !x.Value.IsProxy() && x.Value.GetPart().m_type != PartDesc.Type.LIQUID_COOLER
            select x).ToList();
        while (fans.Count > 0)
        {
            List<string> connectedChainIds = new List<string>();
            bool fanConnected = false;
            foreach (KeyValuePair<Slot, PartInstance> fanEntry in fans)
            {
                // The fan's direct connector id comes from a fixed genericIds group, indexed by
                // the slot order number.
                if (ConnectFan(Cable.genericIds[6][fanEntry.Key.slotOrderNumber], caseMBConnectors, cables, cableCands))
                {
                    // A fan wired directly opens both of its chain points for later fans to join.
                    connectedChainIds.Add(Cable.genericIds[26][fanEntry.Key.slotOrderNumber]);
                    connectedChainIds.Add(Cable.genericIds[27][fanEntry.Key.slotOrderNumber]);
                    // The break is needed because removing an item ends the foreach; iteration
                    // restarts from a fresh loop.
                    fans.Remove(fanEntry);
                    fanConnected = true;
                    break;
                }
            }

            if (!fanConnected)
            {
                Debug.LogWarning("Couldn't connect all fans");
                break;
            }

            // Extends the current chain until no remaining fan can attach to an open point.
            while (fans.Count > 0)
            {
                bool chainConnected = false;
                foreach (KeyValuePair<Slot, PartInstance> chainEntry in fans)
                {
                    if (ConnectChain(chainEntry.Key.slotOrderNumber, connectedChainIds, cables, cableCands))
                    {
                        fans.Remove(chainEntry);
                        chainConnected = true;
                        break;
                    }
                }

                if (!chainConnected)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Finds a prefab cable that starts at the fan id and ends at a still-free header. It records
    /// the cable and removes the header so the header is not reused. It returns false when no such
    /// cable exists.
    /// </summary>
    private bool ConnectFan(string id, List<string> caseMBConnectors, List<CableSave> cables, Cable[] cableCands)
    {
        foreach (Cable cable in cableCands)
        {
            if (!cable.GetOriginPoints().Contains(id))
            {
                continue;
            }

            string end = cable.GetEndPoints().FirstOrDefault((string x) => caseMBConnectors.Contains(x));
            if (!string.IsNullOrEmpty(end))
            {
                caseMBConnectors.Remove(end);
                AddCable(id, end, cables);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries each cable in both directions. On pass 0 the fan's first chain id must be on the
    /// origin side; on pass 1 its second chain id must be on the end side. The other side must
    /// reach an open chain point. The cable is always recorded origin-to-end, matching the prefab's
    /// orientation.
    /// </summary>
    private bool ConnectChain(int slotOrderNumber, List<string> connected, List<CableSave> cables, Cable[] cableCands)
    {
        string firstChainId = Cable.genericIds[26][slotOrderNumber];
        string secondChainId = Cable.genericIds[27][slotOrderNumber];
        foreach (Cable cable in cableCands)
        {
            for (int i = 0; i < 2; i++)
            {
                List<string> fanSidePoints = ((i == 0) ? cable.GetOriginPoints() : cable.GetEndPoints());
                List<string> otherSidePoints = ((i == 0) ? cable.GetEndPoints() : cable.GetOriginPoints());
                string fanPoint = ((i == 0) ? firstChainId : secondChainId);
                if (!fanSidePoints.Contains(fanPoint))
                {
                    continue;
                }

                string connectedPoint = otherSidePoints.FirstOrDefault((string x) => connected.Contains(x));
                if (!string.IsNullOrEmpty(connectedPoint))
                {
                    // The open point is consumed so no second fan can attach to it.
                    connected.Remove(connectedPoint);
                    if (i == 0)
                    {
                        AddCable(fanPoint, connectedPoint, cables);
                    }
                    else
                    {
                        AddCable(connectedPoint, fanPoint, cables);
                    }

                    // The fan's unused chain point opens, so the next fan can attach beyond it.
                    connected.Add((i == 0) ? secondChainId : firstChainId);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Every generated cable uses the default cable description and is marked as a player choice.
    /// </summary>
    private void AddCable(string from, string to, List<CableSave> cables)
    {
        CableSave cable = default(CableSave);
        cable.m_from = from;
        cable.m_to = to;
        cable.m_desc = defaultCableId;
        cable.m_playerChoice = true;
        cables.Add(cable);
    }

    /// <summary>
    /// Uses the CPU's thermal limit. Without a CPU it returns 1, so any positive load temperature
    /// counts as over the limit.
    /// </summary>
    public float GetCPUShutdownTemp()
    {
        if (!(cpuID == null))
        {
            return (cpuID.GetPart() as PartDescCPU).m_thermalLimit;
        }

        return 1f;
    }

    /// <summary>
    /// Adds the base system wattage, the CPU wattage scaled by its overclock heat factor, and each
    /// non-empty PCI slot's GPU wattage scaled by its own factor, active or not. Example: 50 +
    /// 100×1.2 + 200×1.0 = 370.
    /// </summary>
    public int GetPeakConsumption()
    {
        float cpuWattage = ((!(cpuID == null)) ? ((float)(cpuID.GetPart() as PartDescCPU).m_wattage * GetCPUOverClockHeatFactor()) : 0f);
        float gpuWattage = pciSlots.Sum((PartInstance x) => (!(x == null)) ? ((float)(x.GetPart() as PartDescGPU).m_wattage * GetGPUOverClockHeatFactor(x)) : 0f);
        return (int)((float)HeatConstants.s_systemWattage + cpuWattage + gpuWattage);
    }

    /// <summary>
    /// Breaks the CPU when the BIOS CPU voltage exceeds its maximum, and breaks each RAM stick
    /// whose maximum the BIOS RAM voltage exceeds. Only the CPU case triggers the achievement.
    /// </summary>
    public void BrickOverVoltageParts()
    {
        BiosConfig biosConfig = GetBiosConfig();
        if (cpuID != null && !((float)biosConfig.m_cpuVoltage <= cpuID.GetMaxVoltage()))
        {
            cpuID.SetBroken();
            Achievements.OnBrickedCPU();
        }

        PartInstance[] ramParts = ramSlots;
        foreach (PartInstance partInstance in ramParts)
        {
            if (partInstance != null && !((float)biosConfig.m_RAMVoltage <= partInstance.GetMaxVoltage()))
            {
                partInstance.SetBroken();
            }
        }
    }

    /// <summary>
    /// Reallocates storageSlots to the prefab's bay count and places each HDD, SSD or DVD drive
    /// from the old array into the first usable, unblocked, free bay of its size. Parts of any
    /// other type, and drives with no bay, are left out of the new array; a missing bay is logged.
    /// </summary>
    private void SortStorage(Case caseC, Slot[] slots, PartInstance[] parts, List<string> powerConnectorIds)
    {
        storageSlots = new PartInstance[slots.Length];
        bool[] slotTaken = new bool[slots.Length];
        bool[] slotUsable = new bool[slots.Length];
        // Optional slot flags are rebuilt from the prefab only when missing or sized for a
        // different case. Otherwise the saved removals are kept.
        if (optionalCaseSlots == null || optionalCaseSlots.Length != caseC.optionalSlots.Length)
        {
            optionalCaseSlots = new bool[caseC.optionalSlots.Length];
            for (int i = 0; i < optionalCaseSlots.Length; i++)
            {
                optionalCaseSlots[i] = caseC.optionalSlots[i].GetComponent() != null;
            }
        }

        // A bay is unusable when it sits under a removed optional slot, or when any removed
        // optional slot fills it.
        for (int j = 0; j < slots.Length; j++)
        {
            Slot slot = slots[j];
            Slot parentSlot = UnityExt.GetComponentInParent<Slot>(slot.transform.parent, true);
            slotUsable[j] = true;
            if (parentSlot != null)
            {
                int optionalSlotIndex = Array.IndexOf(caseC.optionalSlots, parentSlot);
                if (optionalSlotIndex != -1 && !optionalCaseSlots[optionalSlotIndex])
                {
                    slotUsable[j] = false;
                }
            }

            CBlocker[] fillSlots = slot.fillSlots;
            foreach (CBlocker cBlocker in fillSlots)
            {
                int fillSlotIndex = ((!(cBlocker == null)) ? Array.IndexOf(caseC.optionalSlots, cBlocker) : (-1));
                if (fillSlotIndex != -1 && !optionalCaseSlots[fillSlotIndex])
                {
                    slotUsable[j] = false;
                }
            }
        }

        foreach (PartInstance partInstance in parts)
        {
            if (partInstance == null)
            {
                continue;
            }

            string bayType;
            if (partInstance.GetPart().m_type == PartDesc.Type.HDD)
            {
                bayType = "3.5bay";
            }
            else if (partInstance.GetPart().m_type == PartDesc.Type.SSD)
            {
                bayType = "2.5bay";
            }
            else
            {
                if (partInstance.GetPart().m_type != PartDesc.Type.DVDROM)
                {
                    continue;
                }

                bayType = "5.25bay";
            }

            bool placed = false;
            for (int l = 0; l < slots.Length; l++)
            {
                bool blocked = false;
                // A bay is blocked when any bay listed in its blockedBy already holds a drive.
                // Drives placed earlier in this loop can therefore block later ones.
                List<CBlocker> blockedBy = slots[l].blockedBy;
                foreach (CBlocker cBlocker2 in blockedBy)
                {
                    int blockerIndex = Array.IndexOf(slots, cBlocker2);
                    if (blockerIndex != -1 && storageSlots[blockerIndex] != null)
                    {
                        blocked = true;
                    }
                }

                if (!blocked && slots[l].partType == bayType && !slotTaken[l] && slotUsable[l])
                {
                    slotTaken[l] = true;
                    placed = true;
                    storageSlots[l] = partInstance;
                    AddPowerConnectorIds(caseC, slots[l].slotOrderNumber, partInstance, powerConnectorIds);
                    break;
                }
            }

            if (!placed)
            {
                Debug.LogWarningFormat("Couldn't find a suitable slot for '{0}'", partInstance.GetPart().m_id);
            }
        }
    }

    /// <summary>
    /// Pairs parts with prefab slots by index up to the shorter array and skips empty slots and
    /// proxies.
    /// </summary>
    private void AddPowerConnectorIds(Case caseC, PartInstance[] parts, Slot[] slots, List<string> powerConnectorIds)
    {
        for (int i = 0; i < Math.Min(parts.Length, slots.Length); i++)
        {
            if (parts[i] != null && !parts[i].IsProxy())
            {
                AddPowerConnectorIds(caseC, slots[i].slotOrderNumber, parts[i], powerConnectorIds);
            }
        }
    }

    /// <summary>
    /// A component prefab adds each connector id, renamed by the case when one is given and
    /// suffixed with the slot order number. A prefab with a NonModularConnector child also adds the
    /// ids from PopulateIds. A prefab without ComponentPC that is a Case adds its start and end
    /// connectors unchanged.
    /// </summary>
    private void AddPowerConnectorIds(Case caseC, int orderNumber, PartInstance part, List<string> powerConnectorIds)
    {
        if (part == null || part.IsProxy())
        {
            return;
        }

        GameObject prefab = PartsDatabase.GetPrefab(part.GetPart());
        ComponentPC componentPC = prefab.GetComponent<ComponentPC>();
        if (componentPC != null)
        {
            PowerConnector[] powerConnectors = componentPC.powerConnectors;
            foreach (PowerConnector powerConnector in powerConnectors)
            {
                string id = ((!(caseC != null)) ? powerConnector.id : caseC.RenamePowerConnectorID(powerConnector.id));
                powerConnectorIds.Add(ComponentPC.GetConnectorIdForSlot(id, orderNumber));
            }

            if (componentPC.GetComponentInChildren<NonModularConnector>() != null)
            {
                NonModularConnector.PopulateIds(powerConnectorIds);
            }

            return;
        }

        // The parameter is reused here to hold the part's own Case component.
        caseC = prefab.GetComponent<Case>();
        if (!(caseC != null))
        {
            return;
        }

        PowerConnector[] casePowerConnectors = caseC.GetComponentsInChildren<PowerConnector>();
        foreach (PowerConnector casePowerConnector in casePowerConnectors)
        {
            if (casePowerConnector.IsStart() || casePowerConnector.IsEnd())
            {
                powerConnectorIds.Add(casePowerConnector.id);
            }
        }
    }

    /// <summary>
    /// Rebuilds the loop list: it clears the loops and the pipe array, then gathers reservoirs, a
    /// CPU water block, plain radiators and water-cooled GPUs, leaving out nulls and proxies. One
    /// complete loop with the default coolant is made only when at least two parts and a reservoir
    /// are present.
    /// </summary>
    public void FinishLoop()
    {
        m_loops.Clear();
        pipesInstalled = null;
        // The query is lazy. Count and ToArray each read the slot arrays at the time they run.
        IEnumerable<PartInstance> loopComponents = reservoirSlots.Concat(new PartInstance[1] { cpuCoolerID }.Where((PartInstance x) => x != null && x.GetPart().m_type == PartDesc.Type.CPU_BLOCK)).Concat(radiatorSlots.Where((PartInstance x) => x != null && x.GetPart().m_type == PartDesc.Type.RADIATOR)).Concat(pciSlots.Where((PartInstance x) => x != null && x.GetPart().m_type == PartDesc.Type.WATER_COOLED_GPU))
            .Where((PartInstance x) => x != null && !x.IsProxy());
        if (loopComponents.Count() <= 1)
        {
            return;
        }

        if (reservoirSlots.Any((PartInstance x) => x != null))
        {
            WaterLoopSave loop = new WaterLoopSave
            {
                m_components = loopComponents.ToArray(),
                m_coolant = defaultCoolantId,
                m_createConnections = true,
                m_complete = true
            };
            m_loops.Add(loop);
        }
    }

    /// <summary>
    /// Places a set of custom loop parts: CPU blocks take the socket and radiators go through
    /// InstallWaterCooler. Parts of other types are only added to the new loop's component list. A
    /// null entry returns false before anything changes.
    /// </summary>
    public bool InstallCustomWaterCooling(List<PartInstance> parts, Case casePrefab)
    {
        if (parts.Any((PartInstance x) => x == null))
        {
            return false;
        }

        bool failed = false;
        foreach (PartInstance part in parts)
        {
            switch (part.GetPart().m_type)
            {
                case PartDesc.Type.CPU_BLOCK:
                    cpuCoolerID = part;
                    break;
                case PartDesc.Type.RADIATOR:
                    if (!InstallWaterCooler(part, casePrefab))
                    {
                        failed = true;
                    }

                    break;
            }

            if (failed)
            {
                break;
            }
        }

        // On a radiator failure, every listed part is removed by reference from wherever it was
        // placed, and no loop is added.
        if (failed)
        {
            foreach (PartInstance partToRemove in parts)
            {
                RemovePart(partToRemove);
            }

            return false;
        }

        WaterLoopSave loop = new WaterLoopSave
        {
            m_components = parts.ToArray(),
            m_coolant = defaultCoolantId,
            m_createConnections = true,
            m_complete = true
        };
        m_loops.Add(loop);
        return true;
    }

    /// <summary>
    /// Picks a random radiator slot of the case that accepts this cooler's size and fit, and whose
    /// head and derived slots are not blocked by an installed reservoir. It installs the part
    /// there, clears parts blocking each covered slot, and fills the extra covered slots with
    /// proxies. It returns false for a null part, a case without radiator slots, or no candidate
    /// slot.
    /// </summary>
    public bool InstallWaterCooler(PartInstance part, Case casePrefab)
    {
        // This local holds the prefab's slot objects. The saved parts are reached through
        // this.radiatorSlots, which has the same indices.
        Slot[] radiatorSlots = casePrefab.radiatorSlots;
        if (radiatorSlots.Length == 0 || part == null)
        {
            return false;
        }

        Slot[] caseReservoirSlots = casePrefab.reservoirSlots;
        PartDescCooler partDescCooler = part.GetPart() as PartDescCooler;
        List<int> candidateIndices = new List<int>();
        for (int i = 0; i < radiatorSlots.Length; i++)
        {
            // Skips slots where the cooler cannot be mounted given the neighbouring slots, or
            // which do not fit the part.
            if (!radiatorSlots[i].CanInstallFanOrRadiator(casePrefab, partDescCooler, radiatorSlots) || !radiatorSlots[i].FitsSlot(part.GetPart()))
            {
                continue;
            }

            bool blocked = false;
            // Only an installed reservoir in a head-only blocker rules the slot out. Other parts
            // there do not.
            List<CBlocker> headOnlyBlockedBy = radiatorSlots[i].headOnlyBlockedBy;
            foreach (CBlocker cBlocker in headOnlyBlockedBy)
            {
                if (GetPartForPrefabSlot(cBlocker as Slot, casePrefab, caseReservoirSlots, reservoirSlots) != null)
                {
                    blocked = true;
                    break;
                }
            }

            if (!blocked)
            {
                Slot[] derivedSlots = radiatorSlots[i].DeriveRadiatorSlots(casePrefab, radiatorSlots);
                foreach (Slot slot in derivedSlots)
                {
                    List<CBlocker> blockedBy = slot.blockedBy;
                    foreach (CBlocker cBlocker2 in blockedBy)
                    {
                        if (GetPartForPrefabSlot(cBlocker2 as Slot, casePrefab, caseReservoirSlots, reservoirSlots) != null)
                        {
                            blocked = true;
                            break;
                        }
                    }

                    if (blocked)
                    {
                        break;
                    }
                }
            }

            if (!blocked)
            {
                candidateIndices.Add(i);
            }
        }

        if (candidateIndices.Count == 0)
        {
            return false;
        }

        // The choice is random among valid slots, so repeated installs of the same parts can land
        // differently.
        int chosenIndex = candidateIndices.ChooseRandom();
        this.radiatorSlots[chosenIndex] = part;
        // The covered slots start at the chosen slot. Example: a cooler with m_slots 3 covers
        // three slots; index 0 keeps the part and indices 1 and 2 get proxies.
        Slot[] coveredSlots = radiatorSlots[chosenIndex].DeriveRadiatorSlots(casePrefab, null);
        for (int k = 0; k < partDescCooler.m_slots; k++)
        {
            RemovePartsBlocking(casePrefab, coveredSlots[k], radiatorSlots[chosenIndex]);
            if (k > 0)
            {
                // Each proxy goes into the save array at the prefab index of its covered slot.
                this.radiatorSlots[Array.IndexOf(radiatorSlots, coveredSlots[k])] = PartInstance.CreateProxy(part);
            }
        }

        return true;
    }

    /// <summary>
    /// Clears the saved part in every slot that blocks the given slot, except the slot passed as
    /// except. Clearing goes through RemovePartInPrefabSlot, so optional case slots are marked
    /// removed as well.
    /// </summary>
    public void RemovePartsBlocking(Case casePrefab, Slot slot, Slot except)
    {
        List<CBlocker> blockedBy = slot.blockedBy;
        foreach (CBlocker cBlocker in blockedBy)
        {
            if (cBlocker != except)
            {
                RemovePartInPrefabSlot(casePrefab, cBlocker as Slot);
            }
        }
    }

    /// <summary>
    /// A null instance counts as inactive, so getters can pass empty slots directly.
    /// </summary>
    private bool IsActive(PartInstance comp)
    {
        if (comp == null)
        {
            return false;
        }

        return comp.IsActive();
    }

    /// <summary>
    /// Uses GetPart, so only the first part of the type is checked.
    /// </summary>
    public bool IsPartActive(PartDesc.Type type)
    {
        return IsActive(GetPart(type));
    }

    /// <summary>
    /// An index out of range returns null instead of throwing, which lets GetPartForSlot accept any
    /// slot number.
    /// </summary>
    private PartInstance AtOrNull(PartInstance[] array, int i)
    {
        if (i >= 0 && i < array.Length)
        {
            return array[i];
        }

        return null;
    }

    /// <summary>
    /// Returns the first non-null entry whose type matches, or null.
    /// </summary>
    private PartInstance FirstOfType(PartInstance[] array, PartDesc.Type type)
    {
        PartInstance result = null;
        foreach (PartInstance partInstance in array)
        {
            if (partInstance != null && partInstance.GetPart().m_type == type)
            {
                result = partInstance;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the part only when its type matches. For example, asking for AIR_COOLER when
    /// cpuCoolerID holds a CPU block gives null.
    /// </summary>
    private PartInstance CheckPartType(PartInstance partInstance, PartDesc.Type type)
    {
        if (partInstance == null || partInstance.GetPart().m_type != type)
        {
            return null;
        }

        return partInstance;
    }

    /// <summary>
    /// Unlike GetPartForSlot, this checks the type and returns the first matching part. HDD and SSD
    /// both search storageSlots but return only their own type. Unhandled types log an error and
    /// return null.
    /// </summary>
    public PartInstance GetPart(PartDesc.Type type)
    {
        switch (type)
        {
            case PartDesc.Type.CASE:
                return CheckPartType(caseID, PartDesc.Type.CASE);
            case PartDesc.Type.PSU:
                return CheckPartType(psuID, PartDesc.Type.PSU);
            case PartDesc.Type.AIR_COOLER:
                return CheckPartType(cpuCoolerID, PartDesc.Type.AIR_COOLER);
            case PartDesc.Type.MOTHERBOARD:
                return CheckPartType(motherboardID, PartDesc.Type.MOTHERBOARD);
            case PartDesc.Type.LIQUID_COOLER:
                return FirstOfType(radiatorSlots, type);
            case PartDesc.Type.GPU:
                return FirstOfType(pciSlots, type);
            case PartDesc.Type.HDD:
                return FirstOfType(storageSlots, type);
            case PartDesc.Type.RAM:
                return FirstOfType(ramSlots, type);
            case PartDesc.Type.CPU:
                return CheckPartType(cpuID, PartDesc.Type.CPU);
            case PartDesc.Type.SSD:
                return FirstOfType(storageSlots, type);
            case PartDesc.Type.CASE_FAN:
                return FirstOfType(caseFanSlots, type);
            case PartDesc.Type.CPU_BLOCK:
                return CheckPartType(cpuCoolerID, PartDesc.Type.CPU_BLOCK);
            case PartDesc.Type.RESERVOIR:
                return FirstOfType(reservoirSlots, type);
            case PartDesc.Type.RADIATOR:
                return FirstOfType(radiatorSlots, type);
            case PartDesc.Type.WATER_COOLED_GPU:
                return FirstOfType(pciSlots, type);
            case PartDesc.Type.M2:
                return FirstOfType(m2Slots, type);
            case PartDesc.Type.USB_DRIVE:
                return FirstOfType(usbSlots, type);
            default:
                Debug.LogErrorFormat("Unhandled part type '{0}' in ComputerSaave.GetPart().", type);
                return null;
        }
    }

    /// <summary>
    /// Returns whatever occupies the slot without checking its type. For example, HDD and SSD read
    /// the same storage index, and CPU_BLOCK and AIR_COOLER both return cpuCoolerID. Single-part
    /// types ignore the slot number.
    /// </summary>
    public PartInstance GetPartForSlot(PartDesc.Type type, int slot = 0)
    {
        switch (type)
        {
            case PartDesc.Type.CASE:
                return caseID;
            case PartDesc.Type.PSU:
                return psuID;
            case PartDesc.Type.AIR_COOLER:
                return cpuCoolerID;
            case PartDesc.Type.MOTHERBOARD:
                return motherboardID;
            case PartDesc.Type.LIQUID_COOLER:
                return AtOrNull(radiatorSlots, slot);
            case PartDesc.Type.GPU:
                return AtOrNull(pciSlots, slot);
            case PartDesc.Type.HDD:
                return AtOrNull(storageSlots, slot);
            case PartDesc.Type.RAM:
                return AtOrNull(ramSlots, slot);
            case PartDesc.Type.CPU:
                return cpuID;
            case PartDesc.Type.SSD:
                return AtOrNull(storageSlots, slot);
            case PartDesc.Type.CASE_FAN:
                return AtOrNull(caseFanSlots, slot);
            case PartDesc.Type.CPU_BLOCK:
                return cpuCoolerID;
            case PartDesc.Type.RESERVOIR:
                return AtOrNull(reservoirSlots, slot);
            case PartDesc.Type.RADIATOR:
                return AtOrNull(radiatorSlots, slot);
            case PartDesc.Type.WATER_COOLED_GPU:
                return AtOrNull(pciSlots, slot);
            case PartDesc.Type.M2:
                return AtOrNull(m2Slots, slot);
            case PartDesc.Type.USB_DRIVE:
                return AtOrNull(usbSlots, slot);
            default:
                Debug.LogErrorFormat("Can't get " + type + " by type");
                return null;
        }
    }

    /// <summary>
    /// Single-part fields accept only slot 0. Any other slot returns false and leaves the field
    /// unchanged.
    /// </summary>
    private bool SetPart(ref PartInstance cslot, PartInstance part, int slot)
    {
        if (slot != 0)
        {
            return false;
        }

        cslot = part;
        return true;
    }

    /// <summary>
    /// An out-of-range slot returns false without changing anything.
    /// </summary>
    private bool SetPartArray(PartInstance[] array, PartInstance part, int slot)
    {
        if (slot < 0 || slot >= array.Length)
        {
            return false;
        }

        array[slot] = part;
        return true;
    }

    /// <summary>
    /// Mirrors the GetPartForSlot mapping for writes, so types sharing a field (HDD and SSD,
    /// radiator and AIO, GPU and water-cooled GPU) overwrite each other.
    /// </summary>
    public bool SetPart(PartDesc.Type type, PartInstance part, int slot = 0)
    {
        switch (type)
        {
            case PartDesc.Type.CASE:
                return SetPart(ref caseID, part, slot);
            case PartDesc.Type.PSU:
                return SetPart(ref psuID, part, slot);
            case PartDesc.Type.AIR_COOLER:
                return SetPart(ref cpuCoolerID, part, slot);
            case PartDesc.Type.MOTHERBOARD:
                return SetPart(ref motherboardID, part, slot);
            case PartDesc.Type.LIQUID_COOLER:
                return SetPartArray(radiatorSlots, part, slot);
            case PartDesc.Type.GPU:
                return SetPartArray(pciSlots, part, slot);
            case PartDesc.Type.HDD:
                return SetPartArray(storageSlots, part, slot);
            case PartDesc.Type.RAM:
                return SetPartArray(ramSlots, part, slot);
            case PartDesc.Type.CPU:
                return SetPart(ref cpuID, part, slot);
            case PartDesc.Type.SSD:
                return SetPartArray(storageSlots, part, slot);
            case PartDesc.Type.CASE_FAN:
                return SetPartArray(caseFanSlots, part, slot);
            case PartDesc.Type.CPU_BLOCK:
                return SetPart(ref cpuCoolerID, part, slot);
            case PartDesc.Type.RESERVOIR:
                return SetPartArray(reservoirSlots, part, slot);
            case PartDesc.Type.RADIATOR:
                return SetPartArray(radiatorSlots, part, slot);
            case PartDesc.Type.WATER_COOLED_GPU:
                return SetPartArray(pciSlots, part, slot);
            case PartDesc.Type.M2:
                return SetPartArray(m2Slots, part, slot);
            case PartDesc.Type.USB_DRIVE:
                return SetPartArray(usbSlots, part, slot);
            default:
                Debug.LogErrorFormat("Can't set " + type + " by type");
                return false;
        }
    }

    /// <summary>
    /// Clears the first field or slot holding this exact instance, compared by reference, in the
    /// order shown. Proxies are different objects, so they stay. It returns false when the part is
    /// not found.
    /// </summary>
    public bool RemovePart(PartInstance part)
    {
        if (ReferenceEquals(caseID, part))
        {
            caseID = null;
            return true;
        }

        if (ReferenceEquals(motherboardID, part))
        {
            motherboardID = null;
            return true;
        }

        if (ReferenceEquals(cpuID, part))
        {
            cpuID = null;
            return true;
        }

        if (ReferenceEquals(cpuCoolerID, part))
        {
            cpuCoolerID = null;
            return true;
        }

        if (ReferenceEquals(psuID, part))
        {
            psuID = null;
            return true;
        }

        if (RemovePart(part, ramSlots))
        {
            return true;
        }

        if (RemovePart(part, pciSlots))
        {
            return true;
        }

        if (RemovePart(part, storageSlots))
        {
            return true;
        }

        if (RemovePart(part, caseFanSlots))
        {
            return true;
        }

        if (RemovePart(part, radiatorSlots))
        {
            return true;
        }

        if (RemovePart(part, reservoirSlots))
        {
            return true;
        }

        if (RemovePart(part, m2Slots))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Array.IndexOf clears only the first matching slot.
    /// </summary>
    public bool RemovePart(PartInstance part, PartInstance[] slots)
    {
        int slotIndex = Array.IndexOf(slots, part);
        if (slotIndex >= 0)
        {
            slots[slotIndex] = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike RemovePart, this replaces every occurrence, by reference, across the single fields
    /// and slot arrays.
    /// </summary>
    public void ReplacePart(PartInstance part, PartInstance with)
    {
        Replace(ref caseID, part, with);
        Replace(ref motherboardID, part, with);
        Replace(ref cpuID, part, with);
        Replace(ref cpuCoolerID, part, with);
        Replace(ref psuID, part, with);
        Replace(ref ramSlots, part, with);
        Replace(ref pciSlots, part, with);
        Replace(ref storageSlots, part, with);
        Replace(ref caseFanSlots, part, with);
        Replace(ref radiatorSlots, part, with);
        Replace(ref reservoirSlots, part, with);
        Replace(ref m2Slots, part, with);
    }

    public void Replace(ref PartInstance slot, PartInstance part, PartInstance with)
    {
        if (ReferenceEquals(slot, part))
        {
            slot = with;
        }
    }

    public void Replace(ref PartInstance[] slots, PartInstance part, PartInstance with)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (ReferenceEquals(slots[i], part))
            {
                slots[i] = with;
            }
        }
    }

    /// <summary>
    /// With both a CPU and a GPU present, this formats a localized summary, choosing the broken
    /// text when the PC has not booted to the OS. Otherwise it uses the case name, which requires a
    /// case.
    /// </summary>
    public string GetUIName()
    {
        PartInstance firstGpu = pciSlots.FirstOrDefault((PartInstance x) => x != null);
        if (cpuID == null || firstGpu == null)
        {
            return caseID.GetPart().m_uiName;
        }

        return string.Format((!m_status.bootedToOS) ? I2.Loc.ScriptLocalization.Email.PC_SUMMARY_BROKEN : I2.Loc.ScriptLocalization.Email.PC_SUMMARY, cpuID.GetPart().m_uiName, firstGpu.GetPart().m_uiName);
    }

    /// <summary>
    /// Lists case, motherboard, CPU, total active RAM and every non-empty PCI part as bullet
    /// points. Without a CPU or GPU it falls back to the case's long spec.
    /// </summary>
    public string GetUIDesc()
    {
        PartInstance firstGpu = pciSlots.FirstOrDefault((PartInstance x) => x != null);
        if (cpuID == null || firstGpu == null)
        {
            return caseID.GetPart().m_uiLongSpec;
        }

        return StringExt.ToBulletPoints((new string[4]
        {
            caseID.GetPart().m_uiName,
            motherboardID.GetPart().m_uiName,
            cpuID.GetPart().m_uiName,
            StringExt.ToGB(GetRAM())
        }).Concat(from x in pciSlots
            where x != null
            select x.GetPart().m_uiName));
    }

    /// <summary>
    /// Lists every installed, non-proxy part, in GetAllParts order.
    /// </summary>
    public string GetUILongDesc()
    {
        return StringExt.ToBulletPoints(GetAllParts().Select((PartInstance x) => x.GetPart().m_uiName));
    }

    /// <summary>
    /// Adds up list prices of installed parts. Proxies are excluded, so a multi-slot cooler is
    /// priced once.
    /// </summary>
    public int GetRetailValue()
    {
        return GetAllParts().Sum((PartInstance x) => x.GetPart().m_price);
    }

    /// <summary>
    /// Adds up each part's resale value. A current benchmark above s_benchmarkForNoBonus adds a
    /// bonus up to s_maxBenchmarkBonusPercentage, and booting to the OS adds a flat bonus. Example:
    /// parts 1000, benchmark 1500, no-bonus 1000, max-bonus 2000, 20% max gives factor 0.5 and
    /// +100, so 1100 before the boot bonus.
    /// </summary>
    public int GetResaleValue()
    {
        int resaleValue = GetAllParts().Sum((PartInstance x) => x.GetResaleValue());
        int benchmarkExcess = ((!m_status.benchMarkIsCurrent) ? 0 : (m_status.lastBenchMark - CareerConstants.s_benchmarkForNoBonus));
        if (benchmarkExcess > 0)
        {
            // The factor rises linearly from 0 at the no-bonus score to 1 at the max-bonus score
            // and is capped at 1 beyond that.
            float bonusFactor = Mathf.Min(1f, (float)benchmarkExcess / (float)(CareerConstants.s_benchmarkForMaxBonus - CareerConstants.s_benchmarkForNoBonus));
            resaleValue += (int)((float)resaleValue * bonusFactor * (float)CareerConstants.s_maxBenchmarkBonusPercentage / 100f);
        }

        if (m_status.bootedToOS)
        {
            resaleValue += CareerConstants.s_canBootResaleBonus;
        }

        return resaleValue;
    }

    private int SumAll(Func<PartInstance, int> func)
    {
        return GetAllParts().Sum(func);
    }

    /// <summary>
    /// Non-null, non-proxy parts. USB drives are not included.
    /// </summary>
    public IEnumerable<PartInstance> GetAllParts()
    {
        return from x in GetAllPartsIncludingNull()
            where x != null && !x.IsProxy()
            select x;
    }

    /// <summary>
    /// Order is single parts, RAM, PCI, bay storage, M.2, radiators, reservoirs, then fans.
    /// </summary>
    private IEnumerable<PartInstance> GetAllPartsIncludingNull()
    {
        return GetSingleParts().Concat(ramSlots).Concat(pciSlots)
            .Concat(storageSlots)
            .Concat(m2Slots)
            .Concat(radiatorSlots)
            .Concat(reservoirSlots)
            .Concat(caseFanSlots);
    }

    private IEnumerable<PartInstance> GetSingleParts()
    {
        yield return caseID;
        yield return motherboardID;
        yield return cpuID;
        yield return cpuCoolerID;
        yield return psuID;
    }

    /// <summary>
    /// Counts active parts matching the target's upgrade type with quality at least equal to the
    /// target's.
    /// </summary>
    public int GetNumberInstalledOrBetterQuality(string partId)
    {
        PartDesc desc = PartsDatabase.GetDesc(partId, null);
        return SumAll((PartInstance x) => (IsActive(x) && x.GetPart().MatchForUpgrade(desc.m_type) && x.GetPart().GetQuality() >= desc.GetQuality()) ? 1 : 0);
    }

    /// <summary>
    /// Counts active parts with exactly this part id.
    /// </summary>
    public int GetNumberInstalled(string partId)
    {
        PartDesc desc = PartsDatabase.GetDesc(partId, null);
        return SumAll((PartInstance x) => (IsActive(x) && x.GetPart().m_id == desc.m_id) ? 1 : 0);
    }

    /// <summary>
    /// True when any active part of the original's upgrade type has higher quality than the
    /// original, or quality equal to bestPart's.
    /// </summary>
    public bool IsUpgraded(string originalPart, PartDesc bestPart)
    {
        PartDesc original = PartsDatabase.GetDesc(originalPart, null);
        float originalQuality = original.GetQuality();
        return SumAll((PartInstance x) => (IsActive(x) && x.GetPart().MatchForUpgrade(original.m_type) && (x.GetPart().GetQuality() > originalQuality || x.GetPart().GetQuality() == bestPart.GetQuality())) ? 1 : 0) > 0;
    }

    /// <summary>
    /// True only when the job has a diagnose objective and at least one diagnose objective is not
    /// yet satisfied.
    /// </summary>
    private bool NeedsDiagnosis(Job job)
    {
        if (job == null)
        {
            return false;
        }

        if (!job.HasDiagnoseObjective())
        {
            return false;
        }

        foreach (Objective objective in job.GetObjectives())
        {
            if (objective.GetType() == Objective.Type.DIAGNOSE && !objective.IsSatisified())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks up the PC's job when the job id is not zero. A zero id means no job.
    /// </summary>
    public bool CheckStatus(out string why)
    {
        Job job = ((m_status.jobID != 0) ? CareerStatus.Get().GetJob(m_status.jobID) : null);
        return CheckStatus(out why, job);
    }

    /// <summary>
    /// Runs checks in a fixed order and reports the first failure as a localized reason. It returns
    /// true only when every check passes. why is set on every path, so callers can show it
    /// directly.
    /// </summary>
    public bool CheckStatus(out string why, Job job)
    {
        bool result = false;
        if (job != null)
        {
            // An objective that finds an inferior installed part returns straight away with that
            // part type's localized name. COUNT means none was found.
            foreach (Objective objective in job.GetObjectives())
            {
                PartDesc.Type type = objective.InstalledInferiorPart(this, job);
                if (type != PartDesc.Type.COUNT)
                {
                    why = string.Format(I2.Loc.ScriptLocalization.PCStatus.INFERIOR_PART_2, ("PartTypes/" + PartDesc.s_typeNames[(int)type]).Localized(true));
                    return false;
                }
            }
        }

        if (NeedsDiagnosis(job))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.DIAGNOSE;
        }
        else if (caseID == null)
        {
            why = I2.Loc.ScriptLocalization.PCStatus.SELECT_CASE;
        }
        else if (cpuID == null || (cpuCoolerID == null && !radiatorSlots.Any((PartInstance x) => x != null)) || motherboardID == null || psuID == null || ramSlots.Count((PartInstance x) => x != null) == 0 || pciSlots.Count((PartInstance x) => x != null) == 0 || allStorageSlots.Count((PartInstance x) => x != null) == 0)
        {
            // Reached when CPU, cooling, motherboard, PSU, RAM, a PCI part or any storage is
            // absent. Any filled radiator slot counts as cooling when the socket is empty.
            why = I2.Loc.ScriptLocalization.PCStatus.MISSING_PART;
        }
        else if (GetAllParts().Any((PartInstance x) => !x.IsConnected()))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.MISSING_CABLE;
        }
        else if (GetAllParts().Any((PartInstance x) => x.IsBroken()))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.BROKEN_PART;
        }
        else if (GetAllParts().Any((PartInstance x) => !x.IsOnLoop()))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.MISSING_PIPE;
        }
        else if (m_loops.Any((WaterLoopSave x) => !x.m_complete))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.INCOMPLETE_LOOP;
        }
        else if (m_loops.Any((WaterLoopSave x) => string.IsNullOrEmpty(x.m_coolant)))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.EMPTY_LOOP;
        }
        else if (m_status.jobID != 0 && CareerStatus.Get().GetInventory().Any((PartInstance x) => x.GetJobId() == m_status.jobID))
        {
            // Reached when parts locked to this PC's job are still in the inventory.
            why = I2.Loc.ScriptLocalization.PCStatus.REPLACE_CUSTOMER;
        }
        else if (miscCaseSlots.Any((bool x) => !x))
        {
            why = I2.Loc.ScriptLocalization.PCStatus.INCOMPLETE_CASE;
        }
        else if (m_software == null)
        {
            why = I2.Loc.ScriptLocalization.PCStatus.INSTALL_OS;
        }
        else
        {
            why = I2.Loc.ScriptLocalization.PCStatus.READY;
            result = true;
        }

        return result;
    }

    /// <summary>
    /// The boolean result is dropped; only the reason text is kept.
    /// </summary>
    public string GetStatusText()
    {
        CheckStatus(out string why);
        return why;
    }

    /// <summary>
    /// True for a case holding nothing but the case itself, case parts and fans. It is false
    /// without a case.
    /// </summary>
    public bool IsEmptyCase()
    {
        return caseID != null && !GetAllParts().Any((PartInstance x) => x != null && x.GetPart().m_type != PartDesc.Type.CASE && x.GetPart().m_type != PartDesc.Type.CASE_PART && x.GetPart().m_type != PartDesc.Type.CASE_FAN);
    }

    /// <summary>
    /// Copies the save so slot edits on the copy do not touch the original. Part instances stay
    /// shared.
    /// </summary>
    public ComputerSave Clone()
    {
        // MemberwiseClone is shallow. m_status, m_biosConfig, cablesInstalled, pipesInstalled and
        // the bool arrays still refer to the same objects as the source.
        ComputerSave copy = (ComputerSave)MemberwiseClone();
        copy.pciSlots = new PartInstance[pciSlots.Length];
        pciSlots.CopyTo(copy.pciSlots, 0);
        copy.storageSlots = new PartInstance[storageSlots.Length];
        storageSlots.CopyTo(copy.storageSlots, 0);
        copy.ramSlots = new PartInstance[ramSlots.Length];
        ramSlots.CopyTo(copy.ramSlots, 0);
        copy.usbSlots = new PartInstance[usbSlots.Length];
        usbSlots.CopyTo(copy.usbSlots, 0);
        copy.reservoirSlots = new PartInstance[reservoirSlots.Length];
        reservoirSlots.CopyTo(copy.reservoirSlots, 0);
        copy.m2Slots = new PartInstance[m2Slots.Length];
        m2Slots.CopyTo(copy.m2Slots, 0);
        copy.caseFanSlots = new PartInstance[caseFanSlots.Length];
        caseFanSlots.CopyTo(copy.caseFanSlots, 0);
        copy.radiatorSlots = new PartInstance[radiatorSlots.Length];
        radiatorSlots.CopyTo(copy.radiatorSlots, 0);
        // Loops are cloned one by one so the copy's component arrays can change independently.
        copy.m_loops = ((m_loops != null) ? m_loops.Select((WaterLoopSave x) => x.Clone()).ToList() : null);
        return copy;
    }

    /// <summary>
    /// Maps the BIOS CPU speed onto the range from stock frequency to the lottery-scaled maximum,
    /// then applies GetNonLinearFactor. It needs a CPU.
    /// </summary>
    public float GetCPUOverClockFactor()
    {
        PartDescCPU partDescCPU = cpuID.GetPart() as PartDescCPU;
        BiosConfig biosConfig = GetBiosConfig();
        float maxFreqMhz = cpuID.GetSiliconLottery() * partDescCPU.m_maxFreqMhz;
        // The +1 keeps the divisor positive when the maximum equals stock. Example: stock 3000,
        // max 4000, lottery 1.0, speed 3500 gives 500/1001 ≈ 0.4995.
        float factor = ((float)biosConfig.GetCPUSpeed() - partDescCPU.m_freqMhz) / (maxFreqMhz + 1f - partDescCPU.m_freqMhz);
        return GetNonLinearFactor(factor, OverclockConstants.s_cpuUnderclockPowerDecrease, OverclockConstants.s_cpuOverclockPowerIncrease);
    }

    /// <summary>
    /// Finds the highest voltage any present stick needs at the given speed, defaulting to the BIOS
    /// RAM speed when 0 is passed. Inactive sticks are counted; only empty slots are skipped.
    /// </summary>
    public float GetRAMVoltageRequirement(int ramSpeed = 0)
    {
        float result = 0f;
        if (ramSpeed == 0)
        {
            BiosConfig biosConfig = GetBiosConfig();
            ramSpeed = biosConfig.GetRAMSpeed();
        }

        PartInstance[] ramParts = ramSlots;
        foreach (PartInstance partInstance in ramParts)
        {
            if (partInstance == null)
            {
                continue;
            }

            PartDescRAM partDescRAM = partInstance.GetPart() as PartDescRAM;
            // Each stick's headroom is its lottery value plus a fixed percentage. Example: 3200
            // MHz, lottery 1.0, 10% gives a maximum of 3520.
            float maxSpeedMhz = (partInstance.GetSiliconLottery() + OverclockConstants.s_RAMOverclockVsRatePercentage * 0.01f) * partDescRAM.m_speedMhz;
            float baseSpeedMhz = partDescRAM.m_speedMhz;
            float overclockFactor = ((float)ramSpeed - baseSpeedMhz) / (maxSpeedMhz + 1f - baseSpeedMhz);
            // Overclocking past the maximum counts three times as steep. Example: factor 1.2
            // becomes 1.6.
            if (overclockFactor > 1f)
            {
                overclockFactor = 1f + (overclockFactor - 1f) * 3f;
            }

            // Negative factors are clamped to 0, so underclocking still needs the base voltage.
            // Example: a 3360 target on the stick above gives about 0.498, which lands halfway
            // between m_voltage and m_maxVoltage.
            result = Mathf.Max(result, Mathf.LerpUnclamped(partDescRAM.m_voltage, partDescRAM.m_maxVoltage, Mathf.Max(0f, overclockFactor)));
        }

        return result;
    }

    /// <summary>
    /// Interpolates from stock to maximum voltage by the overclock factor, unclamped, so factors
    /// above 1 ask for more than m_maxVoltage.
    /// </summary>
    public float GetCPUVoltageRequirement()
    {
        if (cpuID == null)
        {
            return 0f;
        }

        PartDescCPU partDescCPU = cpuID.GetPart() as PartDescCPU;
        return Mathf.LerpUnclamped(partDescCPU.m_voltage, partDescCPU.m_maxVoltage, GetCPUOverClockFactor());
    }

    /// <summary>
    /// Compares an overclocked per-die temperature against a reference per-die temperature under a
    /// reference cooler. A factor of 0 gives 1.0. Example: reference 40, limit 100, factor 0.5
    /// gives 70/40 = 1.75.
    /// </summary>
    public float GetCPUOverClockHeatFactor()
    {
        if (cpuID == null)
        {
            return 0f;
        }

        PartDescCPU partDescCPU = cpuID.GetPart() as PartDescCPU;
        float refUncooledFraction = 1f - PartDescCooler.GetCPUCoolingFactor(OverclockConstants.s_refCpuCoolingAF);
        float refTempPerDie = partDescCPU.GetLoadTemp() / partDescCPU.m_numberDies * refUncooledFraction;
        float overclockedTemp = Mathf.LerpUnclamped(refTempPerDie, partDescCPU.m_thermalLimit, GetCPUOverClockFactor());
        return overclockedTemp / refTempPerDie;
    }

    /// <summary>
    /// Prefers an active socket cooler and falls back to an active AIO.
    /// </summary>
    public PartInstance GetActiveCPUCooler()
    {
        if (IsActive(cpuCoolerID))
        {
            return cpuCoolerID;
        }

        return GetActiveAIOWaterCooler();
    }

    /// <summary>
    /// Same preference without the active checks.
    /// </summary>
    public PartInstance GetCPUCooler()
    {
        if (cpuCoolerID != null)
        {
            return cpuCoolerID;
        }

        return GetAIOWaterCooler();
    }

    /// <summary>
    /// Divides by die count, applies the overclock heat factor, then the cooler's cooling fraction.
    /// A water block gets its factor from its loop's airflow per component, and a block with no
    /// loop or no airflow cools nothing.
    /// </summary>
    private float GetCPUCooledTemp(PartDescCPU cpu, float temp)
    {
        temp /= cpu.m_numberDies;
        temp *= GetCPUOverClockHeatFactor();
        PartInstance activeCPUCooler = GetActiveCPUCooler();
        if (activeCPUCooler != null)
        {
            float coolingFactor;
            if (activeCPUCooler.GetPart().m_type == PartDesc.Type.CPU_BLOCK)
            {
                WaterLoopSave loop = GetLoop(activeCPUCooler);
                float afPerComponent = ((loop != null) ? loop.GetAFPerComponent() : 0f);
                coolingFactor = ((afPerComponent > 0f) ? PartDescCooler.GetCPUCoolingFactor(afPerComponent) : 0f);
            }
            else
            {
                coolingFactor = (activeCPUCooler.GetPart() as PartDescCooler).GetCPUCoolingFactor();
            }

            // Missing paste weakens every cooler type.
            if (!thermalPasteApplied)
            {
                coolingFactor *= HeatConstants.s_noThermalPasteFactor;
            }

            // Cooling cannot pull the temperature below a share of the idle temperature per die.
            return Mathf.Max(cpu.GetIdleTemp() * HeatConstants.s_maxCPUCoolingFactorToIdle / (float)cpu.m_numberDies, temp * (1f - coolingFactor));
        }

        return temp * GetCPUOverClockHeatFactor();
    }

    /// <summary>
    /// Returns the cooled per-die idle temperature, or 0 when the CPU is missing or inactive.
    /// </summary>
    public float GetCPUIdleInternalTemp()
    {
        if (!IsActive(cpuID))
        {
            return 0f;
        }

        PartDescCPU cpu = cpuID.GetPart() as PartDescCPU;
        float cooledTemp = GetCPUCooledTemp(cpu, cpu.GetIdleTemp());
        return cooledTemp;
    }

    /// <summary>
    /// Adds heat only when the case load temperature passes the threshold. Example: threshold 40,
    /// factor 0.5 and case 50 add 5.
    /// </summary>
    public float GetHeatWithFeedback(float temp)
    {
        float caseTemp = GetCaseLoadTemp();
        if (caseTemp > HeatConstants.s_caseTempFeedbackThreshold)
        {
            temp += Mathf.Max(0f, caseTemp - HeatConstants.s_caseTempFeedbackThreshold) * HeatConstants.s_caseTempFeedbackFactor;
        }

        return temp;
    }

    /// <summary>
    /// Returns the cooled per-die load temperature plus case feedback, or 0 without an active CPU.
    /// </summary>
    public float GetCPULoadInternalTemp()
    {
        if (!IsActive(cpuID))
        {
            return 0f;
        }

        PartDescCPU cpu = cpuID.GetPart() as PartDescCPU;
        float loadTemp = cpu.GetLoadTemp();
        // Without an active cooler or paste, load temperature is set to 140 per die, which becomes
        // 140 after the division by die count.
        if (GetActiveCPUCooler() == null || !thermalPasteApplied)
        {
            loadTemp = 140f * (float)cpu.m_numberDies;
        }

        float cooledTemp = GetCPUCooledTemp(cpu, loadTemp);
        return GetHeatWithFeedback(cooledTemp);
    }

    /// <summary>
    /// Returns 0 for an out-of-range slot or an inactive part. Water-cooled cards are cooled by
    /// their loop's airflow; air cards use their own internal load temperature.
    /// </summary>
    public float GetGPULoadInternalTemp(int slot)
    {
        if (slot >= pciSlots.Length)
        {
            return 0f;
        }

        PartInstance partInstance = pciSlots[slot];
        if (!IsActive(partInstance))
        {
            return 0f;
        }

        PartDescGPU partDescGPU = partInstance.GetPart() as PartDescGPU;
        float gpuTemp;
        if (partDescGPU.m_type == PartDesc.Type.WATER_COOLED_GPU)
        {
            WaterLoopSave loop = GetLoop(partInstance);
            float afPerComponent = ((loop != null) ? loop.GetAFPerComponent() : 0f);
            float coolingFactor = ((afPerComponent > 0f) ? PartDescCooler.GetGPUCoolingFactor(afPerComponent) : 0f);
            gpuTemp = partDescGPU.GetLoadExternalTemp() * (1f - coolingFactor);
        }
        else
        {
            gpuTemp = partDescGPU.GetLoadInternalTemp();
        }

        // The overclock factor applies after cooling, then case feedback is added.
        gpuTemp *= GetGPUOverClockHeatFactor(partInstance);
        return GetHeatWithFeedback(gpuTemp);
    }

    /// <summary>
    /// Scales component heat into case heat, reduces it by the case's built-in cooling plus each
    /// active fan's cooling, and adds room temperature. Example: heat 100, conversion 0.3, cooling
    /// 0.4, room 20 gives 30×0.6+20 = 38.
    /// </summary>
    private float GetCaseTemp(float componentHeat)
    {
        float caseTemp = componentHeat * HeatConstants.s_componentHeatToCaseHeat;
        float coolingFactor = ((!(caseID == null)) ? (caseID.GetPart() as PartDescCase).m_cooling : 0f);
        PartInstance[] caseFans = caseFanSlots;
        foreach (PartInstance partInstance in caseFans)
        {
            if (IsActive(partInstance))
            {
                coolingFactor += (partInstance.GetPart() as PartDescCooler).GetCaseCoolingFactor();
            }
        }

        // The absolute value is taken and the multiplier cannot go below 0, so cooling of 1 or
        // more leaves only room temperature.
        caseTemp *= Mathf.Max(0f, 1f - Mathf.Abs(coolingFactor));
        caseTemp += HeatConstants.s_roomTemperature;
        return Mathf.Max(caseTemp, HeatConstants.s_roomTemperature);
    }

    /// <summary>
    /// Adds PSU, CPU and active GPU idle heat, with CPU and GPUs scaled by their overclock heat
    /// factors.
    /// </summary>
    public float GetCaseIdleTemp()
    {
        float componentHeat = 0f;
        if (IsActive(psuID))
        {
            componentHeat += (psuID.GetPart() as PartDescPSU).GetIdleTemp();
        }

        if (IsActive(cpuID))
        {
            componentHeat += (cpuID.GetPart() as PartDescCPU).GetIdleTemp() * GetCPUOverClockHeatFactor();
        }

        PartInstance[] gpus = pciSlots;
        foreach (PartInstance partInstance in gpus)
        {
            if (IsActive(partInstance))
            {
                componentHeat += (partInstance.GetPart() as PartDescGPU).GetIdleExternalTemp() * GetGPUOverClockHeatFactor(partInstance);
            }
        }

        return GetCaseTemp(componentHeat);
    }

    /// <summary>
    /// The load version of GetCaseIdleTemp. CPU and GPU load temperatures read this through
    /// GetHeatWithFeedback.
    /// </summary>
    public float GetCaseLoadTemp()
    {
        float componentHeat = 0f;
        if (IsActive(psuID))
        {
            PartDesc part = psuID.GetPart();
            componentHeat += (part as PartDescPSU).GetLoadTemp();
        }

        if (IsActive(cpuID))
        {
            componentHeat += (cpuID.GetPart() as PartDescCPU).GetLoadTemp() * GetCPUOverClockHeatFactor();
        }

        PartInstance[] gpus = pciSlots;
        foreach (PartInstance partInstance in gpus)
        {
            if (IsActive(partInstance))
            {
                componentHeat += (partInstance.GetPart() as PartDescGPU).GetLoadExternalTemp() * GetGPUOverClockHeatFactor(partInstance);
            }
        }

        return GetCaseTemp(componentHeat);
    }

    /// <summary>
    /// Returns the first loop listing the part, or null. m_loops must not be null here.
    /// </summary>
    private WaterLoopSave GetLoop(PartInstance pi)
    {
        foreach (WaterLoopSave loop in m_loops)
        {
            if (loop.m_components.Contains(pi))
            {
                return loop;
            }
        }

        return null;
    }

    /// <summary>
    /// Passes 0..1 through unchanged, stretches the part above 1 by overFactor, and scales
    /// negatives by underFactor. Example: 1.2 with overFactor 3 gives 1.6; -0.5 with underFactor
    /// 0.5 gives -0.25.
    /// </summary>
    private static float GetNonLinearFactor(float factor, float underFactor, float overFactor)
    {
        if (factor > 1f)
        {
            return 1f + (factor - 1f) * overFactor;
        }

        if (factor < 0f)
        {
            return factor * underFactor;
        }

        return factor;
    }

    /// <summary>
    /// Averages separate core-clock and memory-clock factors, each built like the CPU factor with
    /// the card's silicon lottery and the +1 divisor guard.
    /// </summary>
    private float GetGPUOverClockFactor(PartInstance gpuPart)
    {
        PartDescGPU partDescGPU = gpuPart.GetPart() as PartDescGPU;
        BiosConfig biosConfig = GetBiosConfig();
        float coreClockFactor = (float)((float)biosConfig.m_gpuClock - partDescGPU.m_coreClockFreq) / ((float)partDescGPU.m_maxCoreClockFreq * gpuPart.GetSiliconLottery() + 1f - (float)partDescGPU.m_coreClockFreq);
        coreClockFactor = GetNonLinearFactor(coreClockFactor, OverclockConstants.s_gpuUnderclockPowerDecrease, OverclockConstants.s_gpuOverclockPowerIncrease);
        float memClockFactor = (float)((float)biosConfig.m_gpuMemClock - partDescGPU.m_memClockFreq) / ((float)partDescGPU.m_maxMemClockFreq * gpuPart.GetSiliconLottery() + 1f - (float)partDescGPU.m_memClockFreq);
        memClockFactor = GetNonLinearFactor(memClockFactor, OverclockConstants.s_gpuUnderclockPowerDecrease, OverclockConstants.s_gpuOverclockPowerIncrease);
        return (coreClockFactor + memClockFactor) / 2f;
    }

    /// <summary>
    /// Maps the overclock factor to a voltage percentage, with 100 as stock. Example:
    /// m_maxVoltageIncrease 20 and factor 0.5 give 110. A null part needs 0.
    /// </summary>
    public float GetGPUVoltageBoostRequired(PartInstance gpuPart)
    {
        if (gpuPart == null)
        {
            return 0f;
        }

        PartDescGPU partDescGPU = gpuPart.GetPart() as PartDescGPU;
        return Mathf.LerpUnclamped(100f, 100 + partDescGPU.m_maxVoltageIncrease, GetGPUOverClockFactor(gpuPart));
    }

    /// <summary>
    /// Ratio of the overclocked temperature to the stock internal load temperature. It is 1.0 at
    /// stock clocks and 0 for a null part.
    /// </summary>
    public float GetGPUOverClockHeatFactor(PartInstance gpuPart)
    {
        if (gpuPart == null)
        {
            return 0f;
        }

        PartDescGPU partDescGPU = gpuPart.GetPart() as PartDescGPU;
        float loadTemp = partDescGPU.GetLoadInternalTemp();
        float overclockedTemp = Mathf.LerpUnclamped(loadTemp, partDescGPU.m_thermalLimit, GetGPUOverClockFactor(gpuPart));
        return overclockedTemp / loadTemp;
    }

    /// <summary>
    /// Returns 1 with a reason when the BIOS CPU or RAM voltage plus its grace is below the
    /// requirement; the CPU check runs first. Otherwise it returns float.MaxValue with NO_SHUTDOWN.
    /// </summary>
    public float GetTimeToFailureUnderCPULoad(out EmergencyShutdownReason r)
    {
        BiosConfig biosConfig = GetBiosConfig();
        if ((float)biosConfig.m_cpuVoltage + OverclockConstants.s_CPUVoltageGrace < GetCPUVoltageRequirement())
        {
            r = EmergencyShutdownReason.CPU_UNDER_VOLTAGE;
            return 1f;
        }

        if ((float)biosConfig.m_RAMVoltage + OverclockConstants.s_RAMVoltageGrace < GetRAMVoltageRequirement())
        {
            r = EmergencyShutdownReason.RAM_UNDER_VOLTAGE;
            return 1f;
        }

        r = EmergencyShutdownReason.NO_SHUTDOWN;
        return float.MaxValue;
    }

    /// <summary>
    /// Returns 2 when the BIOS GPU voltage percent is below any card's requirement. Empty slots
    /// require 0 and cannot trigger it.
    /// </summary>
    public float GetTimeToFailureUnderGPULoad(out EmergencyShutdownReason r)
    {
        BiosConfig biosConfig = GetBiosConfig();
        PartInstance[] gpus = pciSlots;
        foreach (PartInstance gpuPart in gpus)
        {
            if ((float)biosConfig.m_gpuVoltagePercent < GetGPUVoltageBoostRequired(gpuPart))
            {
                r = EmergencyShutdownReason.GPU_UNDER_VOLTAGE;
                return 2f;
            }
        }

        r = EmergencyShutdownReason.NO_SHUTDOWN;
        return float.MaxValue;
    }

    /// <summary>
    /// Pairs each case prefab slot array with its index-aligned save array. GetPartForPrefabSlot
    /// uses the pairs to map a prefab slot to its part.
    /// </summary>
    public IEnumerable<KeyValuePair<Slot[], PartInstance[]>> SlotPairs(Case casePrefab)
    {
        yield return new KeyValuePair<Slot[], PartInstance[]>(casePrefab.storageSlots, storageSlots);
        yield return new KeyValuePair<Slot[], PartInstance[]>(casePrefab.caseFanSlots, caseFanSlots);
        yield return new KeyValuePair<Slot[], PartInstance[]>(casePrefab.radiatorSlots, radiatorSlots);
        yield return new KeyValuePair<Slot[], PartInstance[]>(casePrefab.reservoirSlots, reservoirSlots);
    }

    /// <summary>
    /// Resets the optional-slot flags from the prefab and reallocates the case-side slot arrays at
    /// the prefab sizes, which discards any parts in them.
    /// </summary>
    public void InitForCase(Case casePrefab)
    {
        Slot[] optionalSlots = casePrefab.optionalSlots;
        optionalCaseSlots = new bool[optionalSlots.Length];
        for (int i = 0; i < optionalCaseSlots.Length; i++)
        {
            optionalCaseSlots[i] = optionalSlots[i].GetComponent() != null;
        }

        storageSlots = new PartInstance[casePrefab.storageSlots.Length];
        caseFanSlots = new PartInstance[casePrefab.caseFanSlots.Length];
        radiatorSlots = new PartInstance[casePrefab.radiatorSlots.Length];
        reservoirSlots = new PartInstance[casePrefab.reservoirSlots.Length];
    }

    /// <summary>
    /// Reallocates PCI, RAM and M.2 slots for the board, sizing PCI from whichever prefab
    /// gpuSlotsInCase selects. Existing parts in these arrays are discarded.
    /// </summary>
    public void InitForMB(Case casePrefab, Motherboard mbPrefab)
    {
        pciSlots = new PartInstance[gpuSlotsInCase ? casePrefab.gpuSlots.Length : mbPrefab.gpuSlots.Length];
        ramSlots = new PartInstance[mbPrefab.ramSlots.Length];
        m2Slots = new PartInstance[mbPrefab.m2Slots.Length];
    }

    /// <summary>
    /// Clears whatever the save holds in the given prefab slot, trying slot groups in a fixed order
    /// and stopping at the first match. A null slot does nothing.
    /// </summary>
    public void RemovePartInPrefabSlot(Case prefab, Slot slot)
    {
        if (!slot)
        {
            return;
        }

        // GPU proxy slots carry a one-based order number. Example: slotOrderNumber 2 clears
        // pciSlots[1].
        if (slot.m_slotType == Slot.SlotType.GPU_PROXY)
        {
            if (pciSlots.Length > slot.slotOrderNumber - 1)
            {
                pciSlots[slot.slotOrderNumber - 1] = null;
            }

            return;
        }

        if (RemovePartInPrefabSlot(slot, prefab.caseFanSlots, caseFanSlots))
        {
            return;
        }

        // An optional case slot has no part array. It is marked as removed instead.
        int optionalSlotIndex = Array.IndexOf(prefab.optionalSlots, slot);
        if (optionalSlotIndex != -1)
        {
            optionalCaseSlots[optionalSlotIndex] = false;
            return;
        }

        if (RemovePartInPrefabSlot(slot, prefab.storageSlots, storageSlots))
        {
            return;
        }

        if (RemovePartInPrefabSlot(slot, prefab.radiatorSlots, radiatorSlots))
        {
            return;
        }

        if (RemovePartInPrefabSlot(slot, prefab.reservoirSlots, reservoirSlots))
        {
            return;
        }

        if (RemovePartInPrefabSlot(slot, prefab.gpuSlots, pciSlots))
        {
            return;
        }

        // Both single slots are compared because neither helper's result is used to stop early.
        RemovePartInPrefabSlot(slot, prefab.psuSlot, ref psuID);
        RemovePartInPrefabSlot(slot, prefab.motherboardSlot, ref motherboardID);
    }

    private bool RemovePartInPrefabSlot(Slot slot, Slot[] prefabSlots, PartInstance[] slots)
    {
        int slotIndex = Array.IndexOf(prefabSlots, slot);
        if (slotIndex != -1)
        {
            slots[slotIndex] = null;
            return true;
        }

        return false;
    }

    private bool RemovePartInPrefabSlot(Slot slot, Slot prefabSlot, ref PartInstance saveSlot)
    {
        if (slot == prefabSlot)
        {
            saveSlot = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks each pair in order and returns the first part found for the slot, optionally filtered
    /// by type. COUNT means any type.
    /// </summary>
    public PartInstance GetPartForPrefabSlot(Slot slot, Case casePrefab, KeyValuePair<Slot[], PartInstance[]>[] cachedSlots, PartDesc.Type type = PartDesc.Type.COUNT)
    {
        foreach (KeyValuePair<Slot[], PartInstance[]> slotPair in cachedSlots)
        {
            PartInstance partInstance = GetPartForPrefabSlot(slot, casePrefab, slotPair.Key, slotPair.Value);
            if (partInstance != null && (type == PartDesc.Type.COUNT || partInstance.GetPart().m_type == type))
            {
                return partInstance;
            }
        }

        return null;
    }

    private PartInstance GetPartForPrefabSlot(Slot slot, Case casePrefab, Slot[] prefabSlots, PartInstance[] parts)
    {
        int slotIndex = Array.IndexOf(prefabSlots, slot);
        if (slotIndex != -1)
        {
            return parts[slotIndex];
        }

        return null;
    }

    /// <summary>
    /// Checks bay and M.2 slots by Contains.
    /// </summary>
    public bool ContainsPartInAnyStorageSlot(PartInstance partInstance)
    {
        return storageSlots.Contains(partInstance) || m2Slots.Contains(partInstance);
    }

    /// <summary>
    /// Requires a CPU, some CPU cooler, PSU, motherboard, case, something in the first PCI and
    /// first RAM slot, and at least one bay drive. On failure it logs only when a job description
    /// is given.
    /// </summary>
    public bool HasAllParts(JobDesc desc = null)
    {
        if (cpuID == null || GetCPUCooler() == null || psuID == null || pciSlots[0] == null || ramSlots[0] == null || storageSlots.Count((PartInstance x) => x != null) == 0 || motherboardID == null || caseID == null)
        {
            if (desc != null)
            {
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because we failed to produce a valid PC", desc.m_id, desc.m_type);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks, in order, CPU load temperature against its shutdown temperature, each GPU against
    /// its thermal limit, and peak wattage against the PSU rating. It needs a PSU, which
    /// HasAllParts checks first in IsValidForJob.
    /// </summary>
    public bool IsWithinLimits(JobDesc desc = null)
    {
        if (GetCPULoadInternalTemp() >= GetCPUShutdownTemp())
        {
            if (desc != null)
            {
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because PC would shutdown due to CPU heat: {2}", desc.m_id, desc.m_type, GetCPULoadInternalTemp());
            }

            return false;
        }

        for (int i = 0; i < pciSlots.Length; i++)
        {
            if (pciSlots[i] != null && GetGPULoadInternalTemp(i) >= (pciSlots[i].GetPart() as PartDescGPU).m_thermalLimit)
            {
                if (desc != null)
                {
                    Debug.LogWarningFormat("Discarded a job ({0}:{1}) because PC would shutdown due to GPU heat: {2}", desc.m_id, desc.m_type, GetGPULoadInternalTemp(i));
                }

                return false;
            }
        }

        int wattage = (psuID.GetPart() as PartDescPSU).m_wattage;
        if (GetPeakConsumption() > wattage)
        {
            if (desc != null)
            {
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because PC would shutdown due to wattage: {2} > {3}", desc.m_id, desc.m_type, GetPeakConsumption(), wattage);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Runs the part, limit and connection checks. It then locks parts to the job before asking
    /// SaveLoadSystem whether the PC can be built, and unlocks them if not. On success the parts
    /// stay locked.
    /// </summary>
    public bool IsValidForJob(Job job)
    {
        JobDesc desc = job.GetDesc();
        if (!HasAllParts(desc))
        {
            return false;
        }

        if (!IsWithinLimits(desc))
        {
            return false;
        }

        if (desc != null && !IsFullyConnected())
        {
            Debug.LogWarningFormat("Discarded a job ({0}:{1}) because PC was not fully connected", desc.m_id, desc.m_type);
            return false;
        }

        SaveLoadSystem saveLoadSystem = UnityEngine.Object.FindObjectOfType<SaveLoadSystem>();
        LockPartsToJob(job.GetId());
        if (saveLoadSystem != null && !saveLoadSystem.IsComputerBuildable(this, out var why))
        {
            if (desc != null)
            {
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because {2}", desc.m_id, desc.m_type, why);
            }
            else
            {
                Debug.LogWarningFormat("Discarded a job because {0}", why);
            }

            UnlockPartsFromJob();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Broken parts are left unlocked.
    /// </summary>
    private void LockPartsToJob(int jobID)
    {
        foreach (PartInstance part in GetAllParts())
        {
            if (part != null && !part.IsBroken())
            {
                part.LockToJob(jobID);
            }
        }
    }

    private void UnlockPartsFromJob()
    {
        foreach (PartInstance part in GetAllParts())
        {
            if (part != null)
            {
                part.UnlockJob();
            }
        }
    }

    /// <summary>
    /// Returns parts in after whose instances are not in before. The query is lazy and reads both
    /// saves when enumerated.
    /// </summary>
    public static IEnumerable<PartInstance> GetNewParts(ComputerSave before, ComputerSave after)
    {
        IEnumerable<PartInstance> oldParts = before.GetAllParts();
        return from x in after.GetAllParts()
            where !oldParts.Contains(x)
            select x;
    }

    /// <summary>
    /// Each internal power connector on each card in a motherboard GPU slot must appear, suffixed
    /// with the slot's order number, as an endpoint of some installed cable. It is false without a
    /// motherboard.
    /// </summary>
    private bool IsFullyConnected()
    {
        if (motherboardID == null)
        {
            return false;
        }

        IEnumerable<string> cablePoints = cablesInstalled.SelectMany((CableSave x) => new string[2] { x.m_from, x.m_to });
        Motherboard motherboard = GetMotherboard();
        for (int i = 0; i < motherboard.gpuSlots.Length && i < pciSlots.Length; i++)
        {
            PartInstance partInstance = pciSlots[i];
            if (partInstance == null)
            {
                continue;
            }

            GameObject prefab = PartsDatabase.GetPrefab(partInstance.GetPart());
            PowerConnector[] gpuPowerConnectors = prefab.GetComponentsInChildren<PowerConnector>();
            foreach (PowerConnector powerConnector in gpuPowerConnectors)
            {
                string id = ComponentPC.GetConnectorIdForSlot(powerConnector.id, motherboard.gpuSlots[i].slotOrderNumber);
                if (Cable.IsInternal(powerConnector.id) && !cablePoints.Any((string x) => x == id))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void OnBeforeSerialize()
    {
    }

    /// <summary>
    /// Runs after Unity fills the fields, passing each part field and slot array to
    /// PartInstance.NullIfNull. The last three arrays are checked for null first.
    /// </summary>
    public void OnAfterDeserialize()
    {
        PartInstance.NullIfNull(ref caseID);
        PartInstance.NullIfNull(ref motherboardID);
        PartInstance.NullIfNull(ref cpuID);
        PartInstance.NullIfNull(ref cpuCoolerID);
        PartInstance.NullIfNull(ref psuID);
        PartInstance.NullIfNull(ramSlots);
        PartInstance.NullIfNull(pciSlots);
        PartInstance.NullIfNull(usbSlots);
        PartInstance.NullIfNull(storageSlots);
        PartInstance.NullIfNull(caseFanSlots);
        if (radiatorSlots != null)
        {
            PartInstance.NullIfNull(radiatorSlots);
        }

        if (reservoirSlots != null)
        {
            PartInstance.NullIfNull(reservoirSlots);
        }

        if (m2Slots != null)
        {
            PartInstance.NullIfNull(m2Slots);
        }
    }

    /// <summary>
    /// Applies when major ≤ 1 and minor ≤ 5 together. Example: 1.5 and 0.3 qualify, while 1.6 and
    /// 0.9 do not.
    /// </summary>
    public void FixNewVersions(int mayor, int minor)
    {
        if (mayor <= 1 && minor <= 5)
        {
            Motherboard motherboard = GetMotherboard();
            if (motherboard != null)
            {
                FixSlotLayoutChanges(motherboard.m2Slots, PartDesc.Type.M2);
            }
        }
    }

    private Motherboard GetMotherboard()
    {
        Motherboard result = null;
        if (motherboardID != null)
        {
            GameObject prefab = PartsDatabase.GetPrefab(motherboardID.GetPart());
            if (prefab != null)
            {
                result = prefab.GetComponent<Motherboard>();
            }
        }

        return result;
    }

    /// <summary>
    /// In career mode with a job, unlocks job parts of this type from the inventory that fit none
    /// of the free slots. Exceptions are caught and logged so loading continues.
    /// </summary>
    private void FixSlotLayoutChanges(Slot[] slots, PartDesc.Type partType)
    {
        try
        {
            if (GameController.Get().m_gameMode == GameMode.CAREER && m_status.jobID != 0)
            {
                PartInstance[] jobPartsInInventory = CareerStatus.Get().GetJobPartsInInventory(m_status.jobID, partType);
                // Free means a non-null slot whose GetComponent() returns null.
                Slot[] freeSlots = slots.Where((Slot x) => x && x.GetComponent() == null).ToArray();
                for (int i = 0; i < jobPartsInInventory.Length; i++)
                {
                    bool fits = false;
                    for (int j = 0; j < freeSlots.Length; j++)
                    {
                        if (freeSlots[j].FitsSlot(jobPartsInInventory[i].GetPart()))
                        {
                            fits = true;
                            break;
                        }
                    }

                    if (!fits)
                    {
                        jobPartsInInventory[i].UnlockJob();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogErrorFormat("Failed to fix M2 slot layout changes for this savefile: {0}", ex.Message);
        }
    }

    /// <summary>
    /// Older-format fixes run before app-version fixes.
    /// </summary>
    public void FixForAllVersions(SaveGameHeader header)
    {
        FixOldVersions(header.m_version);
        FixNewVersions(header.m_appVersionMajor, header.m_appVersionMinor);
    }

    /// <summary>
    /// Upgrades data saved under older formats: rewrites cable ids for version below 3, corrects
    /// job locks on the motherboard, replaces null arrays with empty ones, runs per-part fixes, and
    /// trims programs, pipes and the scan flag. It needs GameController and, for jobs,
    /// CareerStatus.
    /// </summary>
    public void FixOldVersions(int version)
    {
        if (version < 3)
        {
            // Cables ending at one fixed id get their origin set to another fixed id. Cables
            // starting at that id move to the first id in Cable.genericIds[2] not already used as
            // an origin.
            for (int i = 0; i < cablesInstalled.Length; i++)
            {
                CableSave cable = cablesInstalled[i];
                if (cable.m_to == "012")
                {
                    cable.m_from = "116";
                }
                else if (cable.m_from == "116")
                {
                    string[] genericIds = Cable.genericIds[2];
                    for (int j = 0; j < genericIds.Length; j++)
                    {
                        string pcid = genericIds[j];
                        if (!cablesInstalled.Any((CableSave x) => x.m_from == pcid))
                        {
                            cable.m_from = pcid;
                            break;
                        }
                    }
                }

                // CableSave is a struct, so the edited copy must be stored back.
                cablesInstalled[i] = cable;
            }
        }

        if (m_status.jobID != 0)
        {
            if (motherboardID != null)
            {
                bool unlockMotherboard = false;
                // With a CPU installed, the motherboard unlocks when that CPU has no job. Without
                // one, it unlocks when no job CPU remains in the inventory.
                unlockMotherboard = ((!(cpuID == null)) ? (cpuID.GetJobId() == 0) : (!CareerStatus.Get().GetInventory().Any((PartInstance x) => x.GetPart().m_type == PartDesc.Type.CPU && x.GetJobId() == m_status.jobID)));
                if (unlockMotherboard)
                {
                    motherboardID.UnlockJob();
                }
            }
            else
            {
                // With no motherboard installed, the job's motherboard in the inventory unlocks
                // when the inventory has no job CPU.
                PartInstance partInstance = CareerStatus.Get().GetInventory().FirstOrDefault((PartInstance x) => x.GetPart().m_type == PartDesc.Type.MOTHERBOARD && x.GetJobId() == m_status.jobID);
                if (partInstance != null && !CareerStatus.Get().GetInventory().Any((PartInstance x) => x.GetPart().m_type == PartDesc.Type.CPU && x.GetJobId() == m_status.jobID))
                {
                    partInstance.UnlockJob();
                }
            }
        }

        // Older saves may lack these arrays. Empty arrays let later code iterate them.
        if (radiatorSlots == null)
        {
            radiatorSlots = new PartInstance[0];
        }

        if (reservoirSlots == null)
        {
            reservoirSlots = new PartInstance[0];
        }

        if (m2Slots == null)
        {
            m2Slots = new PartInstance[0];
        }

        // GetAllParts needs the arrays made non-null just above.
        foreach (PartInstance part in GetAllParts())
        {
            part.FixForVersion(version);
        }

        if (GameController.Get().m_gameMode == GameMode.FREEBUILD && m_software != null && m_software.m_programs != null)
        {
            m_software.m_programs = m_software.m_programs.Where((string x) => x != "PCBAY").ToArray();
        }

        // Pipes starting at an AIO liquid cooler are kept only if that cooler is still in a
        // radiator slot.
        if (pipesInstalled != null)
        {
            pipesInstalled = pipesInstalled.Where((WaterPipeSave pipe) => pipe.m_from.m_component.GetPart().m_type != PartDesc.Type.LIQUID_COOLER || radiatorSlots.Contains(pipe.m_from.m_component)).ToArray();
        }

        // Saves before version 9 kept the scan flag on the status; it moves to the boot drive's
        // software.
        if (version < 9)
        {
            PartInstance bootDrive = GetBiosConfig().GetBootDrive();
            if (bootDrive != null && bootDrive.m_software != null)
            {
                bootDrive.m_software.m_needsScan = m_status.needsScan;
            }
        }
    }

    /// <summary>
    /// Replaces the boot drive's software with one program entry. A boot drive must exist.
    /// </summary>
    public void InstallOS()
    {
        ComputerSoftware computerSoftware = new ComputerSoftware();
        computerSoftware.m_programs = new string[1] { "ADDPROGRAM" };
        GetBiosConfig().GetBootDrive().m_software = computerSoftware;
    }

    /// <summary>
    /// Appends 0 to 9 extra user file names; Random.Range's upper bound is exclusive for ints.
    /// Duplicate names are regenerated until unique. It does nothing without software.
    /// </summary>
    public void InstallRandomUserFiles()
    {
        ComputerSoftware software = m_software;
        if (software != null)
        {
            int extraFileCount = UnityEngine.Random.Range(0, 10);
            int fileIndex = software.m_programs.Length;
            Array.Resize(ref software.m_programs, fileIndex + extraFileCount);
            while (fileIndex < software.m_programs.Length)
            {
                string userFile = OS.GenerateRandomUserFile();
                if (!software.m_programs.Contains(userFile))
                {
                    software.m_programs[fileIndex] = userFile;
                    fileIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Logs and returns true when SaveLoadSystem finds collisions in this build. It returns false
    /// when no SaveLoadSystem exists.
    /// </summary>
    public bool PhysicalComputerHasCollisions(JobDesc desc)
    {
        bool result = false;
        SaveLoadSystem saveLoadSystem = UnityEngine.Object.FindObjectOfType<SaveLoadSystem>();
        if (saveLoadSystem != null)
        {
            result = saveLoadSystem.PhysicComputerHasCollisions(this);
            if (result)
            {
                Debug.LogWarningFormat("Discarded a job ({0}:{1}) because the start PC has collisions.", desc.m_id, desc.m_type);
            }
        }

        return result;
    }
}
