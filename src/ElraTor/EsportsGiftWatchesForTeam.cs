/*
 * Shows at most one of three watch props, bronze, silver or gold, for a team's gift level, after
 * giving all three the same info text. Awake hides all three with an empty text until a caller
 * sets the level.
 */
using UnityEngine;

namespace ElraTor
{
    public class EsportsGiftWatchesForTeam : MonoBehaviour
    {
        [SerializeField]
        private EsportsGiftWatch m_bronzeWatch;
        [SerializeField]
        private EsportsGiftWatch m_silverWatch;
        [SerializeField]
        private EsportsGiftWatch m_goldWatch;

        private string m_infoStringLookUp;

        public EsportsGiftWatchesForTeam()
        {
        }

        private void Awake()
        {
            SetUp(EsportsGift.GiftLevel.NONE, string.Empty);           
        }

        public void SetUp(EsportsGift.GiftLevel _level, string _infoString)
        {
            m_bronzeWatch.SetUp(_infoString);
            m_silverWatch.SetUp(_infoString);
            m_goldWatch.SetUp(_infoString);

            // Each flag compares against one level: Medium turns on only silver, and NONE matches
            // none and hides all three.
            m_bronzeWatch.gameObject.SetActive(_level == EsportsGift.GiftLevel.Low);
            m_silverWatch.gameObject.SetActive(_level == EsportsGift.GiftLevel.Medium);
            m_goldWatch.gameObject.SetActive(_level == EsportsGift.GiftLevel.High);
        }
    }
}
