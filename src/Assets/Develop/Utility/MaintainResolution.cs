/*
 * Stores the resolution when focus is lost while fullscreen and reapplies it, fullscreen, when
 * focus returns. Losing focus while windowed clears the record, so nothing is reapplied.
 */
using UnityEngine;

public class MaintainResolution : MonoBehaviour
{
    private Resolution m_res;
    private bool m_fullscreen;
    private bool m_stored;

    private void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            if (m_stored)
                Screen.SetResolution(m_res.width, m_res.height, m_stored, m_res.refreshRate);
        }
        else if(Screen.fullScreen)
        {
            m_res = Screen.currentResolution;
            m_stored = true;
        }
        else
        {
            m_stored = false;
        }
    }
}
