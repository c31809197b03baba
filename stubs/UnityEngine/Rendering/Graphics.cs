// Stand-in for Unity's UnityEngine.GL, Graphics and Gizmos (immediate drawing: nothing is drawn).
namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void End()
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
        {
        }
    }

    public static class Graphics
    {
        // Nothing is rendered into render textures.
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        /// <summary>
        /// Empty: no pixels are copied, whereas Unity copies the region from one texture to the
        /// other.
        /// </summary>
        public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip)
        {
        }

        // Real between two Texture2Ds (nearest-pixel resample); anything else is not converted.
        public static bool ConvertTexture(Texture src, Texture dst)
        {
            Texture2D from = src as Texture2D;
            Texture2D to = dst as Texture2D;
            if (from == null || to == null || from.width == 0 || from.height == 0)
                return false;
            Color[] pixels = new Color[to.width * to.height];
            for (int y = 0; y < to.height; y++)
            {
                for (int x = 0; x < to.width; x++)
                    pixels[y * to.width + x] = from.GetPixel(x * from.width / to.width, y * from.height / to.height);
            }
            to.SetPixels(pixels);
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
