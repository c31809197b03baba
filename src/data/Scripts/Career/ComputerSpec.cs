/*
 * ImportProp reads one row cell by cell, looking part ids up in PartsDatabase. Each
 * GenerateComputer call then builds a fresh ComputerSave with new part instances. Generation sets
 * the core parts, lays out slots from the case and motherboard prefabs, and puts case fans in
 * their named slots. It packs reservoir, radiator, GPUs, storage and RAM into slots in column
 * order and gives every part the one filth value. Finally it installs the operating system when a
 * wallpaper and a boot drive exist, and finishes the save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A prebuilt computer, one row of the prebuild table. The columns follow the order in which PCBuilder copies a
// computer to the clipboard: Case, PSU, Motherboard, CPU, CPU Cooler, GPUs In Case, GPU 1-2, Storage 1-4, RAM 1-8,
// Case Fan 1-7 (each "part:slot"), Radiator, Reservoir, Pipe, Pipe Connector, Coolant, Cable, Filth,
// Thermal Paste, Wallpaper. A computer with a wallpaper has its operating system installed.
public class ComputerSpec : HTMLTableReadable
{
    /// <summary>
    /// A case fan with the slot number given after its colon; fans go to that slot, not to the next
    /// free one.
    /// </summary>
    public class PartDescWithSlot
    {
        public PartDesc m_desc;
        public int m_explicitSlot;
    }

    /// <summary>
    /// The number of columns in each numbered group and the size of its array: RAM 1 to RAM 8 fill
    /// m_ram[0] to m_ram[7], and RAM 9 is rejected as unknown.
    /// </summary>
    private const int s_numberGPUs = 2;
    private const int s_numberStorage = 4;
    private const int s_numberRAM = 8;
    private const int s_numberCaseFans = 7;

    private PartDesc m_case;
    private PartDesc m_psu;
    private PartDesc m_motherboard;
    private PartDesc m_cpu;
    private PartDesc m_cpuCooler;
    private bool m_gpuSlotsInCase;
    private PartDesc[] m_gpus = new PartDesc[s_numberGPUs];
    private PartDesc[] m_storage = new PartDesc[s_numberStorage];
    private PartDesc[] m_ram = new PartDesc[s_numberRAM];
    private PartDescWithSlot[] m_caseFans = new PartDescWithSlot[s_numberCaseFans];
    private PartDesc m_radiator;
    private PartDesc m_reservoir;
    /// <summary>
    /// Empty means none; GenerateComputer passes it on as null.
    /// </summary>
    private string m_pipeId = string.Empty;
    private string m_pipeConnectorId = string.Empty;
    private string m_coolantId = string.Empty;
    private string m_cableId = string.Empty;
    private float m_filth;
    private bool m_thermalPasteApplied;

    public string m_wallpaper = string.Empty;

    public bool ImportProp(string name, string value, GetString errorStack)
    {
        int index;
        switch (name)
        {
            case "Id":                  break;
            case "Case":                m_case = GetPart(value, errorStack); break;
            case "PSU":                 m_psu = GetPart(value, errorStack); break;
            case "Motherboard":         m_motherboard = GetPart(value, errorStack); break;
            case "CPU":                 m_cpu = GetPart(value, errorStack); break;
            case "CPU Cooler":          m_cpuCooler = GetPart(value, errorStack); break;
            // An empty cell reads as false without reaching the bool parser.
            case "GPUs In Case":        m_gpuSlotsInCase = value != string.Empty && HTMLTableReader.GetBoolFromString(errorStack, value); break;
            case "Radiator":            m_radiator = GetPart(value, errorStack); break;
            case "Reservoir":           m_reservoir = GetPart(value, errorStack); break;
            case "Pipe":                m_pipeId = value; break;
            case "Pipe Connector":      m_pipeConnectorId = value; break;
            case "Coolant":             m_coolantId = value; break;
            case "Cable":               m_cableId = value; break;
            case "Filth":               m_filth = HTMLTableReader.GetFloatFromString(errorStack, value); break;
            case "Thermal Paste":       m_thermalPasteApplied = value != string.Empty && HTMLTableReader.GetBoolFromString(errorStack, value); break;
            case "Wallpaper":           m_wallpaper = value; break;
            default:
                // Numbered columns are matched by prefix; a name with no known prefix, or with a
                // number out of range, returns false.
                if (TryGetIndex(name, "GPU ", s_numberGPUs, out index))
                {
                    m_gpus[index] = GetPart(value, errorStack);
                }
                else if (TryGetIndex(name, "Storage ", s_numberStorage, out index))
                {
                    m_storage[index] = GetPart(value, errorStack);
                }
                else if (TryGetIndex(name, "RAM ", s_numberRAM, out index))
                {
                    m_ram[index] = GetPart(value, errorStack);
                }
                else if (TryGetIndex(name, "Case Fan ", s_numberCaseFans, out index))
                {
                    m_caseFans[index] = GetPartWithSlot(value, errorStack);
                }
                else
                {
                    return false;
                }
                break;
        }
        return true;
    }

    private static bool TryGetIndex(string name, string prefix, int count, out int index)
    {
        index = -1;
        // The number is 1-based: "Storage 3" gives index 2, while "Storage 0" or "Storage x"
        // fails.
        if (!name.StartsWith(prefix) || !int.TryParse(name.Substring(prefix.Length), out index))
        {
            return false;
        }
        --index;
        return index >= 0 && index < count;
    }

    private static PartDesc GetPart(string value, GetString errorStack)
    {
        return value == string.Empty ? null : PartsDatabase.GetDesc(value, errorStack);
    }

    private static PartDescWithSlot GetPartWithSlot(string value, GetString errorStack)
    {
        if (value == string.Empty)
        {
            return null;
        }
        // The last colon splits part from slot, so "a:b:3" gives part id "a:b" and slot 3; a value
        // with no colon is logged and dropped.
        int colon = value.LastIndexOf(':');
        if (colon == -1)
        {
            Debug.LogErrorFormat("Case fan '{0}' has no slot (part:slot) in {1}", value, errorStack());
            return null;
        }
        PartDesc desc = GetPart(value.Substring(0, colon), errorStack);
        if (desc == null)
        {
            return null;
        }
        PartDescWithSlot part = new PartDescWithSlot();
        part.m_desc = desc;
        // The slot is checked against the case only in GenerateComputer.
        part.m_explicitSlot = HTMLTableReader.GetIntFromString(errorStack, value.Substring(colon + 1));
        return part;
    }

    private static PartInstance CreatePart(PartDesc desc)
    {
        return desc == null ? null : new PartInstance(desc.m_id);
    }

    private static void Fill(PartInstance[] slots, IEnumerable<PartDesc> parts)
    {
        int slot = 0;
        // Packs the non-null parts into slots from index 0 in column order, so a lone GPU 2 lands
        // in the first PCI slot; the first part with no slot left is logged, and it and all later
        // ones are dropped.
        foreach (PartDesc desc in parts.Where(x => x != null))
        {
            if (slot >= slots.Length)
            {
                Debug.LogWarningFormat("No slot left for {0} in a prebuild", desc.m_id);
                return;
            }
            slots[slot++] = CreatePart(desc);
        }
    }

    public ComputerSave GenerateComputer()
    {
        ComputerSave comp = new ComputerSave();
        comp.caseID = CreatePart(m_case);
        comp.psuID = CreatePart(m_psu);
        comp.motherboardID = CreatePart(m_motherboard);
        comp.cpuID = CreatePart(m_cpu);
        comp.cpuCoolerID = CreatePart(m_cpuCooler);
        comp.gpuSlotsInCase = m_gpuSlotsInCase;
        comp.thermalPasteApplied = m_thermalPasteApplied;
        comp.defaultPipeId = m_pipeId == string.Empty ? null : m_pipeId;
        comp.defaultPipeConnectorId = m_pipeConnectorId == string.Empty ? null : m_pipeConnectorId;
        comp.defaultCoolantId = m_coolantId == string.Empty ? null : m_coolantId;
        comp.defaultCableId = m_cableId == string.Empty ? null : m_cableId;

        // Without a case, fans, cooling, GPUs, storage and RAM are not placed, even if their
        // columns are filled.
        if (m_case != null)
        {
            Case casePrefab = PartsDatabase.GetPrefab(m_case).GetComponent<Case>();
            comp.InitForCase(casePrefab);
            if (m_motherboard != null)
            {
                Motherboard mbPrefab = PartsDatabase.GetPrefab(m_motherboard).GetComponent<Motherboard>();
                comp.InitForMB(casePrefab, mbPrefab);
            }

            foreach (PartDescWithSlot fan in m_caseFans.Where(x => x != null))
            {
                // The slot number is used directly as the index; one outside caseFanSlots is
                // logged and skipped, and a later fan with the same slot replaces the earlier one.
                if (fan.m_explicitSlot >= 0 && fan.m_explicitSlot < comp.caseFanSlots.Length)
                {
                    comp.caseFanSlots[fan.m_explicitSlot] = CreatePart(fan.m_desc);
                }
                else
                {
                    Debug.LogWarningFormat("Case fan slot {0} doesn't exist in {1}", fan.m_explicitSlot, m_case.m_id);
                }
            }
            // The single reservoir goes to the first reservoir slot, or is logged and dropped when
            // there are none.
            Fill(comp.reservoirSlots, new PartDesc[] { m_reservoir });
            // A false result from InstallWaterCooler only logs a warning, and generation goes on.
            if (m_radiator != null && !comp.InstallWaterCooler(CreatePart(m_radiator), casePrefab))
            {
                Debug.LogWarningFormat("No room for radiator {0} in {1}", m_radiator.m_id, m_case.m_id);
            }
            Fill(comp.pciSlots, m_gpus);
            // Storage is split by type: M.2 drives pack into m2Slots, and all others into
            // storageSlots.
            Fill(comp.storageSlots, m_storage.Where(x => x != null && x.m_type != PartDesc.Type.M2));
            Fill(comp.m2Slots, m_storage.Where(x => x != null && x.m_type == PartDesc.Type.M2));
            Fill(comp.ramSlots, m_ram);
        }

        foreach (PartInstance part in comp.GetAllParts())
        {
            part.SetFilth(m_filth);
        }

        if (m_wallpaper != string.Empty)
        {
            SetSoftware(comp);
        }

        comp.FinishLoop();
        comp.Finish();
        return comp;
    }

    public void SetSoftware(ComputerSave comp)
    {
        // With no boot drive, neither the operating system nor the wallpaper is set, so a
        // wallpaper column alone installs nothing.
        if (comp.GetBiosConfig().GetBootDrive() == null)
        {
            return;
        }
        comp.InstallOS();
        comp.m_software.m_wallpaper = m_wallpaper;
    }
}
