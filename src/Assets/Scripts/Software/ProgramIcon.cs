/*
 * A desktop icon that highlights on the first click and, on a second click within half a second,
 * runs a custom callback or asks the parent OS to launch its program. It re-reads its label
 * whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ProgramIcon : MonoBehaviour
{
    public Text m_text;
    public Image m_image;
    public GameObject m_highlight;
    public ProgramBadge m_badge;
    /// <summary>
    /// Time left in the double-click window; zero or below means the next click only selects.
    /// </summary>
    private float m_timeSinceLastClick = -1;

    private OSProgramDesc m_desc;
    private Action m_onClick = null;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed icon is not called on
        // language change.
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
    }

    private void OnDestroy()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    public void Init(OSProgramDesc desc, bool showBadge, Action click = null)
    {
        m_desc = desc;
        m_image.sprite = desc.m_icon;
        m_text.text = desc.m_uiName;

        m_badge.gameObject.SetActive(showBadge);
        m_badge.Init(desc);
        m_highlight.SetActive(false);

        m_onClick = click;
    }

    private void Update()
    {
        if (m_timeSinceLastClick > 0)
        {
            m_timeSinceLastClick -= Time.deltaTime;
        }
    }

    public void OnClick()
    {
        // Launching needs an OS among the parents when no callback was given.
        if (m_timeSinceLastClick > 0)
        {// double click

            if(m_onClick != null)
            {
                m_onClick();
            }
            else
            {
                GetComponentInParent<OS>().Launch(m_desc);
            }
        }
        else
        {// focus
            m_timeSinceLastClick = 0.5f;
            m_highlight.SetActive(true);
        }
    }

    public void OnLoseFocus()
    {
        m_highlight.SetActive(false);
    }

    private void OnLocalize()
    {
        m_text.text = m_desc.m_uiName;
    }
}
