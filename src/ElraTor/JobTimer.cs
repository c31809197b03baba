/*
 * Shows the phase countdown while PhaseTimer is zero or more and hides it when the timer is
 * negative. Every frame it also swaps between the normal and frozen looks, depending on whether
 * the owner reports the timer frozen for easy mode. The owner must be set through Initialise,
 * because Show reads its progression.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class JobTimer : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_uiRoot;
        [SerializeField]
        private Text m_timerText;
        [SerializeField]
        private GameObject m_normalRoot;
        [SerializeField]
        private GameObject m_frozenRoot;
        private EsportsStoryDLC m_owner;
        private EsportsStoryDLC.EsportsProgression m_progression;

        public void Initialise(EsportsStoryDLC _owner) => this.m_owner = _owner;

        private void Awake() => this.Show(false);

        private void Show(bool _show)
        {
            this.m_uiRoot.SetActive(_show);
            // The progression is re-read on every Show, so UpdateTimeDisplay always reads the
            // owner's current progression.
            this.m_progression = this.m_owner.Progression;
        }

        private void UpdateTimeDisplay()
        {
            float phaseTimer = this.m_progression.PhaseTimer;
            if (phaseTimer >= 0f)
            {
                this.Show(true);
                this.m_timerText.text = UtilityTime.LocaliseTimeShort(phaseTimer);
            }
            else
                this.Show(false);
            bool timerFrozen = this.m_owner.TimerFrozenForEasyMode();
            this.m_normalRoot.SetActive(!timerFrozen);
            this.m_frozenRoot.SetActive(timerFrozen);
        }

        public void Update() => this.UpdateTimeDisplay();
    }
}
