/*
 * Lets the player install or remove programs on a virtual computer, switching between an add list
 * and a remove list. SetMode picks the list and ShowPrograms rebuilds it; the workstation's
 * config-change event also rebuilds it. Clicking an icon starts an Install or Uninstall coroutine
 * that fills a progress bar in three timed phases, rewrites the computer's program array and then
 * asks whether to restart. A day-end callback sets a flag that makes the progress loops finish
 * without waiting for further frames.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AddProgramApp : MonoBehaviour
{
    public Text m_message;

    public Button m_addButton;
    public Button m_removeButton;

    public ScrollRect m_programList;
    public ProgramIcon programIconPrefab;

    public GameObject m_installPopup;
    public GameObject m_restartPopup;

    public Text m_actionName;
    public Text m_installProgramName;
    public Image m_installProgress;

    /// <summary>
    /// Cached in Start only to subscribe to and unsubscribe from its config-change event; list
    /// building looks up the workstation itself.
    /// </summary>
    WorkStation  m_workStation;
    /// <summary>
    /// True while the list shows installable programs, false while it shows removable ones.
    /// </summary>
    bool m_addMode = false;
    bool m_dayEnded = false;

    void Start()
    {
        // Opens in add mode; UpdateProgramList does its own parent lookups, so it does not need
        // m_workStation yet.
        SetMode(true);

        m_workStation = GetComponentInParent<WorkStation>();

        if (m_workStation)
        {
            m_workStation.m_configChange += OnFocus;
        }

        DayMonitor.OnEnd(this, OnDayEnd);
    }

    void OnDestroy()
    {
        if (m_workStation)
        {
            m_workStation.m_configChange -= OnFocus;
        }
    }

    void OnFocus()
    {
        m_message.gameObject.SetActive(false);
        UpdateProgramList();
    }

    void SetMessage(string message)
    {
        m_message.gameObject.SetActive(true);
        m_message.text = message;
    }

    public void SetMode(bool add)
    {
        m_addButton.interactable = !add;
        m_removeButton.interactable = add;
        m_addMode = add;

        ShowPrograms();
    }

    void UpdateProgramList()
    {
        // Clears the previous icons before building the new list.
        foreach (Transform t in m_programList.content)
        {
            Destroy(t.gameObject);
        }

        ComputerSave computer = GetComponentInParent<VirtualComputer>().GetComputer();

        bool usbInserted = computer.IsUSBDriveInserted();

        // A computer in a shop-computer bench slot is treated as if a USB drive were inserted, so
        // installs are offered without one.
        if (!usbInserted)
        {
            WorkStation workStation = GetComponentInParent<WorkStation>();

            if (workStation && workStation.m_slot && workStation.m_slot.m_type == BenchSlot.Type.SHOP_COMPUTER)
            {
                usbInserted = true;
            }
        }

        if (m_addMode)
        {
            if (usbInserted)
            {
                bool any = false;

                foreach (OSProgramDesc prog in PartsDatabase.GetAllPrograms())
                {
                    // A program is offered only when it is not already installed, the career
                    // allows it and its description marks it installable.
                    if (!computer.m_software.m_programs.Contains(prog.m_id) && CareerStatus.Get().IsProgramAvailableForInstall(prog.m_id) && prog.m_canBeInstalled)
                    {
                        ProgramIcon icon = Instantiate(programIconPrefab, m_programList.content);

                        icon.Init(prog, false, () => StartCoroutine(Install(prog)));

                        any = true;
                    }
                }

                // The message replaces an empty list, for example when every offered program is
                // already installed.
                if (!any)
                {
                    SetMessage(I2.Loc.ScriptLocalization.AddPrograms.ALL_INSTALLED);
                }
            }
            else
            {
                SetMessage(I2.Loc.ScriptLocalization.AddPrograms.INSERT_USB);
            }
        }
        else
        {
            bool any = false;

            foreach (OSProgramDesc prog in PartsDatabase.GetAllPrograms())
            {
                // Only programs that are installed and marked uninstallable are listed for
                // removal.
                if (prog.m_canBeUninstalled && computer.m_software.m_programs.Contains(prog.m_id))
                {
                    ProgramIcon icon = Instantiate(programIconPrefab, m_programList.content);

                    icon.Init(prog, false, () => StartCoroutine(Uninstall(prog)));

                    any = true;
                }
            }

            if (!any)
            {
                SetMessage(I2.Loc.ScriptLocalization.AddPrograms.NONE_INSTALLED);
            }
        }
    }

    void ShowPrograms()
    {
        m_message.gameObject.SetActive(false);
        m_restartPopup.gameObject.SetActive(false);

        UpdateProgramList();
    }

    /// <summary>
    /// Animates the fill from start to end. Accumulated time advances by the frame time times a
    /// random factor between 0.5 and 10, and for disk phases also times the storage speed factor.
    /// With a storage factor of 2 each step counts double, so a phase ends in roughly half the real
    /// time it takes at factor 1.
    /// </summary>
    IEnumerator ShowProgress(float start, float end, float duration, bool diskAccess)
    {
        float time = 0;
        ComputerSim computerSim = GetComponentInParent<VirtualComputer>().GetComputerSim();

        while (time < duration)
        {
            time += Time.deltaTime * Random.Range(0.5f, 10.0f) * (diskAccess ? computerSim.GetStorageSpeedFactor() : 1.0f);
            m_installProgress.fillAmount = Mathf.Lerp(start, end, time / duration);

            // After the day ends the loop stops yielding, so the remaining progress completes
            // within the current frame.
            if (!m_dayEnded)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        m_installProgress.fillAmount = end;
    }

    void ShowProgressDialog(string action, OSProgramDesc desc)
    {
        m_actionName.text = action;
        m_installProgramName.text = desc.m_uiName;
        m_installPopup.SetActive(true);
    }

    void ShowRestartDialog()
    {
        m_installPopup.SetActive(false);
        m_restartPopup.SetActive(true);
    }

    IEnumerator Install(OSProgramDesc desc)
    {
        // Clears any day-end flag left from an earlier run so this install animates normally.
        m_dayEnded = false;

        ShowProgressDialog(I2.Loc.ScriptLocalization.AddPrograms.INSTALLING, desc);

        // The bar goes from 0 to 90 percent over 40 percent of the install time, then from 90 to
        // 95 percent over the remaining 60 percent. The last 5 percent takes 1 unit that is not
        // scaled by disk speed. With an install time of 10 the phases are 4, 6 and 1.
        yield return ShowProgress(0.0f, 0.9f, desc.m_installTime * 0.4f, true);
        yield return ShowProgress(0.9f, 0.95f, desc.m_installTime * 0.6f, true);
        yield return ShowProgress(0.95f, 1.0f, 1.0f, false);

        ComputerSoftware software = GetComponentInParent<VirtualComputer>().GetComputer().m_software;

        // The program array is replaced by a new array with the id appended rather than edited in
        // place.
        System.Collections.Generic.List<string> desiredPrograms = new System.Collections.Generic.List<string>(software.m_programs);
        desiredPrograms.Add(desc.m_id);

        software.m_programs = desiredPrograms.ToArray();

        ShowRestartDialog();
    }

    IEnumerator Uninstall(OSProgramDesc desc)
    {
        m_dayEnded = false;

        ShowProgressDialog(I2.Loc.ScriptLocalization.AddPrograms.REMOVING, desc);

        // Removal spends 20 percent of the remove time on the first 90 percent and 80 percent on
        // the next 5 percent.
        yield return ShowProgress(0.0f, 0.9f, desc.m_removeTime * 0.2f, true);
        yield return ShowProgress(0.9f, 0.95f, desc.m_removeTime * 0.8f, true);
        yield return ShowProgress(0.95f, 1.0f, 1.0f, false);

        ComputerSoftware software = GetComponentInParent<VirtualComputer>().GetComputer().m_software;

        System.Collections.Generic.List<string> desiredPrograms = new System.Collections.Generic.List<string>(software.m_programs);
        // List.Remove drops only the first matching id.
        desiredPrograms.Remove(desc.m_id);

        software.m_programs = desiredPrograms.ToArray();

        ShowRestartDialog();
    }

    /// <summary>
    /// Restarting is handed to the virtual computer; declining just hides the popup and rebuilds
    /// the list.
    /// </summary>
    public void OnRestartYes()
    {
        GetComponentInParent<VirtualComputer>().Restart();
    }

    public void OnRestartNo()
    {
        m_restartPopup.SetActive(false);
        ShowPrograms();
    }

    void OnDayEnd()
    {
        m_dayEnded = true;
    }
}
