/*
 * Chooses this camera's post-processing profile from the game's lights-on flag, checking again
 * whenever the light-switch event fires and each time the component is enabled. The profiles in
 * use can be overridden through ApplyLightProfiles and restored to the inspector defaults through
 * ResetLightProfiles.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

namespace PCBS
{
    public class CheckWorkshopLights : MonoBehaviour
    {
        public PostProcessingProfile m_fxProfileLightsOn;
        public PostProcessingProfile m_fxProfileLightsOff;

        /// <summary>
        /// These are the profiles in use. Awake seeds them from the inspector defaults, and Unity
        /// calls Awake before the first OnEnable, so the first update already has them.
        /// </summary>
        private PostProcessingProfile m_currentLightsOnPF;
        private PostProcessingProfile m_currentLightsOffPF;

        private PostProcessingBehaviour m_postpro;

        private GameController m_gameCtrl;


        private void OnEnable()
        {
            // Subscribed in OnEnable and removed in OnDisable, so a disabled component stops
            // reacting to the switch.
            LightSwitch.OnClickedLightSwitch += OnClickedLightSwitch;

            if (m_gameCtrl == null)
            {
                m_gameCtrl = GameController.Get();
            }

            if (m_postpro == null)
            {
                m_postpro = GetComponent<PostProcessingBehaviour>();
            }

            OnClickedLightSwitch();
        }

        private void Awake()
        {
            if (m_currentLightsOnPF == null)
            {
                m_currentLightsOnPF = m_fxProfileLightsOn;
            }

            if (m_currentLightsOffPF == null)
            {
                m_currentLightsOffPF = m_fxProfileLightsOff;
            }
        }

        private void OnDisable()
        {
            LightSwitch.OnClickedLightSwitch -= OnClickedLightSwitch;
        }

        private void OnClickedLightSwitch()
        {
            UpdateLights();
        }

        public void UpdateLights()
        {
            // The guard tests the inspector defaults, not the current profiles, so missing
            // defaults block every update even after overrides.
            if (m_gameCtrl != null && m_postpro != null && m_fxProfileLightsOn != null && m_fxProfileLightsOff != null)
            {
                m_postpro.profile = m_gameCtrl.IsLightsOn ? m_currentLightsOnPF : m_currentLightsOffPF;
            }
        }

        public void ApplyLightProfiles(PostProcessingProfile lightsOn, PostProcessingProfile lightsOff)
        {
            SetLightsOn(lightsOn);
            SetLightsOff(lightsOff);
            UpdateLights();
        }

        public void ResetLightProfiles()
        {
            ApplyLightProfiles(m_fxProfileLightsOn, m_fxProfileLightsOff);
        }

        /// <summary>
        /// A null argument is ignored and the previous profile kept, so ApplyLightProfiles(x, null)
        /// changes only the lights-on profile.
        /// </summary>
        private void SetLightsOn(PostProcessingProfile lightsOn)
        {
            if (lightsOn)
            {
                m_currentLightsOnPF = lightsOn;
            }
        }
        private void SetLightsOff(PostProcessingProfile lightsOff)
        {
            if (lightsOff)
            {
                m_currentLightsOffPF = lightsOff;
            }
        }
    }
}
