/*
 * Dresses the workshop scene: after the shared base setup it refreshes the gift display case, and
 * shows the party objects only when OnFinalMondayAndWeWonTheLastLeague returns true. Both
 * references are optional.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class WorkshopSceneVisuals : SceneVisualsBase
    {
        public GiftDisplayCase m_displayCase;
        [SerializeField]
        private GameObject m_partyRoot;

        public override void SetupScene()
        {
            base.SetupScene();

            //refresh the gift case
            if (m_displayCase != null)
            {
                m_displayCase.RefreshDisplay();
            }          

            if (m_partyRoot != null)
            {
                bool gameWon = SceneOnlySingleton<EsportsStoryDLC>.Instance.OnFinalMondayAndWeWonTheLastLeague();             
                m_partyRoot.SetActive(gameWon);
            }
        }
    }
}
