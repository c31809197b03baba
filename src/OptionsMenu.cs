/*
 * Drives the options screen. OnEnable loads the current language, graphics, input, audio and
 * lighting settings into the controls, and ApplySettings writes the controls back to the engine,
 * PlayerPrefs, and the input and lighting systems. Listeners attached once mark
 * m_hasAnyValueChanged whenever a control changes, and Back or Credits with unapplied changes asks
 * before leaving. Volume sliders apply and save live while dragged; the restore fields hold the
 * last applied volumes, and Close puts them back. Two flags make OnEnable skip reloading when the
 * panel returns from the discard dialog or from key bindings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PCBS;

public class OptionsMenu : MonoBehaviour
{
    public Dropdown m_language;
    public Dropdown quality;
    public Dropdown screenResolution;
    public Toggle fullscreen;
    public Toggle vsync;
    public Toggle invertY;
    public Toggle tooltips;
    public Toggle pushScroll;
    public Toggle enableChroma;
    public Toggle enableAura;
    public Button apply;
    public Button back;
    public Slider lookSens;
    public Slider cursorSens;
    public Slider zoomSens;
    public Slider musicVolume;
    public Slider soundVolume;

    public GameController ctrl;

    public GameObject m_credits;

    public CultureSwap[] m_cultureSettings;

    /// <summary>
    /// Volumes as of the last open or apply. Close moves the sliders back to these, and the slider
    /// listeners then rewrite the prefs.
    /// </summary>
    private float m_restoreMusicVolume;
    private float m_restoreSoundVolume;

    /// <summary>
    /// Set from the command line. In this mode, resolutions keep their refresh-rate variants and
    /// the labels show Hz.
    /// </summary>
    private bool m_runningInExclusiveMode;
    /// <summary>
    /// Backs the resolution dropdown. ApplySettings indexes it with the dropdown value, so both
    /// must keep the same order.
    /// </summary>
    private IEnumerable<Resolution> m_resolutions;

    /// <summary>
    /// True while the discard dialog is up, so a reactivation does not reset the controls
    /// underneath it.
    /// </summary>
    private bool m_isDiscardingChanges = false;
    /// <summary>
    /// Set by OnKeyBindings; the next OnEnable consumes it and keeps the current control values.
    /// </summary>
    private bool m_isChaningKeyBinding = false;
    private bool m_hasAnyValueChanged = false;
    /// <summary>
    /// OnEnable runs on every activation, but this ensures the listeners are attached only once.
    /// </summary>
    private bool m_hasSubscribedToValueChanges = false;

    void Start()
    {
        ctrl = GameController.Get();
        apply.onClick.AddListener(ApplySettings);
        back.onClick.AddListener(() => OnBack());
        // The volume listeners take effect immediately, without waiting for Apply.
        musicVolume.onValueChanged.AddListener(ChangeMusicVolume);
        soundVolume.onValueChanged.AddListener(ChangeSoundVolume);
    }

    void OnEnable()
    {
        if (m_isDiscardingChanges) 
        {
            return;
        }
        if (m_isChaningKeyBinding)
        {
            m_isChaningKeyBinding = false;
            return;
        }

        m_runningInExclusiveMode = false;
        string[] args = Environment.GetCommandLineArgs();
        // Stops one short of the end because each match reads the following argument, as in
        // "-window-mode exclusive".
        for (int i = 0; i < (args.Length - 1); i++)
        {
            if (args[i] == "-window-mode" && args[i + 1] == "exclusive")
            {
                m_runningInExclusiveMode = true;
            }
        }

        // Listeners from an earlier activation fire while the controls are set below;
        // m_hasAnyValueChanged is cleared only at the end for that reason.
        if (m_language)
        {
            m_language.value = GetCurrentLanguageIndex();
        }
        quality.value = QualitySettings.GetQualityLevel();
        fullscreen.isOn = Screen.fullScreen;
        vsync.isOn = PlayerPrefs.GetInt("VSync", 1) != 0;
        pushScroll.isOn = PCBSInput.m_pushScrollEnabled;

        ManageRealIlluminationOptions();

        // Reverses the engine's list, removes exact duplicates and keeps heights of 768 or more.
        m_resolutions = Screen.resolutions
            .Reverse().Distinct().Where(x => x.height >= 768);
        
        // Only display unique resolution options when the application isn't running in exclusive mode.
        // If the game is running in exclusive mode (different refresh rate), don't filter resolutions.
        if (!m_runningInExclusiveMode)
        {
            var uniqueResolutions = new List<Resolution>();
            foreach (Resolution r in m_resolutions)
            {
                // Keeps the first entry for each size, e.g. 1920x1080 at 144 Hz and at 60 Hz
                // collapse to whichever comes first after the reversal.
                if (!uniqueResolutions.Any(x => x.width == r.width && x.height == r.height))
                {
                    uniqueResolutions.Add(r);
                }
            }
            m_resolutions = uniqueResolutions;
        }

        screenResolution.ClearOptions();
        // Labels read like "1920x1080", or "1920x1080@60 Hz" in exclusive mode.
        screenResolution.AddOptions(m_resolutions.Select(x => x.width.ToString()
            + "x" + x.height.ToString()
            + (m_runningInExclusiveMode ? "@" + x.refreshRate.ToString() + " Hz" : string.Empty)).ToList());
        // Falls back to the first entry when the current screen size is not in the list.
        screenResolution.value = 0;

        for (int i = 0; i < m_resolutions.Count(); i++)
        {
            Resolution r = m_resolutions.ElementAt(i);
            if (r.width == Screen.width && r.height == Screen.height)
            {
                // In exclusive mode, the refresh rate must match as well as the size.
                if (m_runningInExclusiveMode &&
                    r.refreshRate != Screen.currentResolution.refreshRate)
                {
                    continue;
                }
                screenResolution.value = i;
                break;
            }
        }

        // When no pref is stored, look sensitivity defaults to 2 and both volumes to 1.
        lookSens.value = GetPrefFloat(MouseLook.Pref, 2);
        cursorSens.value = PCBSInput.m_cursorSensitivity;
        zoomSens.value = PCBSInput.m_zoomSensitivity;
        musicVolume.value = GetPrefFloat(MusicManager.VolumePref, 1);
        soundVolume.value = GetPrefFloat(SoundPlayer.Pref, 1);
        m_restoreMusicVolume = musicVolume.value;
        m_restoreSoundVolume = soundVolume.value;

        invertY.isOn = PCBSInput.m_invertY;
        tooltips.isOn = ToolTips.AllowTooltips();
        
        m_hasAnyValueChanged = false;
        SubscribeToValueChanges();
    }

    /// <summary>
    /// Each lighting toggle mirrors RealIllumination.IsActive() when its device is available;
    /// otherwise the toggle is greyed out.
    /// </summary>
    private void ManageRealIlluminationOptions()
    {
        if (RealIllumination.IsAvailable(RealIllumination.ID.RazerChroma))
        {
            enableChroma.isOn = RealIllumination.IsActive();
        }
        else
        {
            DisableRealIlluminationToggle(enableChroma);
        }

        if (RealIllumination.IsAvailable(RealIllumination.ID.AsusAura))
        {
            enableAura.isOn = RealIllumination.IsActive();
        }
        else
        {
            DisableRealIlluminationToggle(enableAura);
        }
    }

    /// <summary>
    /// Stops interaction, hides the checkmark, and greys the background and any label.
    /// </summary>
    private void DisableRealIlluminationToggle(Toggle tg)
    {
        Color c = Color.gray;
        tg.enabled = false;
        tg.graphic.enabled = false;
        tg.targetGraphic.color = c;
        Text text = tg.GetComponentInChildren<Text>();
        if (text)
        {
            text.color = c;
        }
    }

    void OnDisable()
    {
        if (m_language)
        {
            CloseDropDown(m_language);
        }
        CloseDropDown(quality);
        CloseDropDown(screenResolution);
    }

    /// <summary>
    /// After Hide, destroys any "Dropdown List" child still present, so no open list remains when
    /// the panel is disabled.
    /// </summary>
    void CloseDropDown(Dropdown drop)
    {
        drop.Hide();
        Transform t = drop.transform.Find("Dropdown List");
        if (t)
        {
            Destroy(t.gameObject);
        }
    }

    float GetPrefFloat(string key, float def)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        return def;
    }

    /// <summary>
    /// Saves the pref and updates the music player at once, so the slider acts as a live preview.
    /// </summary>
    void ChangeMusicVolume(float vol)
    {
        PlayerPrefs.SetFloat(MusicManager.VolumePref, vol);
        if (MusicManager.Get())
        {
            MusicManager.Get().SetVolume(vol);
        }
    }

    void ChangeSoundVolume(float vol)
    {
        PlayerPrefs.SetFloat(SoundPlayer.Pref, vol);
        if (SoundPlayer.Get())
        {
            // Also plays the screw sound at this object as audible feedback for the new level.
            SoundPlayer.Get().SetVolume(vol);
            SoundPlayer.Get().PlaySoundContinouslyAtSource(SoundPlayer.Get().m_screwSounds, transform);
        }
    }

    /// <summary>
    /// The index order must match GetCurrentLanguageIndex, and an out-of-range index falls back to
    /// English (United Kingdom). Nothing happens unless the dropdown exists and is active.
    /// </summary>
    void ApplyLanguage()
    {
        if (m_language && m_language.isActiveAndEnabled)
        {
            string targetLang = "English (United Kingdom)";
            switch (m_language.value)
            {
                case 0: targetLang = "English (United Kingdom)"; break;      
                case 1: targetLang = "French"; break;
                case 2: targetLang = "Russian"; break;
                case 3: targetLang = "German"; break;
                case 4: targetLang = "Portuguese"; break;
                case 5: targetLang = "Japanese"; break;
                case 6: targetLang = "Chinese (Simplified)"; break;
                case 7: targetLang = "Spanish"; break;
                case 8: targetLang = "Korean"; break;
                case 9: targetLang = "Polish"; break;
            }
            // A language the localization manager cannot find is logged, and the current language
            // stays unchanged.
            if (LocalizationManager.HasLanguage(targetLang, true, true, true))
            {
                LocalizationManager.CurrentLanguage = targetLang;
            }
            else
            {
                Debug.LogError("No valid language selected");
            }
        }
    }

    /// <summary>
    /// Reverse of ApplyLanguage's mapping. An unknown current language is logged and shown as index
    /// 0.
    /// </summary>
    int GetCurrentLanguageIndex()
    {
        if (LocalizationManager.CurrentLanguage == "English (United Kingdom)") return 0;
        if (LocalizationManager.CurrentLanguage == "French") return 1;
        if (LocalizationManager.CurrentLanguage == "Russian") return 2;
        if (LocalizationManager.CurrentLanguage == "German") return 3;
        if (LocalizationManager.CurrentLanguage == "Portuguese") return 4;
        if (LocalizationManager.CurrentLanguage == "Japanese") return 5;
        if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)") return 6;
        if (LocalizationManager.CurrentLanguage == "Spanish") return 7;
        if (LocalizationManager.CurrentLanguage == "Korean") return 8;
        if (LocalizationManager.CurrentLanguage == "Polish") return 9;

        Debug.LogError("Current language not valid");
        return 0;
    }

    private void ApplyCultureSettings()
    {
        int count;

        count = m_cultureSettings.Length;
        for (int i = 0; i < count; i++)
        {
            // Every culture entry is given a chance to apply itself.
            m_cultureSettings[i].TryApplyCulture();
        }
    }
    
    void ApplySettings()
    {
        ApplyLanguage();
        ApplyCultureSettings();
        
        QualitySettings.SetQualityLevel(quality.value);
        // The dropdown index selects from m_resolutions, so both lists must still hold the same
        // entries in the same order.
        Resolution r = m_resolutions.ElementAt(screenResolution.value);
        Screen.SetResolution(r.width, r.height, fullscreen.isOn, r.refreshRate);

        PlayerPrefs.SetInt("VSync", vsync.isOn ? 1 : 0);
        GameController.ApplyVSync();
        PlayerPrefs.SetFloat(MouseLook.Pref, lookSens.value);
        WorkshopController workshopController = WorkshopController.Get();
        // Sensitivity reaches a live player camera only when a workshop with a player controller
        // exists.
        if (workshopController && workshopController.PlayerController)
            workshopController.PlayerController.SetCameraSensitivity(lookSens.value);
        // The applied volumes become the new restore points, so a later Close keeps them.
        m_restoreMusicVolume = musicVolume.value;
        m_restoreSoundVolume = soundVolume.value;
        PCBSInput.m_invertY = invertY.isOn;
        PCBSInput.m_cursorSensitivity = cursorSens.value;
        PCBSInput.m_zoomSensitivity = zoomSens.value;
        PCBSInput.m_pushScrollEnabled = pushScroll.isOn;
        // All input fields are assigned first and then written to prefs together.
        PCBSInput.WritePrefs();

        RealIllumination.SetActive(RealIllumination.ID.RazerChroma, enableChroma.isOn);
        RealIllumination.SetActive(RealIllumination.ID.AsusAura, enableAura.isOn);

        ToolTips.SetAllowTooltips(tooltips.isOn);

        m_hasAnyValueChanged = false;
    }

    /// <summary>
    /// With unapplied changes, accepting the dialog either shows credits or closes, depending on
    /// showCredits. Cancelling only clears the discarding flag and stays on the screen.
    /// </summary>
    public void OnBack(bool showCredits = false)
    {
        if (m_hasAnyValueChanged)
        {
            m_isDiscardingChanges = true;

            MessageBox.Show(
                ScriptLocalization.Menu.DiscardChangesTitle,
                ScriptLocalization.Menu.DiscardChangesBody,
                () => 
                { 
                    m_isDiscardingChanges = false; 
                    if (showCredits)
                    {
                        ShowCredits();
                    }
                    else
                    {
                        Close();
                    }
                },
                true,
                () => { m_isDiscardingChanges = false; },
                null
            );
        }
        else
        {
            Close();
        }
    }

    private void Close()
    {
        // Setting the sliders triggers their listeners, so the restored volumes are applied and
        // saved again.
        musicVolume.value = m_restoreMusicVolume;
        soundVolume.value = m_restoreSoundVolume;
        ctrl.GoToPreviousState();
    }

    /// <summary>
    /// Saves the input prefs, then opens key bindings with no back button. The flag keeps the
    /// current controls when this panel is shown again.
    /// </summary>
    public void OnKeyBindings()
    {
        PCBSInput.WritePrefs();
        m_isChaningKeyBinding = true;

        UIState kbUI = new UIState(CommonUI.keyBindings.gameObject, CommonUI.keyBindings.OnBack);
        kbUI.SetBackButton(false);
        ctrl.SetCurrentState(kbUI);
    }

    private void SubscribeToValueChanges()
    {
        if (m_hasSubscribedToValueChanges)
        {
            return;
        }

        if (m_language)
        {
            m_language.onValueChanged.AddListener((int a) => { OnAnyValueChanged(); });
        }
        quality.onValueChanged.AddListener((int a) => { OnAnyValueChanged(); });
        screenResolution.onValueChanged.AddListener((int a) => { OnAnyValueChanged(); });
        fullscreen.onValueChanged.AddListener((bool a) => { OnAnyValueChanged(); });
        vsync.onValueChanged.AddListener((bool a) => { OnAnyValueChanged(); });
        invertY.onValueChanged.AddListener((bool a) => { OnAnyValueChanged(); });
        tooltips.onValueChanged.AddListener((bool a) => { OnAnyValueChanged(); });
        pushScroll.onValueChanged.AddListener((bool a) => { OnAnyValueChanged(); });
        // Chroma and Aura go through their own handlers, which also keep the two mutually
        // exclusive.
        enableChroma.onValueChanged.AddListener((bool a) => { OnToggleChroma(); });
        enableAura.onValueChanged.AddListener((bool a) => { OnToggleAura(); });

        lookSens.onValueChanged.AddListener((float a) => { OnAnyValueChanged(); });
        cursorSens.onValueChanged.AddListener((float a) => { OnAnyValueChanged(); });
        zoomSens.onValueChanged.AddListener((float a) => { OnAnyValueChanged(); });
        musicVolume.onValueChanged.AddListener((float a) => { OnAnyValueChanged(); });
        soundVolume.onValueChanged.AddListener((float a) => { OnAnyValueChanged(); });

        m_hasSubscribedToValueChanges = true;
    }

    /// <summary>
    /// With unapplied changes, credits open only after the discard dialog is accepted.
    /// </summary>
    public void OnCredits()
    {
        if (m_hasAnyValueChanged)
        {
            OnBack(true);
        }
        else
        {
            ShowCredits();
        }
    }

    private void ShowCredits()
    {
        if (m_credits != null)
        {
            // Credits open as a UI state with no back callback.
            UIState kbUI = new UIState(m_credits, null);
            GameController.Get().SetCurrentState(kbUI);
        }
        else
        {
            Debug.LogError("Cant acces credits: Options Menu script Credits Parameter is unasigned in the editor.");
        }
    }

    private void OnAnyValueChanged()
    {
        m_hasAnyValueChanged = true;
    }

    private void OnToggleChroma()
    {
        // Turning one lighting toggle on switches the other off, which fires that toggle's
        // listener too.
        if (enableChroma.isOn)
        {
            enableAura.isOn = false;
        }
        OnAnyValueChanged();
    }

    private void OnToggleAura()
    {
        if (enableAura.isOn)
        {
            enableChroma.isOn = false;
        }
        OnAnyValueChanged();
    }
}
