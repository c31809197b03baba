/*
 * Fills one league-table row with the team name, small logo, optional flag, played, won, lost and
 * points counts, and toggles the highlight.
 */
namespace ElraTor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppSportsLeagueTableEntry : MonoBehaviour
    {
        [Header("Team")]
        [SerializeField]
        private RawImage m_teamLogo;

        [SerializeField]
        private RawImage m_teamFlag;

        [SerializeField]
        private Text m_teamName;

        [Header("Data")]
        [SerializeField]
        private Text m_played;
        
        [SerializeField]
        private Text m_won;
        
        [SerializeField]
        private Text m_lost;

        [SerializeField]
        private Text m_drawn;

        [SerializeField]
        private Text m_points;

        [Header("Data")]
        [SerializeField]
        private GameObject m_highlight;

        /// <summary>
        /// The flag is skipped when no flag image is assigned. LeagueTable reuses the same rows for
        /// each event, so the highlight is set on every call to avoid a stale player highlight.
        /// </summary>
        public void Setup(EsportsTeamDesc _team, int _played, int _wins, int _losses, int _points, bool _highlighted)
        {
            m_teamName.text  = _team.GetLocalisedName();
            m_played.text    = _played.ToString();
            m_won.text       = _wins.ToString();
            m_lost.text      = _losses.ToString();
            m_points.text    = _points.ToString();
            m_teamLogo.texture = _team.LogoSmall;

            if (m_teamFlag != null)
            {
                m_teamFlag.texture = _team.Flag;
            }

            m_highlight.SetActive(_highlighted);
        }
    }
}
