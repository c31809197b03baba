/*
 * Restyles a toggle when it changes: Awake stores the scene's background colour, text colour and
 * font as the unselected look, and each change switches between that look and the selected values.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketKey : MonoBehaviour
{
    public Toggle m_toggle;
    public Image m_background;
    public Text m_text;

    public Color m_backgroundSelected;
    public Color m_textSelected;
    public Font m_fontSelected;

    Color m_backgroundUnselected;
    Color m_textUnselected;
    Font m_fontUnselected;

    private void Awake()
    {
        m_backgroundUnselected = m_background.color;
        m_textUnselected = m_text.color;
        m_fontUnselected = m_text.font;

        m_toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(Change));
    }

    void Change(bool selected)
    {
        m_background.color = selected ? m_backgroundSelected : m_backgroundUnselected;
        m_text.color = selected ? m_textSelected : m_textUnselected;
        m_text.font = selected ? m_fontSelected : m_fontUnselected;
    }
}
