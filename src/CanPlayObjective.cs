/*
 * Sets up a job goal that the computer can run a given program, either a game or a plain
 * application. For random jobs it first upgrades the finished build until it meets the program's
 * requirements. It then copies the key parts into the starting build and downgrades a chosen
 * number of part types there. This leaves the player a known set of parts to replace. The
 * program's requirement data also supplies the tag and suffix text, and it decides the final test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class CanPlayObjective : Objective
{
    private string m_program;
    private int m_numberToReplace;

	public CanPlayObjective(ObjectiveDesc desc, Job forJob) : base (desc)
    {
        // When no program is given, one is drawn at random from those whose kudos unlock the
        // player has reached.
        m_program = desc.GetSingleParam(forJob, ref m_invalid);

        if (string.IsNullOrEmpty(m_program))
        {
            int kudos = CareerStatus.Get().GetKudos();
            KeyValuePair<string, ProgramRequirementsDesc> req = CareerDesc.GetProgramRequirements().Where(
                x => kudos >= x.Value.m_kudosUnlock).ChooseRandom();
            m_program = req.Key;
        }

        // Programs that are not games switch this objective to the CAN_RUN type.
        if (!CareerDesc.GetProgramRequirements()[m_program].m_isGame)
        {
            m_type = Objective.Type.CAN_RUN;
        }

        // Target values below 1 are raised to 1, so at least one part type is always picked for
        // downgrading.
        m_numberToReplace = Mathf.Max(1, desc.GetTarget());
    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        UnlockReplaceableParts(save, new PartDesc.Type[] { PartDesc.Type.CPU, PartDesc.Type.GPU, 
            PartDesc.Type.RAM, PartDesc.Type.HDD, PartDesc.Type.SSD, PartDesc.Type.M2 });
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        ProgramRequirementsDesc reqs = CareerDesc.GetProgramRequirements(m_program);
        // If no build can meet the requirements, start and finish are left as they were and only a
        // warning is logged.
        if (!RandomJobComputer.UpgradeToRun(ref finish, reqs))
        {
            Debug.LogWarningFormat("Can't build PC to run {0} yet", m_program);
            return;
        }
        // Start is made to match finish in CPU, first PCI slot, every RAM slot and first storage
        // slot before any downgrade. Parts that are not downgraded are therefore already good
        // enough.
        start.cpuID = finish.cpuID;
        start.pciSlots[0] = finish.pciSlots[0];
        for (int i = 0; i < start.ramSlots.Length; i++)
        {
            start.ramSlots[i] = finish.ramSlots[i];
        }
        start.storageSlots[0] = finish.storageSlots[0];

        List<PartDesc.Type> downgradeTypes;
        // Part types listed in the job's second parameter list take priority; otherwise the choice
        // is among CPU, GPU, RAM and HDD.
        if (m_desc.m_params2.Count > 0)
        {
            downgradeTypes = ChooseRandomTypes(m_numberToReplace, m_desc.m_params2);
        }
        else
        {
            downgradeTypes = ChooseRandomTypes(m_numberToReplace, 
                new PartDesc.Type[] { PartDesc.Type.CPU, PartDesc.Type.GPU, PartDesc.Type.RAM, PartDesc.Type.HDD });
        }

        if (downgradeTypes.Contains(PartDesc.Type.CPU))
        {
            // Motherboard and cooler are copied from finish so the downgraded CPU sits on the same
            // board and cooler the player will keep.
            start.motherboardID = finish.motherboardID;
            start.cpuCoolerID = finish.cpuCoolerID;
            // A null result means no lower part was found, and the start keeps the finish CPU.
            PartInstance cpu = RandomJobComputer.Downgrade(finish.cpuID);
            if (cpu != null)
            {
                start.cpuID = cpu;
            }
        }
        
        if (downgradeTypes.Contains(PartDesc.Type.GPU))
        {
            PartInstance gpu = RandomJobComputer.Downgrade(finish.pciSlots[0]);
            if (gpu != null)
            {
                start.pciSlots[0] = gpu;
            }
        }

        if (downgradeTypes.Contains(PartDesc.Type.RAM))
        {
            // The downgrade is based on the first RAM slot of finish. Every occupied start slot
            // then gets its own new instance of that downgraded part, and empty slots stay empty.
            PartInstance ram = RandomJobComputer.Downgrade(finish.ramSlots[0]);
            if (ram != null)
            {
                for (int i = 0; i < start.ramSlots.Length; i++)
                {
                    if (start.ramSlots[i] != null)
                    {
                        start.ramSlots[i] = new PartInstance(ram.GetPartId());
                    }
                }
            }
        }

        if (downgradeTypes.Contains(PartDesc.Type.HDD))
        {
            PartInstance hdd = RandomJobComputer.Downgrade(finish.storageSlots[0]);
            if (hdd != null)
            {
                start.storageSlots[0] = hdd;
            }
        }
    }

    public override string GetTagContents(Job job)
    {
        ProgramRequirementsDesc reqs = CareerDesc.GetProgramRequirements()[m_program];
        return StringExt.Localized("WillItRun/" + reqs.m_name);
    }

    public override string GetObjectivePostText(Job job)
    {
        ProgramRequirementsDesc reqs = CareerDesc.GetProgramRequirements()[m_program];
        return string.Format(" ({0})", StringExt.Localized("WillItRun/" + reqs.m_type));
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // The program's requirements judge the whole build.
        return CareerDesc.GetProgramRequirements(m_program).Assess(save);
    }
}
