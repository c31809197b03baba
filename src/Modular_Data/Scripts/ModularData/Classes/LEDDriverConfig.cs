/*
 * Holds LED settings per part as lists of LEDConfig, keyed by part id plus an occurrence index.
 * Configurations are built from a computer's parts and decorations, or from a single peripheral,
 * by reading the LED components on each part's prefab. Update merges a freshly built configuration
 * into a stored one, and SetEffect applies one colour, effect and speed to every light.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LEDDriverConfig
{
    /// <summary>
    /// Keys have the form "partId:index". Each list holds one entry per configurable LED on that
    /// part's prefab.
    /// </summary>
    private Dictionary<string, List<LEDConfig>> m_config = new Dictionary<string, List<LEDConfig>>();

    /// <summary>
    /// Returns the dictionary's live key view, not a copy.
    /// </summary>
    public Dictionary<string, List<LEDConfig>>.KeyCollection GetLights()
    {
        return m_config.Keys;
    }

    public static LEDDriverConfig CreateForComputer(ComputerSave comp)
    {
        LEDDriverConfig config = new LEDDriverConfig();
        // Parts are added in GetAllParts order, each followed by its decoration, and that order
        // decides the index each repeated id receives.
        foreach (PartInstance partInstance in comp.GetAllParts())
        {
            config.AddComponent(partInstance);
            if (partInstance.GetDecorationId() != null)
            {
                config.AddComponent(new PartInstance(partInstance.GetDecorationId()));
            }
        }
        return config;
    }

    public static LEDDriverConfig CreateForPeripheral(PartInstance part)
    {
        LEDDriverConfig config = new LEDDriverConfig();
        config.AddComponent(part);
        if (part.GetDecorationId() != null)
        {
            config.AddComponent(new PartInstance(part.GetDecorationId()));
        }
        return config;
    }

    public static void ReplaceConfigs(List<LEDConfig> source, List<LEDConfig> destination)
    {
        if (source != null && destination != null)
        {
            // Only the overlapping range is copied. With 3 source and 5 destination entries,
            // destination entries 0 to 2 are set and 3 and 4 stay unchanged. Null entries on
            // either side are skipped.
            int count = Mathf.Min(new int[]
            {
                source.Count,
                destination.Count
            });
            for (int i = 0; i < count; i++)
            {
                if (destination[i] != null && source[i] != null)
                {
                    destination[i].Set(source[i]);
                }
            }
        }
    }

    public List<LEDConfig> GetConfig(string id)
    {
        if (m_config.ContainsKey(id))
        {
            return m_config[id];
        }
        return null;
    }

    public void AddComponent(PartInstance pi)
    {
        PartDesc part = pi.GetPart();
        MaterialSwap materialSwap;
        // Parts without a prefab, or whose prefab has no LED components included in the config,
        // add no entry.
        GameObject prefab = PartsDatabase.GetPrefab(part, out materialSwap);
        if (!prefab)
        {
            return;
        }
        IEnumerable<LED> leds = (from x in prefab.GetComponentsInChildren<LED>()
                                       where x.IncludeInConfig()
                                       select x);
        if (leds.Count<LED>() == 0)
        {
            return;
        }
        List<LEDConfig> configs = new List<LEDConfig>();
        foreach (LED led in leds)
        {
            // When a material swap recolours LEDs, its colour is written onto the LED before it is
            // captured into an LEDConfig.
            if (materialSwap != null && materialSwap.m_recolourLEDs)
            {
                led.m_lightColor = materialSwap.m_colour;
            }
            configs.Add(new LEDConfig(led));
        }
        string partId = pi.GetPartId();
        int index = 0;
        // Finds the first free index, so two parts with the same id get "Fan:0" and "Fan:1".
        while (m_config.ContainsKey(partId + ":" + index))
        {
            index++;
        }
        RegisterComponent(partId, index, configs);
    }

    public List<LEDConfig> RegisterComponent(string id, int index, List<LEDConfig> list)
    {
        // An existing entry under the same key is replaced.
        m_config[id + ":" + index] = list;
        return list;
    }

    public void Update(LEDDriverConfig other)
    {
        // The keys are copied to an array first, because removing entries while enumerating the
        // dictionary would throw.
        string[] keys = m_config.Keys.ToArray<string>();
        for (int i = 0; i < keys.Length; i++)
        {
            if (!other.m_config.ContainsKey(keys[i]))
            {
                m_config.Remove(keys[i]);
            }
        }
        // New keys are taken from the other config as shared list references, not copies.
        foreach (string key in other.m_config.Keys)
        {
            if (!m_config.ContainsKey(key))
            {
                m_config[key] = other.m_config[key];
            }
        }
        // After the first two steps both dictionaries have the same keys, so the lookup in the
        // other config succeeds. Existing entries keep their settings; only extra trailing entries
        // are appended. For example, 2 stored entries against 3 new ones gains the third, while a
        // longer stored list stays as it is.
        foreach (string key in m_config.Keys)
        {
            List<LEDConfig> configs = m_config[key];
            List<LEDConfig> otherConfigs = other.m_config[key];
            int j = configs.Count;
            int count = otherConfigs.Count;
            while (j < count)
            {
                configs.Add(otherConfigs[j]);
                j++;
            }
        }
    }

    public void SetEffect(Color color, LEDEffect effect, float speed)
    {
        foreach (List<LEDConfig> configs in m_config.Values)
        {
            foreach (LEDConfig ledconfig in configs)
            {
                if (ledconfig.m_allowChangeColour)
                {
                    ledconfig.m_colour.m_r = color.r;
                    ledconfig.m_colour.m_g = color.g;
                    ledconfig.m_colour.m_b = color.b;
                }
                if (ledconfig.m_allowChangeEffect)
                {
                    // Rainbow is only applied to LEDs that also allow colour changes. Speed is set
                    // on every LED that allows effect changes.
                    if (effect != LEDEffect.RAINBOW || ledconfig.m_allowChangeColour)
                    {
                        ledconfig.m_effect = effect;
                    }
                    ledconfig.m_speed = speed;
                }
            }
        }
    }
}
