/*
 * Keeps the player HUD in step with the career state. Each frame it polls cash and kudos, and it
 * redraws only when a value differs from the one last shown.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatus : MonoBehaviour
{
    public Text m_cash;
    public Text m_level;
    public Image m_xp;
    public StarRating m_starRating;

    /// <summary>
    /// Starting at -1 makes the first Update redraw unless the real value is itself -1.
    /// </summary>
    private int m_setCash = -1;
    private int m_setKudos = -1;

    private void Awake()
    {
    }

    private void Update()
    {
        var cs = CareerStatus.Get();

        int cash = cs.GetCash();
        if (m_setCash != cash)
        {
            m_setCash = cash;
            m_cash.text = ToString(cash);
        }

        int kudos = cs.GetKudos();
        if (m_setKudos != kudos)
        {
            m_setKudos = kudos;
            int lvl = LevelProgression.GetZeroIndexedLevel(kudos);
            // The bar fills from the previous level's threshold to the current one. Example: if
            // 180 kudos gives index 1 with thresholds 100 and 250, the fill is (180-100)/(250-100)
            // ≈ 0.53 and the label reads 2.
            int lastKudos = lvl <= 0 ? 0 : LevelProgression.s_levelKudosThreshold[lvl - 1];

            m_xp.fillAmount = Mathf.Min(1.0f, (float)(kudos - lastKudos) / (float)(LevelProgression.s_levelKudosThreshold[lvl] - lastKudos));
            m_level.text = (lvl+1).ToString();

            m_starRating.gameObject.SetActive(CareerStatus.Get().UnlockedReviews());
            m_starRating.SetRating(cs.GetStarRating());
        }
    }

    public static string ToString(int value)
    {
        if (value == 0)
        {
            return "0";
        }
        // Zero returns early. Other values get digit grouping from the culture named by the
        // localized locale string.
        var cultureInfo = new CultureInfo(I2.Loc.ScriptLocalization.Calendar.LOCALE);
        return value.ToString("N0", cultureInfo);
    }
}
