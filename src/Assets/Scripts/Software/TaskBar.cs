/*
 * Shows the clock and one item per open window. Items are added as windows launch, and on close
 * the later items are shifted left and the scroll content narrowed to fit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class TaskBar : MonoBehaviour
{
    public Text m_time;
    public TaskBarItem m_itemPrefab;
    public ScrollRect m_scrollView;
    public float m_spacing;
    private float m_itemWidth;

    private List<TaskBarItem> m_running = new List<TaskBarItem>();

    void Start ()
    {
        m_itemWidth = (m_itemPrefab.transform as RectTransform).rect.width;
    }
	
	void Update ()
    {
        // Local time in 12-hour form with AM/PM, refreshed every frame.
        m_time.text = DateTime.Now.ToString("h:mm tt");
    }

    public void AddProgram(OSProgramDesc desc,WindowFrame wf)
    {
        TaskBarItem item = Instantiate(m_itemPrefab);
        item.transform.SetParent(m_scrollView.content,false);
        item.SetProg(desc, wf);
        m_running.Add(item);
    }

    public void OnClose(WindowFrame wf)
    {
        int index = -1;
        for(int i = 0; i < m_running.Count; i++)
        {
            TaskBarItem tb = m_running[i];
            if (tb.GetWindow() == wf)
            {
                Destroy(tb.gameObject);
                m_running.RemoveAt(i);
                index = i;
                break;
            }
        }
        if (index == -1)
            return;
        // Items from the removed index onward move to x = (width + spacing) * index. For example,
        // with width 100 and spacing 10, closing the second of three items moves the last one to x
        // = 110 and sets the content's offsetMax.x to 220.
        for (int i = index; i < m_running.Count; i++)
        {
            TaskBarItem tb = m_running[i];
            tb.transform.localPosition = new Vector2((m_itemWidth + m_spacing)*i,tb.transform.localPosition.y);
        }

        RectTransform rt = m_scrollView.content.transform as RectTransform;
        rt.offsetMax = new Vector2((m_itemWidth + m_spacing) * m_running.Count, rt.offsetMax.y);
    }
}
