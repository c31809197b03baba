/*
 * Keeps a likes counter on the app icon in step with league likes, firing a "NewLikes" animation
 * trigger only when the value rises to a positive amount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneLikedInIcon : MonoBehaviour
    {
        [SerializeField]
        Animator m_likeAnimator;
        [SerializeField]
        Text m_totalLikesText;
        [SerializeField]
        Button m_appIcon;

        /// <summary>
        /// Starts at -1 so the first Update always writes the text. For example, a first reading of
        /// 0 sets "0" without animating.
        /// </summary>
        private int m_setLikes = -1;

        void Update()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            int leagueLikes = progression.LeagueLikes;
            if (m_setLikes != leagueLikes)
            {
                if (leagueLikes > 0 && leagueLikes > m_setLikes)
                {
                    m_likeAnimator.SetTrigger("NewLikes");
                }
                m_setLikes = leagueLikes;
                // Negative likes are shown as 0.
                m_totalLikesText.text = Mathf.Max(0, leagueLikes).ToString();
            }

            m_appIcon.interactable=true;
        }
    }
}
