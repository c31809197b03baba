// Stand-in for I2 Localization's bundled SimpleJSON (I2.Loc.SimpleJSON: JSON.Parse and JSONNode), parsing real JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace I2.Loc.SimpleJSON
{
    internal enum JSONNodeType
    {
        None,
        Object,
        Array,
        String,
        Number,
        Boolean,
        NullValue
    }

    public class JSONNode
    {
        private readonly JSONNodeType m_tag;
        private readonly string m_value;
        private readonly List<JSONNode> m_items;
        private readonly Dictionary<string, JSONNode> m_fields;

        internal JSONNode(JSONNodeType tag, string value = null)
        {
            m_tag = tag;
            m_value = value;
            if (tag == JSONNodeType.Array)
            {
                m_items = new List<JSONNode>();
            }
            else if (tag == JSONNodeType.Object)
            {
                m_items = new List<JSONNode>();
                m_fields = new Dictionary<string, JSONNode>();
            }
        }

        /// <summary>
        /// Read-only in this stub, whereas SimpleJSON's indexers also have setters; a missing key
        /// gives a None node, which compares equal to null.
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                if (m_fields != null && key != null && m_fields.TryGetValue(key, out node))
                {
                    return node;
                }
                return new JSONNode(JSONNodeType.None);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (m_items != null && index >= 0 && index < m_items.Count)
                {
                    return m_items[index];
                }
                return new JSONNode(JSONNodeType.None);
            }
        }

        public int Count
        {
            get { return m_items == null ? 0 : m_items.Count; }
        }

        public string Value
        {
            get { return m_tag == JSONNodeType.None || m_tag == JSONNodeType.Object || m_tag == JSONNodeType.Array ? string.Empty : m_value; }
        }

        public int AsInt
        {
            get { return (int)AsDouble; }
        }

        private double AsDouble
        {
            get
            {
                double result;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) || node.m_tag == JSONNodeType.None || node.m_tag == JSONNodeType.NullValue ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_tag == JSONNodeType.None || a.m_tag == JSONNodeType.NullValue;
            if (b == null)
            {
                return aNull;
            }
            JSONNode other = b as JSONNode;
            if (other != null && (other.m_tag == JSONNodeType.None || other.m_tag == JSONNodeType.NullValue))
            {
                return aNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare value here, with no quotes and empty for objects and arrays, whereas
        /// SimpleJSON's ToString writes the node as JSON text.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }

        internal void Add(string key, JSONNode node)
        {
            // A repeated key is appended again here, so Count and the int indexer see both
            // entries, while SimpleJSON's JSONObject replaces the earlier value.
            m_items.Add(node);
            if (key != null)
            {
                m_fields[key] = node;
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            int pos = 0;
            JSONNode root = ParseValue(aJSON, ref pos);
            SkipSpace(aJSON, ref pos);
            if (pos != aJSON.Length)
            {
                throw new FormatException("JSON: unexpected text at " + pos);
            }
            return root;
        }

        private static JSONNode ParseValue(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length)
            {
                throw new FormatException("JSON: unexpected end");
            }
            char c = s[pos];
            if (c == '{')
            {
                JSONNode obj = new JSONNode(JSONNodeType.Object);
                ++pos;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == '}')
                {
                    ++pos;
                    return obj;
                }
                while (true)
                {
                    SkipSpace(s, ref pos);
                    string key = ParseString(s, ref pos);
                    SkipSpace(s, ref pos);
                    Expect(s, ref pos, ':');
                    obj.Add(key, ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        ++pos;
                        continue;
                    }
                    Expect(s, ref pos, '}');
                    return obj;
                }
            }
            if (c == '[')
            {
                JSONNode array = new JSONNode(JSONNodeType.Array);
                ++pos;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ']')
                {
                    ++pos;
                    return array;
                }
                while (true)
                {
                    array.Add(null, ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        ++pos;
                        continue;
                    }
                    Expect(s, ref pos, ']');
                    return array;
                }
            }
            if (c == '"')
            {
                return new JSONNode(JSONNodeType.String, ParseString(s, ref pos));
            }
            if (Match(s, ref pos, "true"))
            {
                return new JSONNode(JSONNodeType.Boolean, "true");
            }
            if (Match(s, ref pos, "false"))
            {
                return new JSONNode(JSONNodeType.Boolean, "false");
            }
            if (Match(s, ref pos, "null"))
            {
                return new JSONNode(JSONNodeType.NullValue, "null");
            }
            int start = pos;
            while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '-' || s[pos] == '+' || s[pos] == '.' || s[pos] == 'e' || s[pos] == 'E'))
            {
                ++pos;
            }
            string number = s.Substring(start, pos - start);
            double unused;
            if (number.Length == 0 || !double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out unused))
            {
                // Any unquoted text that is not true, false, null or a number throws here, whereas
                // SimpleJSON's own parser keeps such a bare token as a value.
                throw new FormatException("JSON: unexpected character '" + c + "' at " + start);
            }
            return new JSONNode(JSONNodeType.Number, number);
        }

        private static string ParseString(string s, ref int pos)
        {
            Expect(s, ref pos, '"');
            StringBuilder sb = new StringBuilder();
            while (pos < s.Length)
            {
                char c = s[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= s.Length)
                {
                    break;
                }
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length)
                        {
                            throw new FormatException("JSON: bad \\u escape");
                        }
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
            throw new FormatException("JSON: unterminated string");
        }

        private static bool Match(string s, ref int pos, string word)
        {
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) == 0)
            {
                pos += word.Length;
                return true;
            }
            return false;
        }

        private static void Expect(string s, ref int pos, char c)
        {
            if (pos >= s.Length || s[pos] != c)
            {
                throw new FormatException("JSON: expected '" + c + "' at " + pos);
            }
            ++pos;
        }

        private static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
            {
                ++pos;
            }
        }
    }
}
