// Stand-in for Unity's UnityEngine.Material and UnityEngine.Shader (hold their properties and keywords; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> s_globalFloats = new Dictionary<string, float>();

        private Shader(string shaderName)
        {
            name = shaderName;
        }

        // Every name is known here: the same Shader object is handed back for the same name.
        public static Shader Find(string name)
        {
            if (name == null)
                return null;
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader(name);
                s_shaders[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalInt(string name, int value)
        {
            // Only stored, and no Material here reads it; in Unity, shaders read global values
            // that a material does not set.
            s_globalFloats[name] = value;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, float> m_floats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
        private HashSet<string> m_keywords = new HashSet<string>();

        internal Object m_owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_vectors = new Dictionary<string, Vector4>(source.m_vectors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
            m_scales = new Dictionary<string, Vector2>(source.m_scales);
            m_keywords = new HashSet<string>(source.m_keywords);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        // Only what has been set on the material (or on the one it was copied from) is known to it.
        public bool HasProperty(string name)
        {
            return m_floats.ContainsKey(name) || m_vectors.ContainsKey(name) || m_textures.ContainsKey(name)
                || m_offsets.ContainsKey(name) || m_scales.ContainsKey(name);
        }

        public void SetFloat(string name, float value)
        {
            m_floats = With(m_floats, name, value);
        }

        /// <summary>
        /// Anything not set gives 0, where Unity gives the shader's default value for a property
        /// the shader declares.
        /// </summary>
        public float GetFloat(string name)
        {
            float value;
            return m_floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetInt(string name, int value)
        {
            SetFloat(name, value);
        }

        public void SetColor(string name, Color value)
        {
            m_vectors = With(m_vectors, name, (Vector4)value);
        }

        /// <summary>
        /// Anything not set gives transparent black, where Unity gives the shader's default for a
        /// declared property.
        /// </summary>
        public Color GetColor(string name)
        {
            Vector4 value;
            return m_vectors.TryGetValue(name, out value) ? (Color)value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetVector(string name, Vector4 value)
        {
            m_vectors = With(m_vectors, name, value);
        }

        public void SetTexture(string name, Texture value)
        {
            m_textures = With(m_textures, name, value);
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return m_textures.TryGetValue(name, out value) ? value : null;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_offsets = With(m_offsets, name, value);
        }

        public void EnableKeyword(string keyword)
        {
            m_keywords = new HashSet<string>(m_keywords) { keyword };
        }

        public void DisableKeyword(string keyword)
        {
            HashSet<string> keywords = new HashSet<string>(m_keywords);
            keywords.Remove(keyword);
            m_keywords = keywords;
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return m_keywords.Contains(keyword);
        }

        // Nothing is drawn; the pass is reported as ready so that callers go on to their (empty) GL calls.
        public bool SetPass(int pass)
        {
            return true;
        }

        // The stores are replaced rather than changed, so that a shallow copy of this material never shares changes.
        private static Dictionary<string, T> With<T>(Dictionary<string, T> store, string name, T value)
        {
            Dictionary<string, T> copy = new Dictionary<string, T>(store);
            copy[name] = value;
            return copy;
        }
    }
}
