/*
 * One review row, cloned from a prefab, that shows the date, the author, the body, an avatar and a
 * star rating taken from an IReview.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewEntry : MonoBehaviour
{
    public Text m_date;
    public Text m_from;
    public StarRating m_rating;
    public Text m_body;
    public Image m_avatar;
    public Sprite[] m_avatars;

    /// <summary>
    /// This is called on the prefab: it clones the prefab under the parent, then fills in the
    /// clone.
    /// </summary>
    public ReviewEntry Instantiate(IReview rev, Transform parent)
    {
        var entry = Instantiate(this, parent);
        return entry.Init(rev);
    }

    private ReviewEntry Init(IReview rev)
    {
        // The review's day number becomes a date string through the career calendar, using the "d"
        // format.
        m_date.text = CareerStatus.Get().GetCalendar().GetDateString(rev.GetDay(), "d");
        m_from.text = rev.GetFrom();
        m_body.text = rev.GetReview();
        // The avatar ID wraps around the sprite list: ID 7 with 5 sprites picks index 2.
        m_avatar.sprite = m_avatars[rev.GetAvatarId() % m_avatars.Length];
        m_rating.SetRating(rev.GetStars());
        return this;
    }
}
