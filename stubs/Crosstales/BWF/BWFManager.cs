// Stand-in for Crosstales Bad Word Filter's Crosstales.BWF.BWFManager (replaces the words of the word lists in data/BadWordFilter/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Crosstales.BWF.Model;
using UnityEngine;

namespace Crosstales.BWF
{
    public static class BWFManager
    {
        private static Dictionary<string, Regex> s_sources;

        /// <summary>
        /// Only the BadWord flag of mask acts here; in the library, the Domain, Capitalization and
        /// Punctuation flags also filter domains and excessive capitals and punctuation.
        /// </summary>
        public static string ReplaceAll(string text, ManagerMask mask = ManagerMask.All, params string[] sources)
        {
            if (string.IsNullOrEmpty(text) || (mask & ManagerMask.BadWord) == 0)
            {
                return text;
            }
            Load();
            foreach (KeyValuePair<string, Regex> source in s_sources)
            {
                if (sources == null || sources.Length == 0 || Array.IndexOf(sources, source.Key) >= 0)
                {
                    text = source.Value.Replace(text, m => new string('*', m.Length));
                }
            }
            return text;
        }

        private static void Load()
        {
            if (s_sources != null)
            {
                return;
            }
            s_sources = new Dictionary<string, Regex>();
            string folder = Path.Combine(Host.DataDirectory, "BadWordFilter");
            if (!Directory.Exists(folder))
            {
                Debug.LogWarning("BWF: no word lists at " + folder);
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.txt"))
            {
                List<string> words = new List<string>();
                foreach (string line in File.ReadAllLines(file))
                {
                    string word = line.Trim();
                    if (word.Length > 0 && !word.StartsWith("#"))
                    {
                        words.Add(Regex.Escape(word));
                    }
                }
                if (words.Count > 0)
                {
                    string pattern = @"(?<!\w)(" + string.Join("|", words) + @")(?!\w)";
                    s_sources[Path.GetFileNameWithoutExtension(file)] = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                }
            }
        }
    }
}
