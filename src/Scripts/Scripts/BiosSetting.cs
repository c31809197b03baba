/*
 * Implements one BIOS row, cloned from a prefab by Instantiate and configured by Init. Init shows
 * either an adjustable value with +/- buttons, when a change callback is given, or a fixed value,
 * plus an optional click button. Update then polls the value callback at the chosen interval and
 * re-checks the change callback every frame. Hovering sets the parent Bios help text and lets held
 * increase and decrease inputs adjust the value.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BiosSetting : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Text m_name;
    public Text m_fixedValue;
    public GameObject m_fixedValueBackground;
    public Text m_value;
    public Button m_plus;
    public Button m_minus;
    public Button m_click;

    /// <summary>
    /// Setting name, used to build both the label key and the help key.
    /// </summary>
    private string m_root;

    private Func<string> m_valueFn;
    private Func<int, bool> m_changeFn;

    /// <summary>
    /// Seconds between value refreshes. A value of 0 refreshes every frame.
    /// </summary>
    private float m_updateFreq;
    private float m_updateTicker;

    private bool m_focused;

    public BiosSetting Instantiate(Transform parent, string name, string value, Func<string> valueFn, Func<int, bool> changeFn, Action clickFn, float updateFreq)
    {
        // Clones the component this is called on, normally a prefab, so Init configures the new
        // row and not the prefab.
        BiosSetting setting = Instantiate(this, parent);
        setting.Init(name, value, valueFn, changeFn, clickFn, updateFreq);
        return setting;
    }

    public void Init(string name, string value, Func<string> valueFn, Func<int, bool> changeFn, Action clickFn, float updateFreq)
    {
        m_root = name;
        m_name.text = ("Bios/" + name).Localized();
        m_valueFn = valueFn;
        m_changeFn = changeFn;

        // The ticker starts at the interval so the first Update refreshes immediately.
        m_updateTicker = m_updateFreq = updateFreq;

        if (changeFn == null)
        {
            if (m_plus) { m_plus.gameObject.SetActive(false); }
            if (m_minus) { m_minus.gameObject.SetActive(false); }
            if (m_value) { m_value.gameObject.SetActive(false); }
            if (m_fixedValue) { m_fixedValue.text = value; }
        }
        else
        {
            // Plus and minus pass +1 and -1 to the change callback.
            m_plus.onClick.AddListener(() => { changeFn(1); });
            m_minus.onClick.AddListener(() => { changeFn(-1); });
            m_value.text = value;
            m_fixedValue.gameObject.SetActive(false);
        }

        if (clickFn == null)
        {
            if (m_click) { m_click.gameObject.SetActive(false); }
        }
        else
        {
            m_click.onClick.AddListener(() => { clickFn(); });
            // A clickable row hides its fixed value text.
            m_fixedValue.gameObject.SetActive(false);
        }

        if (m_fixedValueBackground)
        {
            // The background follows the fixed value's visibility as set above.
            m_fixedValueBackground.SetActive(m_fixedValue.isActiveAndEnabled);
        }

        // Runs one Update right away so the row shows its value and button state before the first
        // frame.
        Update();
    }

    private void Update()
    {
        if (m_valueFn != null)
        {
            m_updateTicker += Time.deltaTime;
            if (m_updateTicker >= m_updateFreq)
            {
                m_updateTicker = 0f;

                string newValue = m_valueFn();
                if (newValue != m_value.text)
                {
                    (m_changeFn != null ? m_value : m_fixedValue).text = newValue;
                }
            }
        }

        if (m_changeFn != null)
        {
            // Calling with 0 asks whether the setting can change without changing it. The result
            // enables or disables both buttons.
            bool valid = m_changeFn(0);
            m_plus.interactable = valid;
            m_minus.interactable = valid;
            if (valid && m_focused)
            {
                // While hovered, holding increase gives +1 and decrease gives -1. Both or neither
                // gives 0. The result is applied every frame.
                m_changeFn((PCBSInput.m_increaseBios.IsHeld() ? 1 : 0) - (PCBSInput.m_decreaseBios.IsHeld() ? 1 : 0));
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The help key is the setting name plus _Help, under Bios/.
        GetComponentInParent<Bios>().m_help.text = ("Bios/" + m_root + "_Help").Localized();
        m_focused = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GetComponentInParent<Bios>().m_help.text = string.Empty;
        m_focused = false;
    }
}
