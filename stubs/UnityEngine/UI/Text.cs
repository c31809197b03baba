// Stand-in for Unity's UnityEngine.UI.Text (holds its text and font settings; preferred sizes come from the stand-in TextGenerator's estimate).
using System;

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private Font m_Font;

        [SerializeField]
        private int m_FontSize = 14;

        [SerializeField]
        private FontStyle m_FontStyle = FontStyle.Normal;

        [SerializeField]
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        [SerializeField]
        private bool m_BestFit;

        [SerializeField]
        private int m_MinSize = 10;

        [SerializeField]
        private int m_MaxSize = 40;

        [SerializeField]
        private float m_LineSpacing = 1f;

        [SerializeField]
        private bool m_RichText = true;

        [SerializeField]
        private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;

        [SerializeField]
        private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;

        [NonSerialized]
        private TextGenerator m_TextCache;

        [NonSerialized]
        private TextGenerator m_LayoutCache;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string next = value ?? string.Empty;
                if (m_Text == next)
                {
                    return;
                }
                m_Text = next;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        /// <summary>
        /// The font, size, style, alignment and best-fit setters here only store the value; Unity's
        /// Text also marks the graphic dirty so its mesh and layout rebuild.
        /// </summary>
        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public bool resizeTextForBestFit
        {
            get { return m_BestFit; }
            set { m_BestFit = value; }
        }

        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_TextCache == null)
                {
                    m_TextCache = new TextGenerator();
                }
                return m_TextCache;
            }
        }

        /// <summary>
        /// Always 1 in this stub, so nothing is scaled; Unity uses the canvas scale factor, or for
        /// a non-dynamic font the font's size against fontSize.
        /// </summary>
        public float pixelsPerUnit
        {
            get { return 1f; }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            TextGenerationSettings settings = new TextGenerationSettings();
            settings.generationExtents = extents;
            settings.font = m_Font;
            settings.fontSize = m_FontSize;
            settings.fontStyle = m_FontStyle;
            settings.textAnchor = m_Alignment;
            settings.color = color;
            settings.lineSpacing = m_LineSpacing;
            settings.richText = m_RichText;
            settings.scaleFactor = pixelsPerUnit;
            settings.resizeTextForBestFit = m_BestFit;
            settings.resizeTextMinSize = m_MinSize;
            settings.resizeTextMaxSize = m_MaxSize;
            settings.horizontalOverflow = m_HorizontalOverflow;
            settings.verticalOverflow = m_VerticalOverflow;
            settings.updateBounds = false;
            settings.generateOutOfBounds = true;
            RectTransform rt = rectTransform;
            settings.pivot = rt != null ? rt.pivot : new Vector2(0.5f, 0.5f);
            return settings;
        }

        public virtual float preferredWidth
        {
            get { return LayoutGenerator.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }

        public virtual float preferredHeight
        {
            get
            {
                RectTransform rt = rectTransform;
                float width = rt != null ? rt.rect.width : 0f;
                return LayoutGenerator.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(width, 0f))) / pixelsPerUnit;
            }
        }

        private TextGenerator LayoutGenerator
        {
            get
            {
                if (m_LayoutCache == null)
                {
                    m_LayoutCache = new TextGenerator();
                }
                return m_LayoutCache;
            }
        }
    }
}
