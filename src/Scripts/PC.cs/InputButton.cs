/*
 * Tracks a button action's held state and per-frame press and release edges, with an optional
 * fallback button that is read whenever this action has no binding.
 */
using Rewired;
using PCBS;

public class InputButton : InputBase
{
    bool m_held;
    bool m_downThisFrame;
    bool m_upThisFrame;

    InputButton m_fallback;

    public InputButton(string button,
        bool redefinable = true,
        InputButton fallback = null,
        CareerID careerID = CareerID.Classic) : base(button, redefinable, careerID)
    {
        m_fallback = fallback;
    }

    public float Get()
    {
        if (m_fallback != null && !IsBound())
        {
            return m_fallback.Get();
        }

        return ReInput.players.GetPlayer(0).GetButton(m_uiNameLoc) ? 1f : 0f;
    }

    public bool IsHeld()
    {
        return m_held;
    }

    public bool IsDown()
    {
        return m_downThisFrame;
    }

    public bool IsDownOnJoystick()
    {
        return IsDown() && ReInput.players.GetPlayer(0).IsCurrentInputSource(m_uiNameLoc, ControllerType.Joystick);
    }

    public bool IsUp()
    {
        return m_upThisFrame;
    }

    public bool ConsumeDown()
    {
        bool result = m_downThisFrame;
        m_downThisFrame = false;
        return result;
    }

    public override void Update()
    {
        // Edges compare this poll with the previous one, so Update must run once per frame: going
        // from released to pressed sets down for that frame only.
        bool held = Get() > 0.5f;
        m_downThisFrame = held && !m_held;
        m_upThisFrame = !held && m_held;
        m_held = held;
    }

    /// <summary>
    /// Resyncs held without raising edges, so a button that is still down here gives no IsDown on
    /// the next Update.
    /// </summary>
    public override void ConsumeFrameInput()
    {
        m_held = Get() > 0.5f;
        m_downThisFrame = false;
        m_upThisFrame = false;
    }
}
