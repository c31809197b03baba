/*
 * Lets the player switch the four easy-mode options on and off. Each change is written straight
 * into the progression's easy-mode data. OnEnable caches that data, sets each entry's toggle from
 * the saved value and then hooks up one handler per toggle. Every frame, Update rebuilds the "ever
 * enabled" line and locks or unlocks the budget toggle. Continue either closes the menu or, the
 * first time on a new game, shows a one-off pop-up. That pop-up's Yes button is what closes the
 * menu in that case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class DifficultySettingsMenu : MonoBehaviour
    {
        [SerializeField]
        private Text m_everEnabledText;
        [SerializeField]
        private DifficultySettingsEntry m_timerSetting;
        [SerializeField]
        private DifficultySettingsEntry m_postageSetting;
        [SerializeField]
        private DifficultySettingsEntry m_budgetSetting;
        [SerializeField]
        private DifficultySettingsEntry m_objectivesSetting;
        [SerializeField]
        private Text m_additionalText;
        /// <summary>
        /// The easy-mode data the toggle handlers write to. OnEnable fills it, so the handlers rely
        /// on OnEnable having run first.
        /// </summary>
        private EsportsStoryDLC.EsportsProgression.EasyModeSettings m_easyModeSettings;

        public void OnEnable()
        {
            this.m_easyModeSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData;
            // Initialise sets isOn before AddListener is called, so the saved value loaded here
            // does not run the handler and rewrite the setting.
            this.m_timerSetting.Initialise("DIFFICULTY_SETTING_TIMER", this.m_easyModeSettings.FreezeTimers);
            this.m_timerSetting.m_toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnTimerToggle));
            this.m_postageSetting.Initialise("DIFFICULTY_SETTING_FREE_POSTAGE", this.m_easyModeSettings.FreePostage);
            this.m_postageSetting.m_toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnPostageToggle));
            this.m_budgetSetting.Initialise("DIFFICULTY_SETTING_EXTRA_BUDGET", this.m_easyModeSettings.ExtraBudget);
            this.m_budgetSetting.m_toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnBudgetToggle));
            this.m_objectivesSetting.Initialise("DIFFICULTY_SETTING_OBJECTIVES", this.m_easyModeSettings.ShowHiddenObjectives);
            this.m_objectivesSetting.m_toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnObjectivesToggle));
            this.m_additionalText.gameObject.SetActive(true);
            this.m_additionalText.text = "EasyMode/DIFFICULTY_SETTINGS_INSTRUCTIONS".Localized();
            this.UpdateEverEnabledText();
        }

        private bool AnyCheatsEnabled()
        {
            this.m_easyModeSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData;
            return this.m_easyModeSettings.ExtraBudget || this.m_easyModeSettings.FreePostage || this.m_easyModeSettings.FreezeTimers || this.m_easyModeSettings.ShowHiddenObjectives;
        }

        private void UpdateEverEnabledText()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            string str1 = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED".Localized();
            string str2 = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED_NO".Localized();
            if (progression.EasyModeData.IsNoCheatsAchievementDisabled)
                str2 = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED_YES".Localized();
            // The EVER_ENABLED term is a format string, and its {0} gets the localized YES or NO.
            // YES is chosen when IsNoCheatsAchievementDisabled is set.
            this.m_everEnabledText.text = string.Format(str1, str2);
        }

        public void Update()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            this.UpdateEverEnabledText();
            // Runs every frame, so a BudgetLocked change made elsewhere greys out or re-enables
            // the budget toggle while the menu is open.
            this.m_budgetSetting.SetAllowed(!progression.EasyModeData.BudgetLocked);
        }

        public void OnTimerToggle(bool _value) => this.m_easyModeSettings.FreezeTimers = _value;

        public void OnPostageToggle(bool _value) => this.m_easyModeSettings.FreePostage = _value;

        public void OnBudgetToggle(bool _value)
        {
            this.m_easyModeSettings.ExtraBudget = _value;
            // Only the budget option also tells the story scheduler, right after the flag changes.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.BudgetCheatChanged();
        }

        public void OnObjectivesToggle(bool _value) => this.m_easyModeSettings.ShowHiddenObjectives = _value;

        public void OnContinuePressed()
        {
            // On a new game the final pop-up is shown once, and its Yes callback closes the
            // settings. In every other case, including later new-game visits once
            // EverShownNewGameFinalPopUp is set, the menu closes at once.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsNewGame() && !SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.EverShownNewGameFinalPopUp)
                this.ShowNewGameFinalPopUp();
            else
                this.CloseSettings();
            // Set on both paths, so the intro request that OnboardingManager.TriggerStartMessages
            // raises is not repeated.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.HasShownIntroPopUp = true;
        }

        private void CloseSettings()
        {
            GameController.Get().ForceGoBackExternal();
            // Runs after leaving the menu, so the no-cheats check sees the settings as the player
            // left them.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.CheckForNoCheatsUsed();
        }

        public void HandleExitButton()
        {
        }

        private void OnNewGameFinalPopUpYes()
        {
            this.CloseSettings();
            this.CloseSettings();
        }

        private void ShowNewGameFinalPopUp()
        {
            MessageBox.Show("EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_CHECK_EMAIL_TITLE".Localized(), "EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_CHECK_EMAIL_BODY_1".Localized(), new Action(this.OnNewGameFinalPopUpYes), false, null, null);
            // Marked as soon as the box is shown, not when Yes is pressed, so the pop-up appears
            // at most once.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.EverShownNewGameFinalPopUp = true;
        }
    }
}
