// Stand-in for Unity's UnityEngine.Collider2D (no 2D physics: no point is inside).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }
}
