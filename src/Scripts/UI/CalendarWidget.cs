/*
 * Draws a month grid of CalendarDay cells around a focus day index, rebuilding every cell from the
 * career calendar on each update. Start focuses today and subscribes to the calendar-update and
 * day-end events, which OnDestroy removes again. Cells only accept clicks when m_onClickDay is
 * set, and ChangeMonth moves the focus a month at a time.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;

public class CalendarWidget : MonoBehaviour
{
    public Transform m_calendarContainer;
    public CalendarDay m_calendarCellPrefab;
    public Text m_monthYear;
    public Text[] m_dayOfWeek;
    public Action<int> m_onClickDay;

    int m_focusDay;

    void Start()
    {
        SetFocusDay(CareerStatus.Get().GetCalendar().GetToday());
        CareerStatus.s_updateCalenderEvent += UpdateCalendar;
        CareerStatus.s_onDayEnd += FocusToday;
    }

    void OnDestroy()
    {
        CareerStatus.s_onDayEnd -= FocusToday;
        CareerStatus.s_updateCalenderEvent -= UpdateCalendar;
    }

    public void FocusToday()
    {
        SetFocusDay(CareerStatus.Get().GetCalendar().GetToday());
    }

    public void SetFocusDay(int day)
    {
        m_focusDay = day;
        UpdateCalendar();
    }

    private void OnClickDay(int day)
    {
        if (m_onClickDay != null)
        {
            m_onClickDay(day);
        }
    }

    private void LocaliseDays()
    {
        var culture = new CultureInfo(ScriptLocalization.Calendar.LOCALE);
        var days = culture.DateTimeFormat.DayNames;
        // DayNames begins with Sunday, matching the grid, which also starts on Sunday.
        for (int i = 0; i < 7; i++)
        {
            m_dayOfWeek[i].text = days[i];
        }
    }

    private void UpdateCalendar()
    {
        for (int i = 0; i < m_calendarContainer.childCount; i++)
        {
            Destroy(m_calendarContainer.GetChild(i).gameObject);
        }

        LocaliseDays();

        Calendar calendar = CareerStatus.Get().GetCalendar();
        var focus = calendar.GetDate(m_focusDay);
        m_monthYear.text = calendar.GetDateString(m_focusDay, "y");

        var firstOfMonth = focus.AddDays(-(focus.Day - 1));
        // DayOfWeek counts Sunday as 0, so this backs up to the Sunday on or before the first of
        // the month.
        var startDate = firstOfMonth.AddDays(-(int)firstOfMonth.DayOfWeek);
        var firstDayIndex = m_focusDay - (focus - startDate).Days;

        // Leading days plus month length, rounded up to whole weeks: a 31-day month starting on a
        // Wednesday gives (3 + 31 + 6) / 7 * 7 = 35 cells.
        for (int i = 0; i < ((int)firstOfMonth.DayOfWeek + DateTime.DaysInMonth(focus.Year, focus.Month) + 6) / 7 * 7; i++)
        {
            var day = Instantiate(m_calendarCellPrefab, m_calendarContainer).Init(calendar, firstDayIndex + i, focus.Month);
            // Copied per iteration so each listener keeps its own day.
            int clickDay = firstDayIndex + i;
            day.GetComponent<Button>().onClick.AddListener(() => OnClickDay(clickDay));

            // Day buttons are only clickable when a callback is set.
            day.GetComponent<Button>().interactable = m_onClickDay != null;
        }
    }

    public void ChangeMonth(int dir)
    {
        Calendar calendar = CareerStatus.Get().GetCalendar();
        var focus = calendar.GetDate(m_focusDay);

        if (dir < 0 && focus.Year <= 2000 && focus.Month <= 1 ||
            dir >= 0 && focus.Year >= 9999 && focus.Month >= 12)
        {
            return;
        }
        
        int initialMonth = focus.Month;
        // catch sipping leap days
        for (; focus.Month == initialMonth; focus = focus.AddDays(dir))
        {
            // Steps one day at a time until the month changes, so going back from 15 March ends on
            // the last day of February and going forward ends on 1 April.
            m_focusDay += dir;
        }

        UpdateCalendar();
    }
}
