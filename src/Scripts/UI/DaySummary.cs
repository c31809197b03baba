/*
 * Runs the day summary screen: Activate makes it the current UI state and shows today's details
 * and the calendar, whose day clicks show that day in the detail container. Start work hides the
 * screen and returns to the previous state once deliveries are wired; ending or skipping the day
 * advances it in a coroutine that locks input, then swaps to the follow-up buttons. In esports
 * mode advancing also needs the story's approval and a three-second cooldown, which disables the
 * next-day buttons when IsElratorDLC is true.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ElraTor;

public class DaySummary : MonoBehaviour
{
    public CalendarDay m_dayPrefab;
    public Transform m_dayContainer;
    public CalendarWidget m_calendar;
    public GameObject m_initialButtons;
    public GameObject m_subsequentButtons;
    public GameObject m_advancing;
    public Button[] m_nextDayButtons;
    public Localize[] m_nextDayText;

    /// <summary>
    /// Seconds, counted down with unscaled time so a changed time scale does not stretch it.
    /// </summary>
    const float c_minTimeBetweenSkips = 3;

    private string[] m_initialNextDayText;
    /// <summary>
    /// Values at or below zero mean no cooldown; OnEnable resets it.
    /// </summary>
    private float m_skipDisabledTimer = -1;

    public void Activate()
    {
        GameController.Get().SetCurrentState(new UIState(gameObject));
        UpdateCalendar();
        ShowInitialButtons(true);

        Tutorial.OnDaySummary();
    }

    public void Awake()
    {
        // The original terms are cached so the buttons can get them back after showing the wait
        // text.
        m_initialNextDayText = new string[m_nextDayText.Length];
        for (int i = 0; i < m_nextDayText.Length; ++i)
        {
            m_initialNextDayText[i] = m_nextDayText[i].Term;
        }

        if (GameController.IsEsportsDLC() && EsportsStoryDLC.Instance.IsFinalMonday(CareerStatus.Get().GetToday()))
        {
            // Only checked in Awake, so on the esports final Monday the first button shows the
            // restart term whenever the cooldown is not running.
            m_initialNextDayText[0] = "UI/RESTART_GAME";
        }
    }

    public void OnEnable()
    {
        m_skipDisabledTimer = -1;
    }

    private void ShowInitialButtons(bool show)
    {
        m_initialButtons.SetActive(show);
        m_subsequentButtons.SetActive(!show);
    }

    private void AdvanceDay(bool skip = false)
    {
        StartCoroutine(DoAdvanceDay(skip));

        // The player is moved to the door entry right away, while the day is still advancing.
        var door = FindObjectOfType<WorkshopDoor>();
        WorkshopController.Get().PlayerController.SetPosition(door.m_entryPoint, true);
    }

    private IEnumerator DoAdvanceDay(bool skip = false)
    {
        PCBSInput.m_isInputEnabled = false;
        // Consumes the pending press so the click that ended the day is not picked up again once
        // input returns.
        PCBSInput.m_action.ConsumeDown();
        m_advancing.SetActive(true);
        WorkshopController.Get().slsys.savingText.SetActive(true);
        CommonUI.backButton.gameObject.SetActive(false);

        yield return CareerStatus.Get().AdvanceDay(skip);

        UpdateCalendar();
        ShowInitialButtons(false);
        m_advancing.SetActive(false);
        WorkshopController.Get().slsys.savingText.SetActive(false);
        CommonUI.backButton.gameObject.SetActive(true);
        PCBSInput.m_isInputEnabled = true;
    }

    private void TickButtonDisabling()
    {
        bool enableButton = true;

        if (m_skipDisabledTimer > 0)
        {
            m_skipDisabledTimer -= Time.unscaledDeltaTime;
            enableButton = false;
        }

        for (int i = 0; i < m_nextDayButtons.Length; i++)
        {
            m_nextDayButtons[i].interactable = enableButton;
            if (enableButton)
            {
                m_nextDayText[i].SetTerm(m_initialNextDayText[i]);
            }
            else
            {
                m_nextDayText[i].SetTerm("UI/PLEASE_WAIT");
            }
        }
    }

    void Update()
    {
        if (!m_advancing.activeInHierarchy)
        {
            GameController.Get().ShowWaitingTutorial();
        }

        if (GameController.IsElratorDLC())
        {
            TickButtonDisabling();
        }
    }

    private void UpdateCalendar()
    {
        Calendar calendar = CareerStatus.Get().GetCalendar();

        ShowDay(calendar.GetToday());

        var calWidget = GetComponentInChildren<CalendarWidget>();
        if (calWidget)
        {
            // Clicking a calendar day replaces the detail cell with that day.
            calWidget.m_onClickDay = ShowDay;
            calWidget.SetFocusDay(calendar.GetToday());
        }
    }

    private void ShowDay(int day)
    {
        Calendar calendar = CareerStatus.Get().GetCalendar();
        for (int i = 0; i < m_dayContainer.childCount; i++)
        {
            Destroy(m_dayContainer.GetChild(i).gameObject);
        }

        Instantiate(m_dayPrefab, m_dayContainer).Init(calendar, day, calendar.GetDate(day).Month);
    }

    public void OnStartWork()
    {
        // Run on GameController because this object is deactivated at the start of the coroutine,
        // which would stop coroutines owned by it.
        GameController.Get().StartCoroutine(ReturnAfterWiring());
        CareerStatus.Get().StartDay();
    }

    private IEnumerator ReturnAfterWiring()
    {
        gameObject.SetActive(false);
        CommonUI.backButton.gameObject.SetActive(false);

        while (WorkshopController.Get().StillWiringDeliveries())
        {
            // Polls once per frame until the workshop reports no deliveries still being wired.
            yield return new WaitForEndOfFrame();
        }

        GameController.Get().GoToPreviousState();
    }

    public void OnSkipWork()
    {
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            HandleEsportsEndDay(true);
        }
        else
        {
            AdvanceDay(true);
        }
    }

    public void OnEndDay()
    {
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            HandleEsportsEndDay(false);
        }
        else
        {
            AdvanceDay(false);
        }
    }

    private void HandleEsportsEndDay(bool _skipping)
    {
        bool advanceAllowed = ElraTor.EsportsStoryDLC.Instance.CheckAdvanceDayAllowed();

        // The cooldown blocks advancing even when the story allows it.
        if (m_skipDisabledTimer > 0)
        {
            advanceAllowed = false;
        }

        if (advanceAllowed)
        {
            AdvanceDay(_skipping);
            m_skipDisabledTimer = c_minTimeBetweenSkips;
        }
    }
}
