// Stand-in for Rewired's controller maps (ControllerMap, KeyboardMap, MouseMap, JoystickMap) and their ActionElementMap bindings.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rewired
{
    public enum Pole
    {
        Positive,
        Negative
    }

    public enum AxisRange
    {
        Full,
        Positive,
        Negative
    }

    public class ControllerMap
    {
        private readonly List<ActionElementMap> m_elementMaps = new List<ActionElementMap>();

        internal ControllerMap(Controller controller, int categoryId)
        {
            this.controller = controller;
            this.categoryId = categoryId;
            enabled = true;
        }

        internal Controller controller { get; private set; }

        public int categoryId { get; private set; }

        /// <summary>
        /// Only stored here and nothing reads it, whereas in Rewired a disabled map's bindings give
        /// no input.
        /// </summary>
        internal bool enabled { get; set; }

        public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId)
        {
            return m_elementMaps.FindAll(x => x.actionId == actionId);
        }

        internal List<ActionElementMap> ElementMapsWithKey(string elementIdentifierName)
        {
            return m_elementMaps.FindAll(x => x.elementIdentifierName == elementIdentifierName);
        }

        public ActionElementMap GetElementMap(int elementMapId)
        {
            return m_elementMaps.Find(x => x.id == elementMapId);
        }

        internal void Add(ActionElementMap elementMap)
        {
            elementMap.controllerMap = this;
            m_elementMaps.Add(elementMap);
        }

        internal void Remove(ActionElementMap elementMap)
        {
            m_elementMaps.Remove(elementMap);
        }

        internal void Clear()
        {
            m_elementMaps.Clear();
        }

        // The map's bindings as XML (Rewired's own layout is richer; this keeps what the stand-in's maps hold).
        public string ToXmlString()
        {
            XElement root = new XElement("ControllerMap",
                new XAttribute("controllerType", controller.type),
                new XAttribute("categoryId", categoryId));
            foreach (ActionElementMap elementMap in m_elementMaps)
            {
                root.Add(new XElement("ActionElementMap",
                    new XAttribute("actionId", elementMap.actionId),
                    new XAttribute("elementIdentifierName", elementMap.elementIdentifierName),
                    new XAttribute("elementType", elementMap.elementType),
                    new XAttribute("elementIndex", elementMap.elementIndex),
                    new XAttribute("axisContribution", elementMap.axisContribution)));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        // Replaces this map's bindings with those of an XML string written by ToXmlString.
        internal void LoadXml(XElement root)
        {
            Clear();
            foreach (XElement element in root.Elements("ActionElementMap"))
            {
                Add(new ActionElementMap(
                    (int)element.Attribute("actionId"),
                    (string)element.Attribute("elementIdentifierName"),
                    (ControllerElementType)Enum.Parse(typeof(ControllerElementType), (string)element.Attribute("elementType")),
                    (int)element.Attribute("elementIndex"),
                    (Pole)Enum.Parse(typeof(Pole), (string)element.Attribute("axisContribution"))));
            }
        }
    }

    public sealed class KeyboardMap : ControllerMap
    {
        internal KeyboardMap(Keyboard keyboard, int categoryId) : base(keyboard, categoryId)
        {
        }
    }

    public sealed class MouseMap : ControllerMap
    {
        internal MouseMap(Mouse mouse, int categoryId) : base(mouse, categoryId)
        {
        }
    }

    public sealed class JoystickMap : ControllerMap
    {
        internal JoystickMap(Joystick joystick, int categoryId) : base(joystick, categoryId)
        {
        }
    }

    /// <summary>
    /// Holds no axisRange, keyCode, modifier keys or invert flag, all of which Rewired's
    /// ActionElementMap carries.
    /// </summary>
    public class ActionElementMap
    {
        private static int s_nextId = 1;

        internal ActionElementMap(int actionId, string elementIdentifierName, ControllerElementType elementType, int elementIndex, Pole axisContribution)
        {
            id = s_nextId++;
            this.actionId = actionId;
            this.elementIdentifierName = elementIdentifierName;
            this.elementType = elementType;
            this.elementIndex = elementIndex;
            this.axisContribution = axisContribution;
        }

        public int id { get; private set; }

        public int actionId { get; private set; }

        public string elementIdentifierName { get; private set; }

        public ControllerElementType elementType { get; private set; }

        public int elementIndex { get; private set; }

        public Pole axisContribution { get; private set; }

        public ControllerMap controllerMap { get; internal set; }
    }
}
