// Stand-in for Unity's UnityEngine.UI.Slider and Scrollbar (values clamped to their range; changes invoke onValueChanged).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue;

        [SerializeField]
        private float m_MaxValue = 1f;

        /// <summary>
        /// No property exposes this flag, unlike Unity's wholeNumbers, so code cannot turn rounding
        /// on or off here.
        /// </summary>
        [SerializeField]
        private bool m_WholeNumbers;

        [SerializeField]
        protected float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue == value)
                {
                    return;
                }
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue == value)
                {
                    return;
                }
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private float ClampValue(float input)
        {
            float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers)
            {
                clamped = Mathf.Round(clamped);
            }
            return clamped;
        }

        /// <summary>
        /// Unlike Unity's Slider, no fill or handle visuals are updated here; only the stored value
        /// and the event change.
        /// </summary>
        protected virtual void Set(float input, bool sendCallback)
        {
            float next = ClampValue(input);
            if (m_Value == next)
            {
                return;
            }
            m_Value = next;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(next);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private int m_NumberOfSteps;

        /// <summary>
        /// No public onValueChanged exposes this event, unlike Unity's Scrollbar, so no listener
        /// can be added to it.
        /// </summary>
        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get
            {
                float shown = m_Value;
                if (m_NumberOfSteps > 1)
                {
                    shown = Mathf.Round(shown * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                }
                return shown;
            }
            set { Set(value, true); }
        }

        private void Set(float input, bool sendCallback)
        {
            float before = value;
            m_Value = Mathf.Clamp01(input);
            if (before == value)
            {
                return;
            }
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(value);
            }
        }
    }
}
