// Stand-in for I2 Localization's I2.Loc.LocalizationManager (the term store, read from data/Languages.csv).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        public static event OnLocalizeCallback OnLocalizeEvent;

        private const string c_languageFile = "Languages.csv";
        private const string c_languagePref = "I2 Language";
        private static readonly string[] s_rtlCodes = { "ar", "he", "fa", "ur", "ps", "sd", "ug", "yi", "dv" };

        private static List<string> s_languages;
        private static List<string> s_codes;
        private static Dictionary<string, string[]> s_terms;
        private static List<string> s_termOrder;
        private static int s_current;

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return s_current < s_languages.Count ? s_languages[s_current] : string.Empty;
            }
            set
            {
                Load();
                int index = GetLanguageIndex(value, true);
                if (index < 0 || index == s_current)
                {
                    return;
                }
                s_current = index;
                PlayerPrefs.SetString(c_languagePref, s_languages[index]);
                LocalizeAll();
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return s_current < s_codes.Count ? s_codes[s_current] : string.Empty;
            }
        }

        public static string CurrentRegionCode
        {
            get
            {
                string code = CurrentLanguageCode;
                int dash = code.IndexOfAny(new[] { '-', '_' });
                return dash < 0 ? string.Empty : code.Substring(dash + 1);
            }
        }

        public static bool IsRight2Left
        {
            get
            {
                string code = CurrentLanguageCode;
                int dash = code.IndexOfAny(new[] { '-', '_' });
                string baseCode = (dash < 0 ? code : code.Substring(0, dash)).ToLowerInvariant();
                return Array.IndexOf(s_rtlCodes, baseCode) >= 0;
            }
        }

        /// <summary>
        /// SkipDisabled is ignored and every language column is returned; in I2 Localization, true
        /// leaves out languages marked disabled.
        /// </summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            Load();
            return new List<string>(s_languages);
        }

        /// <summary>
        /// Initialize and SkipDisabled are ignored here, whereas the library does not count
        /// disabled languages when SkipDisabled is set.
        /// </summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            Load();
            return GetLanguageIndex(Language, AllowDiscartingRegion) >= 0;
        }

        /// <summary>
        /// FixForRTL, maxLineLengthForRTL and ignoreRTLnumbers are ignored and the text comes back
        /// as stored, whereas the library reshapes right-to-left text when FixForRTL is set and the
        /// language is right-to-left.
        /// </summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            string translation;
            TryGetTermTranslation(Term, out translation);
            return translation;
        }

        public static bool TryGetTermTranslation(string Term, out string Translation)
        {
            Load();
            Translation = null;
            string[] texts;
            if (string.IsNullOrEmpty(Term) || !s_terms.TryGetValue(Term, out texts))
            {
                return false;
            }
            string text = s_current < texts.Length ? texts[s_current] : string.Empty;
            // A language missing the translation falls back to the first language (a pseudo-language with no code,
            // such as a blacklist column, keeps its empty cells).
            if (string.IsNullOrEmpty(text) && s_current < s_codes.Count && s_codes[s_current].Length > 0)
            {
                text = texts[0];
            }
            Translation = text == "---" ? string.Empty : text;
            return true;
        }

        public static List<string> GetTermsList(string Category = null)
        {
            Load();
            if (string.IsNullOrEmpty(Category))
            {
                return new List<string>(s_termOrder);
            }
            List<string> result = new List<string>();
            foreach (string term in s_termOrder)
            {
                int slash = term.LastIndexOf('/');
                string category = slash < 0 ? string.Empty : term.Substring(0, slash);
                if (category == Category)
                {
                    result.Add(term);
                }
            }
            return result;
        }

        /// <summary>
        /// Force is ignored and only OnLocalizeEvent is raised; the library also relocalizes every
        /// Localize component before raising it.
        /// </summary>
        public static void LocalizeAll(bool Force = false)
        {
            if (OnLocalizeEvent != null)
            {
                OnLocalizeEvent();
            }
        }

        private static int GetLanguageIndex(string language, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(language))
            {
                return -1;
            }
            int index = s_languages.IndexOf(language);
            if (index >= 0 || !allowDiscardingRegion)
            {
                return index;
            }
            string wanted = WithoutRegion(language);
            for (int i = 0; i < s_languages.Count; ++i)
            {
                if (string.Equals(WithoutRegion(s_languages[i]), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static string WithoutRegion(string language)
        {
            int cut = language.IndexOfAny(new[] { '(', '[' });
            return (cut < 0 ? language : language.Substring(0, cut)).Trim();
        }

        private static void Load()
        {
            if (s_terms != null)
            {
                return;
            }
            s_languages = new List<string>();
            s_codes = new List<string>();
            s_terms = new Dictionary<string, string[]>();
            s_termOrder = new List<string>();
            s_current = 0;

            string path = Path.Combine(Host.DataDirectory, c_languageFile);
            if (!File.Exists(path))
            {
                Debug.LogWarning("I2 Localization: no language file at " + path);
                return;
            }

            List<List<string>> rows = ParseCsv(File.ReadAllText(path));
            if (rows.Count == 0)
            {
                return;
            }
            List<string> header = rows[0];
            for (int i = 1; i < header.Count; ++i)
            {
                string name = header[i].Trim();
                string code = string.Empty;
                int open = name.IndexOf('[');
                int close = name.IndexOf(']');
                if (open >= 0 && close > open)
                {
                    code = name.Substring(open + 1, close - open - 1).Trim();
                    name = name.Substring(0, open).Trim();
                }
                s_languages.Add(name);
                s_codes.Add(code);
            }
            for (int r = 1; r < rows.Count; ++r)
            {
                List<string> row = rows[r];
                string term = row[0].Trim();
                if (term.Length == 0 || s_terms.ContainsKey(term))
                {
                    continue;
                }
                string[] texts = new string[s_languages.Count];
                for (int i = 0; i < texts.Length; ++i)
                {
                    texts[i] = i + 1 < row.Count ? row[i + 1] : string.Empty;
                }
                s_terms[term] = texts;
                s_termOrder.Add(term);
            }

            int saved = GetLanguageIndex(PlayerPrefs.GetString(c_languagePref, string.Empty), true);
            if (saved >= 0)
            {
                s_current = saved;
            }
        }

        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            int i = text.Length > 0 && text[0] == '\uFEFF' ? 1 : 0;
            for (; i < text.Length; ++i)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                    {
                        cell.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        ++i;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        ++i;
                    }
                    row.Add(cell.ToString());
                    cell.Clear();
                    if (row.Count > 1 || row[0].Length > 0)
                    {
                        rows.Add(row);
                    }
                    row = new List<string>();
                }
                else
                {
                    cell.Append(c);
                }
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
