// Stand-in for Rewired's controllers (Controller, Keyboard, Mouse, Joystick), their kinds and status events.
namespace Rewired
{
    public enum ControllerType
    {
        Keyboard,
        Mouse,
        Joystick,
        Custom
    }

    public enum ControllerElementType
    {
        Axis,
        Button
    }

    public abstract class Controller
    {
        internal Controller(ControllerType type, string name)
        {
            this.type = type;
            this.name = name;
        }

        public int id { get; internal set; }

        public ControllerType type { get; private set; }

        public string name { get; private set; }
    }

    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(ControllerType.Keyboard, "Keyboard")
        {
        }
    }

    public sealed class Mouse : Controller
    {
        internal Mouse() : base(ControllerType.Mouse, "Mouse")
        {
        }
    }

    public sealed class Joystick : Controller
    {
        internal Joystick(string name) : base(ControllerType.Joystick, name)
        {
        }
    }

    /// <summary>
    /// Carries no data in this stub, while Rewired's version reports the controller's id, name and
    /// type.
    /// </summary>
    public class ControllerStatusChangedEventArgs : System.EventArgs
    {
        internal ControllerStatusChangedEventArgs()
        {
        }
    }
}
