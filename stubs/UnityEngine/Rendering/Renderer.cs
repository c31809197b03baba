// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer, MeshFilter and LineRenderer (they hold what is set; nothing is drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_sharedMaterials = new Material[0];

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        public Material[] sharedMaterials
        {
            get { return (Material[])m_sharedMaterials.Clone(); }
            set { m_sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null; }
            set { SetFirst(value); }
        }

        // Like Unity, reading material(s) gives this renderer its own copies of the shared materials.
        public Material[] materials
        {
            get
            {
                Material[] mats = (Material[])m_sharedMaterials.Clone();
                for (int i = 0; i < mats.Length; i++)
                    mats[i] = Own(mats[i]);
                m_sharedMaterials = mats;
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get
            {
                if (m_sharedMaterials.Length == 0)
                    return null;
                Material mat = Own(m_sharedMaterials[0]);
                SetFirst(mat);
                return mat;
            }
            set { SetFirst(value); }
        }

        // World-space box of the mesh on this object, or a point at the transform when there is no mesh.
        public Bounds bounds
        {
            // This looks only for a MeshFilter, so a LineRenderer gets just a point at its
            // transform, unlike Unity, whose line bounds take in the line's positions.
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                if (mesh == null)
                    return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Vector3 min = local.min;
                Vector3 max = local.max;
                Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }

        private Material Own(Material mat)
        {
            if (mat == null || ReferenceEquals(mat.m_owner, this))
                return mat;
            Material copy = new Material(mat);
            copy.name = mat.name + " (Instance)";
            copy.m_owner = this;
            return copy;
        }

        private void SetFirst(Material mat)
        {
            Material[] mats = m_sharedMaterials.Length == 0 ? new Material[1] : (Material[])m_sharedMaterials.Clone();
            mats[0] = mat;
            m_sharedMaterials = mats;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // Like Unity, reading mesh gives this filter its own copy of a shared mesh.
        public Mesh mesh
        {
            get
            {
                Mesh shared = sharedMesh;
                if (shared == null)
                {
                    shared = new Mesh();
                    shared.m_owner = this;
                    sharedMesh = shared;
                }
                else if (!ReferenceEquals(shared.m_owner, this))
                {
                    shared = shared.CloneData();
                    shared.m_owner = this;
                    sharedMesh = shared;
                }
                return shared;
            }
            set
            {
                if (value != null && value.m_owner == null)
                    value.m_owner = this;
                sharedMesh = value;
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public void SetPositions(Vector3[] positions)
        {
            Vector3[] copy = (Vector3[])m_positions.Clone();
            System.Array.Copy(positions, copy, System.Math.Min(positions.Length, copy.Length));
            m_positions = copy;
        }
    }
}
