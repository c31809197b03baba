/*
 * Holds a list of day-and-team starting points and picks one by index; the object outlives scene
 * loads until something calls SelfDestruct.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace ElraTor
{
    public class DebugTeamQuickStart : MonoBehaviour
    {
        [Serializable]
        public class QuickStart
        {
            public int m_day;
            public string m_team = "TEAM_A_1";
        }

        [SerializeField]
        private QuickStart[] m_quickStarts = new QuickStart[0];

        [SerializeField]
        private int m_chosenIndex;

        public QuickStart Chosen
        {
            get
            {
                // With no entries a fresh default is returned, day 0 and the default team;
                // otherwise the index is clamped, so index 5 with 3 entries picks the last.
                if (m_quickStarts == null || m_quickStarts.Length == 0)
                {
                    return new QuickStart();
                }

                return m_quickStarts[Mathf.Clamp(m_chosenIndex, 0, m_quickStarts.Length - 1)];
            }
        }

        [UsedImplicitly]
        private void Awake()
        {
            // keeps the choice made in the menu until the eSports scene reads it
            DontDestroyOnLoad(gameObject);
        }

        public void SelfDestruct()
        {
            Destroy(gameObject);
        }
    }
}
