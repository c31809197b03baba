/*
 * Builds a grid of live hardware readouts: one temperature row per CPU core, one per powered PCI
 * card, then current and maximum wattage. Rows fill the containers in order and move on to the
 * next container once the current one holds the computed per-column count.
 */
using System.Linq;
using UnityEngine;

public class HWMonitor : MonoBehaviour
{
    public HWInfoRow m_rowPrefab;
    public Transform[] m_rowContainer;

    int m_countersPerColumn;
    int m_column;

    private void Start()
    {
        ComputerSave computer = GetComponentInParent<VirtualComputer>().GetComputer();
        ComputerSim computerSim = GetComponentInParent<VirtualComputer>().GetComputerSim();

        PartDescCPU cpu = computer.cpuID.GetPart() as PartDescCPU;

        // Above five counters the rows are split over three columns, and (n + 2) / 3 rounds up.
        // For example 4 cores, 1 card and 3 give 8 counters, which makes 3 per column.
        m_countersPerColumn = cpu.m_cores + computer.pciSlots.Count(x => x != null && x.IsPowered()) + 3;

        if (m_countersPerColumn > 5)
        {
            m_countersPerColumn = (m_countersPerColumn + 2) / 3;
        }

        for (int i = 0; i < cpu.m_cores; ++i)
        {
            AddRow(string.Format("HWInfo/Core".Localized(), i), () => computerSim.GetCpuInternalTemp().ToCelsius());
        }

        int coreID = 0;

        foreach (PartInstance part in computer.pciSlots)
        {
            if (part != null && part.IsPowered())
            {
                // Copies the index so each row's lambda keeps its own card number, counting
                // powered cards only.
                int thisGpuId = coreID;

                AddRow("HWInfo/GPUTemp".Localized(), () => computerSim.GetGpuInternalTemp(thisGpuId).ToCelsius());
                ++coreID;
            }
        }

        AddRow("HWInfo/Wattage".Localized(), () => ((int)computerSim.GetWattage()).ToWattage());
        AddRow("HWInfo/MaxWattage".Localized(), () => (computer.psuID.GetPart() as PartDescPSU).m_wattage.ToWattage());
    }

    void AddRow(string name, System.Func<string> value)
    {
        // Rows beyond the last container are dropped.
        if (m_column >= m_rowContainer.Length)
        {
            return;
        }

        HWInfoRow row = Instantiate(m_rowPrefab, m_rowContainer[m_column]);

        row.Init(name, value);

        if (m_rowContainer[m_column].childCount >= m_countersPerColumn)
        {
            ++m_column;
        }
    }
}
