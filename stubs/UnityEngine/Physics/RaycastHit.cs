// Stand-in for Unity's UnityEngine.RaycastHit (a plain record of a hit: the collider that Host.LookedAt names).
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 m_Point;
        private float m_Distance;
        private Collider m_Collider;

        internal RaycastHit(Collider collider)
        {
            m_Collider = collider;
            // point is the collider's pivot and distance is always 1, not the surface point and
            // ray distance that Unity reports.
            m_Point = collider.transform.position;
            m_Distance = 1f;
        }

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Rigidbody rigidbody
        {
            get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                if (body != null)
                {
                    return body.transform;
                }
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
    }
}
