/*
 * Renders the flat water surface inside a cap mesh as a separate fan mesh on a hidden child
 * object. Awake builds triangle connectivity from the source mesh and sets up the child renderer.
 * Start caches each triangle's height range along world up, expressed in local space. UpdateLevel
 * slices the cap at a given height by walking across triangles whose edges straddle it, then
 * rebuilds the child mesh from the crossing points. SetMaterial must supply a material before
 * UpdateLevel will show anything, and GetWorldFillLevel turns a 0-1 fill fraction into the height
 * units UpdateLevel expects.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Represents the top opening of a pipe or sump, a convex polyhedron by construction.
/// Water surface level is computed with a flood fill based on connectivity
/// and height of each tri. Tri connectivity is found by vertex overlap at construction.
/// Terminator edge between visible and hidden tris is found by flood fill too.
/// </summary>
public class WaterGeomCap : MonoBehaviour
{
    /// <summary>
    /// Adds a height range to each connectivity triangle; Start fills it in and UpdateLevel uses it
    /// to pick a starting triangle.
    /// </summary>
    public class CapTri : MeshConnectivityTriangle<CapTri>
    {
		public float m_minH;
		public float m_maxH;
    }

    public bool m_drawConnectivity;
    private MeshConnectivity<CapTri> m_connectivity;
    private MeshFilter m_meshFilter;
    private MeshRenderer m_srcMeshRenderer;
    private MeshRenderer m_meshRenderer;
    private Material m_material;
    private float m_level;
    /// <summary>
    /// Two packed edges drawn by OnDrawGizmos; UpdateLevel only ever resets them to 0.
    /// </summary>
    private uint[] terminator = new uint[2];
    
	private Vector2 m_uvOfs;

	public float m_maxH { get; private set;}
	public float m_minH { get; private set;}

	private void Awake()
    {
        MeshFilter srcMeshFilter = GetComponent<MeshFilter>();
        
		m_connectivity = new MeshConnectivity<CapTri>(srcMeshFilter.mesh, 0);
        
		// The surface is drawn by its own child renderer. It starts with the source renderer's
		// materials and stays hidden until UpdateLevel builds a mesh.
		GameObject go = new GameObject("DISABLE_CLIP");
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale *= 0.2f;
        m_meshFilter = go.AddComponent<MeshFilter>();
        m_meshRenderer = go.AddComponent<MeshRenderer>();

        m_srcMeshRenderer = srcMeshFilter.GetComponent<MeshRenderer>();
        m_meshRenderer.sharedMaterials = m_srcMeshRenderer.sharedMaterials;
        m_meshRenderer.enabled = false;
        
		// Both bounds start at float.MaxValue, so any UpdateLevel call before Start sees level
		// below m_minH and keeps the surface hidden.
		float initH = float.MaxValue;
		m_maxH = initH;
        m_minH = initH;
    }
    
	private void Start()
	{
		// Heights are projections of local vertex positions onto world up, and they are cached
		// once here.
		Vector3 wlvlDir = transform.InverseTransformDirection(Vector3.up);
        
		m_maxH = float.MinValue;
		m_minH = float.MaxValue;
		foreach(CapTri tri in m_connectivity.m_tris)
		{
			tri.m_maxH = float.MinValue;
            tri.m_minH = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float h = Vector3.Dot(wlvlDir, m_connectivity.m_verts[tri.m_vertInds[i]]);
                tri.m_maxH = Mathf.Max(tri.m_maxH, h);
                tri.m_minH = Mathf.Min(tri.m_minH, h);
			}
			m_minH = Mathf.Min(m_minH, tri.m_minH);
			m_maxH = Mathf.Max(m_maxH, tri.m_maxH);
		}
	}
	
	/// <summary>
	/// Maps a 0-1 fraction linearly onto the cached height range. For example, m_minH -0.5, m_maxH
	/// 1.5 and level 0.25 give -0.5 + 0.25 * 2 = 0. The result is in the local height units that
	/// UpdateLevel compares against.
	/// </summary>
	public float GetWorldFillLevel( float level)
	{
		return m_minH + level * (m_maxH - m_minH);
	}

    public void OnDrawGizmos()
    {
        if (m_connectivity == null)
        {
            return;
        }
        // Each terminator entry holds two vertex indices, the first in the upper 16 bits.
        foreach (uint te in terminator)
        {
            Debug.DrawLine(transform.TransformPoint(m_connectivity.m_verts[(int)(te >> 16)]),
                transform.TransformPoint(m_connectivity.m_verts[(int)(te & ((1 << 8) - 1))]));
        }
        if (m_drawConnectivity)
        {
            m_connectivity.Render(this.transform);
        }
    }

    /// <summary>
    /// Copy, modify clone, and show only during anim
    /// </summary>
    public void SetMaterial(Material mat)
    {
        // The given material is renamed after this object and passed, together with a DISABLE_CLIP
        // clone, to UnityExt.SwapMaterial for the child renderer. A null material hides the
        // surface, and UpdateLevel then keeps it hidden.
        if (mat)
        {
            m_material = new Material(mat);
            mat.name = name;
            m_material.EnableKeyword("DISABLE_CLIP");
            UnityExt.SwapMaterial(m_meshRenderer, mat, m_material);
        }
        else
        {
            m_material = null;
            m_meshRenderer.enabled = false;
        }
    }

    public void UpdateLevel(float level, float speed, Color uvEmissive)
    {
        if (m_material == null)
        {
            m_meshRenderer.enabled = false;
            return;
        }
        // Shader parameters update on every call, so the UV scroll keeps moving; only the mesh
        // rebuild below is skipped when the level is unchanged.
        m_uvOfs.y -= Time.deltaTime * 10f;
        m_material.SetVector("_StartEnd", new Vector4(0,0,speed,1));
        m_material.SetVector("_UVOffset", m_uvOfs);
        m_material.SetColor("_UVEmissive", uvEmissive);

        if (m_level == level)
        {
            return;
        }
        m_level = level;

        // At or above the top of the range no surface is drawn, and below the bottom there is
        // nothing to slice.
        if (level < m_minH || level >= m_maxH)
        {
            m_meshRenderer.enabled = false;
            return;
        }

        float surfaceH = level;
        Vector3 wlvlDirLocal = transform.InverseTransformDirection(Vector3.up);

        // find first tri that y lies in its range
        CapTri startTri = null;
        // Any triangle whose height range contains the surface is a valid seed; the first one in
        // connectivity order is used.
        foreach (CapTri tri in m_connectivity.m_tris)
        {
            if (surfaceH >= tri.m_minH && surfaceH <= tri.m_maxH)
            {
                startTri = tri;
                break;
            }
        }
        if (startTri == null)
        {
            m_meshRenderer.enabled = false;
            return;
        }

        // fill regions as two lists that join into line loop
        // nodes grow away from intersected tri
        List<uint> terminator_l = new List<uint>();
        // Two walks leave the seed triangle. The first appends crossing edges and the second
        // prepends them, so the list ends up ordered from one end of the outline to the other.
        terminator[0] = terminator[1] = 0;
        for (int terminator_i = 0; terminator_i < 2; terminator_i++)
        {
            CapTri tri = startTri;
            do
            {
                uint intan = 0;
                for (int tri_i = 0; tri_i < 3; tri_i++)
                {
                    // Edge tri_i runs from vertex tri_i to the next vertex, and the neighbour at
                    // the same index is the triangle entered when that edge is crossed.
                    CapTri conn = tri.m_connections[tri_i];
                    float htan = Vector3.Dot(wlvlDirLocal, m_connectivity.m_verts[tri.m_vertInds[tri_i]]);
                    float hnext = Vector3.Dot(wlvlDirLocal, m_connectivity.m_verts[tri.m_vertInds[(tri_i + 1) % 3]]);
                    if (surfaceH >= Mathf.Min(htan, hnext) && surfaceH <= Mathf.Max(hnext, htan))
                    {
                        // if this tri wasnt visited
                        uint tl = (uint)tri.m_vertInds[(tri_i + 1) % 3] << 16 | (uint)tri.m_vertInds[tri_i];
                        uint tr = (uint)tri.m_vertInds[tri_i] << 16 | (uint)tri.m_vertInds[(tri_i + 1) % 3];
                        // A neighbour stores a shared edge in the opposite winding, so both orders
                        // are checked. This stops the walk from re-crossing the edge it just came
                        // over, and it sends the second walk away from the first.
                        if (!terminator_l.Contains(tl) && !terminator_l.Contains(tr))
                        {
                            intan = tr;
                            tri = conn;
                            // edge per visited water tri, matching tri connections
                            // nodes inserted in left-right order for both regions
                            if (terminator_i == 0)
                            {
                                terminator_l.Add(intan);
                            }
                            else
                            {
                                terminator_l.Insert(0, intan);
                            }
                            break;
                        }
                    }
                }
                // No new straddling edge means the walk reached the end of the strip. The walk
                // also stops when it returns to the seed or steps off the mesh.
                if (intan == 0)
                {
                    break;
                }
            } while (tri != startTri && tri != null);
        }

        // Fewer than three crossing points cannot form a polygon.
        if (terminator_l.Count < 3)
        {
            m_meshRenderer.enabled = false;
            return;
        }

        // object space verts of water cap
        int vertCount = terminator_l.Count + 1;
        Vector3[] verts = new Vector3[vertCount];
        Vector2[] uvs = new Vector2[vertCount];
        int[] inds = new int[terminator_l.Count * 3];

        Vector3 up = transform.InverseTransformDirection(Vector3.up);
        // find plane coords and local origin that projects to 0-1 range
        Vector3 yax = Vector3.Cross(up, Vector3.right);
        // Both in-plane axes are perpendicular to up and scaled by 2, so one local unit spans two
        // UV units.
        Vector3 uAx = yax.normalized * 2f;
        Vector3 zax = Vector3.Cross(up, uAx);
        Vector3 vAx = zax.normalized * 2f;

        Vector3 centreV = Vector3.zero;

        // edge verts to match up with local mesh edge in order
        // does not include implied last -> first edge
        for (int j = 0; j < vertCount - 1; j++)
        {
            Vector3 vert0 = m_connectivity.m_verts[(int)terminator_l[j] >> 16];
            Vector3 vert1 = m_connectivity.m_verts[(int)terminator_l[j] & (1 << 16) - 1];
            float h0 = Vector3.Dot(up, vert0);
            float h1 = Vector3.Dot(up, vert1);
            // Each vertex is where the edge meets the surface height. With h0 1, h1 3 and surfaceH
            // 2 the factor is 0.5, which is the edge midpoint.
            verts[j] = Vector3.Lerp(vert0, vert1, (surfaceH - h0) / (h1 - h0));
            uvs[j] = new Vector2(Vector3.Dot(uAx, verts[j]), Vector3.Dot(vAx, verts[j]));
            centreV += verts[j];

            // Fan triangles (j+1, j, centre) wrap around to close the outline. With 4 edges
            // (vertCount 5) they are (1,0,4), (2,1,4), (3,2,4) and (0,3,4).
            inds[j * 3 + 0] = (j + 1) % (vertCount - 1);
            inds[j * 3 + 1] = j;
            inds[j * 3 + 2] = vertCount - 1;
        }
        verts[vertCount - 1] = centreV / (float)(vertCount - 1);
        uvs[vertCount - 1] = new Vector2(Vector3.Dot(uAx, verts[vertCount - 1]), Vector3.Dot(vAx, verts[vertCount - 1]));

        // check face normal matches local y axis, implies counterclockwise and swap winding order if not
        Vector3 normal = Vector3.Cross(verts[1] - verts[0], verts[vertCount - 1] - verts[0]);
        if (Vector3.Dot(normal, up) > 0)
        {
            for (int i = 0; i < vertCount - 1; i++)
            {
                int tmp = inds[i * 3 + 1];
                inds[i * 3 + 1] = inds[i * 3 + 2];
                inds[i * 3 + 2] = tmp;
            }
        }

        // normals all pointing up
        Vector3[] nml = new Vector3[vertCount];
        for (int i = 0; i < vertCount; i++)
        {
            nml[i] = up;
        }
        Mesh mesh = new Mesh();
        mesh.vertices = verts;
        mesh.normals = nml;
        mesh.uv = uvs;
        mesh.SetIndices(inds, MeshTopology.Triangles, 0);
        // Every rebuild creates a new Mesh, so the previous one is destroyed to stop meshes piling
        // up.
        if (m_meshFilter.sharedMesh != null)
        {
            Destroy(m_meshFilter.sharedMesh);
        }
        m_meshFilter.sharedMesh = null;
        m_meshFilter.sharedMesh = mesh;
        m_meshRenderer.enabled = true;
    }
}
