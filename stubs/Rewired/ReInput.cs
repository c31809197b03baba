// Stand-in for Rewired's Rewired.ReInput (the input manager: actions and categories from data/Rewired/, one player, device events).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        private static MappingHelper s_mapping;
        private static PlayerHelper s_players;

        /// <summary>
        /// Neither device event is ever raised in this stub, whereas Rewired raises them when a
        /// controller connects or disconnects.
        /// </summary>
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        public static MappingHelper mapping
        {
            get
            {
                Load();
                return s_mapping;
            }
        }

        public static PlayerHelper players
        {
            get
            {
                Load();
                return s_players;
            }
        }

        private static void Load()
        {
            if (s_mapping != null)
            {
                return;
            }
            s_mapping = new MappingHelper();
            string folder = Path.Combine(Host.DataDirectory, "Rewired");
            foreach (string[] row in ReadTable(Path.Combine(folder, "Actions.csv")))
            {
                s_mapping.AddAction(row[0], (InputActionType)Enum.Parse(typeof(InputActionType), row[1]), Cell(row, 2), Cell(row, 3), Cell(row, 4));
            }

            // Only one player, id 0, exists in this stub, so GetPlayer returns null for any other
            // id, whereas Rewired builds every player set up in its Input Manager, plus a System
            // player.
            Player player = new Player(0, "Player0", s_mapping.MapCategoryList);
            AddDefaultBindings(player.controllers, null);
            s_players = new PlayerHelper(player);
        }

        // Fills the player's maps from data/Rewired/Bindings.csv (all controller types, or only the one given).
        internal static void AddDefaultBindings(Player.ControllerHelper controllers, ControllerType? only)
        {
            string folder = Path.Combine(Host.DataDirectory, "Rewired");
            foreach (string[] row in ReadTable(Path.Combine(folder, "Bindings.csv")))
            {
                Controller controller = controllers.GetController(Cell(row, 0));
                if (only.HasValue && (controller == null || controller.type != only.Value))
                {
                    continue;
                }
                InputAction action = s_mapping.GetAction(Cell(row, 2));
                ControllerMap map = controllers.maps.GetFirstMapInCategory(controller, s_mapping.GetMapCategoryId(Cell(row, 1)));
                if (action == null || map == null)
                {
                    Debug.LogError("Rewired: bad binding " + string.Join(",", row));
                    continue;
                }
                ControllerElementType type = (ControllerElementType)Enum.Parse(typeof(ControllerElementType), row[4]);
                Pole pole = Cell(row, 6) == "Negative" ? Pole.Negative : Pole.Positive;
                map.Add(new ActionElementMap(action.id, row[3], type, int.Parse(row[5]), pole));
            }
        }

        private static string Cell(string[] row, int index)
        {
            return index < row.Length ? row[index].Trim() : string.Empty;
        }

        private static List<string[]> ReadTable(string path)
        {
            List<string[]> rows = new List<string[]>();
            if (!File.Exists(path))
            {
                Debug.LogWarning("Rewired: no table at " + path);
                return rows;
            }
            string[] lines = File.ReadAllLines(path);
            for (int i = 1; i < lines.Length; ++i)
            {
                if (lines[i].Trim().Length > 0)
                {
                    rows.Add(lines[i].Split(','));
                }
            }
            return rows;
        }

        public sealed class MappingHelper
        {
            private readonly List<InputAction> m_actions = new List<InputAction>();
            private readonly List<InputActionCategory> m_actionCategories = new List<InputActionCategory>();
            private readonly List<InputMapCategory> m_mapCategories = new List<InputMapCategory>();

            internal MappingHelper()
            {
            }

            public IEnumerable<InputAction> Actions
            {
                get { return m_actions.AsReadOnly(); }
            }

            public IEnumerable<InputMapCategory> MapCategories
            {
                get { return m_mapCategories.AsReadOnly(); }
            }

            public InputAction GetAction(string actionName)
            {
                return m_actions.Find(x => x.name == actionName);
            }

            public InputCategory GetActionCategory(int categoryId)
            {
                return m_actionCategories.Find(x => x.id == categoryId);
            }

            internal int GetMapCategoryId(string name)
            {
                InputMapCategory category = m_mapCategories.Find(x => x.name == name);
                return category == null ? -1 : category.id;
            }

            internal IEnumerable<InputMapCategory> MapCategoryList
            {
                get { return m_mapCategories; }
            }

            internal void AddAction(string name, InputActionType type, string category, string positiveName, string negativeName)
            {
                InputActionCategory actionCategory = m_actionCategories.Find(x => x.name == category);
                if (actionCategory == null)
                {
                    actionCategory = new InputActionCategory(m_actionCategories.Count, category);
                    m_actionCategories.Add(actionCategory);
                    // Each new action category also creates a map category with the same name and
                    // index here, whereas Rewired defines map categories apart from action
                    // categories.
                    m_mapCategories.Add(new InputMapCategory(m_mapCategories.Count, category));
                }
                m_actions.Add(new InputAction(m_actions.Count, name, type, actionCategory.id, positiveName, negativeName));
            }
        }

        public sealed class PlayerHelper
        {
            private readonly List<Player> m_players = new List<Player>();

            internal PlayerHelper(Player player)
            {
                m_players.Add(player);
            }

            public Player GetPlayer(int playerId)
            {
                return m_players.Find(x => x.id == playerId);
            }
        }
    }
}
