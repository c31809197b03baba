/*
 * Renders coolant flowing through a part. SetCoolant puts a coolant material, or the empty-pipe
 * material, into selected renderer slots and end caps. Update then animates that material each
 * frame from the fill range, speed and direction set by SetFull and SetSpeed. Animation runs only
 * while a coolant is set, since an empty pipe leaves m_currentCoolantMaterial null.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterComponent : MonoBehaviour {
    public float m_maxV = 1f;
    public float m_capacity;
    public float m_minV;
    public float m_UVscale = 1f;
    public bool m_turbulent;
    public GameObject m_plugPrefab;
    Vector4 m_uvOfs;
    float m_speed;
    float m_min;
    float m_max;
    bool m_positiveDir;
    WaterGeomCap[] m_caps;
    Material m_currentCoolantMaterial;
    Color m_uvEmissive;
    Dictionary<MeshRenderer, int> m_materialReplacement; // Which material slot is supposed to change
    /// <summary>
    /// Set once UpdateRenderers has built the slot map, so later SetCoolant calls reuse it.
    /// </summary>
    bool m_buildReplacements;

    public virtual void Awake()
    {
        m_caps = GetComponentsInChildren<WaterGeomCap>();
    }

    void Start() {
        if (m_plugPrefab)
        {
            ComponentPC cpc = GetComponent<ComponentPC>();
            // Plugs are spawned only on real parts, after which the part refreshes its
            // renderables.
            if (cpc && !cpc.m_isPlaceholder)
            {
                foreach (WaterConnector wc in GetComponentsInChildren<WaterConnector>())
                {
                    wc.SpawnPlug(m_plugPrefab);
                }
                cpc.RefreshRenderables();
            }
        }
    }

    public virtual void SetFull(float min, float max, bool positiveDir) {
        m_min = min;
        m_max = max;
        m_positiveDir = positiveDir;
    }

    public virtual void SetSpeed(float speed) {
        m_speed = speed;
    }

    public virtual void SetDrain( float drain )
    {
        if( m_currentCoolantMaterial ) {
            m_currentCoolantMaterial.SetFloat( "_Drain", drain );
        }
    }

    public virtual void SetCoolant(PartDescCoolant coolant) {
        Material mat;
        if (coolant != null)
        {
            WaterCoolant wc = PartsDatabase.GetPrefab(coolant).GetComponent<WaterCoolant>();
            m_currentCoolantMaterial = mat = wc.GetMaterialInstance(coolant);
        }
        else
        {
            mat = PartsDatabase.GetEmptyPipeMaterial();
        }
        // The material is kept only for a real coolant; the empty-pipe material is still written
        // into the slots below but never animated.
        m_currentCoolantMaterial = coolant == null ? null : mat;
        if (m_currentCoolantMaterial) {
            m_currentCoolantMaterial.name = this.name;
            if (m_turbulent)
            {
                m_currentCoolantMaterial.EnableKeyword("TURBULENT");
            }
            if (m_caps.Length > 0)
            {
                m_currentCoolantMaterial.EnableKeyword("DISABLE_CLIP");
            }
        }

        // When actually running game, no need to do this every time
        if( !m_buildReplacements ) {
            UpdateRenderers();
        }
        foreach( var kvp in m_materialReplacement ) {
            // sharedMaterials returns a copy, so the edited array must be assigned back.
            Material[] mats = kvp.Key.sharedMaterials;
            mats[kvp.Value] = mat;
            kvp.Key.sharedMaterials = mats;
        }
        if (m_currentCoolantMaterial)
        {
            // The coolant's UV emissive colour is saved and blanked; Update shows it only while
            // career lights are off.
            m_uvEmissive = m_currentCoolantMaterial.GetColor("_UVEmissive");
            m_currentCoolantMaterial.SetColor("_UVEmissive", Color.black.WithAlpha(0));
        }

        foreach (var wgc in m_caps)
        {
            wgc.SetMaterial(m_currentCoolantMaterial);
        }
        // Starts fully drained and empty until SetDrain and SetFull are called again.
        SetDrain(float.MaxValue);
        SetFull(0, 0, true);
    }

    /// <summary>
    /// Maps a fill amount to the shader's V range: p/capacity scaled into [m_minV, m_maxV]; e.g.
    /// capacity 10, minV 0.2, maxV 1 and p 5 give 0.6.
    /// </summary>
    float GetVClip( float p ) {
        float v = p/m_capacity;
        v = m_minV + v*( m_maxV - m_minV );
        return v;
    }

    void Update () {
        if( m_currentCoolantMaterial ) {
            float dirSign = !m_positiveDir ? -1 : 1;

            // Flowing coolant scrolls V; e.g. speed 0.5, positive direction and deltaTime 0.02
            // move y by −0.1. Still coolant drifts U slowly instead.
            if( m_speed != 0 ) {
                m_uvOfs.y += (m_speed * dirSign) * Time.deltaTime * -10;
            } else {
                m_uvOfs.x += Time.deltaTime * 0.01f;
            }

            m_currentCoolantMaterial.SetVector( "_UVOffset", m_uvOfs );

            // Packs clip start, clip end, signed speed and UV scale into one shader vector.
            Vector4 v4 = new Vector4( GetVClip( m_min ), GetVClip( m_max ), m_speed * dirSign, m_UVscale );
            m_currentCoolantMaterial.SetVector( "_StartEnd", v4 );
            Color c = CareerStatus.Get() != null && !CareerStatus.Get().IsLightOn() ? m_uvEmissive : Color.black.WithAlpha(0);
            m_currentCoolantMaterial.SetColor("_UVEmissive", c);
        }
    }

    // Determine which materials to assign our current coolant material to and store that off
    public void UpdateRenderers() {
        m_buildReplacements = true;
        m_materialReplacement = new Dictionary<MeshRenderer, int>();
        string mine = PartsDatabase.GetEmptyPipeMaterial().shader.name;
        // Only the first slot per renderer that uses the empty-pipe shader is recorded; renderers
        // without such a slot are left alone.
        foreach( MeshRenderer r in GetComponentsInChildren<MeshRenderer>() ) {
            for( int i = 0; i < r.sharedMaterials.Length; i++ ) {
                if( r.sharedMaterials[i] && r.sharedMaterials[i].shader.name == mine ) {
                    m_materialReplacement[r] = i;
                    break;
                }
            }
        }
    }
}
