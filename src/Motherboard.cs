/*
 * Models a motherboard. In Awake it finds its CPU and cooler slots, caches its RAM, PCI, USB and
 * M.2 slots, adds a ComputerSim, and ties its GPU slots to those of the enclosing Case. TurnOn
 * powers the board and its installed parts only when the main power cable is connected, the board
 * isn't broken and the case agrees to power on. It then starts the sim when the board is on a
 * bench and turns on workstation peripherals. TurnOff powers everything down whenever a case is
 * present. Update spreads thermal paste once a real cooler sits over a real CPU with paste
 * applied.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Motherboard : MonoBehaviour
{
    public PowerConnector mainPowerCable;
    public PowerConnector cpuPowerCable;

    public Slot cpuSlot { get; private set; }
    public Slot cpuCoolerSlot { get; private set; }

    [HideInInspector] public ComputerSim m_sim;

    // These are cached in Awake since they won't change after that
    private Slot[] cachedRAMSlots;
    private Slot[] cachedGPUSlots;
    private Slot[] cachedUSBSlots;
    private Slot[] cachedM2Slots;
    private bool cachedSlots;
    /// <summary>
    /// Before Awake sets cachedSlots, these properties query the children on each call. Awake fills
    /// the caches by calling them while the flag is false, so afterwards they return fixed arrays
    /// and slots added later are not seen.
    /// </summary>
    public Slot[] ramSlots { get { return !cachedSlots ? GetComponentsInChildren<Slot>().Where(x => x.m_slotType == Slot.SlotType.RAM).ToArray() : cachedRAMSlots; } }
    public Slot[] gpuSlots { get { return !cachedSlots ? GetComponentsInChildren<Slot>().Where(x => x.m_slotType == Slot.SlotType.PCI).ToArray() : cachedGPUSlots; } }
    public Slot[] usbSlots { get { return !cachedSlots ? GetComponentsInChildren<Slot>().Where(x => x.m_slotType == Slot.SlotType.USB).ToArray() : cachedUSBSlots; } }
    public Slot[] m2Slots { get { return !cachedSlots ? GetComponentsInChildren<Slot>().Where(x => x.m_slotType == Slot.SlotType.M2).ToArray() : cachedM2Slots; } }
    private bool computerRunning;
    private Case caseInstalledIn;

    void Awake()
    {
        var slotBlockers = GetComponentsInChildren<Slot>();
        // First() throws if there is no CPU or CPU_COOLER slot, so the board must have both.
        cpuSlot = slotBlockers.Where(x => x.m_slotType == Slot.SlotType.CPU).First();
        cpuCoolerSlot = slotBlockers.Where(x => x.m_slotType == Slot.SlotType.CPU_COOLER).First();

        // Adds a fresh ComputerSim to this object on every Awake.
        m_sim = gameObject.AddComponent<ComputerSim>();
        cachedRAMSlots = ramSlots;
        cachedGPUSlots = gpuSlots;
        cachedUSBSlots = usbSlots;
        cachedM2Slots = m2Slots;
        // Caching happens before any GPU slot is deactivated below, so gpuSlots still lists those
        // slots.
        cachedSlots = true;

        caseInstalledIn = GetComponentInParent<Case>();
        if (caseInstalledIn)
        {
            if (caseInstalledIn.m_disallowMotherboardGPUSlots)
            {
                // e.g. mITX case, disable any GPU slots on the motherboard
                foreach (var gpuSlot in gpuSlots)
                {
                    gpuSlot.gameObject.SetActive(false);
                }
            }
            else if (caseInstalledIn.gpuSlots.Length > 0)
            {
                // Add a bi-directional blocker between case and motherboard GPU slots
                foreach (var gpuSlot in gpuSlots)
                {
                    gpuSlot.blockedBy.AddRange(caseInstalledIn.gpuSlots);
                }
                foreach (var gpuSlot in caseInstalledIn.gpuSlots)
                {
                    // Null entries are dropped from each case slot's list before the board's slots
                    // are added.
                    gpuSlot.blockedBy.RemoveAll(x => x == null);
                    gpuSlot.blockedBy.AddRange(gpuSlots);
                }
            }
        }
    }

    private void Update()
    {
        // ugh sigh, this could happen on too many things changing e.g. when computer boots,
        // but there's no event handling and on/off state has been complex enough
        // doing it here is the safest way to handle it
        if (cpuCoolerSlot && cpuCoolerSlot.GetComponent() && !cpuCoolerSlot.GetComponent().m_isPlaceholder &&
            cpuSlot.transform.childCount > 0 && !cpuSlot.transform.GetChild(0).GetComponent<ComponentPC>().m_isPlaceholder &&
            cpuSlot.transform.GetChild(0).GetComponent<CPU>().IsThermalPasteApplied())
        {
            cpuSlot.transform.GetChild(0).GetComponent<CPU>().SpreadThermalPaste();
        }
    }

    public void TurnOn()
    {
        ComponentPC pc = GetComponent<ComponentPC>();
        // caseInstalledIn is dereferenced without a check, so TurnOn requires the board to be
        // inside a Case. Because of short-circuit evaluation, PowerOn is only called once the
        // cable and broken checks pass.
        if (mainPowerCable.IsConnected() && !pc.GetPartInstance().IsBroken() && caseInstalledIn.PowerOn())
        {
            pc.SetPowered(true);

            // Slot.GetComponent() yields the slot's ComponentPC. The cooler and GPUs also need
            // IsConnected(), while RAM, USB, M.2 and the CPU are powered whenever present.
            ComponentPC cooler = cpuCoolerSlot.GetComponent();
            if (cooler && cooler.IsConnected())
            {
                cooler.SetPowered(true);
            }

            foreach (var ramSlot in ramSlots)
            {
                if (ramSlot.GetComponent())
                {
                    ramSlot.GetComponent().SetPowered(true);
                }
            }

            foreach (var usbSlot in usbSlots)
            {
                if (usbSlot.GetComponent())
                {
                    usbSlot.GetComponent().SetPowered(true);
                }
            }

            foreach (var m2Slot in m2Slots)
            {
                if (m2Slot.GetComponent())
                {
                    m2Slot.GetComponent().SetPowered(true);
                }
            }

            foreach (var gpuSlot in gpuSlots)
            {
                ComponentPC gpu = gpuSlot.GetComponent();
                if (gpu && gpu.IsConnected())
                {
                    gpu.SetPowered(true);
                }
            }

            if (cpuSlot.GetComponent())
            {
                cpuSlot.GetComponent().SetPowered(true);
            }

            // The sim starts only when the board sits in a BenchSlot; otherwise the computer is
            // still marked running, but without the sim.
            BenchSlot benchSlot = GetComponentInParent<BenchSlot>();
            if (benchSlot)
            {
                benchSlot.updateStatus = true;
                m_sim.TurnOn(caseInstalledIn, GetComponentInParent<BenchSlot>().GetComputer());
            }

            computerRunning = true;
            WorkStation workStation = caseInstalledIn.GetComponentInParent<WorkStation>();
            if (workStation)
            {
                foreach(PeripheralSlot perif in workStation.m_peripheralSlots)
                {
                    if(perif != null)
                        perif.TurnPerifOn();
                }
            }

            // Achievements are notified only after everything else has been powered.
            Achievements.OnTurnOnPC(caseInstalledIn, caseInstalledIn.m_computer);
        }
    }

    public void TurnOff()
    {
        // Without a case nothing is done, not even powering the board down.
        if (!caseInstalledIn)
        {
            return;
        }

        caseInstalledIn.PowerOff();

        GetComponent<ComponentPC>().SetPowered(false);

        // Unlike TurnOn, parts are powered off without checking their connections.
        ComponentPC cooler = cpuCoolerSlot.GetComponent();
        if (cooler)
        {
            cooler.SetPowered(false);
        }

        foreach (var ramSlot in ramSlots)
        {
            if (ramSlot.GetComponent())
            {
                ramSlot.GetComponent().SetPowered(false);
            }
        }

        if (cpuSlot.GetComponent())
        {
            cpuSlot.GetComponent().SetPowered(false);
        }

        foreach (var usbSlot in usbSlots)
        {
            if (usbSlot.GetComponent())
            {
                usbSlot.GetComponent().SetPowered(false);
            }
        }

        foreach (var m2Slot in m2Slots)
        {
            if (m2Slot.GetComponent())
            {
                m2Slot.GetComponent().SetPowered(false);
            }
        }

        foreach (var gpuSlot in gpuSlots)
        {
            ComponentPC gpu = gpuSlot.GetComponent();
            if (gpu)
            {
                gpu.SetPowered(false);
            }
        }

        // The sim is turned off whether or not TurnOn started it.
        m_sim.TurnOff();
        computerRunning = false;

        WorkStation workStation = caseInstalledIn.GetComponentInParent<WorkStation>();
        if (workStation)
        {
            foreach (PeripheralSlot perif in workStation.m_peripheralSlots)
            {
                if (perif != null)
                    perif.TurnPerifOff();
            }
        }
    }

    public bool GetComputerRunning()
    {
        // TurnOn sets this flag when it succeeds, and TurnOff clears it.
        return computerRunning;
    }
}
