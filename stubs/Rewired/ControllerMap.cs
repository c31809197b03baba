// Stand-in for Rewired's controller maps (ControllerMap, KeyboardMap, MouseMap, JoystickMap) and their ActionElementMap bindings.
using System.Collections.Generic;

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

        internal int categoryId { get; private set; }

        internal bool enabled { get; set; }

        public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId)
        {
            return m_elementMaps.FindAll(x => x.actionId == actionId);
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
