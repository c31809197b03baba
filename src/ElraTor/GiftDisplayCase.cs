/*
 * Sets each gift in a display case to the level the player has earned with its competitor. It also
 * sets each of five team watch displays to that team's level and localised name. A gift's
 * competitor ID is the part of the gift object's name before "_Gift", and levels come from
 * GetGiftForCompetitorOrManager on the progression. RefreshDisplay is the public entry point and
 * rebuilds everything on each call.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class GiftDisplayCase : MonoBehaviour
    {
        [SerializeField]
        private EsportsGift[] m_allCompetitorGifts;
        [SerializeField]
        private EsportsGiftWatchesForTeam m_watchesTeamA;
        [SerializeField]
        private EsportsGiftWatchesForTeam m_watchesTeamB;
        [SerializeField]
        private EsportsGiftWatchesForTeam m_watchesTeamC;
        [SerializeField]
        private EsportsGiftWatchesForTeam m_watchesTeamD;
        [SerializeField]
        private EsportsGiftWatchesForTeam m_watchesTeamE;

        [SerializeField]
        private bool m_showAllGifts = false;
        [SerializeField]
        private EsportsGift.GiftLevel m_showAllLevel;

        public Color m_lowColour = Color.red;
        public Color m_medColour = Color.blue;
        public Color m_highColour = Color.yellow;

        /// <summary>
        /// Example: "Competitor7_GiftMug" gives "Competitor7". The match ignores case and uses the
        /// first occurrence. A name that lacks "_Gift", or starts with it (index 0), logs an error
        /// and returns String.Empty.
        /// </summary>
        private string ExtractCompetitorID(string _prefabName)
        {
            //strip away "_Gift*" to get competitor ID
            int indexOfGift = _prefabName.IndexOf("_Gift", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfGift <= 0)
            {
                Debug.LogError("GiftDisplayCase:Unable to extract competitor name for: " + _prefabName);
                return String.Empty;
            }
            string competitorString = _prefabName.Substring(0, indexOfGift);
            return competitorString;
        }

        private void UpdateGifts()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            //set up gifts
            for (int i = 0; i < m_allCompetitorGifts.Length; i++)
            {
                string competitorStr = ExtractCompetitorID(m_allCompetitorGifts[i].name);
                EsportsGift.GiftLevel level = progression.GetGiftForCompetitorOrManager(competitorStr);
                // The case passes itself to each gift, along with the resolved level and
                // competitor ID.
                m_allCompetitorGifts[i].SetUp(this, level, competitorStr);
            }

            //set up team watches
            m_watchesTeamA.SetUp(progression.GetGiftForCompetitorOrManager("TEAM_A_4"),
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("TEAM_A_4", true).GetLocalisedName());

            m_watchesTeamB.SetUp(progression.GetGiftForCompetitorOrManager("TEAM_B_4"),
                           SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("TEAM_B_4", true).GetLocalisedName());

            m_watchesTeamC.SetUp(progression.GetGiftForCompetitorOrManager("TEAM_C_4"),
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("TEAM_C_4", true).GetLocalisedName());

            m_watchesTeamD.SetUp(progression.GetGiftForCompetitorOrManager("TEAM_D_4"),
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("TEAM_D_4", true).GetLocalisedName());

            m_watchesTeamE.SetUp(progression.GetGiftForCompetitorOrManager("TEAM_E_4"),
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("TEAM_E_4", true).GetLocalisedName());
        }

        public void RefreshDisplay()
        {
            UpdateGifts();
        }
    }
}
