/*
 * Drives an in-game BIOS screen for the virtual computer it sits under. OnEnable clones the saved
 * BiosConfig, builds one tab button per visible Tab value and a read-only status panel, then opens
 * the System tab. OnTab rebuilds the settings list from BiosSetting rows that are bound to the
 * clone through value and change callbacks. Edits stay in the clone until the confirmed Apply
 * action on the Settings tab writes it back and restarts. Discard restarts without writing it
 * back, and Factory Reset clears the saved config and then restarts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Bios : MonoBehaviour
{
    public string m_manufacturer;
    public GameObject m_tabContainer;
    public Button m_tabPrefab;
    public GameObject m_settingsContainer;
    public BiosSetting m_settingPrefab;
    public BiosSetting m_statusPrefab;
    public Text m_statusHeadingPrefab;
    public Text m_help;
    public GameObject m_statsContainer;
    public Sprite[] m_icons;
    public Sprite[] m_highlitIcons;
    public GameObject m_prompt;
    public Text m_promptText;
    public Button m_promptYes;
    public Button m_promptNo;
    public Text m_date;
    public Text m_time;

    /// <summary>
    /// Visible tab buttons. m_tabType holds the Tab value at the same position, because the CPU and
    /// RAM tabs can be skipped.
    /// </summary>
    private List<Button> m_tabs;
    private List<Tab> m_tabType;
    private ComputerSave m_computer;
    private ComputerSim m_sim;
    /// <summary>
    /// Working copy of the computer's BIOS config that the tab rows edit. Only ApplyRestart writes
    /// it back.
    /// </summary>
    private BiosConfig m_config;
    /// <summary>
    /// Stat rows already placed in the stats container. When there are exactly three, OnEnable
    /// reuses them instead of building rows from prefabs.
    /// </summary>
    private BiosSetting[] m_initialStats;
    /// <summary>
    /// Action run by the prompt's Yes button, set by ShowPrompt.
    /// </summary>
    private Action m_promptAction;

    private void Awake()
    {
        m_promptYes.onClick.AddListener(OnPromptYes);
        m_promptNo.onClick.AddListener(OnPromptNo);
        // Read once here. Awake runs before the first OnEnable, which checks how many rows were
        // found.
        m_initialStats = m_statsContainer.GetComponentsInChildren<BiosSetting>();
    }

    private void OnEnable()
    {
        VirtualComputer vcomp = GetComponentInParent<VirtualComputer>();
        m_computer = vcomp.GetComputer();
        m_sim = vcomp.GetComputerSim();
        // Cloned so that changes made in the tabs stay pending. Discarding them just means never
        // copying this back.
        m_config = m_computer.GetBiosConfig().Clone();

        bool allowOC = m_config.AllowOverclock();

        m_tabs = new List<Button>();
        m_tabType = new List<Tab>();
        // Tabs are rebuilt on every enable, because which tabs exist depends on the current config
        // and installed parts.
        m_tabContainer.transform.DestroyAllChildren();

        int count = 0;
        for (int i = 0; i < (int)Tab.Count; i++)
        {
            // The CPU tab appears only when the config allows overclocking, and the RAM tab only
            // when a base RAM module is present. System and Settings are always added, so OnTab(0)
            // below always has a System button.
            if (i == (int)Tab.CPU && !allowOC) { continue; }
            if (i == (int)Tab.RAM && m_computer.GetBaseRAM() == null) { continue; }

            m_tabType.Add((Tab)i);
            Button tab = Instantiate(m_tabPrefab, m_tabContainer.transform);
            m_tabs.Add(tab);
            tab.GetComponentInChildren<Text>().text = ("Bios/" + (Tab)i).Localized();
            if (m_highlitIcons != null && m_highlitIcons.Length > 0)
            {
                Button icon = tab.GetComponentInChildren<Button>();
                // Icons are indexed by Tab value, not by button position, so the sprite arrays
                // need an entry for every Tab value even when a tab is skipped.
                icon.image.sprite = m_icons[i];
                icon.spriteState = new SpriteState
                {
                    disabledSprite = m_highlitIcons[i],
                    pressedSprite = m_highlitIcons[i],
                    highlightedSprite = m_highlitIcons[i]
                };
            }
            else if (m_icons != null && m_icons.Length > 0)
            {
                tab.GetComponentInChildren<Image>().sprite = m_icons[i];
            }
            
            // Copied into a local so each listener captures its own value rather than the shared
            // loop variable.
            int index = i;
            tab.onClick.AddListener(() => { OnTab(index); });
            count++;
        }
        // Opens the System tab and disables its button to mark it as selected.
        OnTab(0);

        // Status rows read the saved config, not m_config, so they show the running speeds rather
        // than pending edits.
        BiosConfig bc = m_computer.GetBiosConfig();
        if (m_initialStats.Length == 3)
        {
            // An update frequency of 1 refreshes these read-only values about once a second.
            m_initialStats[0].Init("CPU_Speed_Standalone", string.Empty, () => bc.GetCPUSpeed().ToHZ(), null, null, 1f);
            m_initialStats[1].Init("CPU_Temp_Idle", string.Empty, () => Mathf.Round(m_sim.GetCpuInternalTemp()).ToCelsius(), null, null, 1f);
            m_initialStats[2].Init("RAM_Speed_Standalone", string.Empty, () => m_computer.GetMemoryClock().ToHZ(), null, null, 1f);
        }
        else
        {
            // Otherwise the panel is rebuilt from prefabs, with a heading above each group when a
            // heading prefab is set.
            m_statsContainer.transform.DestroyAllChildren();
            if (!m_statusPrefab)
            {
                // Falls back to the normal setting row when no dedicated status prefab is
                // assigned.
                m_statusPrefab = m_settingPrefab;
            }
            if (m_computer.cpuID != null && m_computer.cpuID.IsActive())
            {
                if (m_statusHeadingPrefab)
                {
                    Instantiate(m_statusHeadingPrefab, m_statsContainer.transform).text = I2.Loc.ScriptLocalization.HWInfo.CPU;
                }
                m_statusPrefab.Instantiate(m_statsContainer.transform, "CPU_Speed_Standalone", string.Empty, () => bc.GetCPUSpeed().ToHZ(), null, null, 1f);
                m_statusPrefab.Instantiate(m_statsContainer.transform, "CPU_Temp_Idle", string.Empty, () => Mathf.Round(m_sim.GetCpuInternalTemp()).ToCelsius(), null, null, 1f);
            }
            if (m_computer.GetBaseRAM() != null)
            {
                if (m_statusHeadingPrefab)
                {
                    Instantiate(m_statusHeadingPrefab, m_statsContainer.transform).text = I2.Loc.ScriptLocalization.HWInfo.Memory;
                }
                m_statusPrefab.Instantiate(m_statsContainer.transform, "RAM_Speed_Standalone", string.Empty, () => m_computer.GetMemoryClock().ToHZ(), null, null, 1f);
            }
        }

        m_prompt.gameObject.SetActive(false);

        if (m_date)
        {
            Calendar calendar = CareerStatus.Get().GetCalendar();
            int today = CareerStatus.Get().GetToday();
            // Two lines: today's in-game date from the career calendar in format "d", then in
            // format "dddd".
            m_date.text = calendar.GetDateString(today, "d") + "\n" + calendar.GetDateString(today, "dddd");
        }
    }

    private void Update()
    {
        if (m_time)
        {
            // Uses the real system clock, not the in-game calendar, in 12-hour form with AM/PM,
            // and rewrites it every frame.
            m_time.text = DateTime.Now.ToString("h:mm tt");
        }
    }
    
    private void OnTab(int tab)
    {
        // Clears the previous tab's rows before the handler below adds new ones.
        m_settingsContainer.transform.DestroyAllChildren();
        for (int i = 0; i < m_tabs.Count; i++)
        {
            // The selected tab's button is made non-interactable, so it shows its disabled sprite,
            // which OnEnable set to the highlit icon.
            m_tabs[i].interactable = m_tabType[i] != (Tab)tab;
        }
        switch ((Tab)tab)
        {
            case Tab.System: OnSystemTab(); break;
            case Tab.CPU: OnCPUTab(); break;
            case Tab.RAM: OnRAMTab(); break;
            case Tab.Settings: OnSettingsTab(); break;
        }
        ScrollRect sr = m_settingsContainer.GetComponentInParent<ScrollRect>();
        // Toggling the scroll view off and on after its rows change makes Unity run its disable
        // and enable handling again.
        sr.gameObject.SetActive(false);
        sr.gameObject.SetActive(true);
    }

    /// <summary>
    /// The order defines tab indices, icon indices and build order. Count is only the loop bound.
    /// </summary>
    enum Tab
    {
        System,
        CPU,
        RAM,
        Settings,
        Count
    }

    private void ShowPrompt(string message, Action promptAction)
    {
        m_prompt.gameObject.SetActive(true);
        m_promptText.text = message;
        m_promptAction = promptAction;
    }
    public void OnPromptYes()
    {
        m_prompt.gameObject.SetActive(false);
        // Runs whatever ShowPrompt stored. No only hides the prompt and leaves the action stored.
        m_promptAction();
    }
    public void OnPromptNo()
    {
        m_prompt.gameObject.SetActive(false);
    }
    
    private void OnSystemTab()
    {
        BiosConfig bc = m_config;
        // A value function with no change callback gives a read-only row that BiosSetting
        // refreshes every frame, since the update frequency is 0.
        AddSetting("Date", () => CareerStatus.Get().GetCalendar().GetDateString(CareerStatus.Get().GetCalendar().GetToday(), "d"), null);
        
        // Null when the CPU slot is empty or inactive. The rows below then fall back to localized
        // placeholders.
        PartDescCPU cpu = m_computer.cpuID != null && m_computer.cpuID.IsActive() ? m_computer.cpuID.GetPart() as PartDescCPU : null;
        if (cpu != null)
        {
            AddSetting("CPU_Chipset", cpu.m_chipSet);
            AddSetting("CPU_Speed_SYSTEM", () => bc.GetCPUSpeed().ToHZ(), null);
        }
        else
        {
            AddSetting("CPU_Chipset", I2.Loc.ScriptLocalization.Bios.NO_CPU);
        }

        if (m_computer.GetBaseRAM() != null)
        {
            // Shows the total capacity, then the count of active RAM slots and the base module's
            // size. For example, two active 8 GB slots give a 16 GB total with a count of 2.
            AddSetting("RAM_Capacity", string.Format("{0} ({1} x {2})", m_computer.GetRAM().ToGB(), m_computer.ramSlots.Count(x => x != null && x.IsActive()), m_computer.GetBaseRAM().m_sizeGb.ToGB()));
            // Channels in use over the CPU's maximum. Without a CPU the maximum reads 0.
            AddSetting("RAM_Channels", string.Format("{0}/{1}", m_computer.GetMemoryChannels().ToString(), cpu == null ? 0 : cpu.m_maxMemoryChannels));
            AddSetting("RAM_Speed_SYSTEM", () => m_computer.GetMemoryClock().ToHZ(), null);
        }
        else
        {
            AddSetting("RAM_Capacity", I2.Loc.ScriptLocalization.Bios.NO_RAM);
        }

        if (m_computer.GetGPU() != null)
        {
            // The chipset comes from the part in the first non-null, active PCI slot.
            AddSetting("GPU", (m_computer.pciSlots.First(x => x != null && x.IsActive()).GetPart() as PartDescGPU).m_chipSet);
        }

        // One row per active storage part, in slot order.
        foreach (PartInstance storage in m_computer.allStorageSlots.Where(x => x != null && x.IsActive()))
        {
            AddSetting("Storage", storage.GetPart().m_uiName);
        }
    }

    private void OnCPUTab()
    {
        BiosConfig bc = m_config;
        // Reached only through the CPU tab, which OnEnable adds only when overclocking is allowed.
        PartDescCPU cpu = m_computer.cpuID.GetPart() as PartDescCPU;
        AddSetting("CPU_Chipset", cpu.m_chipSet);
        AddSetting("CPU_Speed_CPU_OC", () => bc.GetCPUSpeed().ToHZ(), null);
        // Change callbacks receive +1, -1 or 0. BiosSetting probes with 0 every frame and uses the
        // bool result to enable the +/- buttons.
        AddSetting("Base_Clock", () => bc.m_baseClock.ToHZ(), bc.ChangeBaseClock);
        // A fractional multiplier step shows the ratio with two decimals: step 0.25 with
        // multiplier 42.25 gives x42.25. A step of 1 or 0 casts to an integer, giving for example
        // x42.
        bool ratioAsFloat = cpu.m_multiplierStep > 0f && cpu.m_multiplierStep != 1f;
        AddSetting("Ratio", () => "x" + (!ratioAsFloat ? ((int)bc.m_cpuMultiplier).ToString() : bc.m_cpuMultiplier.ToString("N2")), bc.ChangeCPUMultiplier);
        AddSetting("Voltage", () => bc.m_cpuVoltage.ToVoltage(), bc.ChangeCPUVoltage);
    }
    
    private void OnRAMTab()
    {
        BiosConfig bc = m_config;
        // XMP is toggled through the same +/- change callback as the numeric settings.
        AddSetting("XMP", () => !bc.m_xmp ? I2.Loc.ScriptLocalization.Bios.XMPOff : I2.Loc.ScriptLocalization.Bios.XMPOn, bc.ChangeXMP);
        AddSetting("RAM_Speed_RAM_OC", () => bc.GetRAMSpeed().ToHZ(), bc.ChangeRAMClock);
        AddSetting("RAM_Voltage", () => bc.m_RAMVoltage.ToVoltage(), bc.ChangeRAMVoltage);
    }
    
    private void OnSettingsTab()
    {
        BiosConfig bc = m_config;

        AddSetting("Boot_Device", () => GetBootDriveString(m_computer, bc), bc.ChangeBootDrive);
        AddSetting("Apply_Changes_And_Restart", string.Empty, () => { ShowPrompt(I2.Loc.ScriptLocalization.Bios.RestartConfirm, ApplyRestart); });
        AddSetting("Discard_Changes_And_Restart", string.Empty, () => { ShowPrompt(I2.Loc.ScriptLocalization.Bios.DiscardConfirm, () => GetComponentInParent<VirtualComputer>().Restart()); });
        AddSetting("Factory_Reset", string.Empty, () => { ShowPrompt(I2.Loc.ScriptLocalization.Bios.ResetConfirm, ResetSettings); });
    }

    private string GetBootDriveString(ComputerSave comp, BiosConfig bc)
    {
        // Reads the boot drive from the working copy, so the label follows unsaved changes.
        PartInstance drive = bc.GetBootDrive();
        if (drive == null)
        {
            return I2.Loc.ScriptLocalization.Bios.No_Boot_Device;
        }

        string type = "";
        if (drive.GetPart().m_type == PartDesc.Type.HDD)
        {
            type = "HDD: ";
        }
        else if (drive.GetPart().m_type == PartDesc.Type.SSD)
        {
            type = "SSD: ";
        }
        else
        {
            // Any storage type other than HDD and SSD is labelled M2.
            type = "M2: ";
        }

        int index;
        // A position number is added only when another drive of the same type exists.
        if (GetDriveIndex(comp, drive, out index))
        {
            type += string.Format("P{0} ", index);
        }
        
        return type + drive.GetPart().m_uiName;
    }

    private bool GetDriveIndex(ComputerSave comp, PartInstance drive, out int index)
    {
        // The index counts same-type drives before the target in allStorageSlots, and the return
        // value says whether any other same-type drive exists. With slots [HDD A, SSD B, HDD C],
        // target C gives index 1 and true, so the label starts "HDD: P1 ". Target A gives index 0
        // and true.
        index = 0;
        int count = 0;
        int otherDrives = 0;
        foreach (PartInstance storage in comp.allStorageSlots)
        {
            if (drive == storage)
            {
                index = count;
            }
            else if (storage != null && drive.GetPart().m_type == storage.GetPart().m_type)
            {
                otherDrives++;
                count++;
            }
        }
        return otherDrives != 0;
    }

    private void ResetSettings()
    {
        // Passing null instead of m_config is what separates a factory reset from applying
        // changes.
        m_computer.SetBiosConfig(null);
        GetComponentInParent<VirtualComputer>().Restart();
    }
    private void ApplyRestart()
    {
        m_computer.SetBiosConfig(m_config);
        GetComponentInParent<VirtualComputer>().Restart();
    }

    /// <summary>
    /// Row with a live value and an optional +/- adjustment. An updateFreq of 0 refreshes it every
    /// frame.
    /// </summary>
    private void AddSetting(string name, Func<string> func, Func<int, bool> change, float updateFreq = 0f) 
    {
        m_settingPrefab.Instantiate(m_settingsContainer.transform, name, string.Empty, func, change, null, updateFreq);
    }
    /// <summary>
    /// Row with fixed text and an optional click action, used for the Settings tab's commands.
    /// </summary>
    private void AddSetting(string name, string value, Action action = null) 
    {
        m_settingPrefab.Instantiate(m_settingsContainer.transform, name, value, null, null, action, 0f);
    }
}
