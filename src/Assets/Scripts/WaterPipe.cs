/*
 * Builds and edits a water pipe between two WaterConnectors inside a Case. The pipe is an ordered
 * array of node Transforms: the first and last entries are the connector transforms, and the ones
 * in between are GameObjects this pipe creates. Each change to that array is pushed to a PipeMesh
 * through SetTransforms, and collision checks run against the BoxColliders under the pipe. Create
 * and SetFromTo lay out four nodes, CreateNonIntersectingPath reroutes them through the case's
 * PipePathing, and the editing methods pick, insert, remove and simplify inner nodes. Save and
 * Load round-trip node positions in case-local space, and CurrentBlockers reports what the pipe
 * overlaps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WaterPipe : MonoBehaviour, ISelectable, IBlocker
{
	/// <summary>
	/// Index 0 is m_from's transform and the last index is m_to's; inner nodes are parented to this
	/// pipe's parent, not to the pipe. Empty until SetFromTo runs.
	/// </summary>
	Transform[] m_nodes = new Transform[0];
	PartDescPipe m_pipePartDesc;
	/// <summary>
	/// Only the id is kept, since Save writes ids rather than descriptors.
	/// </summary>
	string m_connectorDescId;
	PipeDesc m_pipeDesc;
	PipeConnectorDesc m_connectorDesc;
	PipeMesh m_mesh;

	cakeslice.CustomOutline m_outline;

	public WaterConnector m_from { get; private set; }
	public WaterConnector m_to { get; private set; }

	/// <summary>
	/// Automatic routing runs only when a Case is passed; with a null case the pipe keeps the
	/// four-node layout from SetFromTo.
	/// </summary>
	public static WaterPipe Create(Case caseC, Transform parent, WaterConnector from, WaterConnector to, PartDesc pipeDesc, PartDesc connectorDesc)
	{
		var newPipeGO = new GameObject();
		newPipeGO.transform.parent = parent;
		newPipeGO.gameObject.layer = 21;
		var waterPipe = newPipeGO.AddComponent<WaterPipe>();
		waterPipe.SetFromTo(from, to, pipeDesc, connectorDesc);

		if (caseC)
		{
			waterPipe.CreateNonIntersectingPath();
		}
		return waterPipe;
	}

	/// <summary>
	/// Registers this pipe on both connectors and lays out four nodes: from connector, a point
	/// behind it, a point behind the to connector, to connector. The Case is looked up from the
	/// from connector and may be absent, in which case extension snapping is skipped.
	/// </summary>
	public void SetFromTo(WaterConnector from, WaterConnector to, PartDesc pipeDesc, PartDesc connectorDesc)
	{
		Case caseC = from.GetComponentInParent<Case>();

		m_from = from;
		m_to = to;
		m_from.SetConnected(this);
		m_to.SetConnected(this);
		m_pipePartDesc = pipeDesc as PartDescPipe;
		m_connectorDescId = connectorDesc.m_id;
		m_pipeDesc = PartsDatabase.GetPrefab(pipeDesc).GetComponent<PipeDesc>();
		m_connectorDesc = PartsDatabase.GetPrefab(connectorDesc).GetComponent<PipeConnectorDesc>();
		name = from.GetComponentInParent<ComponentPC>().name + "->" + to.GetComponentInParent<ComponentPC>().name;

		m_nodes = new Transform[4];

		int idx = 0;
		m_nodes[idx] = m_from.transform;
		++idx;
		m_nodes[idx] = new GameObject().transform;
		m_nodes[idx].transform.parent = transform.parent;
		m_nodes[idx].transform.rotation = m_from.transform.rotation;
		// Node 1 faces the opposite way to the from connector; node 2 keeps the to connector's
		// rotation unchanged.
		m_nodes[idx].transform.Rotate(Vector3.right, 180f, Space.Self);
		// Steps back along the connector's forward axis by 0.02 plus its extension; an extension
		// of 0.03 puts the node 0.05 behind the connector.
		m_nodes[idx].transform.position = m_from.transform.position - m_from.transform.forward * (0.020000001f + m_from.m_extension);
		if (caseC && m_from.m_extension > 0)
		{
			// With an extension, the pathing system picks the position from the pipe desc, the
			// extended point and the point 0.02 out.
			m_nodes[idx].transform.position = caseC.m_pipePathing.FindFirstPoint(m_pipeDesc, m_nodes[idx].transform.position, m_from.transform.position - m_from.transform.forward * 0.020000001f);
		}

		++idx;
		m_nodes[idx] = new GameObject().transform;
		m_nodes[idx].transform.parent = transform.parent;
		m_nodes[idx].transform.rotation = m_to.transform.rotation;
		m_nodes[idx].transform.position = m_to.transform.position - m_to.transform.forward * (0.020000001f + m_to.m_extension);
		if (caseC && m_to.m_extension > 0)
		{
			m_nodes[idx].transform.position = caseC.m_pipePathing.FindFirstPoint(m_pipeDesc, m_nodes[idx].transform.position, m_to.transform.position - m_to.transform.forward * 0.020000001f);
		}

		++idx;
		m_nodes[idx] = m_to.transform;

		// Builds the mesh from the fresh nodes, replacing any earlier PipeMesh and outline.
		UpdateMesh();
	}

	/// <summary>
	/// Resolves the from connector in the case and removes its component's default pipes before
	/// building the saved pipe. The pipe is parented to the component when it includes pipes,
	/// otherwise to the case, and the new GameObject is discarded if Load fails. A missing from
	/// connector is skipped without a log.
	/// </summary>
	public static void CreateFromSave(Case caseC, WaterPipeSave save)
	{
		WaterConnector from = save.m_from.GetInCase(caseC);
		if (from != null)
		{
			ComponentPC pc = from.GetComponentInParent<ComponentPC>();
			if (pc != null)
			{
				pc.DestroyDefaultPipes();

				if (save.m_from.GetInCase(caseC) != null && save.m_to.GetInCase(caseC) != null)
				{
					var newPipeGO = new GameObject();
					newPipeGO.transform.parent = (pc.m_includesPipes) ? pc.transform : caseC.transform;
					var waterPipe = newPipeGO.AddComponent<WaterPipe>();
					if (!waterPipe.Load(caseC, save))
					{
						Destroy(newPipeGO);
					}
				}
			}
			else
			{
				Debug.LogError("Error - Pipe could not be connected because one of the ends was not found.", caseC);
			}
		}
	}

	/// <summary>
	/// Wires the ends on first use, then swaps every inner node for nodes at the saved points.
	/// Saved points include both connectors (Save writes all nodes), so the first and last become
	/// the connector transforms again. Returns false when the save has no points or an end is
	/// missing.
	/// </summary>
	public bool Load(Case caseC, WaterPipeSave save)
	{
		bool success = false;

		if (m_from == null)
		{
			SetFromTo(save.m_from.GetInCase(caseC), save.m_to.GetInCase(caseC), PartsDatabase.GetDesc(save.m_pipeDesc, null), PartsDatabase.GetDesc(save.m_pipeConnectorDesc, null));
		}
		if (save.m_points != null && m_from != null && m_to != null)
		{
			int i = 1;
			for (; i < m_nodes.Length - 1; ++i)
			{
				Destroy(m_nodes[i].gameObject);
			}
			// Points are stored relative to the case, so converting through its current transform
			// puts the pipe where the case is now.
			Vector3[] points = save.m_points.Select(x => caseC.transform.TransformPoint(x.GetPos())).ToArray();
			Transform[] subTransforms = new Transform[points.Length];
			subTransforms[0] = m_from.transform;
			subTransforms[points.Length - 1] = m_to.transform;
			for (int j = 1; j < subTransforms.Length - 1; ++j)
			{
				subTransforms[j] = CreateNode(points[j]);
			}
			m_nodes = subTransforms;
			m_mesh.SetTransforms(m_nodes);
			success = true;
		}
		return success;
	}

	public WaterPipeSave Save(Case caseC)
	{
		WaterPipeSave save = new WaterPipeSave();

		save.m_from = new WaterPipeSave.ConnectorId(caseC, m_from);
		save.m_to = new WaterPipeSave.ConnectorId(caseC, m_to);

		save.m_pipeDesc = m_pipePartDesc.m_id;
		save.m_pipeConnectorDesc = m_connectorDescId;

		// Every node, connectors included, is saved relative to the case.
		save.m_points = m_nodes.Select(x => new WaterPipeSave.Node(caseC, x)).ToArray();

		return save;
	}

	/// <summary>
	/// Takes the first free connector on `from` (First throws if none is free) and the nearest free
	/// connector on `to` by straight-line distance. toConnector stays null when every connector on
	/// `to` is connected.
	/// </summary>
	public static WaterPipe Connect(ComponentPC from, ComponentPC to, PartDesc pipeDesc, PartDesc connectorDesc)
	{
		WaterConnector fromConnector = from.waterConnectors.First(x => !x.IsConnected());
		WaterConnector toConnector = null;

		float min = float.MaxValue;
		foreach (var connector in to.waterConnectors)
		{
			if (connector.IsConnected())
			{
				continue;
			}

			float dist = Vector3.Distance(connector.transform.position, fromConnector.transform.position);
			if (dist < min)
			{
				min = dist;
				toConnector = connector;
			}
		}

		Case caseC = from.GetComponentInParent<Case>();
		WaterPipe ret = Create(caseC, caseC.transform, fromConnector, toConnector, pipeDesc, connectorDesc);

		return ret;
	}

	public Transform[] GetLinePoints()
	{
		// Returns the mesh's sub-transform array rather than m_nodes.
		return m_mesh.m_subTransforms;
	}

	public void SetHighlighted(bool highlighted)
	{
	}

	/// <summary>
	/// Colour defaults to REMOVABLE; when blocking state is requested and the to-end component's
	/// loop is full, the reservoir shows as blocking and the pipe switches to NOT_REMOVABLE.
	/// </summary>
	public void SetSelected(bool selected, bool showBlockingState)
	{
		int colour = cakeslice.CustomOutline.REMOVABLE;
		if (showBlockingState)
		{
			ComponentPC comp = m_to.GetComponentInParent<ComponentPC>();
			if (comp.m_loop != null && comp.m_loop.IsFull())
			{
				comp.m_loop.GetReservoir().ShowBlocking(selected);
				colour = cakeslice.CustomOutline.NOT_REMOVABLE;
			}
		}
		SetOutline(selected, colour);
	}

	// Given a pipe List P and a component C the following conditions should not occur. We should be able to move the component without fixing pipes
	// 1) A pipe intersects another pipe (that is connected to the same component as it) or itself
	// 2) A pipe partially intersects any component
	// 3) A pipe intersects the interior or reservoir of case

	public IEnumerable<IBlocker> CurrentBlockers(Case caseC, IEnumerable<ComponentPC> caseComponents, IEnumerable<WaterPipe> waterPipes)
	{
		// An iterator: nothing is tested until the caller enumerates, and it yields the case for
		// an invalid path, the Slot of each touched component, then each touched pipe whose from
		// component is not a placeholder.
		if (!caseC.m_pipePathing.IsPathValid(this))
		{
			yield return caseC;
		}
		foreach (var comp in caseComponents)
		{
			if (Touches(comp))
			{
				yield return comp.GetComponentInParent<Slot>();
			}
		}
		foreach (var pipe in waterPipes)
		{
			if (pipe.m_from.GetComponentInParent<ComponentPC>().m_isPlaceholder)
			{
				continue;
			}
			if (Touches(pipe))
			{
				yield return pipe;
			}
		}
	}

	public void ShowBlocking(bool state)
	{
		SetOutline(state, cakeslice.CustomOutline.BLOCKING);
	}

	/// <summary>
	/// Needs m_mesh and m_outline from UpdateMesh; connector renderers get an outline added on
	/// first use.
	/// </summary>
	public void SetOutline(bool on, int colour)
	{
		m_outline.enabled = on;
		m_outline.color = colour;

		foreach (var connector in m_mesh.GetConnectors())
		{
			foreach (var rend in connector.GetComponentsInChildren<MeshRenderer>())
			{
				var outline = rend.gameObject.GetOrAddComponent<cakeslice.CustomOutline>();
				outline.enabled = on;
				outline.color = colour;
			}
		}
	}

	public bool IsRigid()
	{
		return m_pipePartDesc.m_pipeType == PartDescPipe.PipeType.Rigid;
	}

	public PipeDesc GetPipeDesc()
	{
		return m_pipeDesc;
	}

	public float GetRadius()
	{
		return m_pipeDesc.m_radius;
	}

	/// <summary>
	/// Inner nodes live under the pipe's parent, so they would outlive the pipe if not destroyed
	/// here; the connector transforms at both ends are kept and only released.
	/// </summary>
	void OnDestroy()
	{
		if (m_from != null && m_to != null)
		{
			m_from.SetConnected(null);
			m_to.SetConnected(null);
			for (int i = 1; i < m_nodes.Length - 1; ++i)
			{
				Destroy(m_nodes[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Tests every pair of BoxColliders under the two pipes at their current poses and stops at the
	/// first overlap, so cost grows with the product of their counts.
	/// </summary>
	public bool Touches(WaterPipe other)
	{
		//don't have to include the first and last because they only touch each other in this case
		BoxCollider[] thisColliders = GetComponentsInChildren<BoxCollider>();
		BoxCollider[] otherColliders = other.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider bc in thisColliders)
		{
			foreach (BoxCollider bc2 in otherColliders)
			{
				if (Physics.ComputePenetration(bc, bc.transform.position, bc.transform.rotation, bc2, bc2.transform.position, bc2.transform.rotation, out Vector3 dir, out float dist))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Flexible pipes always report false. Each segment's first collider is tested only against
	/// colliders at least two segments later, skipping neighbours that share a joint, and the last
	/// entry is never tested; with 5 colliders the pairs are (0,2), (0,3) and (1,3).
	/// </summary>
	public bool TouchesSelf()
	{
		if (!IsRigid())
		{
			return false;
		}
		List<BoxCollider> colliders = m_mesh.GetFirstColliderOfEachSegment();
		for (int i = 0; i < (colliders.Count - 1); ++i)
		{
			BoxCollider bc = colliders[i];
			for (int j = i + 2; j < (colliders.Count - 1); ++j)
			{
				BoxCollider bc2 = colliders[j];
				if (Physics.ComputePenetration(bc, bc.transform.position, bc.transform.rotation, bc2, bc2.transform.position, bc2.transform.rotation, out Vector3 dir, out float dist))
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool Touches(ComponentPC comp)
	{
		// Components with m_blocksPipes off never block a pipe.
		if (!comp.m_blocksPipes)
		{
			return false;
		}
		foreach (BoxCollider bcComp in comp.m_colliders)
		{
			if (Touches(bcComp))
			{
				return true;
			}
		}
		return false;
	}

	public bool Touches(BoxCollider bc)
	{
		return GetTouchingSegment(bc) != -1;
	}

	/// <summary>
	/// Skips as many colliders at each end as the mesh reports sub-transforms in the first and last
	/// segments, so parts near the connectors never count. With 20 colliders, 3 first and 4 last,
	/// indices 3 to 15 are tested. Returns the first overlapping index, or -1 for none or a null
	/// box.
	/// </summary>
	int GetTouchingSegment(BoxCollider bc)
	{
		BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
		int ret = -1;
		if (bc)
		{
			int firstIdx = m_mesh.GetNumSubTransformsInFirstSegment();
			int lastIdx = colliders.Length - m_mesh.GetNumSubTransformsInLastSegment();
			for (int i = firstIdx; i < lastIdx; ++i)
			{
				BoxCollider b = colliders[i];
				if (Physics.ComputePenetration(bc, bc.transform.position, bc.transform.rotation, b, b.transform.position, b.transform.rotation, out Vector3 dir, out float dist))
				{
					ret = i;
					break;
				}
			}
		}
		return ret;
	}

	public bool Inside(BoxCollider bc)
	{
		if (bc)
		{
			float eps = 0.01f;
			// Shrinks the box by the pipe radius and adds a 0.01 tolerance; a 0.4 box with radius
			// 0.05 gives a half-size of 0.2 - 0.05 + 0.01 = 0.16. A null box returns true.
			Vector3 halfSize = (bc.size / 2) - new Vector3(m_pipeDesc.m_radius, m_pipeDesc.m_radius, m_pipeDesc.m_radius) + new Vector3(eps, eps, eps);

			foreach (Transform t in m_mesh.m_subTransforms)
			{
				// Points are compared in the box's local space, offset by its center.
				Vector3 t2 = bc.transform.InverseTransformPoint(t.position);
				Vector3 t3 = t2 - bc.center;
				if (t3.x < -halfSize.x || t3.x > halfSize.x ||
					t3.y < -halfSize.y || t3.y > halfSize.y ||
					t3.z < -halfSize.z || t3.z > halfSize.z)
				{
					return false;
				}
			}
		}
		return true;
	}

	void UpdateMesh()
	{
		// Destroy is deferred to the end of the frame, so the old components still exist alongside
		// the new ones until then.
		if (m_mesh)
		{
			Destroy(m_mesh);
			Destroy(m_outline);
		}
		m_mesh = gameObject.AddComponent<PipeMesh>();
		// m_mesh sits on this GameObject, so these reset the pipe's own pose relative to its
		// parent.
		m_mesh.transform.localPosition = Vector3.zero;
		m_mesh.transform.localRotation = Quaternion.identity;
		m_mesh.transform.localScale = Vector3.one;
		m_mesh.Init(m_pipePartDesc, m_pipeDesc, m_connectorDesc);
		m_mesh.SetTransforms(m_nodes);
		m_outline = gameObject.AddComponent<cakeslice.CustomOutline>();
		m_outline.enabled = false;
	}

	/// <summary>
	/// Returns an existing inner node under the ray or inserts one at the hit point, setting
	/// newNode only for an insert. Returns null on a miss, and also when the hit is near an end
	/// node that cannot be selected.
	/// </summary>
	public Transform AddNode(Camera cam, Ray ray, out bool newNode)
	{
		newNode = false;
		Transform node;
		Vector3 newPoint;
		int insertIndex;
		if (GetNodeOrNewNode(cam, ray, out node, out newPoint, out insertIndex))
		{
			if (node)
			{
				return node;
			}
			else if (insertIndex >= 0)
			{
				newNode = true;
				return InsertNode(insertIndex, newPoint);
			}
		}
		return null;
	}

	/// <summary>
	/// newNode is set whenever no existing node was picked, including hits near a non-selectable
	/// end node.
	/// </summary>
	public bool PreviewAddNode(Camera cam, Ray ray, out Vector3 insertPos, out bool newNode)
	{
		newNode = false;
		Transform node;
		int insertIndex;
		if (GetNodeOrNewNode(cam, ray, out node, out insertPos, out insertIndex))
		{
			if (node != null)
			{
				insertPos = node.position;
			}
			else
			{
				newNode = true;
			}
			return true;
		}
		return false;
	}

	public bool PreviewRemoveNode(Camera cam, Ray ray, out Vector3 insertPos)
	{
		Transform node;
		int insertIndex;
		// Succeeds only when an existing inner node is under the ray.
		if (GetNodeOrNewNode(cam, ray, out node, out insertPos, out insertIndex) && node != null)
		{
			insertPos = node.position;
			return true;
		}
		return false;
	}

	/// <summary>
	/// For each segment from node 1 onward, builds a plane through the segment facing the camera,
	/// raycasts it and keeps the closest hit that lies strictly within the segment's length and
	/// within two radii sideways. A hit within 0.02 of an end selects that node, but nodes 0, 1,
	/// Length-2 and Length-1 are never returned; otherwise insertIndex is i+1. With segment length
	/// 0.3, testPos 0.29 selects node i+1 and testPos 0.15 inserts.
	/// </summary>
	private bool GetNodeOrNewNode(Camera cam, Ray ray, out Transform selectedNode, out Vector3 insertPos, out int insertIndex)
	{
		float minDist = float.MaxValue;
		selectedNode = null;
		insertPos = Vector3.zero;
		insertIndex = -1;

		for (int i = 1; i < m_nodes.Length - 1; ++i)
		{
			Vector3 dir = m_nodes[i + 1].transform.position - m_nodes[i].transform.position;

			Vector3 camPlaneDir = Vector3.Cross(cam.transform.right, dir);
			Vector3 planeNormal = camPlaneDir.normalized;
			// Flipped so the plane normal points along the camera's forward direction.
			if (Vector3.Dot(cam.transform.forward, planeNormal) < 0)
			{
				planeNormal = -planeNormal;
			}

			var plane = new Plane(planeNormal, m_nodes[i].position);
			float dist;
			if (plane.Raycast(ray, out dist))
			{
				if (dist < minDist)
				{
					Vector3 planePoint = ray.origin + ray.direction * dist;
					float segmentLength = dir.magnitude;
					dir /= segmentLength;

					Vector3 projectedPoint = planePoint - m_nodes[i].transform.position;
					float testPos = Vector3.Dot(dir, projectedPoint);
					if (testPos > 0 && testPos < segmentLength)
					{
						// Measures sideways distance across the segment as seen from the camera.
						Vector3 crossDir = Vector3.Cross(cam.transform.forward, dir).normalized;
						if (Mathf.Abs(Vector3.Dot(crossDir, projectedPoint)) < m_pipeDesc.m_radius * 2)
						{
							minDist = dist;

							if (testPos < 0.020000001f)
							{
								selectedNode = (i > 1 && i < m_nodes.Length - 2) ? m_nodes[i] : null;
								insertIndex = -1;
							}
							else if (testPos > (segmentLength - 0.020000001f))
							{
								selectedNode = (i + 1 < m_nodes.Length - 2) ? m_nodes[i + 1] : null;
								insertIndex = -1;
							}
							else
							{
								selectedNode = null;
								insertIndex = i + 1;
								insertPos = m_nodes[i].transform.position + (dir * testPos);
							}
						}
					}
				}
			}
		}
		return minDist < float.MaxValue;
	}

	/// <summary>
	/// Entries stay null at an end of the pipe or when the node is not found.
	/// </summary>
	public Transform[] GetPrevNext(Transform node)
	{
		Transform[] ret = new Transform[2];
		for (int i = 0; i < m_nodes.Length; ++i)
		{
			if (m_nodes[i] == node)
			{
				if (i > 0)
				{
					ret[0] = m_nodes[i - 1];
				}
				if (i < m_nodes.Length - 1)
				{
					ret[1] = m_nodes[i + 1];
				}
				break;
			}
		}
		return ret;
	}

	private Transform InsertNode(int i, Vector3 point)
	{
		var newNode = CreateNode(point);
		var nodes = new List<Transform>(m_nodes);
		nodes.Insert(i, newNode);
		m_nodes = nodes.ToArray();
		m_mesh.SetTransforms(m_nodes);
		return newNode;
	}

	/// <summary>
	/// Parented like the nodes from SetFromTo, so OnDestroy and Load must destroy them.
	/// </summary>
	private Transform CreateNode(Vector3 point)
	{
		var newNode = new GameObject().transform;
		newNode.transform.parent = transform.parent;
		newNode.transform.position = point;
		return newNode;
	}

	public void RemoveNode(Transform t)
	{
		// Only drops t from the array and rebuilds the mesh; the GameObject itself is not
		// destroyed here.
		m_nodes = m_nodes.Where(x => x != t).ToArray();
		m_mesh.SetTransforms(m_nodes);
	}

	/// <summary>
	/// Called after a node is dragged; t must be an inner node so both neighbours exist. A node
	/// within 0.01 of a neighbour is removed; otherwise the inner positions are simplified and
	/// reapplied only if a nearly straight point was dropped.
	/// </summary>
	public void FinishEdit(Transform t)
	{
		int idx = System.Array.IndexOf(m_nodes, t);

		if (Vector3.Distance(m_nodes[idx].transform.position, m_nodes[idx - 1].transform.position) < 0.010000001f ||
			Vector3.Distance(m_nodes[idx].transform.position, m_nodes[idx + 1].transform.position) < 0.010000001f)
		{
			RemoveNode(t);
			return;
		}

		List<Vector3> path = m_nodes.Select(x => x.position).ToList();
		path.RemoveAt(0);
		path.RemoveAt(path.Count - 1);
		if (SimplifyPath(path))
		{
			SetTransforms(path);
		}
	}

	/// <summary>
	/// Requires the four-node layout from SetFromTo and a Case parent. Node 1 takes the from
	/// connector's rotation only while the path is requested and then gets its own back; node 2 is
	/// set to the to connector's rotation. An empty path leaves the nodes as they are.
	/// </summary>
	public void CreateNonIntersectingPath()
	{
		Case caseC = GetComponentInParent<Case>();
		PipePathing pipePathing = caseC.m_pipePathing;

		Quaternion initialRot = m_nodes[1].rotation;
		m_nodes[1].rotation = m_nodes[0].rotation;
		m_nodes[2].rotation = m_nodes[3].rotation;
		List<Vector3> path = pipePathing.GetPath(m_nodes[1].gameObject, m_nodes[2].gameObject);
		m_nodes[1].rotation = initialRot;

		SimplifyPath(path);

		if (path.Count > 0)
		{
			SetTransforms(path);
		}
		if (m_pipePartDesc.m_pipeType == PartDescPipe.PipeType.Flexible)
		{
			// Flexible pipes then get extra nodes wherever their curves would pass through blocked
			// space.
			ConformFlexiblePipeToCollision(pipePathing);
		}
	}

	/// <summary>
	/// Removes the middle of any three nearly collinear points and stays at the same index, so
	/// whole runs collapse; (0,0,0),(1,0,0),(2,0,0),(2,1,0) becomes (0,0,0),(2,0,0),(2,1,0).
	/// </summary>
	private bool SimplifyPath(List<Vector3> path)
	{
		bool modified = false;
		for (int i = 0; i < path.Count - 2;)
		{
			Vector3 d1 = (path[i + 1] - path[i]).normalized;
			Vector3 d2 = (path[i + 2] - path[i + 1]).normalized;
			if (Vector3.Dot(d1, d2) > 0.9999f)
			{
				path.RemoveAt(i + 1);
				modified = true;
			}
			else
			{
				++i;
			}
		}
		return modified;
	}

	private void ConformFlexiblePipeToCollision(PipePathing pp)
	{
		PipeMesh.ConformTransforms(false, m_nodes);

		// Caps growth at ten times the starting count; 6 nodes stop at 60. m_nodes grows inside
		// the loop, so an inserted node's segment is checked on the next pass.
		int maxSubTransforms = m_nodes.Length * 10;

		//sub transforms[0] and [final] are the connectors
		for (int i = 1; i < m_nodes.Length - 2; ++i)
		{
			if (GetCollisionPoint(pp, i, out Vector3 safePoint))
			{
				InsertNode(i + 1, safePoint);
				PipeMesh.ConformTransforms(false, m_nodes);
				if (m_nodes.Length == maxSubTransforms)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Segments shorter than 0.192 are not checked. The segment's Bezier is sampled at i/mult and
	/// each step is tested with CanTravel; the point before the first blocked step is returned.
	/// With numPoints 5 and mult 5 the samples are t = 0.2, 0.4, 0.6, 0.8.
	/// </summary>
	private bool GetCollisionPoint(PipePathing pipes, int segment, out Vector3 lastGoodPoint)
	{
		if (Vector3.Distance(m_nodes[segment].position, m_nodes[segment + 1].position) < 0.192f)
		{
			lastGoodPoint = Vector3.zero;
			return false;
		}

		BezierCurve bc = PipeMesh.GetBezierForTransforms(m_nodes[segment], m_nodes[segment + 1], segment == 0, segment == (m_nodes.Length - 2));
		int numPoints = PipeMesh.GetPointsForBezier(bc);
		int mult = (segment == (m_nodes.Length - 2)) ? numPoints - 1 : numPoints;

		Vector3 prevPoint = bc.At(1.0f / mult);
		for (int i = 2; i < numPoints; ++i)
		{
			Vector3 curPoint = bc.At(i / (float)mult);
			if (!pipes.CanTravel(prevPoint, curPoint))
			{
				lastGoodPoint = prevPoint;
				return true;
			}
			prevPoint = curPoint;
		}
		lastGoodPoint = Vector3.zero;
		return false;
	}

	//Assumes that the end nodes are the final ends of the pipe, and they have not been moved
	private void SetTransforms(List<Vector3> path)
	{
		// Rebuilds the array as the kept ends plus new nodes at each path point. offset 4 keeps a
		// connector and its neighbour at each end, and a neighbour within 0.04 of the path's end
		// point is dropped instead. With 4 nodes and 3 distant points the result is connector,
		// node 1, p0, p1, p2, node 2, connector.
		int firstIdx = 0;
		int lastIdx = path.Count;
		int offset = 4;
		int s = 1;
		int e = m_nodes.Length - 2;

		//check to see if new nodes are similar to existing nodes, if so, remove spaces that will cause problems when re-curving
		if (Vector3.Distance(path[firstIdx], m_nodes[s].transform.position) < 0.040000003f)
		{
			s--;
			offset--;
		}
		if (Vector3.Distance(path[lastIdx - 1], m_nodes[e].transform.position) < 0.040000003f)
		{
			e++;
			offset--;
		}

		//we could reuse nodes that already exist, but it's easier if we create new Transforms to replace everything, and then destroy the existing ones

		//create a list for where each path element should begin (allow room for multiple components per item if necessary)
		var subTransforms = new Transform[path.Count + offset];

		//add the start of the path
		for (int i = 0; i <= s; ++i)
		{
			subTransforms[i] = m_nodes[i].transform;
		}

		//add the end of the path
		for (int i = e; i < m_nodes.Length; ++i)
		{
			subTransforms[i + subTransforms.Length - m_nodes.Length] = m_nodes[i].transform;
		}

		//the other connector
		subTransforms[subTransforms.Length - 1] = m_to.transform;

		//add the path
		for (int i = firstIdx; i < lastIdx; ++i)
		{
			subTransforms[i + (s + 1) - firstIdx] = CreateNode(path[i]);
		}

		//Correct the positions of the first and last pipe nodes
		subTransforms[1].transform.position = m_from.transform.position + m_from.transform.forward * Vector3.Dot(subTransforms[1].transform.position - m_from.transform.position, m_from.transform.forward);
		subTransforms[subTransforms.Length - 2].transform.position = m_to.transform.position + m_to.transform.forward * Vector3.Dot(subTransforms[subTransforms.Length - 2].transform.position - m_to.transform.position, m_to.transform.forward);

		m_nodes = subTransforms;
		m_mesh.SetTransforms(m_nodes);
	}

	/// <summary>
	/// Uses the base node at index for rigid pipes or index+idofs for flexible ones, then moves its
	/// position so the component along dir equals layer; with dir up, layer 0.5 and the base at y
	/// 0.2, the new y is 0.5. Flexible pipes also shift along lineDir by 0.04 × |dot(lineDir,
	/// forward)| × idofs, and the node goes after the base when idofs is positive.
	/// </summary>
	private Transform CreateExtraNode(int index, int idofs, float layer, Vector3 dir, Vector3 lineDir)
	{
		int controlIDX = (m_pipePartDesc.m_pipeType == PartDescPipe.PipeType.Rigid) ? 0 : idofs;
		int idx = index + controlIDX;
		Transform prev = m_nodes[idx];
		Vector3 newPos = prev.transform.position;
		newPos += dir * (layer - Vector3.Dot(newPos, dir));

		if (m_pipePartDesc.m_pipeType == PartDescPipe.PipeType.Flexible)
		{
			newPos += lineDir * (0.040000003f * Mathf.Abs(Vector3.Dot(lineDir, prev.transform.forward)) * idofs);
		}
		return InsertNode(idx + ((idofs > 0) ? 1 : 0), newPos);
	}

	public bool IsBlocking(Slot checkingFor)
	{
		// Every slot is treated as blocked by a pipe.
		return true;
	}

	/// <summary>
	/// Called from the from component, fills min to max directly; from the other end the range is
	/// mirrored against capacity, so capacity 10 with 2 to 5 becomes 5 to 8.
	/// </summary>
	public void SetFull(ComponentPC comp, float min, float max)
	{
		WaterComponent wc = GetComponent<WaterComponent>();
		if (comp == m_from.GetComponentInParent<ComponentPC>())
		{
			wc.SetFull(min, max, true);
		}
		else
		{
			wc.SetFull(wc.m_capacity - max, wc.m_capacity - min, false);
		}
	}
}
