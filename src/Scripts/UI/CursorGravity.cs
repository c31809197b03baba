/*
 * Pulls a screen-space cursor slightly toward the nearest clickable UI element on a canvas set by
 * SetGravityRoot. ApplyGravity projects the cursor onto the canvas plane, raycasts the UI on a 3x3
 * grid of points around it, lifts each hit to its nearest ancestor with a click handler, and moves
 * toward the closest one's centre or GravityPoint. Without a root, or when the cursor ray misses
 * the plane, the position comes back unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;

public class CursorGravity : MonoBehaviour
{
    // Offset in pixels between samples, giving a 3x3 grid around the cursor.
    const float SAMPLE = 5.0f;

    Canvas m_root;
    GraphicRaycaster m_graphicRaycaster;

    public void SetGravityRoot(Canvas root)
    {
        m_root = root;

        if (m_root)
        {
            m_graphicRaycaster = m_root.GetComponent<GraphicRaycaster>();
        }
    }

    /// <summary>
    /// Walks up from the hit object, so a hit on a button's label or icon counts for the button.
    /// </summary>
    GameObject GetParentWithClickHandler(GameObject go)
    {
        Transform current = go.transform;
        while (current)
        {
            if (current.GetComponent<IPointerClickHandler>() != null)
            {
                return current.gameObject;
            }

            current = current.parent;
        }

        return null;
    }

    public Vector3 ApplyGravity(Vector3 pos)
    {
        if (m_root == null)
        {
            return pos;
        }

        Ray ray = m_root.worldCamera.ScreenPointToRay(pos);

        // The plane passes through the canvas origin, so the hit below is the cursor's point on
        // the canvas in world space.
        Plane plane = new Plane(-m_root.transform.forward, m_root.transform.position);
        float distance;
        if (!plane.Raycast(ray, out distance))
        {
            return pos;
        }

        var worldPoint = ray.origin + ray.direction * distance;
        Vector3 direction = Vector3.zero;
        // Squared world distance, so elements more than one world unit from the cursor point are
        // ignored.
        float closest = 1.0f;

        // Do our sampling
        List<RaycastResult> results = new List<RaycastResult>();
        for (float y = -SAMPLE; y <= SAMPLE; y += SAMPLE)
        {
            for (float x = -SAMPLE; x <= SAMPLE; x += SAMPLE)
            {
                var raycastResults = m_graphicRaycaster.Raycast(pos + new Vector3(x, y));

                // Collect all the first hits
                if (raycastResults.Count > 0)
                {
                    results.Add(raycastResults[0]);
                }
            }
        }

        // Get a unique set of clickable parents (assuming they have gravity points inside)
        var parents = results.Select(x => GetParentWithClickHandler(x.gameObject)).Where(x => x != null).Distinct();
        foreach (var parent in parents)
        {
            if (parent == null || parent.GetComponent<ExcludeFromGravity>())
            {
                continue;
            }

            // Get gravity point of parent.
            var grav = parent.GetComponentInChildren<GravityPoint>();

            Vector3 center = parent.transform.position;


            if (parent.transform is RectTransform rect)
            {
                if (grav == null)
                {
                    center = rect.TransformPoint(rect.rect.center);
                }
                else
                {
                    center = grav.transform.position;
                }

            }

            center -= worldPoint;

            float m = center.sqrMagnitude;
            if (m < closest)
            {
                closest = m;
                // A cursor already on the centre gets no pull instead of normalising a near-zero
                // vector.
                direction = m > 0.0001f ? center.normalized : Vector3.zero;
            }
        }

        direction = m_root.transform.InverseTransformVector(direction);
        // Converted to canvas-local space and scaled by 0.001, a small step per call.
        return pos + (direction * 0.005f) * 0.2f;
    }
}
