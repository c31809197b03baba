/*
 * Builds triangle adjacency for one submesh. Vertices are welded by position, and each triangle's
 * directed edges are stored under a key made from their two vertex ids. Each triangle then looks
 * up the reversed edge to find the neighbour sharing it. Render draws the result as debug lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshConnectivityTriangle<T>
{
    public int[] m_vertInds;
    /// <summary>
    /// Entry j is the neighbour across the edge from vertex j to vertex (j+1)%3, or null when none
    /// was found.
    /// </summary>
    public T[] m_connections = new T[3];

    public Vector3 GetCentre(List<Vector3> verts)
    {
        return (verts[m_vertInds[0]] + verts[m_vertInds[1]] + verts[m_vertInds[2]]) / 3;
    }
}

public class MeshConnectivity<T> where T : MeshConnectivityTriangle<T>, new()
{
    public T[] m_tris;
    public List<Vector3> m_verts;

    public MeshConnectivity(Mesh mesh, int subMesh)
    {
        int[] inds = mesh.GetIndices(subMesh);
        Vector3[] verts = mesh.vertices;
        m_verts = new List<Vector3>();
        int ntris = inds.Length / 3;
        m_tris = new T[ntris];
        Dictionary<uint, MeshConnectivityTriangle<T>> map = new Dictionary<uint, MeshConnectivityTriangle<T>>();
        
        for(int i = 0; i < ntris; ++i)
        {
            m_tris[i] = new T();
            int[] vinds = new int[] { GetVertId(verts[inds[i * 3]]), GetVertId(verts[inds[i * 3 + 1]]), GetVertId(verts[inds[i * 3 + 2]]) };
            m_tris[i].m_vertInds = vinds;

            for(int j = 0; j < 3; ++j)
            {
                // The from-id goes in the upper 16 bits and the to-id in the lower, so edge 3→7
                // gives 0x00030007. A later triangle with the same directed edge overwrites the
                // earlier one.
                uint key = (uint)((vinds[j] << 16) | vinds[(j + 1) % 3]);
                map[key] = m_tris[i];
            }
        }

        foreach(T T_ in m_tris)
        {
            int[] vinds = T_.m_vertInds;
            for(int j = 0; j < 3; ++j)
            {
                // A neighbour with matching winding runs the shared edge the other way, so edge
                // 3→7 finds it under 7→3.
                uint key = (uint)((vinds[(j + 1) % 3] << 16) | vinds[j]);
                if(map.ContainsKey(key))
                    T_.m_connections[j] = (T)map[key];
            }
        }
    }

    /// <summary>
    /// Does a linear search using Vector3 ==, which in Unity treats very close positions as equal.
    /// </summary>
    private int GetVertId(Vector3 pos)
    {
        for(int i = 0; i < m_verts.Count; ++i)
        {
            if(pos == m_verts[i])
                return i;
        }

        m_verts.Add(pos);
        return m_verts.Count - 1;
    }

    /// <summary>
    /// Draws centre-to-centre lines to each neighbour and red triangle edges, all transformed by t.
    /// Debug lines last one frame, so this must be called every frame to stay visible.
    /// </summary>
    public void Render(Transform t)
    {
        foreach(T tri in m_tris)
        {
            Vector3 tricentre = t.TransformPoint(tri.GetCentre(m_verts));
        
            for(int i = 0; i < 3; ++i)
            {
                T ctri = tri.m_connections[i];
                if((object)ctri != null)
                {
                    Debug.DrawLine(tricentre, t.TransformPoint(ctri.GetCentre(m_verts)));
                }

                Debug.DrawLine(t.TransformPoint(m_verts[tri.m_vertInds[i]]),
                                    t.TransformPoint(m_verts[tri.m_vertInds[(i + 1) % 3]]), Color.red);
            }
        }
    }
}
