// Stand-in for Unity's Font, FontStyle, TextAnchor, CharacterInfo, UIVertex, TextGenerationSettings and TextGenerator (text layout estimated: a character is half the font size wide, a line 1.2 times it high).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;

        public int advance { get; set; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        // Default size used when a caller asks for size 0.
        public int fontSize { get; set; } = 14;

        /// <summary>
        /// Empty: there is no font texture to fill, so GetCharacterInfo does not need this call
        /// first.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
        {
        }

        /// <summary>
        /// Always true, with an advance of half the size rounded (7 for size 14); Unity gives false
        /// for a character not yet in the font texture and uses real glyph metrics.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int used = size > 0 ? size : fontSize;
            info = new CharacterInfo { index = ch, size = size, style = style, advance = Mathf.RoundToInt(used * TextGenerator.k_CharWidth) };
            return true;
        }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public sealed class TextGenerator
    {
        internal const float k_CharWidth = 0.5f;
        internal const float k_LineHeight = 1.2f;

        private static readonly Regex s_tag = new Regex("<[^<>]*>", RegexOptions.Compiled);

        private readonly List<UIVertex> m_verts = new List<UIVertex>();

        public TextGenerator()
        {
        }

        public TextGenerator(int initialCapacity)
        {
        }

        public IList<UIVertex> verts
        {
            get { return m_verts; }
        }

        public int characterCount { get; private set; }
        public int characterCountVisible { get; private set; }
        public int lineCount { get; private set; }

        public void Invalidate()
        {
            m_verts.Clear();
            characterCount = 0;
            characterCountVisible = 0;
            lineCount = 0;
        }

        // Lays the text out in the settings' extents: wraps at words, cuts off the lines that do not fit, and makes a quad per shown character.
        public bool Populate(string str, TextGenerationSettings settings)
        {
            Invalidate();
            int[] rawIndex;
            string shown = Shown(str, settings, out rawIndex);
            // Every character is the same width, and fontStyle, scaleFactor and best-fit resizing
            // are not read, unlike Unity's glyph-based layout; true is returned in every case.
            float charWidth = FontSize(settings) * k_CharWidth;
            float lineHeight = LineHeight(settings);
            List<KeyValuePair<int, int>> lines = Layout(shown, settings, charWidth);
            float width = settings.generationExtents.x;
            float height = settings.generationExtents.y;

            int visibleLines = lines.Count;
            // Only whole lines that fit are kept: an extents height of 40 at size 14 (line height
            // 16.8) keeps 2 lines.
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && height > 0f)
                visibleLines = Math.Min(lines.Count, (int)Math.Floor(height / lineHeight + 0.001f));

            float hAlign = (int)settings.textAnchor % 3 * 0.5f;
            float vAlign = (int)settings.textAnchor / 3 * 0.5f;
            float left = -settings.pivot.x * width;
            float top = (1f - settings.pivot.y) * height - (height - visibleLines * lineHeight) * vAlign;
            Color32 color = settings.color;
            for (int l = 0; l < visibleLines; l++)
            {
                int start = lines[l].Key;
                int length = lines[l].Value;
                float x = left + (width - length * charWidth) * hAlign;
                float y = top - l * lineHeight;
                for (int c = 0; c < length; c++)
                {
                    float x0 = x + c * charWidth;
                    m_verts.Add(new UIVertex { position = new Vector3(x0, y, 0f), color = color });
                    m_verts.Add(new UIVertex { position = new Vector3(x0 + charWidth, y, 0f), color = color });
                    m_verts.Add(new UIVertex { position = new Vector3(x0 + charWidth, y - lineHeight, 0f), color = color });
                    m_verts.Add(new UIVertex { position = new Vector3(x0, y - lineHeight, 0f), color = color });
                }
            }

            // Counts are in characters of the given string, tags included, as Unity counts them.
            int shownVisible = visibleLines == lines.Count ? shown.Length : visibleLines == 0 ? 0 : lines[visibleLines - 1].Key + lines[visibleLines - 1].Value;
            characterCount = (str ?? string.Empty).Length;
            characterCountVisible = shownVisible == shown.Length ? characterCount : rawIndex[shownVisible];
            lineCount = visibleLines;
            return true;
        }

        /// <summary>
        /// The longest shown line, unwrapped, times the estimated character width: 10 characters at
        /// size 14 give 70.
        /// </summary>
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float charWidth = FontSize(settings) * k_CharWidth;
            int longest = 0;
            foreach (string line in Shown(str, settings).Split('\n'))
                longest = Math.Max(longest, line.Length);
            return longest * charWidth;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float charWidth = FontSize(settings) * k_CharWidth;
            // Wrapped line count times the estimated line height: 3 lines at size 14 give 50.4.
            return Layout(Shown(str, settings), settings, charWidth).Count * LineHeight(settings);
        }

        // Lines as (start, length) in the shown text.
        private static List<KeyValuePair<int, int>> Layout(string shown, TextGenerationSettings settings, float charWidth)
        {
            List<KeyValuePair<int, int>> lines = new List<KeyValuePair<int, int>>();
            int perLine = int.MaxValue;
            if (settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f)
                perLine = Math.Max(1, (int)Math.Floor(settings.generationExtents.x / charWidth + 0.001f));
            if (shown.Length == 0)
                return lines;
            int start = 0;
            while (start <= shown.Length)
            {
                int end = shown.IndexOf('\n', start);
                if (end < 0)
                    end = shown.Length;
                int pos = start;
                while (end - pos > perLine)
                {
                    int cut = shown.LastIndexOf(' ', pos + perLine, perLine);
                    if (cut <= pos)
                    {
                        lines.Add(new KeyValuePair<int, int>(pos, perLine));
                        pos += perLine;
                    }
                    else
                    {
                        lines.Add(new KeyValuePair<int, int>(pos, cut - pos));
                        pos = cut + 1;
                    }
                }
                lines.Add(new KeyValuePair<int, int>(pos, end - pos));
                start = end + 1;
            }
            return lines;
        }

        private static string Shown(string str, TextGenerationSettings settings)
        {
            int[] rawIndex;
            return Shown(str, settings, out rawIndex);
        }

        // The text as shown (rich-text tags and carriage returns left out); rawIndex maps each shown character, and the end, back to the given string.
        private static string Shown(string str, TextGenerationSettings settings, out int[] rawIndex)
        {
            string raw = str ?? string.Empty;
            bool[] hidden = new bool[raw.Length];
            if (settings.richText)
            {
                foreach (Match tag in s_tag.Matches(raw))
                {
                    for (int i = tag.Index; i < tag.Index + tag.Length; i++)
                        hidden[i] = true;
                }
            }
            System.Text.StringBuilder shown = new System.Text.StringBuilder(raw.Length);
            List<int> map = new List<int>(raw.Length + 1);
            for (int i = 0; i < raw.Length; i++)
            {
                if (hidden[i] || (raw[i] == '\r' && i + 1 < raw.Length && raw[i + 1] == '\n'))
                    continue;
                shown.Append(raw[i]);
                map.Add(i);
            }
            map.Add(raw.Length);
            rawIndex = map.ToArray();
            return shown.ToString();
        }

        private static int FontSize(TextGenerationSettings settings)
        {
            if (settings.fontSize > 0)
                return settings.fontSize;
            return settings.font != null ? settings.font.fontSize : 14;
        }

        private static float LineHeight(TextGenerationSettings settings)
        {
            float spacing = settings.lineSpacing > 0f ? settings.lineSpacing : 1f;
            return FontSize(settings) * k_LineHeight * spacing;
        }
    }
}
