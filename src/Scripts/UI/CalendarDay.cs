/*
 * Fills one calendar cell for an integer day index of a Calendar: the long date text, the day
 * number, the day's visible events as CalendarItem children, a day-off overlay for non-working
 * days and a today marker. Init returns the component so it can be chained straight after
 * Instantiate.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class CalendarDay : MonoBehaviour
{
    public Text m_date;
    public Text m_day;
    public ScrollRect m_events;
    public CalendarItem m_itemPrefab;
    public Image m_dayOff;
    public GameObject m_today;
    public Image m_backing;

    public CalendarDay Init(Calendar cal, int day, int month)
    {
        if (m_date)
        {
            m_date.text = cal.GetDateString(day, "D");
        }

        if (m_day)
        {
            m_day.text = cal.GetDate(day).Day.ToString();

            // Past days turn red and skip the greyed out-of-month styling, since the two checks
            // are chained with else.
            if (day < cal.GetToday())
            {
                m_day.color = Color.red;
            }
            else if (cal.GetDate(day).Month != month)
            {
                m_day.color = new Color(0.8313726f, 0.827451f, 0.8470588f);
                m_backing.color = new Color(0.9137255f, 0.9137255f, 0.9294118f);

                if (m_dayOff)
                {
                    m_dayOff.color = m_backing.color;
                }
            }
        }

        foreach (var ev in cal.GetEventsOnDay(day).Where(x => x.IsVisible()))
        {
            var item = Instantiate(m_itemPrefab, m_events.content);
            item.Init(ev);
        }

        m_dayOff.gameObject.SetActive(!cal.IsWorkingDay(day));

        if (m_today)
        {
            m_today.SetActive(day == cal.GetToday());
        }

        return this;
    }
}
