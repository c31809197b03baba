// Stand-in for Unity's UnityEngine.UI.ScrollRect (stores its normalized scroll position; scroll and drag events move it within the content's overflow).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        [SerializeField]
        private float m_ScrollSensitivity = 1f;

        [SerializeField]
        private RectTransform m_Viewport;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [NonSerialized]
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        [NonSerialized]
        private bool m_Dragging;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set { SetNormalizedPosition(value); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { SetNormalizedPosition(new Vector2(m_NormalizedPosition.x, value)); }
        }

        private void SetNormalizedPosition(Vector2 value)
        {
            if (m_NormalizedPosition == value)
            {
                return;
            }
            // Invokes onValueChanged at once and leaves the content where it is; Unity moves the
            // content's anchored position and raises the event from its late update.
            m_NormalizedPosition = value;
            m_OnValueChanged.Invoke(m_NormalizedPosition);
        }

        private Rect ViewRect
        {
            get
            {
                RectTransform view = m_Viewport != null ? m_Viewport : transform as RectTransform;
                return view != null ? view.rect : new Rect(0f, 0f, 0f, 0f);
            }
        }

        // How far the content overflows the view on each axis (0 when it fits).
        private Vector2 Overflow
        {
            get
            {
                if (m_Content == null)
                {
                    return Vector2.zero;
                }
                Rect view = ViewRect;
                Rect content = m_Content.rect;
                return new Vector2(Math.Max(0f, content.width - view.width), Math.Max(0f, content.height - view.height));
            }
        }

        // Moves the content by a delta in view units (positive y moves the content up, towards its bottom end).
        private void MoveContent(Vector2 delta)
        {
            Vector2 overflow = Overflow;
            Vector2 next = m_NormalizedPosition;
            if (m_Horizontal && overflow.x > 0f)
            {
                next.x = Mathf.Clamp01(next.x - delta.x / overflow.x);
            }
            if (m_Vertical && overflow.y > 0f)
            {
                next.y = Mathf.Clamp01(next.y - delta.y / overflow.y);
            }
            SetNormalizedPosition(next);
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive())
            {
                return;
            }
            Vector2 delta = data.scrollDelta;
            delta.y *= -1f;
            if (m_Vertical && !m_Horizontal)
            {
                if (Math.Abs(delta.x) > Math.Abs(delta.y))
                {
                    delta.y = delta.x;
                }
                delta.x = 0f;
            }
            if (m_Horizontal && !m_Vertical)
            {
                if (Math.Abs(delta.y) > Math.Abs(delta.x))
                {
                    delta.x = delta.y;
                }
                delta.y = 0f;
            }
            MoveContent(delta * m_ScrollSensitivity);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }
            // Uses the raw screen-space pointer delta, unlike Unity, which works in the viewport's
            // local space relative to where the drag began.
            MoveContent(eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Dragging = false;
        }
    }
}
