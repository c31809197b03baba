// Stand-in for Rewired's actions and categories (InputAction, InputActionType, InputCategory, InputActionCategory, InputMapCategory).
namespace Rewired
{
    public enum InputActionType
    {
        Axis,
        Button
    }

    /// <summary>
    /// Has no descriptiveName, unlike Rewired's InputAction; only the positive and negative names
    /// are kept.
    /// </summary>
    public class InputAction
    {
        internal InputAction(int id, string name, InputActionType type, int categoryId, string positiveDescriptiveName, string negativeDescriptiveName)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.categoryId = categoryId;
            this.positiveDescriptiveName = positiveDescriptiveName;
            this.negativeDescriptiveName = negativeDescriptiveName;
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public InputActionType type { get; private set; }

        public int categoryId { get; private set; }

        public string positiveDescriptiveName { get; private set; }

        public string negativeDescriptiveName { get; private set; }
    }

    public class InputCategory
    {
        internal InputCategory(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; private set; }

        public string name { get; private set; }
    }

    public sealed class InputActionCategory : InputCategory
    {
        internal InputActionCategory(int id, string name) : base(id, name)
        {
        }
    }

    public sealed class InputMapCategory : InputCategory
    {
        internal InputMapCategory(int id, string name) : base(id, name)
        {
        }
    }
}
