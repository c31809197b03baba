/*
 * Builds collapsible category headings: a copy of the prefab gets the category's localized label
 * and icon, rows are placed directly after the heading, and toggling the heading shows or hides
 * those rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MarketCategory : MonoBehaviour
{
    public Toggle m_heading;
    public Text m_text;
    public Image m_icon;
    public Sprite[] m_categoryIcons;
    public Image m_shrunk;

    List<Transform> m_children = new List<Transform>();

    /// <summary>
    /// Call this on the prefab. The icon array is indexed by the category's integer value, so it
    /// needs an entry for every category.
    /// </summary>
    public MarketCategory Instantiate(PartsDatabase.MarketCategory category, Transform parent)
    {
        MarketCategory m = Instantiate<MarketCategory>(this, parent);

        m.m_text.text = (("MarketApp/" + category.ToString()).Localized(true));
        m.m_icon.sprite = m_categoryIcons[(int)category];

        m.m_shrunk.enabled = false;
        m.m_heading.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(m.OnExpand));
        return m;
    }

    /// <summary>
    /// Rows become siblings of the heading, not its children. Each one goes right after the last
    /// row added, or right after the heading if it is the first, so rows keep the order they were
    /// added in.
    /// </summary>
    public void AddChild(Transform t)
    {
        t.SetParent(transform.parent);
        if (m_children.Count > 0)
            t.SetSiblingIndex(m_children[m_children.Count - 1].GetSiblingIndex() + 1);
        else
            t.SetSiblingIndex(transform.GetSiblingIndex() + 1);

        m_children.Add(t);
    }

    void OnExpand(bool expand)
    {
        m_shrunk.enabled = !expand;
        foreach (Transform t in m_children)
            t.gameObject.SetActive(expand);
    }
}
