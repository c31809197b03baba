/*
 * Holds the esports sound references as Transforms, grouped under inspector headers for phone,
 * arena, tools, UI and misc. Unassigned fields stay null. ArenaState reads m_arenaCrowd and
 * m_arenaKlaxon through the story's Audio object and passes them to SoundPlayer.
 */
using UnityEngine;

namespace ElraTor
{
    public class EsportsAdditionalAudio : MonoBehaviour
    {
        [Header("Phone")]
        public Transform m_newChatSound = null;
        public Transform m_phoneVibrate = null;
        public Transform m_phoneSelect = null;
        public Transform m_phoneCancel = null;
        public Transform m_changeTeam = null;

        [Header("Arena")]
        public Transform m_arenaCrowd = null;
        public Transform m_arenaKlaxon = null;
        public Transform m_arenaResults = null;
        public Transform m_arenaNextWeek = null;

        [Header("Tools")]
        public Transform m_useSponge = null;

        [Header("UI")]
        public Transform m_newLike = null;
        public Transform m_cannotEndDay = null;

        [Header("Misc")]
        public Transform m_doorBell;
    }
}
