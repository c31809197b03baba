/*
 * Collapsible header in a search filter panel. It keeps the child rows added to it, and setting
 * Expanded shows or hides them, turns the arrow and notifies the owning panel. Initialize must run
 * before Start, because Start applies the stored initial state and the notification needs the
 * owner set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchFilterCategoryHeader : MonoBehaviour
{
    public Text m_label;
    public Image m_arrow;

    private SearchFiltersPanel m_owningPanel;
    private bool m_initialExpandedState;
    private List<Transform> m_children = new List<Transform>();

    private bool m_expanded;

    public string Text
    {
        get { return m_label.text; }
        set { m_label.text = value; }
    }

    public void Initialize(SearchFiltersPanel owningPanel, string text, bool expanded)
    {
        m_owningPanel = owningPanel;
        Text = text;

        m_initialExpandedState = expanded;
    }

    public void Start()
    {
        Expanded = m_initialExpandedState;
    }

    public void AddChild(Transform child)
    {
        m_children.Add(child);
    }

    public bool Expanded
    {
        get
        {
            return m_expanded;
        }

        set
        {
            m_expanded = value;
            // The arrow sits at 0 degrees when open and is rotated 90 degrees about z when closed.
            m_arrow.transform.localRotation = Quaternion.AngleAxis(value ? 0.0f : 90.0f, Vector3.forward);

            foreach (var child in m_children)
            {
                child.gameObject.SetActive(value);
            }

            // The panel is notified on every set, including the one Start makes.
            m_owningPanel.OnCategoryExpandedStateChanged(this);
        }
    }

    public void SwitchExpanded()
    {
        Expanded = !Expanded;
    }
}
