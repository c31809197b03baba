/*
 * Sets up free-build mode. When resetting, it first raises RaiseResetConfigure so listeners can
 * clear the workbench. It then switches the game mode, builds every furniture slot and loads the
 * prebuilt computers named in m_computers onto the bench slots in order. Finally it stops the
 * tutorial, hides the player status object and enables input.
 */
using System;
using UnityEngine;
using PCBS;

public class FreebuildConfig : MonoBehaviour
{
    public event EventHandler RaiseResetConfigure;
    public string[] m_computers;

    public FreebuildConfig()
    {
    }

    void Start()
    {
    }

    public void Configure(bool isReset = false)
    {
        // The reset event fires before anything is reloaded, so listeners clear the bench before
        // the new computers arrive.
        if (isReset)
        {
            // we need to clear any items off the workbench
            if (RaiseResetConfigure != null)
                RaiseResetConfigure(this, EventArgs.Empty);
        }

        GameController.Get().m_gameMode = GameMode.FREEBUILD;

        //build out all furniture
        foreach (var furn in WorkshopController.Get().slsys.furnitureSlots)
        {
            furn.DoBuild();
        }
        LoadComputers();
        StartAfterLoad();

        PCBSInput.m_isInputEnabled = true;
    }

    public void LoadComputers()
    {
        WorkshopController controller = WorkshopController.Get();

        // Names beyond the number of bench slots are skipped. For example, five names with three
        // slots load only the first three.
        for (int i = 0; i < m_computers.Length; i++)
        {
            if (i < controller.slsys.benchSlots.Length)
            {
                var workBenchSlot = controller.slsys.benchSlots[i];
                var computerSave = CareerDesc.GetPreBuild(m_computers[i]).GenerateComputer();
                controller.slsys.LoadComputerToSlot(computerSave, workBenchSlot, true);
            }
        }
    }

    public void StartAfterLoad()
    {
        //skip intro
        GameController.Get().StopTutorial();

        //turn off player status
        UnityEngine.Object.FindObjectOfType<PlayerStatus>().gameObject.SetActive(false);
    }
}
