/*
 * Shows the player's cash and league likes. Each text is rewritten only when its value changes.
 * When likes go up it plays a "NewLikes" animation and, unless the phone is muted, a sound. The
 * normal or easy-budget look is chosen from the ExtraBudget setting on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class LikesAndMoney : MonoBehaviour
    {
        [SerializeField]
        private Text m_cash;
        [SerializeField]
        private Text m_likes;
        [SerializeField]
        private Animator m_likeAnimator;
        [SerializeField]
        private GameObject m_easyRoot;
        [SerializeField]
        private GameObject m_normalRoot;
        /// <summary>
        /// Frames after Awake during which rising likes update the text silently, so the first
        /// value loaded does not play the animation.
        /// </summary>
        private const float c_dontPlayAnimFrameCount = 30f;
        private int m_hackAwakeTime;
        /// <summary>
        /// -1 ensures the first Update always writes both texts, since cash and likes differ from
        /// it unless either is exactly -1.
        /// </summary>
        private int m_setCash = -1;
        private int m_setLikes = -1;

        private void Awake()
        {
            this.m_hackAwakeTime = Time.frameCount;
            this.UpdateEasyBudget();
        }

        private void UpdateEasyBudget()
        {
            bool extraBudget = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.ExtraBudget;
            this.m_normalRoot.SetActive(!extraBudget);
            this.m_easyRoot.SetActive(extraBudget);
        }

        private void Update()
        {
            int cash = CareerStatus.Get().GetCash();
            if (this.m_setCash != cash)
            {
                this.m_setCash = cash;
                this.m_cash.text = PlayerStatus.ToString(cash);
            }
            int leagueLikes = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.LeagueLikes;
            if (this.m_setLikes != leagueLikes)
            {
                // Example: Awake at frame 100, likes going from 10 to 12 at frame 145 gives 45 >
                // 30, so the animation plays. The same change at frame 120 only updates the text.
                // A drop in likes never plays it.
                if (leagueLikes > 0 && leagueLikes > this.m_setLikes && Time.frameCount - this.m_hackAwakeTime > c_dontPlayAnimFrameCount)
                {
                    this.m_likeAnimator.SetTrigger("NewLikes");
                    if (!SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.m_phoneMuted)
                        SoundPlayer.Get().Play2DSound(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_newLike);
                }
                this.m_setLikes = leagueLikes;
                // Negative likes are shown as 0, while m_setLikes keeps the raw value for the next
                // comparison.
                int displayedLikes = Mathf.Max(0, leagueLikes);
                this.m_likes.text = displayedLikes.ToString();
            }
            this.UpdateEasyBudget();
        }
    }
}
