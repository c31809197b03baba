/*
 * Sets up and holds the tutorial run. Start spawns the case on the workstation, stocks the visual
 * inventory, and pushes the main step state with a camera intro on top. HBPCState reads and
 * advances m_steps and m_currentStep, and calls OnFinish when all steps are done.
 */
using UnityEngine;

using I2.Loc;

// Start of HBPC gamemode
public class HowToBuildAPC : MonoBehaviour
{
    public string m_caseID;
    public string[] m_partIDs;
    public WorkStation m_slot;
    public Camera m_camera;
    public Transform m_initialCameraPosition;
    public Transform m_finalCameraPosition;

    public enum HBPCStepType
    {
        MESSAGE,
        UNINSTALL,
        INSTALL,
        TURN_ON,
        THERMAL_PASTE,
    }

    [System.Serializable]
    public class HBPCStep
    {
        public HBPCStepType m_type;
        public LocalizedString m_message;
        public string m_slotType;
        public int m_startSlot;
        public int m_howMany = 1;
    }

    public HBPCStep[] m_steps;
    public int m_currentStep;

    private float m_startTime;

    private Case m_case;

	void Start ()
    {
        m_case = PartsDatabase.InstantiatePart(new PartInstance(m_caseID), m_slot.m_rotator.transform).GetComponent<Case>();
        m_case.transform.localPosition = Vector3.zero;
        m_case.GetComponent<Collider>().enabled = false;


        var visualInventory = UnityEngine.Object.FindObjectOfType<VisualInventory>();
        foreach (string part in m_partIDs)
        {
            visualInventory.AddPart(new PartInstance(part));
        }

        // Add all mandatory parts
        foreach (Slot slot in m_case.GetComponentsInChildren<Slot>())
        {
            if(slot.m_autoInstantiatePartID != string.Empty)
            {
                // Destroys the slot's first child and, unless the inventory already has a part for
                // this slot, adds the slot's part to the inventory.
                UnityEngine.Object.Destroy(slot.transform.GetChild(0).gameObject);

                if(visualInventory.GetPart(slot) == null)
                {
                    visualInventory.AddPart(new PartInstance(slot.m_autoInstantiatePartID));
                }
            }
        }

        m_startTime = Time.time;
        GameController.Get().m_gameMode = GameMode.HOW_TO_BUILD_A_PC;

        var state = new HBPCState(m_case, m_camera, this);
        GameController.Get().SetCurrentState(state);

        // The transition moves the camera from the initial position to its current one over 2
        // seconds, then goes back to the previous state, which is the main step state pushed just
        // above.
        GameController.Get().SetCurrentState(new HBPCCameraTransition(m_camera, m_initialCameraPosition, m_camera.transform, 2.0f,
                                                                      () => { GameController.Get().GoToPreviousState(); }));
        state.Tick();
    }

    public void OnFinish()
    {
        Achievements.OnHBPC(Time.time - m_startTime);
    }
}
