// Stand-in for Unity's UnityEngine.RectTransform (anchors, pivot, size and the rect they give).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_anchoredPosition;
        Vector2 m_sizeDelta = new Vector2(100f, 100f);
        Vector2 m_pivot = new Vector2(0.5f, 0.5f);

        RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set { m_anchorMin = value; MarkChanged(); }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set { m_anchorMax = value; MarkChanged(); }
        }

        public Vector2 anchoredPosition
        {
            get { return m_anchoredPosition; }
            set { m_anchoredPosition = value; MarkChanged(); }
        }

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; MarkChanged(); }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; MarkChanged(); }
        }

        public Vector2 offsetMin
        {
            get { return m_anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta = m_sizeDelta - offset;
                anchoredPosition = m_anchoredPosition + Vector2.Scale(offset, Vector2.one - m_pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return m_anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta = m_sizeDelta + offset;
                anchoredPosition = m_anchoredPosition + Vector2.Scale(offset, m_pivot);
            }
        }

        Rect ParentRect
        {
            get { return m_parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = m_sizeDelta.x + (m_anchorMax.x - m_anchorMin.x) * pr.width;
                float h = m_sizeDelta.y + (m_anchorMax.y - m_anchorMin.y) * pr.height;
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }

        // The pivot's place in the parent: the anchor reference point (anchors blended by the pivot) plus anchoredPosition.
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(
                    pr.x + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
                    pr.y + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
            }
        }

        internal override Vector3 LocalPos
        {
            get
            {
                Vector2 a = AnchorReference;
                return new Vector3(a.x + m_anchoredPosition.x, a.y + m_anchoredPosition.y, m_localPosition.z);
            }
            set
            {
                Vector2 a = AnchorReference;
                m_anchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
                m_localPosition = value;
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            if (axis == Axis.Horizontal)
                sizeDelta = new Vector2(size - pr.width * (m_anchorMax.x - m_anchorMin.x), m_sizeDelta.y);
            else
                sizeDelta = new Vector2(m_sizeDelta.x, size - pr.height * (m_anchorMax.y - m_anchorMin.y));
        }

        /// <summary>
        /// This array is neither checked for null nor for fewer than four elements, so either
        /// throws. Unity logs an error and returns instead. GetWorldCorners goes through here and
        /// behaves the same.
        /// </summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            Matrix4x4 m = localToWorldMatrix;
            for (int i = 0; i < 4; i++)
                fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
        }
    }
}
