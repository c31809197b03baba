/*
 * Moves the player's stage work stations onto locator transforms chosen by player count, and shows
 * or hides the rival team's tables to match. SetupTables reads the current event's NumPlayers and
 * picks entry NumPlayers - 1 from both locator arrays, so each array needs an entry for every
 * player count in use. Our tables are matched to locators by their order in StageWorkStations. A
 * null locator hides that table's whole scene root; otherwise the root is moved and rotated onto
 * the locator. Rival tables are only shown or hidden, never moved.
 */
using System.Collections.ObjectModel;
using UnityEngine;

namespace ElraTor
{
    public class ArenaStageTableSetUp : MonoBehaviour
    {
        [System.Serializable]
        public class TableLocators
        {
            public Transform m_table1 = null;
            public Transform m_table2 = null;
            public Transform m_table3 = null;
            public Transform m_table4 = null;
            public Transform m_table5 = null;
        }
        //these hold copies of the stage tables, needed per player count.
        public TableLocators[] m_tableLocatorsPerCompetitorCount;
        public Transform[] m_otherTeamTables;
        public TableLocators[] m_otherTeamTableLocatorsPerCompetitorCount;

        public void SetupTables()
        {
            int numPlayers = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent.Game.NumPlayers;
            // NumPlayers is 1-based, so a 3-player game uses index 2. A NumPlayers of 0, or one
            // larger than the array length, throws.
            RepositionOurTeamTables(m_tableLocatorsPerCompetitorCount[numPlayers - 1]);
            RepositionOtherTeamTables(m_otherTeamTableLocatorsPerCompetitorCount[numPlayers - 1]);
        }

        private void RepositionOurTeamTables(TableLocators _locators)
        {
            ReadOnlyCollection<ExtendedWorkStation> stageTables = SceneOnlySingleton<EsportsStoryDLC>.Instance.StageWorkStations;
            int tableID = 0;
            foreach (ExtendedWorkStation table in stageTables)
            {
                // Only the first five work stations have a locator slot. Any further stations are
                // left where they are, and a warning is logged for each.
                switch (tableID)
                {
                    case 0:
                        PositionTable(table, _locators.m_table1);
                        break;
                    case 1:
                        PositionTable(table, _locators.m_table2);
                        break;
                    case 2:
                        PositionTable(table, _locators.m_table3);
                        break;
                    case 3:
                        PositionTable(table, _locators.m_table4);
                        break;
                    case 4:
                        PositionTable(table, _locators.m_table5);
                        break;
                    default:
                        Debug.LogWarning("ArenaStageTableSetUp:Unable to match table to ID. Speak to Sam.");
                        break;
                }
                tableID++;
            }
        }

        /// <summary>
        /// Walks parent links until it reaches a transform with no parent and returns it. A
        /// transform with no parent returns itself.
        /// </summary>
        public static Transform GetSceneRootTransform(Transform child)
        {
            Transform current = child;
            while (current.parent) { current = current.parent; }

            return current;
        }

        private void PositionTable(ExtendedWorkStation _table, Transform _target)
        {
            //if no target, hide the table
            if (_target == null)
            {
                // Hiding the root rather than the station also hides everything attached under
                // that root.
                GetSceneRootTransform(_table.transform).gameObject.SetActive(false);
                return;
            }

            Transform source = GetSceneRootTransform(_table.transform);
            source.position = _target.position;
            source.rotation = _target.rotation;

            //get rid of custom rotations on the Monitor Peripheral slots
            MonitorPerifSlot mpSlot = source.gameObject.GetComponentInChildren<MonitorPerifSlot>(true);
            if (mpSlot != null)
            {
                // The slot's stored display rotation is zeroed before Init runs again, so the slot
                // re-initialises without the custom rotation it held.
                mpSlot.m_displayOriginalRotation = Vector3.zero;
                mpSlot.Init();
            }

        }

        private void RepositionOtherTeamTables(TableLocators _locators)
        {
            // Needs at least five entries in m_otherTeamTables. Rival table N is shown only when
            // locator N is set, so the rival shows as many tables as our side has placed.
            m_otherTeamTables[0].gameObject.SetActive(_locators.m_table1 != null);
            m_otherTeamTables[1].gameObject.SetActive(_locators.m_table2 != null);
            m_otherTeamTables[2].gameObject.SetActive(_locators.m_table3 != null);
            m_otherTeamTables[3].gameObject.SetActive(_locators.m_table4 != null);
            m_otherTeamTables[4].gameObject.SetActive(_locators.m_table5 != null);
        }
    }
}
