// Stand-in for Rewired's Rewired.Player (a player's actions, controllers and maps; an action is pressed while a key bound to it is held in Host).
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rewired
{
    public class Player
    {
        private readonly ControllerHelper m_controllers;

        internal Player(int id, string name, IEnumerable<InputMapCategory> mapCategories)
        {
            this.id = id;
            this.name = name;
            m_controllers = new ControllerHelper(mapCategories);
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public ControllerHelper controllers
        {
            get { return m_controllers; }
        }

        public bool GetButton(string actionName)
        {
            return Held(actionName, null);
        }

        public float GetAxis(string actionName)
        {
            // Gives only -1, 0 or 1 here, from held keyboard and mouse bindings (both poles held
            // gives 1 - 1 = 0), whereas Rewired also reads analog axes and joysticks.
            return (Held(actionName, Pole.Positive) ? 1f : 0f) - (Held(actionName, Pole.Negative) ? 1f : 0f);
        }

        // A key or mouse button held in Host, bound to the action (with that contribution) in an enabled map.
        private bool Held(string actionName, Pole? pole)
        {
            InputAction action = ReInput.mapping.GetAction(actionName);
            List<ActionElementMap> maps = new List<ActionElementMap>();
            foreach (Controller controller in new Controller[] { m_controllers.Keyboard, m_controllers.Mouse })
            {
                m_controllers.maps.GetElementMapsWithAction(controller, action == null ? -1 : action.id, true, maps);
                if (maps.Exists(x => UnityEngine.Host.s_keysHeld.Contains(x.elementIdentifierName) && (pole == null || x.axisContribution == pole)))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCurrentInputSource(string actionName, ControllerType controllerType)
        {
            // Always false in this stub, whereas Rewired tells whether that controller type was
            // the last to drive the action.
            return false;
        }

        public sealed class ControllerHelper
        {
            private readonly Keyboard m_keyboard = new Keyboard();
            private readonly Mouse m_mouse = new Mouse();
            private readonly List<Joystick> m_joysticks = new List<Joystick>();
            private readonly MapHelper m_maps;

            internal ControllerHelper(IEnumerable<InputMapCategory> mapCategories)
            {
                m_maps = new MapHelper(this);
                foreach (InputMapCategory category in mapCategories)
                {
                    m_maps.AddMap(new KeyboardMap(m_keyboard, category.id));
                    m_maps.AddMap(new MouseMap(m_mouse, category.id));
                }
            }

            public Keyboard Keyboard
            {
                get { return m_keyboard; }
            }

            public Mouse Mouse
            {
                get { return m_mouse; }
            }

            public IList<Joystick> Joysticks
            {
                // Always empty in this stub, as no joystick is ever added, whereas Rewired lists
                // the joysticks assigned to the player.
                get { return m_joysticks.AsReadOnly(); }
            }

            public MapHelper maps
            {
                get { return m_maps; }
            }

            internal Controller GetController(string type)
            {
                if (type == "Keyboard")
                {
                    return m_keyboard;
                }
                if (type == "Mouse")
                {
                    return m_mouse;
                }
                return null;
            }

            public sealed class MapHelper
            {
                private readonly List<ControllerMap> m_maps = new List<ControllerMap>();
                private readonly ControllerHelper m_controllers;

                internal MapHelper(ControllerHelper controllers)
                {
                    m_controllers = controllers;
                }

                internal void AddMap(ControllerMap map)
                {
                    m_maps.Add(map);
                }

                public ControllerMap GetFirstMapInCategory(Controller controller, int categoryId)
                {
                    return m_maps.Find(x => x.controller == controller && x.categoryId == categoryId);
                }

                public IEnumerable<ControllerMap> GetAllMaps(ControllerType controllerType)
                {
                    return m_maps.FindAll(x => x.controller.type == controllerType);
                }

                // Replaces the bindings of the controller's map in the category named by the XML (see ControllerMap.ToXmlString).
                public bool AddMapFromXml(ControllerType controllerType, int controllerId, string xmlString)
                {
                    XElement root;
                    try
                    {
                        root = XElement.Parse(xmlString);
                    }
                    catch (System.Xml.XmlException)
                    {
                        return false;
                    }
                    XAttribute category = root.Attribute("categoryId");
                    if (category == null)
                    {
                        return false;
                    }
                    int categoryId = (int)category;
                    ControllerMap map = m_maps.Find(x => x.controller.type == controllerType && x.controller.id == controllerId && x.categoryId == categoryId);
                    if (map == null)
                    {
                        return false;
                    }
                    map.LoadXml(root);
                    return true;
                }

                // Puts the maps of every controller of this type back to the default bindings.
                public void LoadDefaultMaps(ControllerType controllerType)
                {
                    foreach (ControllerMap map in GetAllMaps(controllerType))
                    {
                        map.Clear();
                    }
                    ReInput.AddDefaultBindings(m_controllers, controllerType);
                }

                public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
                {
                    results.Clear();
                    foreach (ControllerMap map in m_maps)
                    {
                        if (map.controller != controller || (skipDisabledMaps && !map.enabled))
                        {
                            continue;
                        }
                        results.AddRange(map.ElementMapsWithAction(actionId));
                    }
                    return results.Count;
                }
            }
        }
    }
}
