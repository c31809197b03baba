/*
 * Makes a new copy of the serialized material and tints it from the shared pipe colour library
 * according to a coolant description: a primary colour into _Color, a secondary into _MediumColor
 * unless the coolant is flecked, alphas from the library's Opaque entry for opaque coolant, and
 * the "<colour> UV" entry into _UVEmissive when UV is set.
 */
using UnityEngine;

public class WaterCoolant : MonoBehaviour
{
    [SerializeField]
    private Material m_material;

    public Material GetMaterialInstance(PartDesc desc)
    {
        // Every call builds a new copy, so the caller owns it and the serialized material itself
        // is never tinted.
        Material m = new Material(m_material);
        ColourLib colours = PartsDatabase.GetPipeColours();
        PartDescCoolant coolantDesc = desc as PartDescCoolant;
        if (string.IsNullOrEmpty(coolantDesc.m_colour))
        {
            return m;
        }
        Color[] col = colours.Get(coolantDesc.m_colour);
        // An unknown colour name is logged and the untinted copy is returned.
        if (col == null)
        {
            Debug.LogErrorFormat("Missing colour {0}", coolantDesc.m_colour);
            return m;
        }
        Color col0 = col[0];
        Color col1 = col[1];
        if (coolantDesc.m_coolantType == PartDescCoolant.CoolantType.Opaque)
        {
            col0 = col0.WithAlpha(colours.Get("Opaque")[0].a);
            if (coolantDesc.m_coolantType != PartDescCoolant.CoolantType.Flecked)
            {
                col1 = col1.WithAlpha(colours.Get("Opaque")[1].a);
            }
        }
        m.SetColor("_Color", col0);
        if (coolantDesc.m_coolantType != PartDescCoolant.CoolantType.Flecked)
        {
            m.SetColor("_MediumColor", col1);
        }
        if (coolantDesc.m_uv)
        {
            Color[] uvCols = colours.Get(coolantDesc.m_colour + " UV");
            if (uvCols == null)
            {
                Debug.LogErrorFormat("Missing colour {0}", coolantDesc.m_colour + " UV");
                return m;
            }
            m.SetColor("_UVEmissive", uvCols[0]);
        }
        return m;
    }
}
