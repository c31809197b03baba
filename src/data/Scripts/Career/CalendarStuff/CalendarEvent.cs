/*
 * Describes one calendar entry and reacts when the calendar reaches it. An event is a type, a day
 * and a few loosely typed parameters whose meaning depends on the type. OnDay treats rent,
 * utility, bank charges and reminders as monthly by day of the month and every other type as a
 * one-off. Calendar.FinishDay calls OnEvening on the ending day and OnMorning on the new one, and
 * these forward to the career status, the workshop or the esports story. A failed spawn pushes the
 * event's day forward, so it is retried the next morning.
 */
using System;
using UnityEngine;

[Serializable()]
public class CalendarEvent
{
    /// <summary>
    /// GetDescription builds text keys as "Calendar/" plus the value's name, so renaming a value
    /// changes its localization key.
    /// </summary>
    public enum Type
    {
        //Bills
        DELIVERY,
        RENT,
        UTILITY,
        BANK_CHARGE,

        JOB_DUE,
        COLOUR,
        JOB_DELIVERY,
        RENT_REMIND,
        UTILITY_REMIND,
        DLC1_ESPORTS_EVENT,
    };

    Type m_type;
    /// <summary>
    /// Its meaning depends on the type: the rent or delivery cost, the job id for job events, or
    /// the round number for esports events.
    /// </summary>
    int m_param;
    /// <summary>
    /// Holds the part id for part deliveries, the job name for deadlines, a localization key for
    /// colour events, or the event ID for esports events.
    /// </summary>
    string m_strParam;
    /// <summary>
    /// Set only by the second constructor; when present, a delivery spawns this whole computer
    /// instead of a part.
    /// </summary>
    ComputerSave m_computerParam;
    /// <summary>
    /// For part deliveries, marks the spawned part as new.
    /// </summary>
    bool m_boolParam = false;

    /// <summary>
    /// An absolute day index for one-off events; for recurring events, OnDay reads it as a day of
    /// the month whenever it is asked about a day after 0.
    /// </summary>
    int m_day;

    public CalendarEvent(int day, Type type, int param, string strParam, bool boolParam = false)
    {
        m_day = day;
        m_type = type;
        m_param = param;
        m_strParam = strParam;
        m_boolParam = boolParam;
    }

    public CalendarEvent(int day, Type type, int param, ComputerSave compParam, bool boolParam = false)
    {
        m_day = day;
        m_type = type;
        m_param = param;
        m_computerParam = compParam;
        m_boolParam = boolParam;
    }

    /// <summary>
    /// These five types repeat every month and take the day-of-month branch in OnDay.
    /// </summary>
    bool IsRecurring()
    {
        return m_type == Type.RENT || m_type == Type.UTILITY || m_type == Type.BANK_CHARGE ||
            m_type == Type.RENT_REMIND || m_type == Type.UTILITY_REMIND;
    }

    public bool IsVisible()
    {
        // Deadlines disappear once their job is finished; reminders never show and only trigger
        // their evening handlers.
        if (m_type == Type.JOB_DUE)
        {
            Job job = CareerStatus.Get().GetJob(m_param);
            return job.GetStatus() != Job.Status.FINISHED;
        }
        else if (m_type == Type.RENT_REMIND || m_type == Type.UTILITY_REMIND)
            return false;

        return true;
    }

    public bool OnDay(Calendar cal, int day)
    {
        // Bank charges only fall on a day while the career status reports that charging is on.
        if (m_type == Type.BANK_CHARGE && !CareerStatus.Get().IsBankCharging())
            return false;

        // Example: m_day is 25 in a month where the 25th is a Saturday. Asked about Monday the
        // 27th, offset is -2 and adjustedDay points at the 25th; GetNextWorkingDay moves it to the
        // 27th, which matches. Asked about the 25th itself, it is moved to the 27th and does not
        // match. Day 0 falls through to the plain comparison.
        if (IsRecurring() && day > 0)
        {
            //Adjust day to the same day of the month as the original day
            DateTime currentDay = cal.GetDate(day);
            DateTime originalDay = new DateTime(currentDay.Year, currentDay.Month, m_day);
            int offset = (originalDay - currentDay).Days;
            int adjustedDay = day + offset;

            //Adjust upwards to next working day
            adjustedDay = cal.GetNextWorkingDay(adjustedDay);

            return adjustedDay == day;
        }

        return day == m_day;
    }

    static Color s_paymentCol = UnityExt.NewColour(0xFF0000);
    static Color s_deliveryCol = UnityExt.NewColour(0x1CC656);
    static Color s_deadlineCol = UnityExt.NewColour(0xFF0000);
    static Color s_jobCol = UnityExt.NewColour(0xF29500);

    public bool IsForJob(int jobId)
    {
        return (m_type == Type.JOB_DUE || m_type == Type.JOB_DELIVERY) && m_param == jobId;
    }

    public String GetDescription()
    {
        // The base text for every type comes from the localization table; the branches below fill
        // in its placeholders.
        string description = ("Calendar/" + m_type).Localized();

        if (m_type == Type.DELIVERY)
        {
            // Computer deliveries show the computer's UI name; part deliveries show the name from
            // the parts database.
            if (m_computerParam != null)
            {
                return string.Format(description, m_computerParam.GetUIName());
            }
            else
            {
                return string.Format(description, PartsDatabase.GetDesc(m_strParam).m_uiName);
            }
        }  
        else if (m_type == Type.RENT)
            return string.Format(description, m_param.ToCash());
        else if (m_type == Type.UTILITY)
            return description;
        else if (m_type == Type.BANK_CHARGE)
            return description;
        else if (m_type == Type.JOB_DUE)
        {
            // Esports mode uses a separate deadline text key, filled with the job name.
            if (GameController.IsEsportsDLC())
            {
                return string.Format("Calendar/DEADLINE".Localized(), m_strParam);
            }
            return string.Format(description, m_strParam);
        }
        else if (m_type == Type.COLOUR)
            return m_strParam.Localized();
        else if (m_type == Type.JOB_DELIVERY)
        {
            Job job = CareerStatus.Get().GetJob(m_param);
            // Two placeholders: the job's sender from GetFrom and its localized job type.
            return string.Format(description, job.GetFrom(), ("JobType/" + job.GetJobType()).Localized());
        }
        else if (m_type == Type.DLC1_ESPORTS_EVENT)
        {
            ElraTor.EsportsEventDesc eventDesc = ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Events.GetEvent(m_strParam);
            // The round number in m_param selects the round's text key from the esports event
            // looked up by ID.
            return eventDesc.GetCalendarRoundNameLookUp(m_param).Localized();

        }

        Debug.LogError("Unknown type");
        return string.Empty;
    }

    public void OnMorning()
    {
        if(m_type == Type.DELIVERY)
        {
            if(m_computerParam != null)
            {
                // If the spawn fails, the delivery counts as missed and its day advances, so OnDay
                // matches it tomorrow; it keeps retrying each day until it fits.
                if(!WorkshopController.Get().SpawnPC(m_computerParam))
                {
                    CareerStatus.Get().AddMissedDelivery();
                    m_day++;
                }
                    
            }
            else
            {
                PartInstance inst = new PartInstance(m_strParam);
                if (m_boolParam)
                    inst.SetNew();

                // Only cases go through the spawn check that can fail; other parts are handed to
                // the career status and never count as missed.
                if (PartsDatabase.GetDesc(m_strParam).m_type == PartDesc.Type.CASE)
                {
                    if(!WorkshopController.Get().SpawnCase(inst))
                    {
                        CareerStatus.Get().AddMissedDelivery();
                        m_day++;
                    }
                    
                }
                else
                {
                    CareerStatus.Get().AddDelivery(inst);
                }
            }
        }
        else if (m_type == Type.RENT)
        {
            CareerStatus.Get().OnRentDue();
        }
        else if (m_type == Type.UTILITY)
        {
            CareerStatus.Get().OnUtilityDue();
        }
        else if (m_type == Type.BANK_CHARGE)
        {
            //none
        }
        else if (m_type == Type.JOB_DUE)
        {
            //None
        }
        else if (m_type == Type.COLOUR)
        {
            //None
        }
        else if (m_type == Type.JOB_DELIVERY)
        {
            Job job = CareerStatus.Get().GetJob(m_param);
            // The job counts as arrived only once its starting computer has been placed, and the
            // tutorial is shown at that point.
            if (WorkshopController.Get().SpawnPC(job.GetStartComputer()))
            {
                job.OnArrived();

                GameController.Get().ShowTutorial(PCBS.GameTutorial.PC_ARRIVED);
            }
            else
            {
                CareerStatus.Get().AddMissedDelivery();
                m_day++;
            }
        }
        else if(m_type == Type.RENT_REMIND)
        {
            //None
        }
        else if(m_type == Type.UTILITY_REMIND)
        {
            //None
        }
        else if(m_type == Type.DLC1_ESPORTS_EVENT)
        {
            //None
        }
        else
        {
            Debug.LogError("Unknown type");
        }
    }
    
    public void OnEvening()
    {
        if (m_type == Type.DELIVERY)
        {
            //None
        }
        else if (m_type == Type.RENT)
        {
            //None
        }
        else if (m_type == Type.UTILITY)
        {
            //None
        }
        else if (m_type == Type.BANK_CHARGE)
        {
            // Charges are paid on the evening of the charge day, after OnDay has confirmed that
            // charging is on.
            CareerStatus.Get().PayBankCharges();
        }
        else if (m_type == Type.JOB_DUE)
        {
            // The timeout is reported at the end of the due day rather than at its start.
            CareerStatus.Get().OnJobTimeOut(m_param);
        }
        else if (m_type == Type.COLOUR)
        {
            //None
        }
        else if (m_type == Type.JOB_DELIVERY)
        {
            //None
        }
        else if (m_type == Type.RENT_REMIND)
        {
            // Reminders act on the evening of their own day: the 1st for rent and the 17th for
            // utility, each moved past weekends.
            CareerStatus.Get().OnRentRemind();
        }
        else if (m_type == Type.UTILITY_REMIND)
        {
            CareerStatus.Get().OnUtilityRemind();
        }
        else if(m_type == Type.DLC1_ESPORTS_EVENT)
        {
            //None
        }
        else
        {
            Debug.LogError("Unknown type");
        }
    }
    
    public Color GetColour()
    {
        if (m_type == Type.DELIVERY)
            return s_deliveryCol;
        else if (m_type == Type.RENT)
            return s_paymentCol;
        else if (m_type == Type.UTILITY)
            return s_paymentCol;
        else if (m_type == Type.BANK_CHARGE)
            return s_paymentCol;
        else if (m_type == Type.JOB_DUE)
            return s_deadlineCol;
        else if (m_type == Type.COLOUR)
            return Color.white;
        else if (m_type == Type.JOB_DELIVERY)
            return s_jobCol;
        else if (m_type == Type.RENT_REMIND)
            return s_paymentCol;
        else if (m_type == Type.UTILITY_REMIND)
            return s_paymentCol;
        else if (m_type == Type.DLC1_ESPORTS_EVENT)
        {
            // The esports colour comes from the scene's esports story.
            return ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.EsportsCalendarColour;

        }

        Debug.LogError("Unknown type");
        return Color.white;
    }

    public void FixForVersion(int version, Calendar cal)
    {
        // If a job delivery's day has already passed while its job is still in transit, the
        // delivery is moved to today and triggered at once, so the overdue arrival is not skipped.
        if(m_type == Type.JOB_DELIVERY)
        {
            Job job = CareerStatus.Get().GetJob(m_param);
            if(m_day <= cal.GetToday() && job.GetStatus() == Job.Status.IN_TRANSIT)
            {
                m_day = cal.GetToday();

                OnMorning();
            }
        }
        // A saved computer held by a delivery receives its own version fixes.
        if(m_computerParam != null)
            m_computerParam.FixOldVersions(version);
    }
}
