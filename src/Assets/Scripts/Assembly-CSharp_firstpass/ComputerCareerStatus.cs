/*
 * Serializable per-computer job flags; OnChangePart clears the boot, benchmark and OCCT results so
 * they have to be earned again after a part swap.
 */
using System;

[Serializable]
public class ComputerCareerStatus
{
    public int jobID;
    public bool bootedToOS = false;
    public int lastBenchMark;
    public bool benchMarkIsCurrent;
    public bool ranBenchMark;
    public bool ranOCCT;
    public bool needsScan = false;
    public bool inDelivery = false;

    public void OnChangePart()
    {
        bootedToOS = false;
        ranBenchMark = false;
        ranOCCT = false;
        benchMarkIsCurrent = false;
    }
}
