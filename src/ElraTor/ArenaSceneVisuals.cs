/*
 * Dresses the arena scene for the current rival team and sponsor, on top of the shared setup in
 * SceneVisualsBase. SetupScene first runs the base setup and lays out the stage tables for the
 * event's player count. It then writes the rival's banner, logo and poster onto shared materials,
 * the sponsor logo onto the sponsor screen, and the rival brand colour onto the rival emissives.
 * It finishes by preparing the full-time screen and each backstage screen. All data is read from
 * the EsportsStoryDLC singleton's Progression at the time SetupScene runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class ArenaSceneVisuals : SceneVisualsBase
    {
        [SerializeField]
        private Material m_otherTeamBanner;
        [SerializeField]
        private Material m_otherTeamLogo;
        [SerializeField]
        private Material m_otherTeamPoster;
        [SerializeField]
        private Material[] m_otherTeamEmissives;
        [SerializeField]
        private Material m_sponsorScreen;
        [SerializeField]
        private Image[] m_hackSponsorScreenImages;
        [SerializeField]
        private ArenaFullTimeAnimation m_fullTimeAnimation;
        [SerializeField]
        private ArenaStageTableSetUp m_setupTables;
        [SerializeField]
        private ArenaBackstageScreen[] m_backstageScreens;

        [Header("Hacky Colour Values")]
        public bool m_enableColourHacking = false;
        public Color m_colour = Color.white;
        public float m_intensityMultiplier = 0;

        protected override void SponsorChanged()
        {
            base.SponsorChanged();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            m_setupTables.SetupTables();

            EsportsTeamDesc rivalTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetCurrentRival();
            // The textures start as null, so with no current rival the rival materials are cleared
            // rather than keeping textures from an earlier setup.
            Texture rivalBanner = null;
            Texture rivalLogo = null;
            Texture rivalPoster = null;
            if (rivalTeam != null)
            {
                rivalBanner = rivalTeam.Banner;
                rivalLogo = rivalTeam.LogoSmall;
                rivalPoster = rivalTeam.Poster;
            }
            m_otherTeamBanner.mainTexture = rivalBanner;
            m_otherTeamLogo.mainTexture = rivalLogo;
            m_otherTeamPoster.mainTexture = rivalPoster;

            EsportsSponsorDesc currSponsor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentSponsor;
            if (currSponsor != null)
            {
                m_sponsorScreen.mainTexture = currSponsor.Logo;

                // Each UI image is marked dirty so its graphic is rebuilt after the sponsor
                // texture change. With no sponsor, neither the screen nor these images are
                // touched.
                for (int i = 0; i < m_hackSponsorScreenImages.Length; i++)
                {
                    m_hackSponsorScreenImages[i].SetAllDirty();
                }
            }

            m_fullTimeAnimation.SetUpScreenDisplay();

            //set emissives
            if (rivalTeam != null)
            {
                // Unlike the rival textures, the emissives are left as they are when there is no
                // rival, so they keep their last colour.
                for(int i = 0; i < m_otherTeamEmissives.Length; i++)
                {
                    SetEmissiveColour(m_otherTeamEmissives[i], rivalTeam.BrandEmissiveColour);
                }
            }
            for (int i = 0; i < m_backstageScreens.Length; i++)
            {
                m_backstageScreens[i].SetUp();
            }
        }
    }
}
