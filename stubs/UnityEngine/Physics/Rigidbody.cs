// Stand-in for Unity's UnityEngine.Rigidbody (holds its settings; nothing simulates it, so forces change nothing).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force)
        {
        }
    }
}
