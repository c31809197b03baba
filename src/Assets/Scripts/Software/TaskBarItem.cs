/*
 * A task bar button tied to one window; clicking it raises the window through the parent OS and
 * then calls the window's own task bar handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskBarItem : MonoBehaviour
{
    public Text m_name;
    public Image m_icon;
    public ProgramBadge m_badge;

    /// <summary>
    /// Matched by reference in TaskBar.OnClose to find the item for a closing window.
    /// </summary>
    private WindowFrame m_window;

    public void SetProg(OSProgramDesc desc, WindowFrame wf)
    {
        m_name.text = desc.m_uiName;
        m_icon.sprite = desc.m_icon;
        m_window = wf;
        m_badge.Init(desc);
    }

    public void OnClick()
    {
        GetComponentInParent<OS>().BringToFront(m_window);
        m_window.OnTaskBar();
    }

    public WindowFrame GetWindow()
    {
        return m_window;
    }
}
