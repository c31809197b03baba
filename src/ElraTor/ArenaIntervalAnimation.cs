/*
 * Shows or hides the interval screen and fills it with both teams' localised names, their small
 * logos and the current arena score, all taken from the scene's EsportsStoryDLC progression.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
	public class ArenaIntervalAnimation : MonoBehaviour
	{
		public void Show(bool _show)
		{
			this.m_animationRoot.SetActive(_show);
		}

		public void SetUpScreenDisplay()
		{
			EsportsTeamDesc currentTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
			EsportsTeamDesc currentRival = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetCurrentRival();
			this.m_ourTeamName.text = currentTeam.GetLocalisedName();
			this.m_ourTeamLogo.texture = currentTeam.LogoSmall;
			this.m_rivalName.text = currentRival.GetLocalisedName();
			this.m_rivalLogo.texture = currentRival.LogoSmall;
			// Our score comes first, so with us on 2 and the rival on 1 the text reads 2-1.
			this.m_score.text = string.Format("{0}-{1}", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.OurArenaScore, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.RivalArenaScore);
		}

		[SerializeField]
		private GameObject m_animationRoot;

		[SerializeField]
		private Text m_ourTeamName;

		[SerializeField]
		private RawImage m_ourTeamLogo;

		[SerializeField]
		private Text m_rivalName;

		[SerializeField]
		private RawImage m_rivalLogo;

		[SerializeField]
		private Text m_score;
	}
}
