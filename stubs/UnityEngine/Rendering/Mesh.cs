// Stand-in for Unity's UnityEngine.Mesh (a real holder of vertex and index data; nothing is uploaded anywhere).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private Vector3[] m_normals = new Vector3[0];
        private Vector4[] m_tangents = new Vector4[0];
        private Vector2[] m_uv = new Vector2[0];
        private Vector2[] m_uv2 = new Vector2[0];
        private Color[] m_colors = new Color[0];
        private int[][] m_indices = { new int[0] };
        private MeshTopology[] m_topologies = { MeshTopology.Triangles };
        private Bounds m_bounds;
        private bool m_readable = true;

        internal Object m_owner;

        public IndexFormat indexFormat { get; set; } = IndexFormat.UInt16;

        public bool isReadable
        {
            get { return m_readable; }
        }

        public int vertexCount
        {
            get { return m_vertices.Length; }
        }

        public Bounds bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        public Vector3[] vertices
        {
            get { return Copy(m_vertices); }
            set { m_vertices = Copy(value); }
        }

        public Vector3[] normals
        {
            get { return Copy(m_normals); }
            set { m_normals = Copy(value); }
        }

        public Vector2[] uv
        {
            get { return Copy(m_uv); }
            set { m_uv = Copy(value); }
        }

        public Color32[] colors32
        {
            get { return Array.ConvertAll(m_colors, c => (Color32)c); }
            set { m_colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); }
        }

        public int subMeshCount
        {
            get { return m_indices.Length; }
            set
            {
                int count = Math.Max(0, value);
                int[][] indices = new int[count][];
                MeshTopology[] topologies = new MeshTopology[count];
                for (int i = 0; i < count; i++)
                {
                    indices[i] = i < m_indices.Length ? m_indices[i] : new int[0];
                    topologies[i] = i < m_topologies.Length ? m_topologies[i] : MeshTopology.Triangles;
                }
                m_indices = indices;
                m_topologies = topologies;
            }
        }

        public void SetVertices(List<Vector3> inVertices)
        {
            m_vertices = inVertices == null ? new Vector3[0] : inVertices.ToArray();
        }

        public void SetColors(List<Color> inColors)
        {
            m_colors = inColors == null ? new Color[0] : inColors.ToArray();
        }

        /// <summary>
        /// Index values are not checked against vertexCount in this stub, unlike Unity, which
        /// reports an error for indices that point past the last vertex.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true)
        {
            if (submesh < 0 || submesh >= m_indices.Length)
                throw new IndexOutOfRangeException("Mesh.SetIndices: submesh index " + submesh + " is out of bounds (subMeshCount " + m_indices.Length + ").");
            int[][] all = (int[][])m_indices.Clone();
            MeshTopology[] topologies = (MeshTopology[])m_topologies.Clone();
            all[submesh] = Copy(indices);
            topologies[submesh] = topology;
            m_indices = all;
            m_topologies = topologies;
            if (calculateBounds)
                RecalculateBounds();
        }

        public int[] GetIndices(int submesh)
        {
            if (submesh < 0 || submesh >= m_indices.Length)
                throw new IndexOutOfRangeException("Mesh.GetIndices: submesh index " + submesh + " is out of bounds (subMeshCount " + m_indices.Length + ").");
            return Copy(m_indices[submesh]);
        }

        public MeshTopology GetTopology(int submesh)
        {
            if (submesh < 0 || submesh >= m_topologies.Length)
                throw new IndexOutOfRangeException("Mesh.GetTopology: submesh index " + submesh + " is out of bounds (subMeshCount " + m_topologies.Length + ").");
            return m_topologies[submesh];
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                m_bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_vertices[0];
            Vector3 max = m_vertices[0];
            for (int i = 1; i < m_vertices.Length; i++)
            {
                min = Vector3.Min(min, m_vertices[i]);
                max = Vector3.Max(max, m_vertices[i]);
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            m_bounds = b;
        }

        /// <summary>
        /// keepVertexLayout is ignored here and every array is emptied either way, whereas Unity
        /// keeps the vertex attribute layout when it is true.
        /// </summary>
        public void Clear(bool keepVertexLayout = true)
        {
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_tangents = new Vector4[0];
            m_uv = new Vector2[0];
            m_uv2 = new Vector2[0];
            m_colors = new Color[0];
            m_indices = new[] { new int[0] };
            m_topologies = new[] { MeshTopology.Triangles };
            m_bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        /// <summary>
        /// Only isReadable changes here, and vertices and the other arrays can still be read
        /// afterwards, unlike Unity, where a mesh made no longer readable refuses such reads from
        /// script.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
            if (markNoLongerReadable)
                m_readable = false;
        }

        internal Mesh CloneData()
        {
            Mesh copy = new Mesh();
            copy.name = name + " Instance";
            copy.indexFormat = indexFormat;
            copy.m_vertices = m_vertices;
            copy.m_normals = m_normals;
            copy.m_tangents = m_tangents;
            copy.m_uv = m_uv;
            copy.m_uv2 = m_uv2;
            copy.m_colors = m_colors;
            copy.m_indices = m_indices;
            copy.m_topologies = m_topologies;
            copy.m_bounds = m_bounds;
            copy.m_readable = m_readable;
            return copy;
        }

        private static T[] Copy<T>(T[] values)
        {
            return values == null ? new T[0] : (T[])values.Clone();
        }
    }
}
