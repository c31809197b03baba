// Stand-in for Unity's UnityEngine.Input (the keys a program start presses through Host; axes read zero, the mouse rests at the origin).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        // A key is held for one frame, so it is down whenever it is held.
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && Host.s_keysHeld.Contains(key.ToString());
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }
}
