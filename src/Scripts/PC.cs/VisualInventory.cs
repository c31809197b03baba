/*
 * Shows inventory parts as small physics objects scattered inside this object's collider area,
 * which is read once and then disabled. AddPart spawns and places a part, Update pulls escaped
 * dynamic parts back through PositionOutOfContact, and the m_parts list drives the slot lookup,
 * highlight and spotlight methods.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VisualInventory : MonoBehaviour
{
    public Camera m_camera;
    public GameObject m_lights;

    Bounds m_bounds;
    Bounds m_respotBounds;

    List<ComponentPC> m_parts = new List<ComponentPC>();

    void Awake()
    {
        Collider cl = GetComponent <Collider>();
        m_bounds = cl.bounds;
        // Bounds is a struct, so scaling the copy leaves m_bounds unchanged; moving parts get 1.5
        // times the extents as slack before being respotted.
        m_respotBounds = m_bounds;
        m_respotBounds.extents *= 1.5f;
        cl.enabled = false;
    }

    void Update()
    {
        foreach (ComponentPC component in m_parts)
        {
            Rigidbody rb = component.GetComponent<Rigidbody>();
            if (rb.isKinematic)
            {
                continue;
            }

            Collider col = component.GetComponent<Collider>();
            // A nearly still part (speed under 0.01) must touch the tight bounds, while a moving
            // one need only touch the enlarged bounds, so bouncing parts are not snapped back
            // mid-flight.
            if (!col.bounds.Intersects(rb.velocity.magnitude < 0.01f ? m_bounds : m_respotBounds))
            {
                PositionOutOfContact(component);
                rb.velocity = Vector3.zero;
            }

            foreach (Collider child in component.GetComponentsInChildren<Collider>())
            {
                if (child.transform != component.transform)
                {
                    child.enabled = false;
                }
            }
        }
    }

    public void AddPart(PartInstance pi)
    {
        GameObject go = PartsDatabase.InstantiatePart(pi, transform);
        go.transform.localPosition = Vector3.zero;
        // Parts spawn at the local origin at a fifth of their scale and are positioned afterwards.
        go.transform.localScale *= 0.2f;

        Rigidbody rb = go.GetComponent<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = false;
            rb.useGravity = true;
        }
        else
        {
            go.AddComponent<Rigidbody>();
        }

        ComponentPC comp = go.GetComponent <ComponentPC>();
        foreach (BoxCollider c in comp.m_colliders)
        {
            if (c)
            {
                c.isTrigger = false;
            }
        }
        // Only colliders listed in the part's m_colliders stay enabled, made solid above so parts
        // rest on each other.
        foreach (Collider col in go.GetComponentsInChildren<Collider>())
        {
            if (!comp.m_colliders.Any(x => col == x))
            {
                col.enabled = false;
            }
        }

        m_parts.Add(go.GetComponent<ComponentPC>());

        Collider collider = go.GetComponent<Collider>();
        if (UnityExt.MaxDim(collider.bounds.extents) == 1)
        {
            collider.transform.localEulerAngles = new Vector3(90f, Random.Range(-180f, 180f), 0f);
        }
        else
        {
            collider.transform.localEulerAngles = new Vector3(0f, Random.Range(-180f, 180f), 0f);
        }
        PositionOutOfContact(go.GetComponent<ComponentPC>());
    }

    public void RemovePart(PartInstance pi)
    {
        foreach (ComponentPC cpv in m_parts)
        {
            if (cpv.GetPartInstance() == pi)
            {
                Destroy(cpv.gameObject);
                // The break follows straight after the removal, because continuing to enumerate a
                // changed list would throw.
                m_parts.Remove(cpv);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first part, in insertion order, that fits the slot, or null if none does.
    /// </summary>
    public PartInstance GetPart(Slot slot)
    {
        foreach (ComponentPC cpv in m_parts)
        {
            PartInstance partInstance = cpv.GetPartInstance();
            if (slot.FitsSlot(partInstance.GetPart()))
            {
                return partInstance;
            }
        }

        return null;
    }

    public void HighlightPart(Slot slot)
    {
        foreach (ComponentPC cpv in m_parts)
        {
            PartInstance partInstance = cpv.GetPartInstance();
            // A null slot makes the condition false, clearing every highlight.
            cpv.SetHighlighted(slot && slot.FitsSlot(partInstance.GetPart()));
        }
    }

    public void SetSpotLitPart(ComponentPC spotlit)
    {
        // m_lights is active only when no part is spotlit; the spotlit part's renderers move to
        // layer 18, and all others return to their root object's layer.
        m_lights.SetActive(spotlit == null);

        foreach (ComponentPC cpv in m_parts)
        {
            foreach (Renderer r in cpv.gameObject.GetComponentsInChildren<Renderer>())
            {
                if (cpv == spotlit)
                {
                    r.gameObject.layer = 18;
                }
                else
                {
                    r.gameObject.layer = cpv.gameObject.layer;
                }
            }
        }
    }

    void PositionOutOfContact(ComponentPC comp)
    {
        List<Collider> collisionCheck = new List<Collider>();

        foreach (ComponentPC cv in m_parts)
        {
            if (cv != comp)
            {
                collisionCheck.Add(cv.GetComponent<Collider>());
            }
        }

        Collider col = comp.GetComponent <Collider>();
        Vector3 extents = col.bounds.extents;

        // Example: an inventory half-width of 2 and a part half-width of 0.5 give an xDiff of 1.5,
        // so the centre lands within ±1.5 and the part's box stays inside; the height is always
        // the bounds centre.
        float xDiff = m_bounds.extents.x - extents.x;
        float zDiff = m_bounds.extents.z - extents.z;

        int attempts = 100;

        // Up to 100 random spots are tried; if each one overlaps another part, the part stays at
        // the last spot tried.
        while (attempts-- > 0)
        {
            comp.transform.position = m_bounds.center + new Vector3(
                Random.Range(-1f, 1f) * xDiff,
                0f,
                Random.Range(-1f, 1f) * zDiff);

            bool intersect = false;

            Bounds b = col.bounds;
            foreach (Collider c in collisionCheck)
            {
                if (c.bounds.Intersects(b))
                {
                    intersect = true;
                    break;
                }
            }

            if (!intersect)
            {
                return;
            }
        }
    }
}
