/*
 * Builds a review from its index alone. The constructor draws stars and avatar under a seed of the
 * offset plus the index. The sender comes lazily from a RandomText on that seed, including after
 * deserialization leaves it null. The text is Localized on the key ReviewApp/REVIEW_ plus the
 * index.
 */
using System;

[Serializable]
public class DummyReview : IReview
{
    // Keeps the reviewers' names and faces apart from those of the jobs, which are seeded by job id
    private const int s_seedOffset = 100000;

    private int m_index;
    private int m_day;
    private int m_stars;
    private int m_avatarId;

    [NonSerialized]
    private RandomText m_text;

    public DummyReview(int index)
    {
        m_index = index;
        using (new RandomSeed(s_seedOffset + m_index))
        {
            // The int overload of Random.Range excludes 5, so stars are 2, 3 or 4.
            m_stars = UnityEngine.Random.Range(2, 5);
            m_avatarId = UnityEngine.Random.Range(0, 1000);
        }
    }

    public void SetDay(int day)
    {
        m_day = day;
    }

    public int GetDay()
    {
        return m_day;
    }

    public string GetFrom()
    {
        if (m_text == null)
        {
            m_text = new RandomText(s_seedOffset + m_index, "RandomJob", null);
        }
        return m_text.GetFrom();
    }

    public string GetReview()
    {
        return ("ReviewApp/REVIEW_" + m_index).Localized();
    }

    public int GetAvatarId()
    {
        return m_avatarId;
    }

    public float GetStars()
    {
        return m_stars;
    }
}
