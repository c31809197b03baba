// Stand-in for TextMeshPro's TMPro.TMP_Text and TextMeshProUGUI (hold their text; preferred sizes come from the stand-in TextGenerator's estimate).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// For the height estimate the font size is rounded to a whole number, while TextMeshPro lays
    /// out fractional font sizes as they are.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_text = string.Empty;

        [SerializeField]
        protected float m_fontSize = 36f;

        [System.NonSerialized]
        private TextGenerator m_layoutGenerator;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        public virtual float preferredHeight
        {
            get
            {
                RectTransform rt = rectTransform;
                float width = rt != null ? rt.rect.width : 0f;
                return LayoutGenerator.GetPreferredHeight(m_text, Settings(new Vector2(width, 0f)));
            }
        }

        private TextGenerator LayoutGenerator
        {
            get
            {
                if (m_layoutGenerator == null)
                {
                    m_layoutGenerator = new TextGenerator();
                }
                return m_layoutGenerator;
            }
        }

        private TextGenerationSettings Settings(Vector2 extents)
        {
            TextGenerationSettings settings = new TextGenerationSettings();
            settings.generationExtents = extents;
            settings.fontSize = Mathf.RoundToInt(m_fontSize);
            settings.lineSpacing = 1f;
            settings.richText = true;
            settings.horizontalOverflow = HorizontalWrapMode.Wrap;
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            return settings;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
