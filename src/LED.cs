/*
 * Drives an LED part's glow by switching emission on selected materials of its renderers and
 * enabling its child Light components. When the renderer list is empty, Awake fills it with every
 * child renderer that has at least one material without a "_Drain" property. Awake then gives each
 * affected material its own copy, so changes reach only this instance, and starts the LED switched
 * off. AffectMaterial is the one filter shared by Awake, SetColour, TurnLEDOn and TurnLEDOff. A
 * material counts when it lacks "_Drain", matches m_onlyAffectMaterials if that list has entries,
 * and has a non-black emission colour. SetColour stores the colour and only pushes it to materials
 * and lights while the LED is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LED : MonoBehaviour
{
    public enum GroupTypeEnum
    {
        Single,
        Group
    }

    /// <summary>
    /// An optional shader float, set to 1 when on and 0 when off, and touched only on materials
    /// that have it.
    /// </summary>
    private const string k_customOpacityKey = "_CustomLEDOpacity";
    /// <summary>
    /// Emission colour is m_lightColor × m_lightBrightness × this value, so with the default
    /// brightness of 1.25 the colour is scaled by 1.875.
    /// </summary>
    private const float c_brightnessMulitplier = 1.5f;

    /// <summary>
    /// This field is not serialized, so it is empty on each load until the ComponentID setter fills
    /// it, and IsValidGroupLED stays false until then.
    /// </summary>
    private string m_ComponentID = string.Empty;

    [SerializeField, HideInInspector]
    private string m_LocalGroupID = string.Empty;

    /// <summary>
    /// Gates IncludeInConfig, and MaterialSwap.ApplyLEDs sets it to true for the LEDs it lists.
    /// </summary>
    [SerializeField, HideInInspector]
    public bool m_enabled = true;

    /// <summary>
    /// Awake reads Count and calls AddRange on this list, so it must be non-null; an empty list
    /// selects automatic collection.
    /// </summary>
    [Tooltip("Leave empty to use all renderers that are children of this game object as LEDs")]
    public List<Renderer> m_renderers;
    [Tooltip("Leave empty for use all (emissive) materials as LEDs")]
    public Material[] m_onlyAffectMaterials;
    public float m_lightBrightness = 1.25f;
    public Color m_lightColor;
    public LEDEffect m_defaultEffect;
    public float m_defaultEffectSpeed = 1.0f;
    public bool m_allowRecolour = true;
    public bool m_allowEffects = true;

    [SerializeField, HideInInspector]
    private GroupTypeEnum m_GroupType;
    public GroupTypeEnum GroupType
    {
        get { return m_GroupType; }
    }
    public string LocalGroupID
    {
        get { return m_LocalGroupID; }
        set { m_LocalGroupID = value; }
    }
    public string ComponentID
    {
        get { return m_ComponentID; }
        set { m_ComponentID = value; }
    }
    public string GlobalGroupID
    {
        // For example, ComponentID "cpu" and LocalGroupID "2" give "cpu:2"; if either part is
        // empty the colon is still produced.
        get { return String.Format("{0}:{1}", m_ComponentID, m_LocalGroupID); }
    }

    /// <summary>
    /// Awake fills this with every Light on this object and its children, and these lights are
    /// toggled and recoloured along with the materials.
    /// </summary>
    private Light[] m_lights;
    protected bool m_isOn = false;
    private MGPUBridge m_bridgeComponent;

    protected virtual void Awake()
    {
        m_lights = GetComponentsInChildren<Light>();
        m_bridgeComponent = GetComponent<MGPUBridge>();

        if (m_renderers.Count == 0)
        {
            // Automatically add any child renderers, filtering out hidden ones
            m_renderers.AddRange(GetComponentsInChildren<Renderer>().Where(
                x => x && x.sharedMaterials.Any(m => m && !m.HasProperty("_Drain"))));
        }

        // Need to make a copy of all emissive materials so we turn off just this instance
        foreach (Renderer renderer in m_renderers)
        {
            if (!renderer)
            {
                continue;
            }

            // Only affected entries are replaced with new Material copies. The array is written
            // back because sharedMaterials returns a copy of the array, not a live view.
            Material[] rendererMaterials = renderer.sharedMaterials;
            for (int i = 0; i < rendererMaterials.Length; ++i)
            {
                if (AffectMaterial(rendererMaterials[i]))
                {
                    rendererMaterials[i] = new Material(rendererMaterials[i]);
                }
            }
            renderer.sharedMaterials = rendererMaterials;
        }
        // Starting off disables emission even if the material had it enabled; m_isOn is already
        // false at this point.
        TurnLEDOff();
    }

    public bool IncludeInConfig()
    {
        // An LED is worth configuring only when it is enabled and something about it can vary:
        // recolouring, effects, or a default effect other than STATIC.
        return m_enabled && (m_allowRecolour || m_allowEffects || m_defaultEffect != LEDEffect.STATIC);
    }

    public void SetOn(bool on)
    {
        // Skips the material walk when the state is unchanged. TurnLEDOn and TurnLEDOff set m_isOn
        // themselves, so calling them directly keeps this check accurate.
        if (on == m_isOn)
        {
            return;
        }

        m_isOn = on;
        if (on)
        {
            TurnLEDOn();
        }
        else
        {
            TurnLEDOff();
        }
    }

    private bool AffectMaterial(Material mat)
    {
        if (mat && !mat.HasProperty("_Drain"))
        {
            // When a filter list is given, a material counts only if its name contains one entry's
            // name, so a copy whose name carries extra text still matches. An empty list accepts
            // any emissive material.
            if (m_onlyAffectMaterials.Length > 0)
            {
                bool shouldAffectMaterial = false;
                foreach (Material other in m_onlyAffectMaterials)
                {
                    if (mat.name.Contains(other.name))
                    {
                        shouldAffectMaterial = true;
                        break;
                    }
                }
                if (!shouldAffectMaterial)
                {
                    return false;
                }
            }

            if (mat.HasProperty("_EmissionColor"))
            {
                Color emissionColour = mat.GetColor("_EmissionColor");
                // A pure black emission colour marks a material as non-emissive, so such a
                // material is never treated as part of the LED.
                return !(emissionColour.r == 0 && emissionColour.g == 0 && emissionColour.b == 0);
            }
        }
        return false;
    }

    public void SetColour(Color col)
    {
        // AffectMaterial rejects black emission, so storing pure black would make every material
        // drop out of later on/off calls. Nudging red to 1/255 gives an emission red of about
        // 0.0074 at default brightness (1/255 × 1.25 × 1.5), which stays non-black.
        if (col.r == 0 && col.g == 0 && col.b == 0) // Black not supported for emission colours; go lightest black instead
        {
            col.r = 1.0f / 255.0f;
        }

        m_lightColor = col;

        // While the LED is off the colour is only stored, and TurnLEDOn applies it later.
        if (!m_isOn)
        {
            return;
        }

        for (int mat = 0; mat < m_renderers.Count; ++mat)
        {
            if (!m_renderers[mat])
            {
                continue;
            }
            foreach (Material matI in m_renderers[mat].materials)
            {
                if (AffectMaterial(matI))
                {
                    matI.SetColor("_EmissionColor", col * m_lightBrightness * c_brightnessMulitplier);
                }
            }
        }
        // Lights take the raw colour, without the brightness scaling used for emission.
        foreach (Light light in m_lights)
        {
            light.color = col;
        }
    }

    public void TurnLEDOn()
    {
        m_isOn = true;

        foreach (Renderer renderer in m_renderers)
        {
            if (!renderer)
            {
                continue;
            }
            foreach (Material mat in renderer.materials)
            {
                if (AffectMaterial(mat))
                {
                    mat.EnableKeyword("_EMISSION");
                    // The emission colour is re-applied on every switch-on, so a colour set while
                    // off takes effect here.
                    mat.SetColor("_EmissionColor", m_lightColor * m_lightBrightness * c_brightnessMulitplier);

                    if (mat.HasProperty(k_customOpacityKey))
                    {
                        mat.SetFloat(k_customOpacityKey, 1.0f);
                    }
                }
            }
        }
        foreach (Light light in m_lights)
        {
            light.enabled = true;
        }
    }

    public void TurnLEDOff()
    {
        m_isOn = false;

        foreach (Renderer renderer in m_renderers)
        {
            if (!renderer)
            {
                continue;
            }
            foreach (Material mat in renderer.materials)
            {
                if (AffectMaterial(mat))
                {
                    // Only the keyword is disabled and the emission colour is left as it was, so
                    // AffectMaterial still recognises the material on the next TurnLEDOn.
                    mat.DisableKeyword("_EMISSION");

                    if (mat.HasProperty(k_customOpacityKey))
                    {
                        mat.SetFloat(k_customOpacityKey, 0.0f);
                    }
                }
            }
        }
        foreach (Light light in m_lights)
        {
            light.enabled = false;
        }
    }

    public bool GetLEDOn()
    {
        return m_isOn;
    }

    public bool IsValidGroupLED()
    {
        // A group LED needs both IDs set, and the component ID is only assigned at runtime.
        return m_GroupType == GroupTypeEnum.Group && m_LocalGroupID != string.Empty && m_ComponentID != string.Empty;
    }

    public MGPUBridge GetBridge()
    {
        return m_bridgeComponent;
    }
}
