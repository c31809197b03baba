/*
 * Shows a label and a value that is re-read from the given function every frame, so the row tracks
 * live data; until Init supplies a function, the value text is left untouched.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HWInfoRow : MonoBehaviour
{
    public Text m_name;
    public Text m_value;

    private Func<string> m_getValue;

    public void Init(string name, Func<string> value)
    {
        m_name.text = name;
        m_getValue = value;
        UpdateValue();
    }

    private void Update()
    {
        UpdateValue();
    }

    private void UpdateValue()
    {
        if (m_getValue != null)
        {
            m_value.text = m_getValue();
        }
    }
}
