using UnityEngine;

public class DustVolume : MonoBehaviour
{
    public ComponentDust m_dustPrefab;

    private Bounds m_bounds;

    // World space box of this volume: its box collider if it has one, otherwise a unit cube on its transform.
    public void UpdateBounds()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 centre = box ? box.center : Vector3.zero;
        Vector3 half = (box ? box.size : Vector3.one) * 0.5f;
        m_bounds = new Bounds(transform.TransformPoint(centre - half), Vector3.zero);
        for (int i = 1; i < 8; i++)
        {
            Vector3 corner = new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
            m_bounds.Encapsulate(transform.TransformPoint(centre + corner));
        }
    }

    // Gives dust to every part of go that sits in this volume; true when go lies wholly inside, so no other volume need look at it.
    public bool AddComponent(GameObject go)
    {
        foreach (ComponentPC component in go.GetComponentsInChildren<ComponentPC>())
        {
            if (component.m_isPlaceholder || component.m_isProxy || HasDust(component))
            {
                continue;
            }
            Collider col = component.GetComponent<Collider>();
            if (col && m_bounds.Contains(col.bounds.center))
            {
                CreateDust(component, col.bounds);
            }
        }
        Collider own = go.GetComponent<Collider>();
        return own && m_bounds.Contains(own.bounds.min) && m_bounds.Contains(own.bounds.max);
    }

    private static bool HasDust(ComponentPC component)
    {
        foreach (Transform child in component.transform)
        {
            if (child.GetComponent<ComponentDust>())
            {
                return true;
            }
        }
        return false;
    }

    private void CreateDust(ComponentPC component, Bounds bounds)
    {
        ComponentDust dust = m_dustPrefab ? Instantiate(m_dustPrefab) : new GameObject("Dust").AddComponent<ComponentDust>();
        dust.transform.SetParent(component.transform, false);
        dust.transform.position = bounds.center;
        dust.transform.rotation = transform.rotation;

        // The patch covers the part as seen along the volume's right axis.
        Vector3 scale = dust.transform.lossyScale;
        float alongForward = Extent(bounds.extents, dust.transform.forward) / Mathf.Max(Mathf.Abs(scale.z), 0.0001f);
        float alongUp = Extent(bounds.extents, dust.transform.up) / Mathf.Max(Mathf.Abs(scale.y), 0.0001f);
        dust.m_size = new Vector2(alongForward, alongUp);
    }

    private static float Extent(Vector3 extents, Vector3 axis)
    {
        return Mathf.Abs(extents.x * axis.x) + Mathf.Abs(extents.y * axis.y) + Mathf.Abs(extents.z * axis.z);
    }
}
