// Stand-in for Unity's UnityEngine.Collider, BoxCollider and MeshCollider (shapes that hold their settings; bounds are real; a raycast hits the collider when Host.LookedAt names it, whatever the ray).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return new Bounds();
                }
                Vector3 localCenter;
                Vector3 localSize;
                GetLocalBox(out localCenter, out localSize);
                Vector3 half = localSize * 0.5f;
                Bounds b = new Bounds(transform.TransformPoint(localCenter - half), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3(
                        (i & 1) != 0 ? half.x : -half.x,
                        (i & 2) != 0 ? half.y : -half.y,
                        (i & 4) != 0 ? half.z : -half.z);
                    b.Encapsulate(transform.TransformPoint(localCenter + corner));
                }
                return b;
            }
        }

        // The collider's box in its transform's local space; a shape the stand-in does not model is a point at the origin.
        internal virtual void GetLocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            bool hit = Host.LookedAt == this && enabled && gameObject.activeInHierarchy;
            hitInfo = hit ? new RaycastHit(this) : new RaycastHit();
            return hit;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetLocalBox(out Vector3 center, out Vector3 size)
        {
            center = this.center;
            size = this.size;
        }
    }

    public class MeshCollider : Collider
    {
    }
}
