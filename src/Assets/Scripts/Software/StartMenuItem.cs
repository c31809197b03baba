/*
 * A start menu entry that shows a program's name and icon and launches it through the parent OS
 * when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenuItem : MonoBehaviour
{
    public Text m_name;
    public Image m_icon;

    private OSProgramDesc m_desc;

    public void SetProg(OSProgramDesc desc)
    {
        m_name.text = desc.m_uiName;
        m_icon.sprite = desc.m_icon;

        m_desc = desc;
    }

    public void OnClick()
    {
        GetComponentInParent<OS>().Launch(m_desc);
    }
}
