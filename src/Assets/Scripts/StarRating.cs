/*
 * Shows a rating as a row of star images filled through Image.fillAmount: full stars up to the
 * integer part, a partial star for the fraction, and empty stars after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarRating : MonoBehaviour {
    public Image[] m_stars;
    public float m_margin = 0.185f;
    private const float k_fullStar = 1.0f;
    private const float k_emptyStar = 0.0f;
    private float m_lastRating = -1f;

    public void SetRating(float r) {
        // An unchanged rating is skipped. Values below 0 or above the star count are ignored and
        // not recorded.
        if (r != m_lastRating) {
            if (r >= 0 && r <= m_stars.Length) {
                // For example, 2.5 with five stars gives stars 0 and 1 full, star 2 half, and
                // stars 3 and 4 empty.
                int f = Mathf.FloorToInt(r);
                float remainder = r - f;
                for (int i = 0; i < m_stars.Length; i++) {
                    Image star = m_stars[i];
                    if (i < f) {
                        SetStarFill(star, k_fullStar);
                    } else if (Mathf.Approximately(i, f)) {
                        SetStarFill(star, remainder);
                    } else {
                        SetStarFill(star, k_emptyStar);
                    }
                }
                m_lastRating = r;
            }
        }
    }

    private void SetStarFill(Image star, float value) {
        // Fill is scaled into the range from margin to 1 minus margin. With margin 0.185, an empty
        // star gets 0.185, a half star 0.5 and a full star 0.815.
        star.fillAmount = value * (1f - 2 * m_margin) + m_margin;
    }
}
