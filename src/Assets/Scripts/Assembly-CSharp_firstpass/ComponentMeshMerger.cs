/*
 * The constructor walks the root's active children depth first and collects enabled, readable,
 * triangle-only MeshRenderers. It skips nested ComponentPC parts, slots, pins, screws, LEDs,
 * pumps, connectors and fan rotators, along with their subtrees. If at least two renderers
 * qualify, their geometry is baked into one new mesh on a child object and the originals are
 * disabled. Vertices are appended into shared arrays in root-local space, and indices are grouped
 * per material, so each distinct material becomes one submesh. The slot, fan and LED fields must
 * be set before DoChildren runs, because IncludeChild and AddMesh filter against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Dynamically combine a components meshes and materials. Include child components only.
/// </summary>
public class ComponentMeshMerger
{
    /// <summary>
    /// Renderers which will be merged.
    /// </summary>
    readonly List<MeshRenderer> m_mergeable = new List<MeshRenderer>();

    /// <summary>
    /// Every merged vertex and normal is converted into this transform's local space, and the
    /// merged object is placed here with an identity local transform so the baked geometry lines
    /// up.
    /// </summary>
    Transform m_rootTransform;

    /// <summary>
    /// Merge components mesh on AWAKE
    /// </summary>
    /// <remarks>
    /// Early in the AWAKE process to ensure robust timings when other components query the render bounds
    /// (i.e. opened drive has AWAKE disabled mesh merge, but some droppable components query renderer bounds).
    /// </remarks>
    /// <param name="transform"></param>
    public ComponentMeshMerger(Transform transform)
    {
        m_rootTransform = transform;

        // These lookups have to come before DoChildren, since IncludeChild and AddMesh read
        // m_lgaSlot, m_am3Slot, m_fans and m_leds.
        gameObject = m_rootTransform.gameObject;
        m_lgaSlot = gameObject.GetComponentInChildren<LGASlot>();
        m_am3Slot = gameObject.GetComponentInChildren<AM3Slot>();
        // Keeps only fans whose nearest ComponentPC or Case ancestor is this root, so fans
        // belonging to nested components do not affect this merge.
        m_fans = transform.GetComponentsInChildren<Fan>().Where(x => x.GetComponentInParent<ComponentPC>().transform == transform || x.GetComponentInParent<Case>().transform == transform).ToArray();
        m_leds = transform.GetComponentsInChildren<LED>().Where(x => x.GetComponentInParent<ComponentPC>().transform == transform || x.GetComponentInParent<Case>().transform == transform).ToArray();

        DoChildren(transform);
        BuildMeshAndRenderer();

        //Monitor cases have LGA/AM3 slots with a child renderer that we must also process.
        if (!gameObject.GetComponent<LGASlot>() && m_lgaSlot)
        {
            // The instance is discarded because the constructor does all the work, leaving the
            // merged child object in the scene.
            new ComponentMeshMerger(m_lgaSlot.shield.transform);
        }

        if (!gameObject.GetComponent<AM3Slot>() && m_am3Slot)
        {
            new ComponentMeshMerger(m_am3Slot.slotShield);
        }
    }

    Vector3[] m_vertices = new Vector3[0];
    Vector3[] m_normals = new Vector3[0];
    Color32[] m_colours = new Color32[0];
    Vector2[] m_uv0 = new Vector2[0];

    Dictionary<Material, int[]> m_indicesByMaterial = new Dictionary<Material, int[]>();

    void DoChildren(Transform trans)
    {
        AddMesh(trans.gameObject);
        foreach (Transform child in trans)
        {
            // Inactive children are skipped together with their whole subtree; the root itself
            // always goes to AddMesh.
            if (!child.gameObject.activeSelf) continue;

            // An excluded child is not recursed into, so everything below it keeps its own
            // renderers.
            if (IncludeChild(child.gameObject))
            {
                DoChildren(child);
            }
        }
    }

    /// <summary>
    /// True if this game object should be added to the mesh.
    /// </summary>
    /// <param name="node"></param>
    bool IncludeChild(GameObject node)
    {
        // Don't count nested components or bits of the component that might be visible outside, or parts which mightn't be visible during the entire computer's lifetime.
        if
        (
            node.GetComponent<ComponentPC>() ||
            node.GetComponent<Slot>() ||
            node.GetComponent<Pin>() ||
            node.GetComponent<Screw>() ||
            node.GetComponent<LED>() ||
            node.GetComponent<LEDDisplay>() ||
            node.GetComponent<Pump>() ||
            node.GetComponent<PowerConnector>() ||
            node.GetComponent<MGPUBridgeLocator>()
        )
        {
            return false;
        }

        if (m_am3Slot)
        {
            if (node.transform == m_am3Slot.transform || node.transform == m_am3Slot.slotPin) return false;
        }

        if (m_lgaSlot)
        {
            if (node.transform == m_lgaSlot.transform || node.transform == m_lgaSlot.pin.transform) return false;
        }

        foreach (Fan fan in m_fans)
        {
            // A fan's rotator object is left out with its subtree and keeps its own renderer.
            if (fan.rotator == node) return false;
        }

        return true;
    }

    GameObject gameObject;

    LGASlot m_lgaSlot;
    AM3Slot m_am3Slot;
    Fan[] m_fans;
    LED[] m_leds;

    /// <summary>
    /// Do stuff with meshes we encounter
    /// </summary>
    /// <param name="node"></param>
    void AddMesh(GameObject node)
    {
        //ours
        MeshFilter meshFilter = node.GetComponent<MeshFilter>();
        Mesh sharedMesh = meshFilter ? meshFilter.sharedMesh : null;
        MeshRenderer meshRenderer = node.GetComponent<MeshRenderer>();
        // Objects without a filter, renderer or mesh, or with a disabled renderer, are not
        // collected.
        if (!meshFilter || !meshRenderer || !sharedMesh || !meshRenderer.enabled) return;

        // ConsumeMesh reads vertices, normals, colours and indices on the CPU, which needs a
        // readable mesh.
        if (!sharedMesh.isReadable)
        {
            Debug.LogWarning("ComponentMeshMerger:AddMesh:Skipping unreadable mesh: " + node.name);
            return;
        }

        // Renderers listed by any LED in m_leds are left out of the merge.
        foreach (LED led in m_leds)
        {
            // e.g. drive, bridge, audio card don't work
            if (led.m_renderers.Contains(meshRenderer)) return;
        }

        for (int i = 0; i < sharedMesh.subMeshCount; i++)
        {
            // A single non-triangle submesh rejects the whole mesh, because the merged mesh writes
            // every submesh as triangles.
            if (sharedMesh.GetTopology(i) != MeshTopology.Triangles) return;
        }

        m_mergeable.Add(meshRenderer);
    }

    void ConsumeMesh(MeshRenderer meshRenderer)
    {
        // offset is the number of vertices merged so far; with 100 already stored, this mesh's
        // vertex 0 lands at index 100 and its indices are shifted by 100.
        int offset = m_vertices.Length;
        Mesh otherMesh = meshRenderer.GetComponent<MeshFilter>().sharedMesh;

        Array.Resize(ref m_vertices, offset + otherMesh.vertexCount);
        Array.Resize(ref m_normals, offset + otherMesh.vertexCount);
        Array.Resize(ref m_colours, offset + otherMesh.vertexCount);
        Array.Resize(ref m_uv0, offset + otherMesh.vertexCount);

        Vector3[] otherMeshVertices = otherMesh.vertices;
        Vector3[] otherMeshNormals = otherMesh.normals;
        for (int i = 0; i < otherMesh.vertexCount; i++)
        {
            // Each point goes from the renderer's local space to world space and then into
            // root-local space, so it keeps its place when drawn under the root; normals use
            // direction transforms, which apply rotation only.
            m_vertices[offset + i] = m_rootTransform.InverseTransformPoint(meshRenderer.transform.TransformPoint(otherMeshVertices[i]));
            m_normals[offset + i] = m_rootTransform.InverseTransformDirection(meshRenderer.transform.TransformDirection(otherMeshNormals[i]));
        }

        Color32[] otherMeshColors32 = otherMesh.colors32;
        // A mesh without colours copies nothing here, and the loop below fills its entries with
        // opaque white.
        Array.Copy(otherMeshColors32, 0, m_colours, offset, otherMeshColors32.Length);
        Color32 a255 = new Color32(255, 255, 255, 255);
        for (int i = otherMeshColors32.Length; i < otherMesh.vertexCount; i++)
        {
            m_colours[offset + i] = a255;
        }

        // A mesh without UVs leaves its slots at the zero value that Array.Resize gives.
        Array.Copy(otherMesh.uv, 0, m_uv0, offset, otherMesh.uv.Length);

        // Material slot i takes submesh i; extra materials reuse the last submesh, so with 3
        // materials and 2 submeshes, slot 2 draws submesh 1.
        for (int i = 0; i < meshRenderer.sharedMaterials.Length; i++)
        {
            Material mat = meshRenderer.sharedMaterials[i];
            int[] indices;
            // Renderers that share a material append to the same index list and end up in one
            // submesh.
            if (!m_indicesByMaterial.TryGetValue(mat, out indices))
            {
                indices = new int[0];
            }

            int offset2 = indices.Length;
            int[] otherIndices = otherMesh.GetIndices(Mathf.Min(i, otherMesh.subMeshCount - 1));

            Array.Resize(ref indices, indices.Length + otherIndices.Length);
            for (int j = 0; j < otherIndices.Length; j++)
                indices[offset2++] = otherIndices[j] + offset;

            m_indicesByMaterial[mat] = indices;
        }
    }

    void BuildMeshAndRenderer()
    {
        // With zero or one candidate nothing is merged and every renderer stays enabled.
        if (m_mergeable.Count <= 1) return;

        foreach (MeshRenderer meshRenderer in m_mergeable)
        {
            ConsumeMesh(meshRenderer);
            meshRenderer.enabled = false;
        }

        GameObject mergedMeshGameObject = new GameObject();
        mergedMeshGameObject.transform.parent = m_rootTransform;
        mergedMeshGameObject.transform.localPosition = Vector3.zero;
        mergedMeshGameObject.transform.localRotation = Quaternion.identity;
        mergedMeshGameObject.transform.localScale = Vector3.one;

        MeshFilter meshFilter = mergedMeshGameObject.AddComponent<MeshFilter>();
        MeshRenderer mergedRenderer = mergedMeshGameObject.AddComponent<MeshRenderer>();

        Mesh mesh = new Mesh();
        // 16-bit indices address vertices 0 to 65535, which covers up to 65536 vertices; larger
        // totals switch to 32-bit indices.
        mesh.indexFormat = m_vertices.Length <= 65536 ? IndexFormat.UInt16 : IndexFormat.UInt32;

        mesh.vertices = m_vertices;
        mesh.normals = m_normals;
        mesh.colors32 = m_colours;
        mesh.uv = m_uv0;

        // materialsArray is filled in the same dictionary enumeration as the submeshes, so submesh
        // c and material c stay paired.
        mesh.subMeshCount = m_indicesByMaterial.Count;
        int c = 0;

        Material[] materialsArray = new Material[m_indicesByMaterial.Count];
        foreach (KeyValuePair<Material, int[]> pair in m_indicesByMaterial)
        {
            materialsArray[c] = pair.Key;
            mesh.SetIndices(pair.Value, MeshTopology.Triangles, c);
            c++;
        }

        // Passing true releases the CPU-side copy after upload, so the merged mesh is no longer
        // readable.
        mesh.UploadMeshData(true);

        mergedRenderer.sharedMaterials = materialsArray;
        meshFilter.mesh = mesh;
    }
}
