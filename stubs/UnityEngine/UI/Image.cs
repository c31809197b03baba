// Stand-in for Unity's UnityEngine.UI.Image and RawImage (hold their sprite/texture and fill settings; nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        [SerializeField]
        private Sprite m_Sprite;

        [System.NonSerialized]
        private Sprite m_OverrideSprite;

        [SerializeField]
        private bool m_PreserveAspect;

        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                {
                    return;
                }
                m_Sprite = value;
                SetAllDirty();
            }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set
            {
                if (m_OverrideSprite == value)
                {
                    return;
                }
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            // Only stores the flag; Unity also marks the vertices dirty when the value changes.
            set { m_PreserveAspect = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            // Clamps to 0..1 but marks nothing dirty, unlike Unity, which marks the vertices dirty
            // when the amount changes.
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite active = overrideSprite;
                if (active != null)
                {
                    return active.texture;
                }
                if (material != null && material.mainTexture != null)
                {
                    return material.mainTexture;
                }
                return base.mainTexture;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        [SerializeField]
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                {
                    return;
                }
                m_Texture = value;
                SetAllDirty();
            }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Texture != null)
                {
                    return m_Texture;
                }
                if (material != null && material.mainTexture != null)
                {
                    return material.mainTexture;
                }
                return base.mainTexture;
            }
        }
    }
}
