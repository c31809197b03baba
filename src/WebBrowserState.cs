/*
 * Switches to a given camera, with the cursor shown and the PC lighting key categories active,
 * while leaving per-frame work empty.
 */
using UnityEngine;
using I2.Loc;
using PCBS;

public class WebBrowsingState : State
{
    private Camera m_camera;
    private float m_defaultFov;


    public WebBrowsingState(Camera cam) : base() { 
        m_camera = cam;
    }

    public override GameState GetState()
    {
        return GameState.WebBrowsingState;
    }
    public override void Tick()
    {
    }

    public override void OnStateEnter()
    {
        RealIllumination.ShowKeyCategories(new string[2] { "Default", "UsingPC" });
        GameController.Get().SetCamera(m_camera);
        // Resets the camera to 180° local yaw on entry, and OnStateDestroy repeats it.
        m_camera.transform.localEulerAngles = new Vector3(0, 180f, 0);

        InputModule.SetCursorVisible(true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        // Clears the cursor gravity root on exit.
        InputModule.s_cursorGravity.SetGravityRoot(null);
    }

    public override void OnStateDestroy()
    {
        m_camera.transform.localEulerAngles = new Vector3(0, 180f, 0);
    }
}
