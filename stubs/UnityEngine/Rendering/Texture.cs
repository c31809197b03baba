// Stand-in for Unity's UnityEngine.Texture, Texture2D (a real pixel array), RenderTexture (size only) and Sprite.
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        BGRA32 = 14
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public class Texture : Object
    {
        protected int m_width;
        protected int m_height;

        public virtual int width
        {
            get { return m_width; }
            set { throw new System.NotSupportedException("The size of this texture cannot be set."); }
        }

        public virtual int height
        {
            get { return m_height; }
            set { throw new System.NotSupportedException("The size of this texture cannot be set."); }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public sealed class Texture2D : Texture
    {
        private static Texture2D s_white;

        private Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Reinitialize(width, height);
        }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture
        {
            get { return s_white != null ? s_white : (s_white = Filled(Color.white)); }
        }

        public Color GetPixel(int x, int y)
        {
            if (m_width == 0 || m_height == 0)
                return new Color(0f, 0f, 0f, 0f);
            return m_pixels[Wrap(y, m_height) * m_width + Wrap(x, m_width)];
        }

        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_pixels.Length)
                throw new System.ArgumentException("Texture2D.SetPixels: array size does not match the texture (" + m_width + "x" + m_height + ").");
            m_pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Both arguments are ignored, so GetPixels keeps working after makeNoLongerReadable is
        /// true, unlike Unity, where the texture then can no longer be read from script.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        // Nothing is ever rendered here, so reading from the active render target leaves the pixels as they are.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
        }

        internal void Reinitialize(int width, int height)
        {
            m_width = System.Math.Max(0, width);
            m_height = System.Math.Max(0, height);
            m_pixels = new Color[m_width * m_height];
        }

        internal void SetFormat(TextureFormat textureFormat)
        {
            format = textureFormat;
        }

        private int Wrap(int value, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
                return System.Math.Min(System.Math.Max(value, 0), size - 1);
            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        private static Texture2D Filled(Color color)
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            for (int i = 0; i < texture.m_pixels.Length; i++)
                texture.m_pixels[i] = color;
            return texture;
        }
    }

    public class RenderTexture : Texture
    {
        private bool m_created;

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
            this.depth = depth;
        }

        public static RenderTexture active { get; set; }

        public override int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public override int height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public int depth { get; set; }

        public bool Create()
        {
            m_created = true;
            return true;
        }

        public void Release()
        {
            m_created = false;
        }

        /// <summary>
        /// This always builds a new texture, whereas Unity keeps a pool and may hand back one
        /// released earlier through ReleaseTemporary.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
        {
            return new RenderTexture(width, height, depthBuffer);
        }
    }

    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // Pivot in pixels from the rect's bottom-left corner, as Unity reports it.
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pixelsPerUnit = pixelsPerUnit;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }
}
