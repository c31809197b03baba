/*
 * Builds the level-up email. The constructor sorts and tidies the headline lists. GetBody appends
 * to the base body, each after a blank line: the localized unlocked headlines, the level-up names
 * of new components, a closing line, and a teaser for level+1 when next-level headlines exist.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

[System.Serializable]
public class LevelUpMessage : EmailMessage
{
    int m_level;
    List<string> m_nextLevelHeadlines;
    List<string> m_headlines;
    List<string> m_components;

    public LevelUpMessage(int day, int level, List<string> headlines, List<string> components, List<string> nextLevelHeadlines) 
        : base("NEW_LEVEL", "FROM_PCBS", level.ToString(), day)
    {
        m_level = level;
        m_headlines = FormatHeadlines(headlines);
        m_components = components;
        m_nextLevelHeadlines = FormatHeadlines(nextLevelHeadlines);
    }

    /// <summary>
    /// Sorts the caller's list in place, then returns a new list with each "/_" turned into "/", so
    /// "Job/_X" becomes "Job/X".
    /// </summary>
    static List<string> FormatHeadlines(List<string> inheadlines)
    {
        List<string> headlines = inheadlines;
        headlines.Sort();
        return headlines.Select(x => x.Replace("/_", "/")).ToList();
    }

    public override string GetBody()
    {
        string message = base.GetBody();
        // Duplicates are removed after localization, so two keys that give the same text appear
        // once.
        if (m_headlines.Any())
        {
            message +=
                "\n\n" +
                string.Format(
                    ScriptLocalization.Email.NEW_LEVEL_BODY_1,
                    m_headlines.Select(x => x.Localized()).Distinct().ToBulletPoints());
        }

        if (m_components.Any())
        {
            message +=
                "\n\n" +
                string.Format(
                    ScriptLocalization.Email.NEW_LEVEL_BODY_2,
                    m_components.Select(x => PartsDatabase.GetDesc(x).m_levelUpName).Distinct().ToBulletPoints());
        }

        message +=
            "\n\n" +
            ScriptLocalization.Email.NEW_LEVEL_BODY_3;

        if (m_nextLevelHeadlines.Count != 0)
        {
            message +=
                "\n\n" +
                string.Format(
                    ScriptLocalization.Email.NEW_LEVEL_TEASER, 
                    (m_level + 1), 
                    m_nextLevelHeadlines.Select(x => x.Localized()).ToBulletPoints());
        }

        return message;
    }
}
