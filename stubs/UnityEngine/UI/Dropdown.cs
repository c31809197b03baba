// Stand-in for Unity's UnityEngine.UI.Dropdown (options, clamped value with onValueChanged and caption refresh; Show clones the template's items).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class DropdownItem : MonoBehaviour, IPointerEnterHandler
        {
            [SerializeField]
            private Text m_Text;

            [SerializeField]
            private Image m_Image;

            [SerializeField]
            private RectTransform m_RectTransform;

            [SerializeField]
            private Toggle m_Toggle;

            public Text text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Image image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }

            public RectTransform rectTransform
            {
                get { return m_RectTransform; }
                set { m_RectTransform = value; }
            }

            public Toggle toggle
            {
                get { return m_Toggle; }
                set { m_Toggle = value; }
            }

            public virtual void OnPointerEnter(PointerEventData eventData)
            {
                if (EventSystem.current != null)
                {
                    EventSystem.current.SetSelectedGameObject(gameObject);
                }
            }
        }

        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string m_Text;

            [SerializeField]
            private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public OptionData(Sprite image)
            {
                m_Image = image;
            }

            public OptionData(string text, Sprite image)
            {
                m_Text = text;
                m_Image = image;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Sprite image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        private RectTransform m_Template;

        [SerializeField]
        private Text m_CaptionText;

        [SerializeField]
        private Image m_CaptionImage;

        [SerializeField]
        private Text m_ItemText;

        [SerializeField]
        private Image m_ItemImage;

        [SerializeField]
        private int m_Value;

        [SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();

        [SerializeField]
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        [NonSerialized]
        private GameObject m_Dropdown;

        [NonSerialized]
        private GameObject m_Blocker;

        [NonSerialized]
        private List<DropdownItem> m_Items = new List<DropdownItem>();

        public Text captionText
        {
            get { return m_CaptionText; }
            set
            {
                m_CaptionText = value;
                RefreshShownValue();
            }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
            set
            {
                m_Options = value ?? new List<OptionData>();
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        private void Set(int input, bool sendCallback)
        {
            if (input == m_Value || m_Options.Count == 0)
            {
                return;
            }
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_CaptionImage != null)
            {
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
            if (m_Template != null)
            {
                m_Template.gameObject.SetActive(false);
            }
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        protected override void OnDisable()
        {
            ImmediateDestroyDropdownList();
            if (m_Blocker != null)
            {
                DestroyBlocker(m_Blocker);
            }
            m_Blocker = null;
            base.OnDisable();
        }

        public void RefreshShownValue()
        {
            OptionData data = null;
            if (m_Options.Count > 0)
            {
                data = m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)];
            }
            if (m_CaptionText != null)
            {
                m_CaptionText.text = data != null && data.text != null ? data.text : string.Empty;
            }
            if (m_CaptionImage != null)
            {
                m_CaptionImage.sprite = data != null ? data.image : null;
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }

        private DropdownItem SetupTemplate()
        {
            // With no template this returns null without a message, whereas Unity logs an error
            // saying the template is not assigned.
            if (m_Template == null)
            {
                return null;
            }
            DropdownItem item = m_Template.GetComponentInChildren<DropdownItem>(true);
            if (item != null)
            {
                return item;
            }
            Toggle itemToggle = m_Template.GetComponentInChildren<Toggle>(true);
            if (itemToggle == null)
            {
                Debug.LogError("The dropdown template is not valid. The template must have a child GameObject with a Toggle component serving as the item.");
                return null;
            }
            item = itemToggle.gameObject.AddComponent<DropdownItem>();
            item.text = m_ItemText;
            item.image = m_ItemImage;
            item.toggle = itemToggle;
            item.rectTransform = itemToggle.transform as RectTransform;
            // Unity also gives a valid template a Canvas with override sorting, a GraphicRaycaster
            // and a CanvasGroup, and this stub adds none of them.
            return item;
        }

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_Dropdown != null)
            {
                return;
            }
            if (SetupTemplate() == null)
            {
                return;
            }

            // Unity shows nothing when no Canvas lies above the dropdown, but here the list still
            // opens and the blocker is left without a parent.
            Canvas rootCanvas = null;
            for (Transform t = transform; t != null; t = t.parent)
            {
                Canvas found = t.GetComponent<Canvas>();
                if (found != null)
                {
                    rootCanvas = found;
                }
            }

            m_Template.gameObject.SetActive(true);
            m_Dropdown = CreateDropdownList(m_Template.gameObject);
            m_Dropdown.name = "Dropdown List";
            m_Dropdown.SetActive(true);
            m_Dropdown.transform.SetParent(m_Template.transform.parent, false);

            DropdownItem itemTemplate = m_Dropdown.GetComponentInChildren<DropdownItem>(true);
            itemTemplate.gameObject.SetActive(true);

            m_Items.Clear();
            for (int i = 0; i < m_Options.Count; ++i)
            {
                DropdownItem item = AddItem(m_Options[i], itemTemplate);
                if (item == null || item.toggle == null)
                {
                    continue;
                }
                item.toggle.isOn = m_Value == i;
                Toggle itemToggle = item.toggle;
                itemToggle.onValueChanged.AddListener(x => OnSelectItem(itemToggle));
                if (itemToggle.isOn)
                {
                    itemToggle.Select();
                }
            }

            // Unity also sizes the list and its items, links keyboard navigation between items,
            // moves the list to stay inside the canvas and fades it in, and none of that happens
            // here.
            itemTemplate.gameObject.SetActive(false);
            m_Template.gameObject.SetActive(false);
            m_Blocker = CreateBlocker(rootCanvas);
        }

        private DropdownItem AddItem(OptionData data, DropdownItem itemTemplate)
        {
            DropdownItem item = CreateItem(itemTemplate);
            if (item == null)
            {
                return null;
            }
            item.transform.SetParent(itemTemplate.transform.parent, false);
            item.gameObject.SetActive(true);
            item.gameObject.name = "Item " + m_Items.Count + (data.text != null ? ": " + data.text : string.Empty);
            if (item.toggle != null)
            {
                item.toggle.isOn = false;
            }
            if (item.text != null)
            {
                item.text.text = data.text;
            }
            if (item.image != null)
            {
                item.image.sprite = data.image;
                item.image.enabled = item.image.sprite != null;
            }
            m_Items.Add(item);
            return item;
        }

        protected virtual GameObject CreateBlocker(Canvas rootCanvas)
        {
            // Unity also stretches the blocker over the whole root canvas and gives it its own
            // sorted Canvas and GraphicRaycaster, whereas here it is an unsized clear Button that
            // calls Hide.
            GameObject blocker = new GameObject("Blocker", typeof(RectTransform));
            if (rootCanvas != null)
            {
                blocker.transform.SetParent(rootCanvas.transform, false);
            }
            blocker.AddComponent<Image>().color = Color.clear;
            blocker.AddComponent<Button>().onClick.AddListener(Hide);
            return blocker;
        }

        protected virtual void DestroyBlocker(GameObject blocker)
        {
            Destroy(blocker);
        }

        protected virtual GameObject CreateDropdownList(GameObject template)
        {
            return Instantiate(template);
        }

        protected virtual void DestroyDropdownList(GameObject dropdownList)
        {
            Destroy(dropdownList);
        }

        protected virtual DropdownItem CreateItem(DropdownItem itemTemplate)
        {
            return Instantiate(itemTemplate);
        }

        protected virtual void DestroyItem(DropdownItem item)
        {
        }

        public void Hide()
        {
            // The list is destroyed at once, whereas Unity fades it out and destroys it after a
            // short delay while the dropdown is active.
            ImmediateDestroyDropdownList();
            if (m_Blocker != null)
            {
                DestroyBlocker(m_Blocker);
            }
            m_Blocker = null;
            Select();
        }

        private void ImmediateDestroyDropdownList()
        {
            if (m_Items == null)
            {
                m_Items = new List<DropdownItem>();
            }
            foreach (DropdownItem item in m_Items)
            {
                if (item != null)
                {
                    DestroyItem(item);
                }
            }
            m_Items.Clear();
            if (m_Dropdown != null)
            {
                DestroyDropdownList(m_Dropdown);
            }
            m_Dropdown = null;
        }

        private void OnSelectItem(Toggle toggle)
        {
            if (!toggle.isOn)
            {
                toggle.isOn = true;
            }
            // Unity takes this index from the toggle's sibling position under its parent, less one
            // for the item template, whereas here it is the item's place among those made by Show.
            int selectedIndex = m_Items.FindIndex(item => item != null && item.toggle == toggle);
            if (selectedIndex < 0)
            {
                return;
            }
            value = selectedIndex;
            Hide();
        }
    }
}
