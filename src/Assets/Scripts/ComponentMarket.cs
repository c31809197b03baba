using System;
using System.Collections.Generic;
using UnityEngine;

// The price level of one market (a shop category or a brand), day by day, in percent of the normal price.
// The level follows a seeded random walk that is pulled back towards the normal price, so that any day's
// value is the same whenever it is asked for.
[Serializable]
public class ComponentMarket
{
    public enum Trend
    {
        Stable,
        Rising,
        Falling,
        Recovering,
        HighMarket,
        LowMarket,
        Mixed
    }

    public class TrendStrength
    {
        public PartsDatabase.MarketEntry m_cat;
        public Trend m_trend;
        public float m_strength;

        public bool AffectsPart(PartDesc part)
        {
            switch (m_cat.m_category)
            {
                case PartsDatabase.MarketCategory.COMPONENTS:
                    return part.m_shopCategory.ToString() == m_cat.m_key;
                case PartsDatabase.MarketCategory.BRANDS:
                    return part.m_manufacturer == m_cat.m_key;
                default:
                    return true;
            }
        }
    }

    // The market value's daily walk around its normal level, and the days and moves that make a trend
    private const float s_normalValue = 100.0f;
    private const float s_maxDailyChange = 6.0f;
    private const float s_pullToNormal = 0.1f;
    private const int s_historyDays = 30;
    private const int s_trendDays = 5;
    private const float s_extremeOffset = 15.0f;
    private const float s_trendChange = 5.0f;
    private const float s_mixedMovement = 15.0f;

    private int m_seed;
    private int m_firstDay;
    private List<float> m_values = new List<float>();

    public ComponentMarket()
    {
        m_seed = UnityEngine.Random.Range(0, int.MaxValue / 2);
    }

    public float GetValue(int day, float min, float max)
    {
        return Mathf.Clamp(GetRawValue(day), min, max);
    }

    public TrendStrength GetTrend(PartsDatabase.MarketEntry cat, int day)
    {
        float now = GetRawValue(day);
        float before = GetRawValue(day - s_trendDays);
        float change = now - before;
        float movement = 0.0f;
        for (int d = day - s_trendDays + 1; d <= day; d++)
        {
            movement += Mathf.Abs(GetRawValue(d) - GetRawValue(d - 1));
        }
        float offset = now - s_normalValue;

        TrendStrength trend = new TrendStrength();
        trend.m_cat = cat;
        if (offset >= s_extremeOffset)
        {
            trend.m_trend = Trend.HighMarket;
            trend.m_strength = offset;
        }
        else if (offset <= -s_extremeOffset)
        {
            trend.m_trend = Trend.LowMarket;
            trend.m_strength = -offset;
        }
        else if (change >= s_trendChange)
        {
            trend.m_trend = now < s_normalValue ? Trend.Recovering : Trend.Rising;
            trend.m_strength = change;
        }
        else if (change <= -s_trendChange)
        {
            trend.m_trend = Trend.Falling;
            trend.m_strength = -change;
        }
        else if (movement >= s_mixedMovement)
        {
            trend.m_trend = Trend.Mixed;
            trend.m_strength = movement / s_trendDays;
        }
        else
        {
            trend.m_trend = Trend.Stable;
            trend.m_strength = 0.0f;
        }
        return trend;
    }

    // Seeds that follow one another start the generator on numbers that follow one another, so the day is scrambled into the seed
    private int DaySeed(int day)
    {
        unchecked
        {
            uint hash = (uint)m_seed * 0x9E3779B1u + (uint)day * 0x85EBCA6Bu;
            hash ^= hash >> 15;
            hash *= 0x2C1B3C6Du;
            hash ^= hash >> 12;
            return (int)(hash & 0x7FFFFFFF);
        }
    }

    private float GetRawValue(int day)
    {
        if (m_values.Count == 0)
        {
            m_firstDay = day - s_historyDays;
            using (new RandomSeed(DaySeed(m_firstDay)))
            {
                m_values.Add(s_normalValue + UnityEngine.Random.Range(-s_extremeOffset, s_extremeOffset));
            }
        }
        if (day < m_firstDay)
        {
            return m_values[0];
        }
        while (m_firstDay + m_values.Count <= day)
        {
            int next = m_firstDay + m_values.Count;
            float last = m_values[m_values.Count - 1];
            float change;
            using (new RandomSeed(DaySeed(next)))
            {
                change = UnityEngine.Random.Range(-s_maxDailyChange, s_maxDailyChange);
            }
            m_values.Add(last + change + (s_normalValue - last) * s_pullToNormal);
        }
        return m_values[day - m_firstDay];
    }
}
