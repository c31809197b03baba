/*
 * Wraps one named Rewired axis action for the first player, applying optional global Y inversion
 * and a per-axis sensitivity multiplier when read.
 */
using UnityEngine;
using Rewired;

public class InputAxis : InputBase
{
    public enum ShowMouseAxis
    {
        NONE,
        X,
        Y
    }

    bool m_invertable;
    float m_sensitivity;

    public ShowMouseAxis m_showMouseAxis { get; private set; }

    public InputAxis(string axis, bool invertable = false, ShowMouseAxis sm = ShowMouseAxis.NONE, bool redefinable = true, float sensitivity = 1.0f)
        : base(axis, redefinable)
    {
        m_invertable = invertable;
        m_showMouseAxis = sm;
        m_sensitivity = sensitivity;
    }

    public float Get()
    {
        float v = ReInput.players.GetPlayer(0).GetAxis(m_uiNameLoc);
        if(m_invertable && PCBSInput.m_invertY)
        {
            v = -v;
        }

        // Example: raw 0.5 with inversion on and sensitivity 2 returns -1.
        return v * m_sensitivity;
    }
}
