
/*
 * Fills one game card with the game's logo texture as banner and its localised description.
 */
namespace ElraTor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppSportsGameEntry : MonoBehaviour
    {
        [SerializeField]
        private RawImage m_gameBanner;

        [SerializeField]
        private Text m_gameDescription;

        public void Setup(EsportsGameDesc _game)
        {
            m_gameBanner.texture    = _game.Logo;
            m_gameDescription.text = _game.GetLocalisedDescription();
        }
    }
}
