/*
 * Each frame, sets the door animator's Closed bool from ArenaOnAirSign.IsOnAir for the current
 * arena mode, so the door is closed whenever the arena is on air.
 */
using UnityEngine;

namespace ElraTor
{
    public class ArenaDoorController : MonoBehaviour
    {
        [SerializeField] private Animator m_doorAnimator;

        // Update is called once per frame
        private void Update()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            var isOnAir = ArenaOnAirSign.IsOnAir(progression.CurrArenaMode);

            m_doorAnimator.SetBool("Closed", isOnAir);
        }
    }
}
