/*
 * Shows one calendar event's description on a backing in its colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarItem : MonoBehaviour
{
    public Image m_backing;
    public Text m_text;
    public void Init(CalendarEvent ev)
    {
        m_text.text = ev.GetDescription();
        m_backing.color = ev.GetColour();
    }
}
