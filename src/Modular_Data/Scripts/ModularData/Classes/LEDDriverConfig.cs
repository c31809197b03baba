using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LEDDriverConfig
{
    private Dictionary<string, List<LEDConfig>> m_config = new Dictionary<string, List<LEDConfig>>();

    public Dictionary<string, List<LEDConfig>>.KeyCollection GetLights()
    {
        return m_config.Keys;
    }

    public static LEDDriverConfig CreateForComputer(ComputerSave comp)
    {
        LEDDriverConfig config = new LEDDriverConfig();
        foreach (PartInstance i in comp.GetAllParts())
        {
            config.AddComponent(i);
            if (i.GetDecorationId() != null)
            {
                config.AddComponent(new PartInstance(i.GetDecorationId()));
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
            int num = Mathf.Min(new int[]
            {
                source.Count,
                destination.Count
            });
            for (int i = 0; i < num; i++)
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
        GameObject prefab = PartsDatabase.GetPrefab(part, out materialSwap);
        if (!prefab)
        {
            return;
        }
        IEnumerable<LED> enumerable = (from x in prefab.GetComponentsInChildren<LED>()
                                       where x.IncludeInConfig()
                                       select x);
        if (enumerable.Count<LED>() == 0)
        {
            return;
        }
        List<LEDConfig> list = new List<LEDConfig>();
        foreach (LED led in enumerable)
        {
            if (materialSwap != null && materialSwap.m_recolourLEDs)
            {
                led.m_lightColor = materialSwap.m_colour;
            }
            list.Add(new LEDConfig(led));
        }
        string partId = pi.GetPartId();
        int num = 0;
        while (m_config.ContainsKey(partId + ":" + num))
        {
            num++;
        }
        RegisterComponent(partId, num, list);
    }

    public List<LEDConfig> RegisterComponent(string id, int index, List<LEDConfig> list)
    {
        m_config[id + ":" + index] = list;
        return list;
    }

    public void Update(LEDDriverConfig other)
    {
        string[] array = m_config.Keys.ToArray<string>();
        for (int i = 0; i < array.Length; i++)
        {
            if (!other.m_config.ContainsKey(array[i]))
            {
                m_config.Remove(array[i]);
            }
        }
        foreach (string text in other.m_config.Keys)
        {
            if (!m_config.ContainsKey(text))
            {
                m_config[text] = other.m_config[text];
            }
        }
        foreach (string text2 in m_config.Keys)
        {
            List<LEDConfig> list = m_config[text2];
            List<LEDConfig> list2 = other.m_config[text2];
            int j = list.Count;
            int count = list2.Count;
            while (j < count)
            {
                list.Add(list2[j]);
                j++;
            }
        }
    }

    public void SetEffect(Color color, LEDEffect effect, float speed)
    {
        foreach (List<LEDConfig> list in m_config.Values)
        {
            foreach (LEDConfig ledconfig in list)
            {
                if (ledconfig.m_allowChangeColour)
                {
                    ledconfig.m_colour.m_r = color.r;
                    ledconfig.m_colour.m_g = color.g;
                    ledconfig.m_colour.m_b = color.b;
                }
                if (ledconfig.m_allowChangeEffect)
                {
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
