/*
 * Shows a temperature on an LED part as digits and an optional slider. While on, Update refreshes
 * the target value once a second, either from the ComputerSim found through the parent Case (case,
 * CPU, first or second GPU) or from a 0–99 test counter. Each frame it then eases the shown value
 * toward that target and writes it to the digit materials and the slider. Awake runs the base LED
 * setup first, then takes one material from each direct child renderer as a digit. While off,
 * every timer and value is reset to zero, so the next switch-on refreshes on its first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class LEDDisplay : LED
{
    public enum Information
    {
        CaseTemperature,
        CPUTemperature,
        GPU1Temperature,
        GPU2Temperature,
        Test
    }

    public Information m_display;

    private ComputerSim m_sim;
    /// <summary>
    /// Digits are ordered by child index: the first child shows the units digit, the next shows the
    /// tens, and so on.
    /// </summary>
    private List<Material> m_digits = new List<Material>();
    private float m_timeToUpdate;

    [SerializeField] private Renderer m_temperatureSlider;
    private Material m_temperatureSliderMat;
    private const string k_customSliderKey = "_Rotation";
    private int m_displayTemp;
    private int m_lastDisplayTemp;
    private float m_lerpTime;
    private float m_lerpDuration = 1.0f;

    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < transform.childCount; ++i)
        {
            var digit = transform.GetChild(i).GetComponent<Renderer>();
            if (digit)
            {
                m_digits.Add(digit.material);
            }
        }

        if (m_temperatureSlider)
        {
            for (int i = 0; i < m_temperatureSlider.materials.Length; ++i)
            {
                // If several materials expose "_Rotation", the last one found is used.
                if (m_temperatureSlider.materials[i].HasProperty(k_customSliderKey))
                {
                    m_temperatureSliderMat = m_temperatureSlider.materials[i];
                }
            }
        }
    }

    void Update()
    {
        if (m_isOn)
        {
            // Lazy update our local sim pointer
            // We can't use the start time as computer slots don't connect our hierarchy until afterwards;
            // otherwise we'd have a dependency on initialisation order
            if (!m_sim)
            {
                Case parentCase = GetComponentInParent<Case>();
                if (parentCase)
                {
                    m_sim = parentCase.GetComponentInChildren<ComputerSim>();
                }
            }

            m_timeToUpdate -= Time.deltaTime;
            if (m_timeToUpdate < 0)
            {
                m_timeToUpdate = 1.0f; // once a second is frequent enough given it's just a display
                int temp = 0;
                // Without a sim only Test mode updates the target; in the other modes the previous
                // target is kept.
                if (m_sim || m_display == Information.Test)
                {
                    switch (m_display)
                    {
                        case Information.CaseTemperature: temp = (int)m_sim.GetCaseInternalTemp(); break;
                        case Information.CPUTemperature: temp = (int)m_sim.GetCpuInternalTemp(); break;
                        case Information.GPU1Temperature: temp = (int)m_sim.GetGpuInternalTemp(0); break;
                        case Information.GPU2Temperature: temp = (int)m_sim.GetGpuInternalTemp(1); break;
                        // realtimeSinceStartup modulo 100 gives values from 0 to 99; for example,
                        // 123.4 seconds shows 23.
                        case Information.Test: temp = (int)(Time.realtimeSinceStartup % 100); break;
                    }
                    m_displayTemp = temp;
                }
            }

            LerpAnyTemperatureDisplays();
        }
        else
        {
            m_timeToUpdate = 0;
            m_displayTemp = 0;
            m_lastDisplayTemp = 0;
            m_lerpTime = 0.0f;
        }
    }

    private void LerpAnyTemperatureDisplays()
    {
        if (m_lastDisplayTemp != m_displayTemp)
        {
            // m_lerpTime keeps growing while the values differ, and Mathf.Lerp clamps it at 1, so
            // the shown value reaches the target within about m_lerpDuration. Casting to int
            // truncates: going from 20 toward 30 with t = 0.1 gives 21.
            m_lerpTime += Time.deltaTime / m_lerpDuration;
            m_lastDisplayTemp = (int)Mathf.Lerp(m_lastDisplayTemp, m_displayTemp, m_lerpTime);
            SetTemperatureDisplay(m_lastDisplayTemp);
            SetTemperatureSliderIfAny(m_lastDisplayTemp);
        }
    }

    private void SetTemperatureDisplay(int temp)
    {
        foreach (var digitm in m_digits)
        {
            int digit = temp % 10;
            temp /= 10;
            // The digit texture is addressed as two rows of five cells, each 0.2 wide. Digits 0–4
            // use the row at y 0.5 and digits 5–9 the row at y 0, so 7 becomes offset (0.4, 0).
            Vector2 offset = new Vector2(0, 0.5f);
            if (digit >= 5)
            {
                offset.y = 0;
                digit -= 5;
            }
            offset.x = digit * 0.2f;
            digitm.SetTextureOffset("_MainTex", offset);
        }
    }

    private void SetTemperatureSliderIfAny(float temp)
    {
        if (m_temperatureSliderMat != null)
        {
            float rotation = m_temperatureSliderMat.GetFloat(k_customSliderKey);

            const float minimum = 0;
            const float maximum = 99; // max slider value

            // The value is clamped to 0–99 and stored as a 0–1 fraction; for example, 50 becomes
            // 50/99 ≈ 0.505.
            rotation = Mathf.Clamp(temp, minimum, maximum);
            m_temperatureSliderMat.SetFloat(k_customSliderKey, rotation / maximum);
        }
    }
}
