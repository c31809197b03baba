using UnityEngine;
using PCBS;

// Looks at a screen in the workshop (the desk computer's monitor or the calendar) through the camera placed in
// front of it, and lets the player use it with the cursor.
public class LookingAtMonitorState : State
{
    private GameObject m_camera;
    private VirtualComputer m_computer;
    private Canvas m_screen;

    public LookingAtMonitorState(GameObject camera)
    {
        m_camera = camera;
    }

    public override GameState GetState()
    {
        return GameState.LookingAtMonitorState;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        // The camera object must carry a Camera component.
        Camera cam = m_camera.GetComponent<Camera>();
        ctrl.SetCamera(cam);

        FindScreen();
        if (m_screen)
        {
            // The screen canvas renders through this camera so that pointer input reaches it.
            // Cursor gravity is rooted here and released in OnStateExit.
            m_screen.worldCamera = cam;
            if (InputModule.s_cursorGravity)
            {
                InputModule.s_cursorGravity.SetGravityRoot(m_screen);
            }
        }
        InputModule.SetCursorVisible(true);
        CommonUI.ShowWorldInteractionInfo(null);

        RealIllumination.ShowKeyCategories("Default", "UsingPC");

        // m_computer stays null for screens that are not a workstation computer, such as the
        // calendar.
        if (m_computer)
        {
            m_computer.OnGainFocus();
        }
        Tutorial.OnEnterMonitor(m_camera);
    }

    public override void Tick()
    {
        ctrl.ShowWaitingTutorial();
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        if (InputModule.s_cursorGravity)
        {
            InputModule.s_cursorGravity.SetGravityRoot(null);
        }
        ToolTips.Clear();
    }

    // The desk computer's screen is the canvas of its VirtualComputer; anything else (the calendar) is the
    // nearest canvas around the camera.
    private void FindScreen()
    {
        // The screen is cached, so a reused state skips the search and keeps the computer it found
        // first.
        if (m_screen)
        {
            return;
        }

        WorkStation workStation = m_camera.GetComponentInParent<WorkStation>();
        m_computer = workStation ? workStation.GetComponentInChildren<VirtualComputer>(true) : null;
        if (m_computer)
        {
            m_screen = m_computer.GetComponentInParent<Canvas>();
            return;
        }

        for (Transform t = m_camera.transform.parent; t != null && !m_screen; t = t.parent)
        {
            // Inactive canvases count as well. The first ancestor whose subtree holds any canvas
            // wins.
            m_screen = t.GetComponentInChildren<Canvas>(true);
        }
    }
}
