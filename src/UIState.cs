/*
 * A state that shows one UI object while it is active: entering turns the object on and shows the
 * cursor, and leaving turns it off. On the back input it runs the given back action if there is
 * one; otherwise HandleExit returns false and the previous state takes over.
 */
using System;
using UnityEngine;
using PCBS;

public class UIState : State
{
    private GameObject m_ui;
    private Action m_backAction;
    private bool m_backButton = true;

    public UIState(GameObject ui, Action backAction = null)
    {
        m_ui = ui;
        m_backAction = backAction;
    }

    public override GameState GetState()
    {
        return GameState.UI;
    }

    public GameObject GetUIGameObject()
    {
        return m_ui;
    }

    public void SetBackButton(bool back)
    {
        m_backButton = back;
    }

    public override bool ShowExitButton()
    {
        return m_backButton;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        if (m_ui)
        {
            m_ui.SetActive(true);
        }
        InputModule.SetCursorVisible(true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        if (m_ui)
        {
            m_ui.SetActive(false);
        }
    }

    public override bool HandleExit()
    {
        if (m_backAction != null)
        {
            m_backAction();
            // True means the back input is handled here, so there is no automatic return to the
            // previous state; leaving is up to the action.
            return true;
        }
        return false;
    }
}
