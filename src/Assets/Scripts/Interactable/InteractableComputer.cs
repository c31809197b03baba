/*
 * Gives the workstation's PC its prompts: look at the monitor plus any interactions from an
 * attached monitor slot, or a drop hint when the hands are full. GetInteractions records whether
 * the computer was running, and WhileSelected compares against that record, so the selection
 * reports false once the power state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class InteractableComputer : MonoInteractable
{
    GameController ctrl;

    public GameObject m_pcCamera;

    WorkStation m_workStation;

    bool m_interactable;

    // Use this for initialization
    void Start()
    {
        ctrl = GameController.Get();

        m_workStation = GetComponentInParent<WorkStation>();

        // The camera starts with zero local rotation each time this component starts.
        m_pcCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public override List<WorldInteraction> GetInteractions()
    {
        var interactions = new List<WorldInteraction>();

        // Without a parent WorkStation, the list stays empty and WhileSelected returns false.
        if (m_workStation)
        {
            Motherboard board = m_workStation.GetMotherboard();
            // Snapshot of the running state taken when the prompts are built; WhileSelected
            // compares against it.
            m_interactable = (board && board.GetComputerRunning());

            // If we have motherboard, perform interaction on pc and peripherals. 
            if (WorkshopController.Get().AreHandsFree())
            {
                interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.MONITOR_ACTIVE, WorldInteraction.Control.DEFAULT, () =>
                {
                    ctrl.SetCurrentState(new LookingAtMonitorState(m_pcCamera));
                }));

                // If the student has attached a monitor, let them interface with it here
                PeripheralSlot monitor_slot = m_workStation.GetPeripheralSlot(PartDesc.Type.Monitors);
                if (monitor_slot)
                {
                    interactions.AddRange(monitor_slot.GetInteractions());
                }
            }
            else
            {
                interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE, null));
            }
        }
        return interactions;
    }

    public override bool WhileSelected()
    {
        if (m_workStation)
        {
            Motherboard board = m_workStation.GetMotherboard();
            // True while the running state still matches the snapshot; for example, a snapshot of
            // true followed by the PC shutting down gives false.
            return m_interactable == (board && board.GetComputerRunning());
        }
        return false;
    }
}
