/*
 * Builds randomized text from a localization sheet. Per sheet, static caches hold its term keys,
 * the slot names taken from those keys, and pairs of linked slots read from one match term; each
 * instance then picks, under its seed, one numbered variant per slot, with linked slots following
 * their leader's number. GetTerm expands [Tag] tokens recursively from those picks or from the
 * optional tag handler, and otherwise leaves them as written.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using I2.Loc;

public class RandomText
{
    private static Dictionary<string, List<string>> s_terms = new Dictionary<string, List<string>>();
    private static Dictionary<string, List<string>> s_slotNames = new Dictionary<string, List<string>>();
    private static Dictionary<string, Dictionary<string, string>> s_matches = new Dictionary<string, Dictionary<string, string>>();

    Dictionary<string, string> m_chosenTerms = new Dictionary<string, string>();
    private string m_locSheet;
    private Func<string, string> m_tagHandler;
    private string m_blackList;

    private string m_forcedSignOffNameLookUp;

    /// <summary>
    /// An empty blackList turns variant filtering off.
    /// </summary>
    public RandomText(int seed, string locSheet, Func<string, string> tagHandler, string blackList = "")
    {
        m_tagHandler = tagHandler;
        m_locSheet = locSheet;
        m_blackList = blackList;

        Init(seed);
    }

    public string GetFrom()
    {
        return GetTerm("Email");
    }

    public string GetTerm(string t)
    {
        return DoSubstitutions(GetTermInternal(t));
    }

    public string GetReview()
    {
        return GetTerm("Review");
    }

    private string GetTermInternal(string value)
    {
        // Keys with no pick are returned unchanged, so GetTerm also expands tokens in plain text
        // passed to it.
        if(m_chosenTerms.ContainsKey(value))
        {
            return m_chosenTerms[value];
        }
        return value;
    }

    public void SetForcedSignOffNameLookUp(string _lookUp)
    {
        m_forcedSignOffNameLookUp = _lookUp;
    }

    private static void Init(string sheet)
    {
        s_terms[sheet] = LocalizationManager.GetTermsList(sheet).Where(x => !x.Localized().StartsWith("<!-")).ToList(); ;
        s_terms[sheet].Remove(sheet + "/DO_NOT_TRANSLATE_MATCH");
        s_slotNames[sheet] = s_terms[sheet].Select(ExtractTag).Distinct().ToList();

        string matchup = (sheet + "/DO_NOT_TRANSLATE_MATCH").Localized();
        s_matches[sheet] = new Dictionary<string, string>();
        // A match term of the form "A=B;C=D" stores B → A, meaning slot A takes whatever number
        // slot B draws; tokens without exactly one '=' are ignored.
        string[] tokens = matchup.Split(';');
        foreach (string t in tokens)
        {
            var split = t.Split('=');
            if (split.Length == 2)
            {
                s_matches[sheet][split[1]] = split[0];
            }
        }
    }

    private static string ExtractTag(string full)
    {
        // Example: "Sheet/Greeting_3" yields "Greeting"; a key with no underscore is returned
        // whole.
        int start = full.LastIndexOf("/");
        int end = full.LastIndexOf("_");

        if(end==-1)
        {
            return full;
        }

        return full.Substring(start + 1, end - start - 1);
    }

    private void Init(int seed)
    {
        if (!s_terms.ContainsKey(m_locSheet))
        {
            Init(m_locSheet);
        }

        using (new RandomSeed(seed))
        {
            foreach (string s in s_slotNames[m_locSheet])
            {
                LocalizeRandom(s);
            }

            // Integer Range excludes its maximum, so this is 111 to 998.
            m_chosenTerms["BigNum"] = UnityEngine.Random.Range(111, 999).ToString();
        }
    }

    private void LocalizeRandom(string tagRoot)
    {
        // Follower slots are skipped here; they are filled when their leader is picked.
        if (s_matches[m_locSheet].Values.Contains(tagRoot))
        {
            return;
        }

        string root = m_locSheet + "/" + tagRoot;
        string realLanguage = LocalizationManager.CurrentLanguage;
        bool useBlackList = !string.IsNullOrEmpty(m_blackList);
        if (useBlackList)
        {
            LocalizationManager.CurrentLanguage = m_blackList;
        }

        int index = 0;
        List<int> candidates = new List<int>();
        string real;
        // Variants are counted as root_1, root_2 and so on until a key is missing. With a
        // blacklist language set, only variants with no text in that language stay candidates: if
        // root_2 of three has text there, the pick is 1 or 3. The current language is restored
        // before the pick is localized.
        while (true)
        {
            real = root + "_" + (index + 1);
            if (!s_terms[m_locSheet].Contains(real))
            {
                break;
            }
            if (!useBlackList || string.IsNullOrEmpty(ScriptLocalization.Get(real)))
            {
                candidates.Add(index);
            }
            index++;
        }

        LocalizationManager.CurrentLanguage = realLanguage;

        int key = candidates[UnityEngine.Random.Range(0, candidates.Count)] + 1;
        m_chosenTerms[tagRoot] = (root + "_" + key).Localized();
        foreach (KeyValuePair<string, string> kvp in s_matches[m_locSheet])
        {
            // A follower gets the same number, so leader Greeting_2 makes follower Farewell_2.
            if (tagRoot == kvp.Key)
            {
                m_chosenTerms[kvp.Value] = (m_locSheet + "/" + kvp.Value + "_" + key).Localized();
            }
        }
    }

    private string DoSubstitutions(string text)
    {
        return Regex.Replace(text, @"\[(\w+)\]", DoTag);
    }

    private string DoTag(Match match)
    {
        string tag = match.Groups[1].Value.ToString();

        // In the esports DLC, SignOff in any letter case is replaced by the forced sign-off value
        // exactly as stored.
        if(GameController.IsEsportsDLC() && string.Equals(tag, "SignOff", StringComparison.OrdinalIgnoreCase))
        {
            return m_forcedSignOffNameLookUp;
        }

        if (!m_chosenTerms.ContainsKey(tag))
        {
            // Unknown tags go to the handler; if it returns nothing, the token is kept in
            // brackets.
            string match2 = m_tagHandler != null ? m_tagHandler(tag) : null;
            if(!string.IsNullOrEmpty(match2))
            {
                return DoSubstitutions(match2);
            }
            else
            {
                return "[" + match.Groups[1].Value + "]";
            }
        }
        else
        {
            return DoSubstitutions(GetTerm(tag));
        }
    }
}
