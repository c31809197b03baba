/*
 * Fills a team card with the team's poster, country flag and localised description.
 */
namespace ElraTor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppSportsTeamEntry : MonoBehaviour
    {
        [SerializeField]
        private RawImage m_teamLogo;

        [SerializeField]
        private RawImage m_countryFlag;

        [SerializeField]
        private Text m_teamDescription;

        public void Setup(EsportsTeamDesc _team)
        {
            // Uses the poster texture, whereas league rows use the small logo.
            m_teamLogo.texture    = _team.Poster;
            m_countryFlag.texture = _team.Flag;
            m_teamDescription.text = _team.GetLocalisedDescription();
        }
    }
}
