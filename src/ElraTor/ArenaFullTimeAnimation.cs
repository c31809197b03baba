/*
 * Drives the full-time screen of an arena match, reading teams, scores and results from the
 * scene's EsportsStoryDLC progression. SetUpScreenDisplay fills in names, logos, the score, the
 * league table and the podium. Show activates the animation root, sets the animator's win and
 * podium flags and schedules its sounds. ShowNextWeekAnimation either plays the end-of-DLC trigger
 * or shows the next game. Every sound is queued as a coroutine on this component that waits its
 * delay and then plays a 2D sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
	public class ArenaFullTimeAnimation : MonoBehaviour
	{
		public void Show()
		{
			EsportsStoryDLC instance = SceneOnlySingleton<EsportsStoryDLC>.Instance;
			EsportsStoryDLC.EsportsProgression progression = instance.Progression;
			this.m_animationRoot.gameObject.SetActive(true);
			int ourArenaScore = progression.OurArenaScore;
			int rivalArenaScore = progression.RivalArenaScore;
			// A draw leaves rightWin false, so the rival side is flagged only when its score is
			// strictly higher; 2-2 and 3-1 both give false.
			if (rivalArenaScore > ourArenaScore)
			{
				this.m_screenAnimator.SetBool("rightWin", true);
			}
			else
			{
				this.m_screenAnimator.SetBool("rightWin", false);
			}
			bool showPodium = instance.ShouldShowPodium();
			this.m_screenAnimator.SetBool("showPodium", showPodium);
			this.m_arenaParticles.Show(showPodium);
			// Each delay counts from this call, not from the previous sound. With the defaults,
			// the versus sound plays at 3.75 s, both winner sounds play together at 4.75 s, and
			// the podium sound plays at 13 s.
			this.PlaySoundDelayed(this.m_versusSound, this.m_versusSoundDelay, this.volume);
			this.PlaySoundDelayed(this.m_matchWinnerIndicatedSound, this.m_matchWinnerIndicatedSoundDelay, this.volume);
			this.PlaySoundDelayed(this.m_matchWinnerTeamLogoMoveSound, this.m_matchWinnerTeamLogoMoveSoundDelay, this.volume);
			this.PlaySoundDelayed(this.m_leagueResultsPodiumSound, this.m_leagueResultsPodiumSoundDelay, this.volume);
		}

		public void SetUpScreenDisplay()
		{
			EsportsTeamDesc currentTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
			EsportsTeamDesc currentRival = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetCurrentRival();
			this.m_ourTeamName.text = currentTeam.GetLocalisedName();
			this.m_ourTeamLogo.texture = currentTeam.LogoSmall;
			this.m_rivalName.text = currentRival.GetLocalisedName();
			this.m_rivalLogo.texture = currentRival.LogoSmall;
			this.m_score.text = string.Format("{0}-{1}", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.OurArenaScore, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.RivalArenaScore);
			// Uses the last entry of EventResults, so that list must not be empty when this runs.
			EsportsEventResults esportsEventResults = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults[SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Count - 1];
			this.m_leagueTable.ShowArenaResults(esportsEventResults);
			// Fills exactly three podium slots from positions 0 to 2, so both podium arrays need
			// at least three elements.
			for (int i = 0; i < 3; i++)
			{
				EsportsTeamDesc teamInPosition = esportsEventResults.GetTeamInPosition(i);
				this.m_podiumLogos[i].texture = teamInPosition.LogoSmall;
				this.m_podiumTexts[i].text = teamInPosition.GetLocalisedName();
			}
		}

		public void ShowNextWeekAnimation(EsportsGameDesc _nextGame)
		{
			// A null game means there is no next week: the end-of-DLC trigger and sound play and
			// the next-week root stays hidden.
			if (_nextGame == null)
			{
				this.m_screenAnimator.SetTrigger("ShowEndDLC");
				this.PlaySoundDelayed(this.m_endDLCSound, this.m_endDLCSoundDelay, this.volume);
				return;
			}
			this.m_nextWeekGameLogo.texture = _nextGame.LogoOnly;
			this.m_nextWeekGameBackdrop.texture = _nextGame.LogoBackground;
			this.m_nextWeekRoot.gameObject.SetActive(true);
			this.PlaySoundDelayed(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_arenaNextWeek, this.m_nextWeekAudioDelay, this.volume);
			this.m_screenAnimator.SetTrigger("ShowNextWeek");
			this.m_arenaParticles.ShowNextWeek();
		}

		private void PlaySoundDelayed(Transform _sound, float _delay, float _volume)
		{
			base.StartCoroutine(ArenaFullTimeAnimation.PlaySoundDelayedCoroutine(_sound, _delay, this.volume));
		}

		/// <summary>
		/// Runs on the component that started it, so deactivating its GameObject before the delay
		/// ends stops the sound.
		/// </summary>
		private static IEnumerator PlaySoundDelayedCoroutine(Transform _sound, float _delay, float _volume)
		{
			yield return new WaitForSeconds(_delay);
			SoundPlayer.Get().Play2DSoundAtVolume(_sound, _volume);
			yield break;
		}

		[SerializeField]
		private GameObject m_animationRoot;

		[SerializeField]
		private Animator m_screenAnimator;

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

		[SerializeField]
		private MobilePhoneAppSportsLeagueTable m_leagueTable;

		[SerializeField]
		private GameObject m_nextWeekRoot;

		[SerializeField]
		private RawImage m_nextWeekGameLogo;

		[SerializeField]
		private RawImage m_nextWeekGameBackdrop;

		[SerializeField]
		private RawImage[] m_podiumLogos;

		[SerializeField]
		private Text[] m_podiumTexts;

		[SerializeField]
		private ArenaParticles m_arenaParticles;

		[SerializeField]
		private Transform m_versusSound;

		[SerializeField]
		private Transform m_matchWinnerIndicatedSound;

		[SerializeField]
		private Transform m_matchWinnerTeamLogoMoveSound;

		[SerializeField]
		private Transform m_leagueResultsPodiumSound;

		[SerializeField]
		private Transform m_endDLCSound;

		[SerializeField]
		private float m_endDLCSoundDelay;

		[SerializeField]
		private float m_nextWeekAudioDelay = 1f;

		[SerializeField]
		private float m_versusSoundDelay = 3.75f;

		[SerializeField]
		private float m_matchWinnerIndicatedSoundDelay = 4.75f;

		[SerializeField]
		private float m_matchWinnerTeamLogoMoveSoundDelay = 4.75f;

		[SerializeField]
		private float m_leagueResultsPodiumSoundDelay = 13f;

		/// <summary>
		/// Not serialized, so every instance plays its sounds at 0.5 whatever the scene sets.
		/// </summary>
		private float volume = 0.5f;
	}
}
