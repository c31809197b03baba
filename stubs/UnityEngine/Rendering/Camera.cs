// Stand-in for Unity's UnityEngine.Camera: real projection maths from the transform, fieldOfView and aspect; Render draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        private float m_aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        // Normalized viewport rectangle on the screen (or target texture).
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            // Falls back to the first enabled camera when none is tagged MainCamera, unlike Unity,
            // which gives null then.
            get
            {
                Camera first = null;
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.isActiveAndEnabled)
                        continue;
                    if (camera.tag == "MainCamera")
                        return camera;
                    if (first == null)
                        first = camera;
                }
                return first;
            }
        }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        public float aspect
        {
            get
            {
                if (m_aspect > 0f)
                    return m_aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { m_aspect = value; }
        }

        // Nothing is drawn.
        public void Render()
        {
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : c.z * HalfTan();
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * c.x / halfWidth, 0.5f + 0.5f * c.y / halfHeight, c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width > 0f ? (position.x - p.x) / p.width : 0f, p.height > 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        // The ray starts on the near plane, as in Unity.
        public Ray ViewportPointToRay(Vector3 position)
        {
            float sx = 2f * position.x - 1f;
            float sy = 2f * position.y - 1f;
            Quaternion rotation = transform.rotation;
            if (orthographic)
            {
                Vector3 offset = new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, nearClipPlane);
                return new Ray(transform.position + rotation * offset, rotation * Vector3.forward);
            }
            Vector3 direction = new Vector3(sx * HalfTan() * aspect, sy * HalfTan(), 1f);
            return new Ray(transform.position + rotation * (direction * nearClipPlane), (rotation * direction).normalized);
        }

        private float HalfTan()
        {
            return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }
    }
}
