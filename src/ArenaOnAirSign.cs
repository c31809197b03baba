/*
 * Decides from the current arena mode whether the arena is broadcasting, and shows one of two
 * objects to match. IsOnAir is static, so other components such as the door controller share the
 * same rule.
 */
using UnityEngine;

namespace ElraTor
{
    public class ArenaOnAirSign : MonoBehaviour
    {
        [SerializeField] private GameObject m_onAirRoot;

        [SerializeField] private GameObject m_offAirRoot;

        public static bool IsOnAir(EsportsStoryDLC.EsportsProgression.ArenaMode _mode)
        {
            // Starts as false, so NOT_SET and any mode not listed below count as off air.
            var isOnAir = false;
            switch (_mode)
            {
                case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL:
                case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER:
                case EsportsStoryDLC.EsportsProgression.ArenaMode.FINISHED:

                    isOnAir = true;
                    break;
                case EsportsStoryDLC.EsportsProgression.ArenaMode.PRE_MATCH:
                case EsportsStoryDLC.EsportsProgression.ArenaMode.INTERVAL:
                    
                    isOnAir = false;
                    break;
            }

            return isOnAir;
        }
        
        private void Update()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            var isOnAir = IsOnAir(progression.CurrArenaMode);

            // The two roots are toggled as a pair on every frame, so exactly one of them is
            // active.
            m_onAirRoot.gameObject.SetActive(isOnAir);
            m_offAirRoot.gameObject.SetActive(!isOnAir);
        }
    }
}
