/*
 * Phone settings app binding mute and vibrate toggles to the easy-mode settings from progression;
 * each toggle shows the inverse of its stored flag, so on means not muted or vibration not
 * disabled.
 */
namespace ElraTor
{
    using static EsportsStoryDLC;
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppSettings : MobilePhoneAppBase
    {
        public Toggle m_phoneMuteToggle;
        public Toggle m_phoneVibrateToggle;

        private EsportsProgression.EasyModeSettings m_settings;
        /// <summary>
        /// True while OnStartShowing sets the toggles; setting isOn fires the change handlers,
        /// which then update the settings but play no feedback sound.
        /// </summary>
        private bool m_initialising = false;

        public override void OnStartShowing()
        {
            base.OnStartShowing();

            m_initialising = true;

            // Fetched once on first show and cached.
            if(m_settings == null)
            {
                m_settings = SceneOnlySingleton <EsportsStoryDLC>.Instance.Progression.EasyModeData;
            }

            m_phoneMuteToggle.isOn    = !m_settings.m_phoneMuted;
            m_phoneVibrateToggle.isOn = !m_settings.m_phoneVibrateDisabled;

            m_initialising = false;
        }

        public override bool ShouldShowBackButton()
        {
            return false;
        }

        public override void OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            m_mobilePhone.OnHomeButtonPressed();
        }

        /// <summary>
        /// Example: switching the toggle off passes false, sets m_phoneMuted to true and plays the
        /// cancel sound; switching it on clears the flag and plays the new-message sound as a
        /// preview.
        /// </summary>
        public void OnMuteChange(bool _newValue)
        {
            m_settings.m_phoneMuted = !_newValue;

            if(!m_initialising)
            {
                if (m_settings.m_phoneMuted)
                {
                    MobilePhone.PlayCancelSound();
                }
                else
                {
                    SceneOnlySingleton <EsportsStoryDLC>.Instance.PlayNewPhoneMessageSound();
                }
            }
        }

        public void OnVibrateChange(bool _newValue)
        {
            // Same inversion as mute: off disables vibration and plays the cancel sound, on plays
            // the select sound.
            m_settings.m_phoneVibrateDisabled = !_newValue;

            if (!m_initialising)
            {
                if (m_settings.m_phoneVibrateDisabled)
                {
                    MobilePhone.PlayCancelSound();
                }
                else
                {
                    MobilePhone.PlaySelectSound();
                }
            }
        }
    }
}
