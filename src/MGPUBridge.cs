/*
 * Describes a bridge that links multiple GPUs. Its manufacturer, model and size strings are
 * compared with GPU descriptions, and m_bottomSlot marks its far end. A flexible bridge can bend
 * its child mesh to reach another connector. SetBottomTransform works in the cable mesh's local
 * space and moves each vertex according to how far it lies along the bridge, from its top to
 * m_bottomSlot.
 */
using UnityEngine;

public class MGPUBridge : MonoBehaviour
{
    public Transform m_bottomSlot;

    public string m_manufacturer;
    public string m_type;
    public string m_model;

    public bool m_flexible;

    public string m_size;

    public void SetBottomTransform(Transform bottom, float arcSize, bool behindGPUs)
    {
        if (!m_flexible)
        {
            return;
        }

        MeshRenderer cableMeshRenderer = GetComponentInChildren<MeshRenderer>();

        // Move points into mesh space so we don't have to work around axes "facing forward"
        Vector3 top = cableMeshRenderer.transform.InverseTransformPoint(transform.position);
        Vector3 cabledTop = cableMeshRenderer.transform.InverseTransformPoint(m_bottomSlot.position);
        Vector3 target = cableMeshRenderer.transform.InverseTransformPoint(bottom.position);

        // With no arc, not behind the GPUs, and the target ahead of the bridge, the top reference
        // point is lowered by 6 mesh units, which changes the start and direction of the bend.
        if (!behindGPUs && arcSize < 0.01f && Vector3.Dot(transform.forward, bottom.transform.position - transform.position) > 0.01f)
        {
            top.y -= 6;
        }

        Vector3 arcOffset = new Vector3(0, 0, -arcSize);

        Vector3 basis = (cabledTop - top);
        // Dividing by the squared length makes Dot(vertex - top, basis) the fraction along
        // top→cabledTop: 0 at the top and 1 at the bottom slot.
        basis /= basis.sqrMagnitude;

        Vector3 targetNormalized = (target - cabledTop);

        var filter = cableMeshRenderer.GetComponent<MeshFilter>();
        var mesh = filter.mesh;
        Vector3[] vertices = new Vector3[mesh.vertexCount];
        for (int i = 0; i < mesh.vertexCount; ++i)
        {
            Vector3 vertex = mesh.vertices[i];
            float unclamp = Vector3.Dot(vertex - top, basis);
            float preInterp = Mathf.Clamp(unclamp, 0.0f, 1.0f);
            float postInterp = Tween.EaseInOut(preInterp);
            // Each vertex moves by the eased fraction of the whole offset from the bottom slot to
            // the target. It also gets an arc along -z scaled by sin(πt), which is 0 at both ends
            // and the full arcSize at t = 0.5.
            vertices[i] = vertex + targetNormalized * postInterp + arcOffset * Mathf.Sin(preInterp * Mathf.PI);
        }
        mesh.vertices = vertices;
    }

    public bool MatchesSize(MGPUBridgeLocator fromConnector, MGPUBridgeLocator toConnector)
    {
        if (fromConnector && toConnector)
        {
            Vector3 scaleAdjustedBestCase = toConnector.transform.position - fromConnector.transform.position;
            float distance = scaleAdjustedBestCase.magnitude;

            // Matches when the connector distance is within about 0.01 of 0.2 × the length of the
            // bottom slot's local offset; an offset of 0.5 needs a distance between 0.09 and 0.11.
            return Mathf.Abs(m_bottomSlot.localPosition.magnitude * 0.2f - distance) < 0.010000001f;
        }
        return false;
    }

    public bool MatchesModel(PartDescGPU gpu)
    {
        // Returns false for a null GPU, or when either model string is null or empty; otherwise it
        // is an exact, case-sensitive comparison.
        return gpu != null && !string.IsNullOrEmpty(m_model) && !string.IsNullOrEmpty(gpu.m_SLIModel) && m_model == gpu.m_SLIModel;
    }

    public bool MatchesManufacturer(PartDescGPU gpu)
    {
        return gpu != null && !string.IsNullOrEmpty(m_manufacturer) && !string.IsNullOrEmpty(gpu.m_manufacturer) && m_manufacturer == gpu.m_manufacturer;
    }

    public bool MatchesManufacturerAndModel(PartDescGPU gpu)
    {
        return MatchesManufacturer(gpu) && MatchesModel(gpu);
    }
}
