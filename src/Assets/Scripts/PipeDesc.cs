/*
 * Describes a pipe type's radii and base material, and makes per-part material copies tinted from
 * the pipe colour library. BuildPreview lays a sample bent pipe between two end nodes under a new
 * child of the parent. A PipeMesh is driven over four nodes, and its first material can be swapped
 * for a coolant.
 */
using UnityEngine;

public class PipeDesc : MonoBehaviour
{
	public float m_radius;
	public float m_liquidRadius;

	[SerializeField]
	private Material m_material;

	public Material GetMaterialInstance(PartDescPipe desc)
	{
		// A new Material on each call, so tinting never alters the shared asset; the caller owns
		// the copy.
		Material m = new Material(m_material);
		if (desc == null || string.IsNullOrEmpty(desc.m_colour))
		{
			return m;
		}
		ColourLib colours = PartsDatabase.GetPipeColours();
		Color[] col = colours ? colours.Get(desc.m_colour) : null;
		if (col == null || col.Length == 0)
		{
			Debug.LogErrorFormat("Missing colour {0}", desc.m_colour);
			return m;
		}
		// Only the first colour of the library entry is used.
		m.color = col[0];
		return m;
	}

	public GameObject BuildPreview(PartDescPipe desc, PipeConnectorDesc connectorDesc, Transform parent, Material coolant = null)
	{
		GameObject container = new GameObject();
		container.transform.parent = parent;
		container.transform.position = parent.position;
		container.transform.rotation = parent.rotation;

		// A run of pipe between two fittings that bends upwards, laid out like WaterPipe lays out its nodes.
		Transform from = CreateNode(container.transform, new Vector3(-0.06f, -0.03f, 0f), Quaternion.LookRotation(Vector3.left));
		Transform to = CreateNode(container.transform, new Vector3(0.06f, 0.03f, 0f), Quaternion.LookRotation(Vector3.right));
		// Each end gets a helper node 0.02 inward along its forward. From faces left at
		// (-0.06,-0.03,0), so fromNext lands at (-0.04,-0.03,0). To faces right at (0.06,0.03,0),
		// so toPrev lands at (0.04,0.03,0).
		Transform fromNext = CreateNode(container.transform, from.localPosition - from.localRotation * Vector3.forward * 0.02f, from.localRotation * Quaternion.AngleAxis(180f, Vector3.right));
		Transform toPrev = CreateNode(container.transform, to.localPosition - to.localRotation * Vector3.forward * 0.02f, to.localRotation);

		GameObject pipe = new GameObject();
		pipe.transform.parent = container.transform;
		pipe.transform.localPosition = Vector3.zero;
		pipe.transform.localRotation = Quaternion.identity;
		pipe.transform.localScale = Vector3.one;
		PipeMesh mesh = pipe.AddComponent<PipeMesh>();
		mesh.Init(desc, this, connectorDesc);
		// Node order is start, start helper, end helper, end.
		mesh.SetTransforms(new Transform[] { from, fromNext, toPrev, to });

		if (coolant)
		{
			MeshRenderer renderer = pipe.GetComponent<MeshRenderer>();
			// sharedMaterials hands back an array copy, so it is reassigned after changing slot 0.
			Material[] materials = renderer.sharedMaterials;
			materials[0] = coolant;
			renderer.sharedMaterials = materials;
		}
		return container;
	}

	private static Transform CreateNode(Transform parent, Vector3 localPosition, Quaternion localRotation)
	{
		Transform node = new GameObject().transform;
		node.parent = parent;
		node.localPosition = localPosition;
		node.localRotation = localRotation;
		return node;
	}
}
