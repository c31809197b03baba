/*
 * Shared base for scene dressing components. SetupScene copies the player's team art, the current
 * game's art and the current sponsor's art from the EsportsStoryDLC progression onto shared
 * materials, switches the game-specific props and tints the team emissives. Subclasses override
 * SetupScene, call the base first and then add their scene-specific dressing. Awake subscribes
 * SponsorChanged to the singleton's sponsor event; the base handler does nothing.
 */
using UnityEngine;

namespace ElraTor
{
    public abstract class SceneVisualsBase : MonoBehaviour
    {
        [SerializeField]
        private SceneVisualGameSwitcher[] m_gameSwitchers;
        [SerializeField]
        private Material m_ourTeamBanner;
        [SerializeField]
        private Material m_ourTeamLogo;
        [SerializeField]
        private Material m_ourTeamPoster;
        [SerializeField]
        protected Material[] m_ourTeamEmissives;
        [SerializeField]
        private Material m_currGameBanner;
        [SerializeField]
        private Material m_currGamePoster;
        [SerializeField]
        private Material m_currSponsorLogo;
        [SerializeField]
        private Material m_currSponsorPoster;       

        bool m_dataChanged;
        
        public virtual void Awake()
        {
            // Subclasses that override Awake must call the base method to keep this subscription.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.SponsorChangedEvent += SponsorChanged;
        }

        public virtual void OnDestroy() { }

        protected virtual void SponsorChanged() { }

        protected void SetEmissiveColour(Material _material, Color _colour)
        {            
            // "_EmissionColor" is the emission colour property of Unity's Standard shader.
            // Materials using another shader need a property with this name for the tint to show.
            _material.SetColor("_EmissionColor", _colour);
        }

        public virtual void SetupScene()
        {
            //we read all data from StoryDLC
            EsportsTeamDesc ourTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
            // CurrentTeam is used without a null check, so a current team must exist before
            // SetupScene runs.
            m_ourTeamBanner.mainTexture = ourTeam.Banner;
            m_ourTeamLogo.mainTexture = ourTeam.LogoSmall;
            m_ourTeamPoster.mainTexture = ourTeam.Poster;
            
            //work out the game
            Texture currGameBanner = null;
            Texture currGamePoster = null;
            EsportsEventDesc ourEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent;
            // With no current event, the game materials are cleared and every switcher hides all
            // of its game objects.
            if (ourEvent != null)
            {
                // When an event exists, its Game is used without a null check.
                currGameBanner = ourEvent.Game.RollerBanner;
                currGamePoster = ourEvent.Game.Logo;
            }
            m_currGameBanner.mainTexture = currGameBanner;
            m_currGamePoster.mainTexture = currGamePoster;

            for (int i = 0; i < m_gameSwitchers.Length; i++)
            {
                m_gameSwitchers[i].SetGame(ourEvent != null ? ourEvent.Game : null);
            }

            for (int i = 0; i < m_ourTeamEmissives.Length; i++)
            {
                if (m_ourTeamEmissives[i] != null)
                {                    
                    SetEmissiveColour(m_ourTeamEmissives[i], ourTeam.BrandEmissiveColour);
                }
            }

            EsportsSponsorDesc currSponsor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentSponsor;
            // Unlike the game art, the sponsor materials keep their previous textures when there
            // is no sponsor.
            if (currSponsor != null)
            {
                m_currSponsorLogo.mainTexture = currSponsor.Logo;
                m_currSponsorPoster.mainTexture = currSponsor.Poster;
            }        
        }        
    }
}
