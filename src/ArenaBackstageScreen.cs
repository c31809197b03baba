/*
 * Drives a backstage information screen by polling the esports progression every frame. The timer
 * text is rewritten on each frame. The animator triggers and the info message change only when the
 * arena mode differs from the last one seen. SetUp fills in the event logo and the fixed captions,
 * which UpdateTimeDisplay never writes. UpdateTimeDisplay handles the timer, the info text, the
 * emergency trigger and the frozen indicator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class ArenaBackstageScreen : MonoBehaviour
    {
        [SerializeField] private Animator m_screenAnimator;
        [SerializeField] private RawImage m_gameLogo;
        [SerializeField] private Text m_timerText;
        [SerializeField] private Text m_timeRemainingText;
        [SerializeField] private Text m_emergencyText;
        [SerializeField] private Text m_infoText;
        [SerializeField] private GameObject m_frozenRoot;

        /// <summary>
        /// Last arena mode acted on. Because it starts at NOT_SET, the first frame with any real
        /// mode runs the switch once. Later frames run it again only after the mode changes.
        /// </summary>
        private EsportsStoryDLC.EsportsProgression.ArenaMode m_prevCheckMode = EsportsStoryDLC.EsportsProgression.ArenaMode.NOT_SET;

        public void SetUp()
        {
            m_gameLogo.texture = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent.Game.Logo;

            m_timeRemainingText.text = "UI/BACKSTAGE_SCREEN_TIME_REMAINING".Localized();
            m_emergencyText.text = "UI/BACKSTAGE_SCREEN_TECH_SUPPORT_REQUIRED".Localized();
        }

        private void UpdateTimeDisplay()
        {
            var DLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            var progression = DLC.Progression;
            // Written on every frame, so the countdown follows PhaseTimer with no cached value.
            m_timerText.text = UtilityTime.LocaliseTimeShort(progression.PhaseTimer);

            if (m_prevCheckMode != progression.CurrArenaMode)
            {
                m_prevCheckMode = progression.CurrArenaMode;

                switch (progression.CurrArenaMode)
                {
                    // Reset before Show restarts the screen animation when a locked pre-match or a
                    // normal interval begins. The other handled modes only fire Show on top of the
                    // current animator state.
                    case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                        m_screenAnimator.SetTrigger("Reset");
                        m_screenAnimator.SetTrigger("Show");
                        m_infoText.text = "UI/BACKSTAGE_SCREEN_INFO_PRE_MATCH".Localized();
                        break;
                    case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_MATCH:

                        m_infoText.text = "UI/BACKSTAGE_SCREEN_INFO_UNTIL_MATCH_START".Localized();
                        m_screenAnimator.SetTrigger("Show");
                        break;
                    case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL:
                        m_screenAnimator.SetTrigger("Reset");
                        m_screenAnimator.SetTrigger("Show");
                        m_infoText.text = "UI/BACKSTAGE_SCREEN_INFO_IN_PROGRESS".Localized();
                        break;
                    case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER:
                        m_infoText.text = "UI/BACKSTAGE_SCREEN_INFO_IN_PROGRESS".Localized();
                        m_screenAnimator.SetTrigger("Show");
                        break;
                    case EsportsStoryDLC.EsportsProgression.ArenaMode.INTERVAL:
                        m_infoText.text = "UI/BACKSTAGE_SCREEN_MATCH_SUSPENDED".Localized();
                        m_screenAnimator.SetTrigger("Show");
                        break;
                    // FINISHED and NOT_SET end up here and leave the text and animation as they
                    // were. m_prevCheckMode has still been updated, so the switch does not run
                    // again until the next change.
                    default:
                        // Do nothing
                        break;
                }
            }

            // This check sits outside the mode-change block, so the Emergency trigger is set again
            // on every frame while the flag stays true.
            if (SceneOnlySingleton<ArenaManager>.Instance.TriggerEmergencyScreen)
            {
                m_screenAnimator.SetTrigger("Emergency");
            }
            
            // Shows the frozen indicator only while the timer is frozen for easy mode. This is
            // re-evaluated on every frame.
            m_frozenRoot.SetActive(DLC.TimerFrozenForEasyMode());
        }

        // Update is called once per frame
        private void Update()
        {
            UpdateTimeDisplay();
        }
    }
}
