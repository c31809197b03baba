using UnityEngine;

public class ComponentDust : MonoBehaviour
{
    // How much filth a second the vacuum takes off the spot it is pointed at, on top of the general clean.
    private const float s_vacuumRate = 0.5f;

    // Half the size of the dusty patch in this object's local plane: x along forward, y along up (the patch faces right).
    public Vector2 m_size = new Vector2(0.05f, 0.05f);

    private void Start()
    {
        UpdateVisual();
    }

    public PartInstance GetPartInstance()
    {
        PartInstanceContainer container = GetComponentInParent<PartInstanceContainer>();
        return container ? container.GetInstance() : null;
    }

    public void ReducePartInstanceDust(float amount)
    {
        PartInstance instance = GetPartInstance();
        if (instance == null)
        {
            return;
        }
        instance.SetFilth(Mathf.Max(0f, instance.GetFilth() - amount));
        UpdateVisual();
    }

    // True when the point (on the patch's plane) lies on dust; vacuuming cleans that spot further.
    public bool IsDusty(Vector3 point, bool vacuuming)
    {
        PartInstance instance = GetPartInstance();
        if (instance == null || instance.GetFilth() <= 0f)
        {
            return false;
        }
        Vector3 local = transform.InverseTransformPoint(point);
        if (Mathf.Abs(local.z) > m_size.x || Mathf.Abs(local.y) > m_size.y)
        {
            return false;
        }
        if (vacuuming)
        {
            ReducePartInstanceDust(s_vacuumRate * Time.deltaTime);
        }
        return true;
    }

    private void UpdateVisual()
    {
        PartInstance instance = GetPartInstance();
        float filth = instance == null ? 0f : Mathf.Clamp01(instance.GetFilth());
        foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
        {
            rend.enabled = filth > 0f;
            Material mat = rend.material;
            if (mat)
            {
                Color colour = mat.color;
                colour.a = filth;
                mat.color = colour;
            }
        }
    }
}
