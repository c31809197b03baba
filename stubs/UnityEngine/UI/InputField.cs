// Stand-in for Unity's UnityEngine.UI.InputField (holds its text: setting it invokes onValueChanged, ending the edit invokes onEndEdit).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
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
        protected Text m_TextComponent;

        [SerializeField]
        protected Graphic m_Placeholder;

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
            set { SetText(value); }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        private void SetText(string value)
        {
            // Strips only null characters; Unity also removes newlines and tabs from a single-line
            // field and applies its character validation.
            string next = (value ?? string.Empty).Replace("\0", string.Empty);
            if (m_OnValidateInput != null)
            {
                string validated = string.Empty;
                for (int i = 0; i < next.Length; i++)
                {
                    char c = m_OnValidateInput(validated, validated.Length, next[i]);
                    if (c != 0)
                    {
                        validated += c;
                    }
                }
                next = validated;
            }

            if (m_Text == next)
            {
                return;
            }
            m_Text = next;
            UpdateLabel();
            m_OnValueChanged.Invoke(m_Text);
        }

        protected void UpdateLabel()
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

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || m_AllowInput)
            {
                return;
            }
            // Activates at once, so isFocused is true on return; Unity only flags activation for
            // its next late update, and returns early without a text component that has a font.
            m_AllowInput = true;
            EventSystem system = EventSystem.current;
            if (system != null && system.currentSelectedGameObject != gameObject && !system.alreadySelecting)
            {
                system.SetSelectedGameObject(gameObject);
            }
        }

        public void DeactivateInputField()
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
