/*
 * Keeps the career day counter and the list of scheduled events, and turns game days into real
 * dates counted from a start date chosen by game mode. The Schedule methods append events and set
 * a dirty flag, which UI polling reads and clears through CheckDirty. Deliveries are placed a
 * number of working days ahead. FinishDay advances time: it fires evening handlers for the current
 * day, increments the day, then fires morning handlers for the new day one frame apart. Each
 * event's OnDay decides which events fall on a day, using this class's date and working-day
 * helpers.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/**********
 * With simple events, you simply need to implement either OnMorning or OnEvening
 * 
 * Notes: Try to avoid too many add/remove calendar events in one frame.  That will cause the calendar icon to be removed and re-added, which is confusing at best.
 * **********/


[Serializable()]
public class Calendar
{
    /// <summary>
    /// Game day index; day 0 is the start date returned by GetDate.
    /// </summary>
    int m_today;
    /// <summary>
    /// Serialized with the calendar, so scheduled and recurring events persist with it.
    /// </summary>
    List<CalendarEvent> m_events = new List<CalendarEvent>();

    /// <summary>
    /// Not serialized, so a loaded calendar starts with no pending change until something schedules
    /// an event or calls SetDirty.
    /// </summary>
    [NonSerialized()]
    bool m_dirty = false;

    /// <summary>
    /// Lazy query that is re-evaluated on every enumeration, so code that changes events while
    /// iterating must copy it first, as FinishDay does.
    /// </summary>
    public IEnumerable<CalendarEvent> GetEventsOnDay(int day)
    {
        return m_events.Where(x => x.OnDay(this, day));
    }

    public void ScheduleRent(int cost)
    {
        // Recurring events store a day of the month rather than a day index: rent falls on the
        // 25th and its reminder on the 1st, and OnDay moves each forward past weekends.
        m_events.Add(new CalendarEvent(25, CalendarEvent.Type.RENT, cost, string.Empty));
        m_events.Add(new CalendarEvent(1, CalendarEvent.Type.RENT_REMIND, 0, string.Empty));
        m_dirty = true;
    }

    public void ScheduleUtility()
    {
        m_events.Add(new CalendarEvent(10, CalendarEvent.Type.UTILITY, -1, string.Empty));
        m_events.Add(new CalendarEvent(17, CalendarEvent.Type.UTILITY_REMIND, 0, string.Empty));
        m_dirty = true;
    }

    public void ScheduleBankCharges()
    {
        m_events.Add(new CalendarEvent(20, CalendarEvent.Type.BANK_CHARGE, -1, string.Empty));
        m_dirty = true;
    }

    public void ScheduleDelivery(int workingDays, string type, int cost, bool isNew)
    {
        // Example: scheduled on a Friday with 2 working days, GetWorkingDaysAfter skips Saturday
        // and Sunday and lands on Tuesday.
        m_events.Add(new CalendarEvent(GetWorkingDaysAfter(m_today, workingDays), CalendarEvent.Type.DELIVERY, cost, type, isNew));
        m_dirty = true;
    }

    public void ScheduleDelivery(int workingDays, ComputerSave comp, int cost, bool isNew)
    {
        m_events.Add(new CalendarEvent(GetWorkingDaysAfter(m_today, workingDays), CalendarEvent.Type.DELIVERY, cost, comp, isNew));
        m_dirty = true;
    }

    public void ScheduleJobDelivery(int workingDays, int jobId)
    {
        m_events.Add(new CalendarEvent(GetWorkingDaysAfter(m_today, workingDays), CalendarEvent.Type.JOB_DELIVERY, jobId, string.Empty));
        m_dirty = true;
    }

    /// <summary>
    /// Unlike the delivery methods, day is an absolute day index and is used as given.
    /// </summary>
    public void ScheduleJobTimeOut(int day, int jobId, string jobName)
    {
        m_events.Add(new CalendarEvent(day, CalendarEvent.Type.JOB_DUE, jobId, jobName));
        m_dirty = true;
    }

    public void ScheduleColour(int days, string colour)
    {
        // Counts calendar days, weekends included; GetDescription later uses the colour string as
        // a localization key.
        m_events.Add(new CalendarEvent(m_today + days, CalendarEvent.Type.COLOUR, 0, colour));
        m_dirty = true;
    }

    public void SetDirty()
    {
        m_dirty = true;
    }

    public void ScheduleEsportsEvent(ElraTor.EsportsEventDesc _event, int _firstRoundDay)
    {
        for (int i = 0; i < _event.Rounds; i++)
        {
            // Rounds are a week apart; the param holds the 1-based round number and the string
            // holds the event ID, and both are read back to build the round's description.
            m_events.Add(new CalendarEvent(_firstRoundDay + 7 * i, CalendarEvent.Type.DLC1_ESPORTS_EVENT, i +1, _event.ID));
        }
        m_dirty = true;

    }

    public void RemoveJobEvents(int jobId)
    {
        // Removes both the deadline and the arrival events of that job.
        m_events.RemoveAll(x => x.IsForJob(jobId));
        m_dirty = true;
    }

    /// <summary>
    /// Read-and-clear: only the first caller after a change sees true.
    /// </summary>
    public bool CheckDirty()
    {
        bool result = m_dirty;
        m_dirty = false;
        return result;
    }

    /// <summary>
    /// Returns day itself when it is already a working day.
    /// </summary>
    public int GetNextWorkingDay(int day)
    {
        while (!IsWorkingDay(day))
            day++;

        return day;
    }

    /// <summary>
    /// Counts from the day after day, so the start day never counts; zero or negative workingDays
    /// returns day unchanged.
    /// </summary>
    public int GetWorkingDaysAfter(int day, int workingDays)
    {
        while (workingDays > 0)
        {
            day++;
            if (IsWorkingDay(day))
                workingDays--;
        }
        return day;
    }

    public void SetToday(int day)
    {
        m_today = day;
    }

    public int GetToday()
    {
        return m_today;
    }

    public DateTime GetDate(int day)
    {
        DateTime startDate;
        // Day 0 maps to a different start date in esports mode than in career mode.
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            ElraTor.EsportsConstantValues esportsConstants = ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Constants;
            startDate = new DateTime(esportsConstants.StartDateYear, esportsConstants.StartDateMonth, esportsConstants.StartDateDay);
        }
        else
        {
            startDate = new DateTime(CareerConstants.s_startDateYear, CareerConstants.s_startDateMonth, CareerConstants.s_startDateDay);
        }
        return startDate.AddDays(day);
    }

    public string GetDateString(int day, string format)
    {
        // The culture name comes from the localized calendar table, so month and weekday names
        // follow the game language.
        var loc = new System.Globalization.CultureInfo(I2.Loc.ScriptLocalization.Calendar.LOCALE);
        return GetDate(day).ToString(format, loc);
    }

    public bool IsWorkingDay(int day)
    {
        DayOfWeek dow = GetDate(day).DayOfWeek;
        // Only weekends are skipped; holidays are not considered.
        return dow != DayOfWeek.Saturday && dow != DayOfWeek.Sunday;
    }

    public IEnumerator FinishDay()
    {
        // ToArray takes a snapshot because handlers may add or remove events, and changing the
        // list while the lazy query enumerates it would throw.
        CalendarEvent[] evs = GetEventsOnDay(m_today).ToArray();

        foreach (CalendarEvent e in evs)
        {
            // All evening handlers run in one frame before the day changes, so charges, deadlines
            // and reminders apply to the day that is ending.
            e.OnEvening();
        }

        m_today++;
        evs = GetEventsOnDay(m_today).ToArray();

        foreach (CalendarEvent ev in evs)
        {
            // A failed delivery bumps its own day so that it matches again tomorrow; the snapshot
            // keeps it from running twice today.
            ev.OnMorning();
            yield return new WaitForEndOfFrame();
        }

        // Set after all handlers have run, so the UI refreshes once the new day is complete.
        m_dirty = true;
    }

    public void FixForVersion(int version)
    {
        // Each event may repair state that depends on the current day, so m_today must already be
        // set.
        foreach (CalendarEvent e in m_events)
            e.FixForVersion(version, this);
    }
}
