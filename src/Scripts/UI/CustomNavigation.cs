/*
 * Base for selectables that redirect controller navigation: in joystick mode, OnSelect asks the
 * subclass to fill the top, bottom, left and right targets, picks one from the move direction, and
 * Update hands selection to it on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class CustomNavigation : Selectable
{
    public Selectable[] m_selectionPreference;

    protected Selectable m_next;
    protected Selectable m_top;
    protected Selectable m_bottom;
    protected Selectable m_left;
    protected Selectable m_right;

    public abstract void UpdateNavigation();

    private void Update()
    {
        // m_next is cleared once applied, so selection is handed on only once per OnSelect.
        if (m_next)
        {
            EventSystem.current.SetSelectedGameObject(m_next.gameObject);
            EventSystem.current.GetComponent<InputModule>().UpdateAutoScroll();
            m_next = null;
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (PCBSInput.m_inputMode != PCBSInput.Mode.JOYSTICK)
        {
            return;
        }

        UpdateNavigation();

        AxisEventData data = eventData as AxisEventData;
        // A selection without a move direction is treated as entering from above.
        if (data == null || data.moveDir == MoveDirection.Down)
        {
            if (m_selectionPreference != null)
            {
                // The loop does not stop early, so the last active preference wins, falling back
                // to m_top.
                foreach (var pref in m_selectionPreference)
                {
                    if (pref && pref.isActiveAndEnabled)
                    {
                        m_next = pref;
                    }
                }
            }

            if (m_next == null)
            {
                m_next = m_top;
            }
        }
        else if (data.moveDir == MoveDirection.Up)
        {
            m_next = m_bottom;
        }
        else if (data.moveDir == MoveDirection.Left)
        {
            m_next = m_left ? m_left : m_top;
        }
        else if (data.moveDir == MoveDirection.Right)
        {
            m_next = m_right ? m_right : m_top;
        }
    }

    /// <summary>
    /// Shared filter for subclasses: rejects destroyed, inactive, non-interactable and
    /// DirectUISkipThis-marked selectables.
    /// </summary>
    protected bool IsEligible(Selectable x)
    {
        if (x.IsDestroyed() || !x.isActiveAndEnabled)
        {
            return false;
        }

        var button = x.GetComponent<Button>();
        if (button && !button.interactable)
        {
            return false;
        }

        if (x.GetComponent<DirectUISkipThis>())
        {
            return false;
        }

        return true;
    }
}
