/*
 * Collects quad corners in a flat list and turns them into Meshes with Quads topology. Each vertex
 * is its own index, and each group of four vertices gets one flat normal. The vertices are split
 * across meshes at 65000 per mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuadMeshBuilder
{
    private List<Vector3> verts = new List<Vector3>();
    
    /// <summary>
    /// Normals are computed per group of four, so points are taken to come in fours.
    /// </summary>
    public void AddQuad(params Vector3[] points)
    {
        verts.AddRange(points);
    }
    
    public void AddQuad(Vector3 pos, Vector3 up, Vector3 right, bool cw)
    {
        // The clockwise order gives the normal cross(up, right). With up=(0,1,0) and right=(1,0,0)
        // that is (0,0,-1), and the other order yields (0,0,1).
        if (cw)
        {
            verts.Add(pos);
            verts.Add(pos + up);
            verts.Add(pos + up + right);
            verts.Add(pos + right);
        }
        else
        {
            verts.Add(pos + right);
            verts.Add(pos + up + right);
            verts.Add(pos + up);
            verts.Add(pos);
        }
    }

    public Mesh[] CreateMesh()
    {
        int maxVerts = 65000;
        
        // 65000 is a multiple of 4, so no quad is split across meshes. For example, 70000 vertices
        // give two meshes of 65000 and 5000.
        int nMeshes = verts.Count / maxVerts + 1;
        Mesh[] meshes = new Mesh[nMeshes];
        for(int i = 0; i < nMeshes; ++i)
        {
            int nVerts = Mathf.Min(verts.Count - i * maxVerts, maxVerts);
            Mesh mesh = new Mesh();
            Vector3[] meshVerts = verts.GetRange(i * maxVerts, nVerts).ToArray();
            mesh.vertices = meshVerts;
            Vector3[] normals = new Vector3[meshVerts.Length];

            int j = 0;
            for(; j < meshVerts.Length / 4; j++)
            {
                Vector3 crossProd = Vector3.Cross(meshVerts[j * 4 + 1] - meshVerts[j * 4], meshVerts[j * 4 + 2] - meshVerts[j * 4]);
                Vector3 normal = crossProd.normalized;
            
                normals[j * 4] = normal;
                normals[j * 4 + 1] = normal;
                normals[j * 4 + 2] = normal;
                normals[j * 4 + 3] = normal;
            }

            mesh.normals = normals;

            int[] inds = new int[meshVerts.Length];
            for(int k = 0; k < meshVerts.Length; ++k)
                inds[k] = k;
            mesh.SetIndices(inds, MeshTopology.Quads, 0);
            meshes[i] = mesh;
        }
        return meshes;
    }
}
