/*
 * A Text whose preferredWidth is reported as at most m_maxWidth.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWithMaxWidth : Text
{
    public float m_maxWidth;

    public override float preferredWidth
    {
        get { return Mathf.Min(base.preferredWidth, m_maxWidth); }
    }
}
