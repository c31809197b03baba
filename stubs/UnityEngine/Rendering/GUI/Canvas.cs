// Stand-in for Unity's UnityEngine.Canvas, CanvasRenderer, CanvasGroup and RenderMode (they hold what is set; nothing is drawn).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }

        /// <summary>
        /// Empty here; Unity rebuilds the canvases' pending layout and geometry at once.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasRenderer : Component
    {
        private Material[] m_materials = new Material[0];
        private Mesh m_mesh;
        private Color m_color = Color.white;

        public bool hasRectClipping { get; private set; }

        public int materialCount
        {
            get { return m_materials.Length; }
            set
            {
                Material[] materials = new Material[System.Math.Max(0, value)];
                System.Array.Copy(m_materials, materials, System.Math.Min(materials.Length, m_materials.Length));
                m_materials = materials;
            }
        }

        public void SetColor(Color value)
        {
            m_color = value;
        }

        public Color GetColor()
        {
            return m_color;
        }

        public void SetAlpha(float alpha)
        {
            m_color.a = alpha;
        }

        public void SetMesh(Mesh value)
        {
            m_mesh = value;
        }

        public void SetMaterial(Material material, int index)
        {
            Material[] materials = (Material[])m_materials.Clone();
            materials[index] = material;
            m_materials = materials;
        }

        /// <summary>
        /// The rect is dropped and only the flag is set, whereas Unity clips the drawn geometry to
        /// it.
        /// </summary>
        public void EnableRectClipping(Rect rect)
        {
            hasRectClipping = true;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
