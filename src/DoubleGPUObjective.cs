/*
 * Asks for two working graphics cards. For random jobs it puts a second GPU into the finished
 * build, and the test counts active GPUs of either cooling kind.
 */
using System.Linq;

[System.Serializable]
public class DoubleGPUObjective : Objective
{
	public DoubleGPUObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {

    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        UnlockReplaceableParts(save, new PartDesc.Type[] { 
            PartDesc.Type.GPU
        });
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        // Air-cooled GPUs are looked for first, then water-cooled ones.
        PartInstance gpu = RandomJobComputer.GetPart(finish, PartDesc.Type.GPU);
        if (gpu == null)
        {
            gpu = RandomJobComputer.GetPart(finish, PartDesc.Type.WATER_COOLED_GPU);
        }

        // With no GPU part, or fewer than two PCI slots, the first PCI slot of finish is cleared
        // and nothing is added.
        if ((gpu == null) || (finish.pciSlots.Length < 2))
        {
            finish.pciSlots[0] = null;
            return;
        }

        finish.pciSlots[1] = gpu;
    }

    public override string GetTagContents(Job job)
    {
        return string.Empty;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // Needs at least two active GPUs, counting plain and water-cooled ones together.
        return save.GetAllParts().Count(x => (x != null) && (x.GetPart().m_type == PartDesc.Type.GPU || x.GetPart().m_type == PartDesc.Type.WATER_COOLED_GPU) &&
            x.IsActive()) > 1;
    }
}
