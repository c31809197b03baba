/*
 * Shows one team row in the likes app; SetTeam fills it and Tick refreshes whether the player can
 * join now. A row is selectable only while team switching is allowed and league likes reach the
 * team's requirement. Otherwise it fades to m_unselectableAlpha and shows a localised
 * insufficient-likes message. Selecting the row asks the owning app to open the choose-team panel.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneLikedInTeamEntry : MonoBehaviour
    {
        [SerializeField]
        RawImage m_teamLogo;
        [SerializeField]
        Text m_teamName;
        [SerializeField]
        Text m_likesRequired;
        [SerializeField]
        Text m_teamMessage;
        [SerializeField]
        GameObject m_notificationIcon;
        [SerializeField]
        CanvasGroup m_canvasGroup;
        [SerializeField]
        Button m_selectButton;
        [SerializeField]
        float m_unselectableAlpha = 0.5f;

        [SerializeField]
        GameObject[] m_budgetIcons;

        EsportsTeamDesc m_team;
        MobilePhoneLikedIn m_owner;

        bool m_wasDragging = false;

        public void SetTeam(MobilePhoneLikedIn _owner, EsportsTeamDesc _team)
        {
            m_owner = _owner;
            m_team = _team;
            m_teamLogo.texture = m_team.LogoSmall;
            m_teamName.text = m_team.GetLocalisedName();
            m_likesRequired.text = m_team.LikesRequiredToJoin.ToString();

            if (_team.BudgetRating > m_budgetIcons.Length)
            {
                Debug.LogWarning("MobilePhoneLikedInTeamEntry:SetTeam:Not enough icons to show the rating: " + _team.BudgetRating);
            }

            // The first BudgetRating icons light up; for example, a rating of 3 with 5 icons
            // lights icons 0 to 2. A rating above the icon count logs the warning and lights them
            // all.
            for(int i = 0; i < m_budgetIcons.Length; ++i)
            {
                m_budgetIcons[i].SetActive(i < _team.BudgetRating);
            }

            // Tick runs at once, so a newly assigned row is correct before the next frame.
            Tick();
       }

        public void OnSelectClick()
        {
            m_owner.ShowChooseTeam(m_team);
            MobilePhone.PlaySelectSound();
        }

        public void Tick()
        {
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.AllowTeamSwitching() &&
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.LeagueLikes >= m_team.LikesRequiredToJoin)
            {
                m_canvasGroup.alpha = 1.0f;
                m_selectButton.interactable = true;
                m_notificationIcon.SetActive(true);

                m_teamMessage.text = m_team.GetLocalisedPleaseJoinMessageShort();
            }
            else
            {
                m_canvasGroup.alpha = m_unselectableAlpha;
                m_selectButton.interactable = false;
                m_notificationIcon.SetActive(false);

                // The required likes count is passed as the format argument of the localised
                // message.
                m_teamMessage.text = string.Format(StringExt.Localized("Team/GENERIC_INSUFFICIENT_LIKES_AND_NO_TEAM_CHANGE", true), m_team.LikesRequiredToJoin);
            }
        }
    }
}
