/*
 * Holds per-cable look settings that CableMesh reads: the bundle style, the rule for choosing each
 * wire's material, and the material tables that rule indexes. m_materials is indexed by
 * MaterialUse values, including the Sleeve slot used for sleeved bundles. The positional tables
 * are indexed by a pin's column in its row. BuildPreview creates a container under a parent and
 * lays out three sample cables along rising spirals of route points, meshing each with these
 * visuals and attaching start and end plugs.
 */
using System.Linq;

public class CableVisuals : UnityEngine.MonoBehaviour
{
	public CableVisuals.Bundle m_bundle;

	public CableVisuals.MaterialOrder m_order;

	/// <summary>
	/// Indexed by casting a MaterialUse value to int.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.Material[] m_materials;

	public UnityEngine.Material[] m_positionalMaterialsTopRow;

	/// <summary>
	/// Used only for end pins past the first row, and only when non-empty.
	/// </summary>
	public UnityEngine.Material[] m_positionalMaterialsBottomRow;

	/// <summary>
	/// Sleeved draws only a sleeve tube, and PartialSleeved sleeves just the first and last curves.
	/// Tight, Loose and Ribbon differ in how CableMesh places each wire's middle.
	/// </summary>
	public enum Bundle
	{
		Sleeved,
		PartialSleeved,
		Tight,
		Loose,
		Ribbon
	}

	/// <summary>
	/// ByType uses each wire's pin-out type; the other three map the end pin's column onto a
	/// positional table.
	/// </summary>
	public enum MaterialOrder
	{
		ByType,
		PositionLoop,
		PositionFromEnds,
		SharedAcross
	}

	public enum MaterialUse
	{
		Ground,
		Pos12v,
		Pos5v,
		Pos3v,
		PowerOn,
		Neg12v,
		Standby,
		PowerOK,
		Signal,
		DigitalControl,
		HardDrive,
		PowerLED,
		PowerSwitch,
		ResetSwitch,
		CaseSignal,
		Sleeve,
		NotConnected
	}

	public void Validate()
	{}

	public UnityEngine.GameObject BuildPreview(UnityEngine.Transform parent)
	{
		UnityEngine.GameObject container = new UnityEngine.GameObject();
		container.transform.parent = parent;
		container.transform.position = parent.position;
		container.transform.rotation = parent.rotation;

		UnityEngine.GameObject sqDummy = new UnityEngine.GameObject();
		sqDummy.transform.parent = container.transform;
		sqDummy.transform.localPosition = UnityEngine.Vector3.zero;
		sqDummy.transform.localEulerAngles = UnityEngine.Vector3.zero;

		// Feels like I'm building a server and writing layout code.
		System.Collections.Generic.List<CableDesc> descs = new System.Collections.Generic.List<CableDesc>();
		// Three pairings, each taking the first id of its generic group.
		descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[(int)Cable.GenericId.Psu24Pin].First(), Cable.genericIds[(int)Cable.GenericId.MB24Pin].First()));
		descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[(int)Cable.GenericId.Psu6Pin].First(), Cable.genericIds[7].First()));
		descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[(int)Cable.GenericId.Psu8PinCPU].First(), Cable.genericIds[(int)Cable.GenericId.MB8PinCPU].First()));

		for (int n = 0; n < descs.Count; ++n)
		{
			System.Collections.Generic.List<UnityEngine.Transform> points = new System.Collections.Generic.List<UnityEngine.Transform>();

			float height = 0.0f;

			// Twelve points at 30°, 90°, … 690°, about two turns. Each sits 0.15 out along its own
			// right and 0.003 above the previous one, and each cable is shifted 0.045 along the
			// parent's right.
			for (float d = 30.0f; d <= 690; d += 60)
			{
				UnityEngine.GameObject point = new UnityEngine.GameObject();
				point.transform.parent = sqDummy.transform;
				point.transform.eulerAngles = new UnityEngine.Vector3(0.0f, -d, 0.0f);
				point.transform.position = parent.position + point.transform.right * 0.15f + point.transform.up * height + parent.transform.right * (n * 0.15f * 0.3f);
				height += 0.003f;
				points.Add(point.transform);
			}

			// The first point is turned 180° about Y before the mesh is built from these points.
			points[0].Rotate(new UnityEngine.Vector3(0, 180.0f, 0));

			CableDesc desc = descs[n];

			UnityEngine.GameObject meshRoot = new UnityEngine.GameObject();
			meshRoot.transform.parent = container.transform;
			meshRoot.transform.localPosition = UnityEngine.Vector3.zero;
			meshRoot.transform.localEulerAngles = UnityEngine.Vector3.zero;
			CableMesh mesh = meshRoot.AddComponent<CableMesh>();
			// Built with a start plug, using the description's own rigidities.
			mesh.Init(desc, this, points.ToArray(), true, desc.m_startRigidity, desc.m_endRigidity);

			Plug start = UnityEngine.Object.Instantiate(desc.m_start, points[0]);

			if (start)
			{
				// Each instantiated plug's local scale is multiplied by 0.2.
				start.transform.localScale *= 0.2f;
			}

			Plug end = UnityEngine.Object.Instantiate(desc.m_end, points[points.Count - 1]);

			if (end)
			{
				end.transform.localScale *= 0.2f;
			}
		}

		return container;
	}
}
