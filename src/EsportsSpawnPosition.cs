/*
 * Marker component that tags a scene position as a workshop or arena spawn point, defaulting to
 * workshop; callers read the tag through SpawnType.
 */
using UnityEngine;

namespace ElraTor
{
    public class EsportsSpawnPosition : MonoBehaviour
    {
        public enum SpawnPosType
        {
            WORKSHOP,
            ARENA
        }
        
        [SerializeField]
        private SpawnPosType m_spawnType = SpawnPosType.WORKSHOP;

        public SpawnPosType SpawnType
        {
            get { return m_spawnType; }
        }
    }
}
