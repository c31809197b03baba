// Stand-in for TextMeshPro's TMPro.TMP_InputField (holds its text: setting it invokes onValueChanged, ending the edit invokes onEndEdit).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected RectTransform m_TextViewport;

        [SerializeField]
        protected TMP_Text m_TextComponent;

        [SerializeField]
        protected Graphic m_Placeholder;

        [SerializeField]
        protected Scrollbar m_VerticalScrollbar;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [SerializeField]
        protected string m_Text = string.Empty;

        [NonSerialized]
        private OnValidateInput m_OnValidateInput;

        [NonSerialized]
        private bool m_AllowInput;

        public string text
        {
            get { return m_Text; }
            set
            {
                string next = (value ?? string.Empty).Replace("\0", string.Empty);
                if (m_Text == next)
                {
                    return;
                }
                m_Text = next;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public RectTransform textViewport
        {
            get { return m_TextViewport; }
            set { m_TextViewport = value; }
        }

        public TMP_Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set { m_VerticalScrollbar = value; }
        }

        /// <summary>
        /// This is never called here, since no keystrokes are processed; in TextMeshPro it can
        /// change or reject each typed character.
        /// </summary>
        public OnValidateInput onValidateInput
        {
            get { return m_OnValidateInput; }
            set { m_OnValidateInput = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        /// <summary>
        /// Focus is taken at once here, so isFocused is true right after the call; TextMeshPro only
        /// flags the request and activates the field in its next LateUpdate.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || m_AllowInput)
            {
                return;
            }
            m_AllowInput = true;
            EventSystem system = EventSystem.current;
            if (system != null && system.currentSelectedGameObject != gameObject && !system.alreadySelecting)
            {
                system.SetSelectedGameObject(gameObject);
            }
        }

        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!m_AllowInput)
            {
                return;
            }
            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }
    }
}
