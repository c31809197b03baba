// Stand-in for Unity's UnityEngine.Transform (hierarchy and local/world pose).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        Vector3? m_localEulerHint;
        bool m_hasChanged = true;

        protected Transform()
        {
        }

        // Hierarchy

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == m_parent)
                return;
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name);
                return;
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasLive = m_gameObject.IsLive;
            int scene = root.m_gameObject.m_scene;
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            else
            {
                m_gameObject.m_scene = scene;
                PlayerLoop.MoveToEnd(m_gameObject);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            MarkChanged();
            bool nowLive = m_gameObject.IsLive;
            if (wasLive != nowLive)
                PlayerLoop.PropagateActivation(m_gameObject, nowLive);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                    t = t.m_parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// Walks a copy of the children taken when the loop starts, so children detached or added
        /// during a foreach don't change what it visits; Unity's enumerator reads the children by
        /// index as it goes, so detaching them inside the loop there skips some.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                t = t.m_children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
            {
                if (t == p)
                    return true;
            }
            return false;
        }

        List<Transform> SiblingList()
        {
            return m_parent != null ? m_parent.m_children : PlayerLoop.Roots(m_gameObject.m_scene);
        }

        public int GetSiblingIndex()
        {
            return SiblingList().IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null)
            {
                PlayerLoop.SetRootIndex(this, index);
                return;
            }
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        internal void ReplaceBy(Transform t)
        {
            t.m_parent = m_parent;
            if (m_parent != null)
                m_parent.m_children[m_parent.m_children.IndexOf(this)] = t;
            t.LocalPos = m_localPosition;
            t.m_localRotation = m_localRotation;
            t.m_localScale = m_localScale;
            foreach (Transform child in m_children)
                child.m_parent = t;
            t.m_children.AddRange(m_children);
            m_children.Clear();
            List<Component> comps = m_gameObject.m_components;
            comps[comps.IndexOf(this)] = t;
            m_gameObject.m_transform = t;
            m_destroyed = true;
        }

        // Pose

        public bool hasChanged
        {
            get { return m_hasChanged; }
            set { m_hasChanged = value; }
        }

        internal void MarkChanged()
        {
            m_hasChanged = true;
            foreach (Transform child in m_children)
                child.MarkChanged();
        }

        internal virtual Vector3 LocalPos
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 localPosition
        {
            get { return LocalPos; }
            set
            {
                LocalPos = value;
                MarkChanged();
            }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set
            {
                m_localRotation = value;
                m_localEulerHint = null;
                MarkChanged();
            }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set
            {
                m_localScale = value;
                MarkChanged();
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? LocalPos : m_parent.localToWorldMatrix.MultiplyPoint3x4(LocalPos); }
            set { localPosition = m_parent == null ? value : m_parent.WorldToLocal.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>
        /// Multiplies the local scales component by component and ignores rotation, so under a
        /// rotated, non-uniformly scaled parent it can differ from Unity's lossyScale, which takes
        /// the rotation into account.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localEulerHint ?? m_localRotation.eulerAngles; }
            set
            {
                localRotation = Quaternion.Euler(value);
                m_localEulerHint = value;
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(LocalPos, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }

        Matrix4x4 WorldToLocal
        {
            get { return localToWorldMatrix.inverse; }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return localToWorldMatrix.MultiplyPoint3x4(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return WorldToLocal.MultiplyPoint3x4(p);
        }

        public Vector3 TransformDirection(Vector3 d)
        {
            return rotation * d;
        }

        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        public Vector3 InverseTransformVector(Vector3 v)
        {
            return WorldToLocal.MultiplyVector(v);
        }

        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = m_localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Vector3 worldAxis = relativeTo == Space.Self ? TransformDirection(axis) : axis;
            rotation = Quaternion.AngleAxis(angle, worldAxis) * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f)
                rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }
}
