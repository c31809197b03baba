/*
 * Base component for a placed peripheral. On Awake it caches LED components, child mesh renderers
 * and a fresh LED config, and it adds hidden outlines to each renderer when workshop swapping is
 * active. Subclasses override Type, and the part data comes from Instance, from which GetDesc and
 * AssetPath are derived.
 */
using UnityEngine;
using System.Collections.Generic;
using PCBS;
using Rewired;
using ElraTor;

public abstract class Peripheral : MonoBehaviour
{
    public PartInstance Instance { get; set; }
    public LEDDriverConfig m_LEDConfig { get; set; }
    public MeshRenderer[] m_meshes { get; private set; }

    List<cakeslice.CustomOutline> m_rendererOutlines = new List<cakeslice.CustomOutline>();

    private LED[] m_LEDs { get; set; }

    public virtual PartDesc.Type Type
    {
        get { return PartDesc.Type.None; }
    }

    void Awake()
    {
        m_LEDConfig = new LEDDriverConfig();
        // LEDs are read from this GameObject only, while meshes also include all children.
        m_LEDs = GetComponents<LED>();
        m_meshes = transform.GetComponentsInChildren<MeshRenderer>();

        // Outlines exist only if swapping was active at Awake; otherwise the list stays empty and
        // SetOutline has no effect.
        if (WorkshopManager.IsSwapActive)
        {
            AddRendererOutlines();
        }
    }

    private void AddRendererOutlines()
    {
        foreach (MeshRenderer meshRend in m_meshes)
        {
            cakeslice.CustomOutline rendOutline = meshRend.gameObject.AddComponent<cakeslice.CustomOutline>();
            rendOutline.enabled = false;
            m_rendererOutlines.Add(rendOutline);
        }
    }

    public void ResetLEDs()
    {
        var resetConfig = LEDDriverConfig.CreateForPeripheral(Instance);
        // Zones are taken from the freshly built default config, so zones that exist only in
        // m_LEDConfig are not visited.
        foreach(var lightZone in resetConfig.GetLights())
        {
            LEDDriverConfig.ReplaceConfigs(resetConfig.GetConfig(lightZone), m_LEDConfig.GetConfig(lightZone));
        }
    }

    public void SetOutline(bool outline, int color)
    {
        foreach (cakeslice.CustomOutline rendOutline in m_rendererOutlines)
        {
            rendOutline.enabled = outline;
            rendOutline.color = color;
        }
    }

    /// <summary>
    /// This peripheral's primary power button
    /// </summary>
    public void SetOn(bool on)
    {
        // Applies to every LED component cached in Awake.
        if (on)
        {
            foreach (var led in m_LEDs)
            {
                led.TurnLEDOn();
            }
        }
        else
        {
            foreach (var led in m_LEDs)
            {
                led.TurnLEDOff();
            }
        }
    }

    public LED[] GetLEDs()
    {
        return m_LEDs;
    }

    /// <summary>
    /// This peripheral's computer part description, used to get asset path and such when looking for prefabs
    /// </summary>
    public PartDesc GetDesc()
    {
        // Null when no part instance is assigned.
        return (Instance != null) ? Instance.GetPart() : null;
    }

    public string AssetPath
    {
        get
        {
            PartDesc desc = GetDesc();
            if (desc != null)
            {
                return desc.m_assetPath;
            }
            else
            {
                // Empty rather than null when there is no description.
                return string.Empty;
            }
        }
    }
}
