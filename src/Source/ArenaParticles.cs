/*
 * Plays the winner celebrations. Show turns on the match-winner effect after a delay and, when the
 * podium is shown, also the league-winner effect and a confetti sound. While showing, Update
 * checks the back and side emitters every frame and plays a firework sound whenever an emitter's
 * playback time goes backwards, which marks a new loop. ShowNextWeek stops these checks and stops
 * emission on the listed emitters.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    public class ArenaParticles : MonoBehaviour
    {
        #region Variables

        //Holders
        private bool m_isShowing = false;

        //Exposed
        [SerializeField]
        private GameObject m_matchWinnerParticles = null;

        [SerializeField]
        private GameObject m_leagueWinnerParticles = null;

        [SerializeField]
        private ParticleSystem[] m_particleEmittersToDisableForNextWeek = null;

        [SerializeField]
        private float m_matchWinnerParticlesDelay = 8.5f;

        [SerializeField]
        private float m_leagueWinnerParticlesDelay = 14.5f;

        [SerializeField]
        private Transform m_backFireworkSound = null;

        [SerializeField]
        private Transform m_sideFireworkSound = null;

        [SerializeField]
        private Transform m_confettiFireworkSound = null;

        [SerializeField]
        private ParticleSystem[] m_checkBackEmitters = null;

        [SerializeField]
        private ParticleSystem[] m_checkSideEmitters = null;

        private float m_prevBackTime = float.MaxValue;
        private float m_prevSideTime = float.MaxValue;
        private float[] m_prevBackTimes = null;
        private float[] m_prevSideTimes = null;

        [SerializeField]
        private float m_confettiSoundDelay = 0.75f;

        #endregion Variables

        #region Particle Control

        /// <summary>
        /// WaitForSeconds uses scaled time, so a time scale of zero holds the object inactive.
        /// </summary>
        private IEnumerator DelayGameObjectActivate(GameObject _gameObject, float _delay)
        {
            yield return new WaitForSeconds(_delay);
            _gameObject.SetActive(true);
        }

        public void Show(bool _showPodium)
        {
            m_isShowing = true;
            StartCoroutine(DelayGameObjectActivate(m_matchWinnerParticles, m_matchWinnerParticlesDelay));

            if (_showPodium)
            {
                StartCoroutine(DelayGameObjectActivate(m_leagueWinnerParticles, m_leagueWinnerParticlesDelay));

                // The confetti sound is timed from the league effect. With the defaults it plays
                // 14.5 + 0.75 = 15.25 seconds after Show.
                SoundPlayer.Get().Play2DSoundDelayed(m_confettiFireworkSound, m_leagueWinnerParticlesDelay + m_confettiSoundDelay);

            }
        }

        public void ShowNextWeek()
        {
            m_isShowing = false;
            for (int i = 0; i < m_particleEmittersToDisableForNextWeek.Length; i++)
            {
                if(m_particleEmittersToDisableForNextWeek[i] != null )
                {
                    // StopEmitting, with children included, lets particles already in flight
                    // finish.
                    m_particleEmittersToDisableForNextWeek[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
                }
            }
        }

        /// <summary>
        /// The time arrays are rebuilt filled with MaxValue when missing or resized. So the first
        /// frame an emitter is seen always counts as a restart and plays a sound.
        /// </summary>
        private void TickEmitterCheck()
        {
            if (m_prevBackTimes == null || m_prevBackTimes.Length != m_checkBackEmitters.Length)
            {
                m_prevBackTimes = Enumerable.Repeat(float.MaxValue, m_checkBackEmitters.Length).ToArray();
            }
            if (m_prevSideTimes == null || m_prevSideTimes.Length != m_checkSideEmitters.Length)
            {
                m_prevSideTimes = Enumerable.Repeat(float.MaxValue, m_checkSideEmitters.Length).ToArray();
            }

            for (int i = 0; i < m_checkBackEmitters.Length; i++)
            {
                if (m_checkBackEmitters[i].gameObject.activeInHierarchy && m_checkBackEmitters[i].isEmitting )
                {
                    if( m_prevBackTimes[i] > m_checkBackEmitters[i].time ) // restart - firework change, play sound
                    {
                        SoundPlayer.Get().Play2DSound(m_backFireworkSound);
                    }
                    // The time is only stored while the emitter is active and emitting, so a
                    // stopped emitter keeps its last value.
                    m_prevBackTimes[i] = m_checkBackEmitters[i].time;
                }
            }

            for (int i = 0; i < m_checkSideEmitters.Length; i++)
            {
                if (m_checkSideEmitters[i].gameObject.activeInHierarchy && m_checkSideEmitters[i].isEmitting)
                {
                    if (m_prevSideTimes[i] > m_checkSideEmitters[i].time) // restart - firework change, play sound
                    {
                        SoundPlayer.Get().Play2DSound(m_sideFireworkSound);
                    }
                    m_prevSideTimes[i] = m_checkSideEmitters[i].time;
                }
            }
        }

        #endregion Particle Control

        private void Update()
        {
            if (m_isShowing)
            {
                TickEmitterCheck();
            }
        }
    }
}
