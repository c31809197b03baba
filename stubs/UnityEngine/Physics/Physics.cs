// Stand-in for Unity's UnityEngine.Physics and QueryTriggerInteraction (no simulation; a Ray query hits what Host.LookedAt names, whatever the ray, and nothing else; box-box penetration is computed for real).
using System;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    public static class Physics
    {
        private const int kDefaultRaycastLayers = -5;

        public static bool autoSimulation { get; set; } = true;

        public static void Simulate(float step)
        {
        }

        // The looked-at collider, if it is live, enabled and on a layer of the mask.
        private static bool LookedAt(int layerMask, out RaycastHit hitInfo)
        {
            Collider c = Host.LookedAt;
            // isTrigger is not checked and queryTriggerInteraction is ignored, so a trigger
            // collider is hit even under QueryTriggerInteraction.Ignore, which Unity would skip.
            bool hit = c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0;
            hitInfo = hit ? new RaycastHit(c) : new RaycastHit();
            return hit;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = kDefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // maxDistance is ignored as well, so a hit is found however small maxDistance is,
            // where Unity finds nothing beyond it.
            return LookedAt(layerMask, out hitInfo);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = kDefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return LookedAt(layerMask, out RaycastHit hit) ? new[] { hit } : new RaycastHit[0];
        }

        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = kDefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            if (results.Length == 0 || !LookedAt(layerMask, out RaycastHit hit))
                return 0;
            results[0] = hit;
            return 1;
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = kDefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // This overload never hits, even when Host.LookedAt names a collider that the Ray
            // overload above would report; in Unity both forms cast the same ray.
            return 0;
        }

        // Boxes are tested with the separating axis theorem; other shapes are never found to overlap.
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        {
            direction = Vector3.zero;
            distance = 0f;
            BoxCollider boxA = colliderA as BoxCollider;
            BoxCollider boxB = colliderB as BoxCollider;
            if (boxA == null || boxB == null)
            {
                return false;
            }

            Vector3 centerA;
            Vector3[] axesA;
            Vector3 halfA;
            WorldBox(boxA, positionA, rotationA, out centerA, out axesA, out halfA);
            Vector3 centerB;
            Vector3[] axesB;
            Vector3 halfB;
            WorldBox(boxB, positionB, rotationB, out centerB, out axesB, out halfB);

            Vector3 between = centerB - centerA;
            float best = float.MaxValue;
            Vector3 bestAxis = Vector3.zero;
            for (int i = 0; i < 15; i++)
            {
                Vector3 axis;
                if (i < 3)
                {
                    axis = axesA[i];
                }
                else if (i < 6)
                {
                    axis = axesB[i - 3];
                }
                else
                {
                    axis = Vector3.Cross(axesA[(i - 6) / 3], axesB[(i - 6) % 3]);
                    float len = axis.magnitude;
                    if (len < 1E-06f)
                    {
                        continue;
                    }
                    axis /= len;
                }
                float radiusA = Project(axesA, halfA, axis);
                float radiusB = Project(axesB, halfB, axis);
                float d = Vector3.Dot(between, axis);
                float overlap = radiusA + radiusB - Math.Abs(d);
                if (overlap <= 0f)
                {
                    return false;
                }
                if (overlap < best)
                {
                    best = overlap;
                    bestAxis = d >= 0f ? -axis : axis;
                }
            }
            direction = bestAxis;
            distance = best;
            return true;
        }

        private static void WorldBox(BoxCollider box, Vector3 position, Quaternion rotation, out Vector3 center, out Vector3[] axes, out Vector3 half)
        {
            Vector3 scale = box.transform.lossyScale;
            center = position + rotation * Vector3.Scale(box.center, scale);
            axes = new Vector3[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
            Vector3 size = Vector3.Scale(box.size, scale);
            half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
        }

        private static float Project(Vector3[] axes, Vector3 half, Vector3 axis)
        {
            return half.x * Math.Abs(Vector3.Dot(axes[0], axis))
                + half.y * Math.Abs(Vector3.Dot(axes[1], axis))
                + half.z * Math.Abs(Vector3.Dot(axes[2], axis));
        }
    }
}
