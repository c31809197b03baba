/*
 * Shows the poster and long invitation text for one team and reports whether the player accepts or
 * declines. Initialise must set the owner before accept is pressed. Show must run before either
 * button, so that a team is stored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneLikedInChooseTeam : MonoBehaviour
    {
        [SerializeField]
        RawImage m_logo;
        [SerializeField]
        Text m_description;

        EsportsTeamDesc m_team;

        MobilePhoneLikedIn m_owner;

        public void Initialise(MobilePhoneLikedIn _owner)
        {
            m_owner = _owner;
        }

        public void Show(EsportsTeamDesc _team)
        {
            m_team = _team;
            m_logo.texture = m_team.Poster;
            m_description.text = m_team.GetLocalisedPleaseJoinMessageLong();
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnAcceptPressed()
        {
            // Accepting leaves this panel open; the owner handles what follows.
            m_owner.TeamHasBeenChosen(m_team);
            MobilePhone.PlaySelectSound();
        }

        public void OnDeclinePressed()
        {
            Hide();
            MobilePhone.PlayCancelSound();
        }
    }
}
