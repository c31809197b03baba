// Stand-in for Unity's UnityEngine.KeyCode (the keys the game names, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Escape = 27
    }
}
