/*
 * Maintains a grid of cells over this object's box collider, marks the cells taken by case parts,
 * pipes and child obstacle boxes, and finds pipe routes through the free cells. Awake moves the
 * transform to the box's minimum corner, so a local position divided by NODE_SIZE gives a cell
 * index, and every helper relies on that. UpdateBlocking rebuilds m_nodes and m_dim, and must run
 * before GetPath, FindFirstPoint or CanTravel read them. GetPath snaps both ends to free cells and
 * runs an A* search over 26 neighbours. It then drops middle cells wherever a sampled straight
 * line stays clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PipePathing : MonoBehaviour
{
	public bool m_drawConnections;

	public bool m_drawBlockers;

	public bool m_drawPath;

	public bool m_drawIndividualBlockers = true;

	/// <summary>
	/// Cells indexed [x, y, z] in grid-local space; null until UpdateBlocking runs.
	/// </summary>
	private PathNode[,,] m_nodes;

	/// <summary>
	/// Cell count per axis, set together with m_nodes; every index range check compares against it.
	/// </summary>
	private IntVector3 m_dim;

	/// <summary>
	/// Children captured in Awake; IsPathValid tests pipes against their box colliders.
	/// </summary>
	private Transform[] m_children;

	/// <summary>
	/// Bounds recorded by the BlockOut overloads, keyed by the blocking transform; a later call
	/// with the same key overwrites the entry. The Bounds overload stores world bounds, the
	/// BoxCollider overload grid-local ones.
	/// </summary>
	public Dictionary<Transform, Bounds> m_blockers = new Dictionary<Transform, Bounds>();

	private BoxCollider m_box;

	/// <summary>
	/// Edge length of one cell in local units.
	/// </summary>
	public const float NODE_SIZE = 0.048f;

	/// <summary>
	/// Spacing of line samples in FindFirstPoint and CanTravel, four per cell edge.
	/// </summary>
	private const float NODE_SIZE_SAMPLES = 0.012f;

	private const float CLEARANCE_RADIUS = 0.025f;

	private Vector3 NODE_SIZE_VEC => new Vector3(NODE_SIZE, NODE_SIZE, NODE_SIZE);

	/// <summary>
	/// Re-bases the transform on the box's minimum corner. Children are detached first so that
	/// moving the parent leaves them in place. The transform then moves to the corner, and the box
	/// centre becomes size/2 so the collider keeps its world placement. Last, the children are
	/// reattached. Afterwards local (0,0,0) is the corner of cell (0,0,0).
	/// </summary>
	private void Awake()
	{
		m_box = GetComponent<BoxCollider>();
		// The box only defines the grid volume, so it is kept out of collisions.
		m_box.enabled = false;
		m_children = new Transform[base.transform.childCount];
		for (int i = 0; i < m_children.Length; i++)
		{
			m_children[i] = base.transform.GetChild(i);
		}
		for (int j = 0; j < m_children.Length; j++)
		{
			m_children[j].transform.parent = null;
		}
		base.transform.position = m_box.transform.TransformPoint(m_box.center - m_box.size / 2f);
		base.transform.rotation = m_box.transform.rotation;
		m_box.center = m_box.size / 2f;
		for (int k = 0; k < m_children.Length; k++)
		{
			m_children[k].transform.parent = base.transform;
		}
	}

	/// <summary>
	/// Rebuilds the whole grid: it marks child boxes, blocking components and pipes of the given
	/// case as blocked cells.
	/// </summary>
	public void UpdateBlocking(Case caseC)
	{
		// The case is posed at identity rotation while blocking is computed and is restored at the
		// end.
		Quaternion originalRotation = caseC.transform.rotation;
		caseC.transform.rotation = Quaternion.identity;
		List<ComponentPC> tempParts = new List<ComponentPC>();
		// Each empty misc slot gets a temporary real part so the space that part would fill is
		// blocked too; these parts are destroyed before returning.
		foreach (Slot miscSlot in caseC.miscSlots)
		{
			if (miscSlot.GetComponent() == null)
			{
				tempParts.Add(miscSlot.InstantiatePart(miscSlot.GetPlaceholderPart(), placeholder: false));
			}
		}
		m_dim = new IntVector3(m_box.size / NODE_SIZE);
		m_nodes = new PathNode[m_dim.x, m_dim.y, m_dim.z];
		m_nodes.CreateAll(() => new PathNode());
		for (int i = 0; i < base.transform.childCount; i++)
		{
			BoxCollider childBox = base.transform.GetChild(i).GetComponent<BoxCollider>();
			if (childBox)
			{
				BlockOut(childBox, base.transform.GetChild(i));
			}
		}
		ComponentPC[] caseComponents = caseC.GetComponentsInChildren<ComponentPC>();
		foreach (ComponentPC comp in caseComponents)
		{
			// Placeholders are skipped unless they are one of the temporary parts made above.
			if (!comp.m_isPlaceholder || tempParts.Contains(comp))
			{
				BlockOutComponent(comp);
			}
		}
		WaterPipe[] casePipes = caseC.GetComponentsInChildren<WaterPipe>();
		foreach (WaterPipe p in casePipes)
		{
			ComponentPC parentComponent = p.GetComponentInParent<ComponentPC>();
			// Pipes inside placeholder components are skipped; free-standing pipes and pipes on
			// real parts block.
			if (!parentComponent || !parentComponent.m_isPlaceholder)
			{
				BlockOutPipe(p);
			}
		}
		foreach (ComponentPC tempPart in tempParts)
		{
			UnityEngine.Object.DestroyImmediate(tempPart.gameObject);
		}
		caseC.transform.rotation = originalRotation;
	}

	/// <summary>
	/// Only components flagged m_blocksPipes block. Each power connector's box is moved one box
	/// depth backwards along the connector's forward axis, and every collider in m_colliders is
	/// added as well.
	/// </summary>
	public void BlockOutComponent(ComponentPC comp)
	{
		if (!comp.m_blocksPipes)
		{
			return;
		}
		foreach (PowerConnector powerConnector in comp.powerConnectors)
		{
			BoxCollider connectorBox = powerConnector.GetComponent<BoxCollider>();
			if (connectorBox)
			{
				Bounds bounds = connectorBox.bounds;
				// Shifting min and max by the same vector translates the world bounds by the
				// connector box's scaled depth.
				bounds.min -= powerConnector.transform.forward * connectorBox.size.z * powerConnector.transform.lossyScale.z;
				bounds.max -= powerConnector.transform.forward * connectorBox.size.z * powerConnector.transform.lossyScale.z;
				BlockOut(bounds, comp.transform);
			}
		}
		BoxCollider[] colliders = comp.m_colliders;
		foreach (BoxCollider bc in colliders)
		{
			BlockOut(bc, comp.transform);
		}
	}

	/// <summary>
	/// Clamps a world position, per local axis, to the box centre ± (half size − pipe radius −
	/// 0.01), so a pipe of that radius stays inside with margin; e.g. size.x 0.3 and radius 0.02
	/// allow centre.x ± 0.12.
	/// </summary>
	public Vector3 Constrain(PipeDesc pipeDesc, Vector3 position)
	{
		Vector3 localPos = base.transform.InverseTransformPoint(position);
		float margin = 0.01f;
		Vector3 maxOffset = m_box.size / 2f - new Vector3(pipeDesc.m_radius, pipeDesc.m_radius, pipeDesc.m_radius) - new Vector3(margin, margin, margin);
		localPos.x = Mathf.Clamp(localPos.x, m_box.center.x - maxOffset.x, m_box.center.x + maxOffset.x);
		localPos.y = Mathf.Clamp(localPos.y, m_box.center.y - maxOffset.y, m_box.center.y + maxOffset.y);
		localPos.z = Mathf.Clamp(localPos.z, m_box.center.z - maxOffset.z, m_box.center.z + maxOffset.z);
		return base.transform.TransformPoint(localPos);
	}

	/// <summary>
	/// Walks from origin toward ideal in grid-local space and returns the last sample before the
	/// first blocked or out-of-grid one. The first sample is accepted unconditionally, so origin
	/// comes back when the next sample is already blocked. E.g. a distance of 0.06 gives 5 samples
	/// at t = 0, 0.25, 0.5, 0.75, 1.
	/// </summary>
	public Vector3 FindFirstPoint(PipeDesc pipeDesc, Vector3 ideal, Vector3 origin)
	{
		Vector3 localIdeal = base.transform.InverseTransformPoint(ideal);
		Vector3 localOrigin = base.transform.InverseTransformPoint(origin);
		Vector3 result = localOrigin;
		bool hasPoint = false;
		// At least two samples, so the divisor sampleCount - 1 is never zero.
		float sampleCount = Mathf.Max(2f, Vector3.Distance(localIdeal, localOrigin) / NODE_SIZE_SAMPLES);
		for (int i = 0; (float)i < sampleCount; i++)
		{
			Vector3 samplePos = Vector3.Lerp(localOrigin, localIdeal, (float)i / (sampleCount - 1f));
			if (hasPoint && !IsFreeNode(samplePos))
			{
				break;
			}
			hasPoint = true;
			result = samplePos;
		}
		return base.transform.TransformPoint(result);
	}

	/// <summary>
	/// Valid only if the pipe lies inside the grid box and touches none of the child boxes captured
	/// in Awake; blocked cells are not consulted here.
	/// </summary>
	public bool IsPathValid(WaterPipe pipe)
	{
		if (!pipe.Inside(m_box))
		{
			return false;
		}
		for (int i = 0; i < m_children.Length; i++)
		{
			BoxCollider childBox = m_children[i].GetComponent<BoxCollider>();
			if (childBox && pipe.Touches(childBox))
			{
				return false;
			}
		}
		return true;
	}

	private static Vector3 LOCAL_CLEARANCE_RADIUS_VEC => new Vector3(CLEARANCE_RADIUS, CLEARANCE_RADIUS, CLEARANCE_RADIUS);

	/// <summary>
	/// The clearance applied is 0.025 * 0.2 = 0.005 on each axis; both BlockOut overloads grow
	/// regions by it.
	/// </summary>
	private static Vector3 WORLD_CLEARANCE_RADIUS_VEC => LOCAL_CLEARANCE_RADIUS_VEC * 0.2f;

	/// <summary>
	/// Marks every cell overlapped by world bounds, grown by the clearance, as blocked by comp.
	/// Both corners are clamped into the grid, so bounds outside it still mark the nearest edge
	/// cells.
	/// </summary>
	private void BlockOut(Bounds bounds, Transform comp)
	{
		IntVector3 min = GetNodeClamped(bounds.min - WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3 max = GetNodeClamped(bounds.max + WORLD_CLEARANCE_RADIUS_VEC);
		// The two corner cells go through IntVector3.Bounds before serving as loop limits; after
		// the inverse transform a rotated grid can swap which corner is lower on an axis.
		IntVector3.Bounds(ref min, ref max);
		bool blockerRecorded = false;
		for (int i = min.x; i <= max.x; i++)
		{
			for (int j = min.y; j <= max.y; j++)
			{
				for (int k = min.z; k <= max.z; k++)
				{
					m_nodes[i, j, k].m_blockedBy = comp;
					m_nodes[i, j, k].m_blocked = true;
					if (!blockerRecorded)
					{
						m_blockers[comp] = bounds;
						blockerRecorded = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Blocks cells for a possibly rotated box collider more tightly than its axis-aligned bounds.
	/// The grid-local bounding box of its corners gives the candidate range. Each candidate cell's
	/// centre is then moved half a cell toward the cell holding the collider centre. The cell is
	/// blocked if that point lies within the collider's half extents plus clearance, measured in
	/// the collider's own space.
	/// </summary>
	private void BlockOut(BoxCollider bc, Transform comp)
	{
		Bounds bounds = default(Bounds);
		bounds.SetMinMax(new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), new Vector3(float.MinValue, float.MinValue, float.MinValue));
		Vector3[] worldCorners = bc.GetWorldCorners();
		foreach (Vector3 point in worldCorners)
		{
			bounds.Encapsulate(base.transform.InverseTransformPoint(point));
		}
		// The bounds here are grid-local, hence the local clamp variant.
		IntVector3 min = GetLocalNodeClamped(bounds.min - WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3 max = GetLocalNodeClamped(bounds.max + WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3.Bounds(ref min, ref max);
		bool blockerRecorded = false;
		// The first candidate's cell centre and one-cell steps along each grid axis are expressed
		// in the collider's local space, so the walk below needs only additions.
		Vector3 minNodeLocal = bc.transform.InverseTransformPoint(GetNodePos(min));
		Vector3 stepX = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(1, 0, 0))) - minNodeLocal;
		Vector3 stepY = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(0, 1, 0))) - minNodeLocal;
		Vector3 stepZ = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(0, 0, 1))) - minNodeLocal;
		// Relative to the collider centre, the inside test becomes a plain |offset| < halfExtents
		// check.
		minNodeLocal -= bc.center;
		IntVector3 node = GetNode(bc.transform.TransformPoint(bc.center));
		// The clearance is divided by lossyScale per axis to express it in the collider's unscaled
		// units.
		Vector3 halfExtents = bc.size / 2f + UnityExt.Div(WORLD_CLEARANCE_RADIUS_VEC, bc.transform.lossyScale);
		Vector3 cursor = minNodeLocal;
		for (int i = min.x; i <= max.x; i++)
		{
			Vector3 planeStart = cursor;
			for (int j = min.y; j <= max.y; j++)
			{
				Vector3 rowStart = cursor;
				for (int k = min.z; k <= max.z; k++)
				{
					// Cells before the centre cell move +0.5 step and the rest −0.5, so the tested
					// point is the cell corner nearest the collider and partly overlapped cells
					// still count.
					Vector3 offset = cursor + stepX * ((i < node.x) ? 0.5f : (-0.5f)) + stepY * ((j < node.y) ? 0.5f : (-0.5f)) + stepZ * ((k < node.z) ? 0.5f : (-0.5f));
					if (Mathf.Abs(offset.x) < halfExtents.x && Mathf.Abs(offset.y) < halfExtents.y && Mathf.Abs(offset.z) < halfExtents.z)
					{
						m_nodes[i, j, k].m_blockedBy = comp.transform;
						m_nodes[i, j, k].m_blocked = true;
						if (!blockerRecorded)
						{
							m_blockers[comp] = bounds;
							blockerRecorded = true;
						}
					}
					cursor += stepZ;
				}
				cursor = rowStart;
				cursor += stepY;
			}
			cursor = planeStart;
			cursor += stepX;
		}
	}

	/// <summary>
	/// Blocks cells along each segment between consecutive line points by placing a small box every
	/// half cell. stepCount = max(1, length / 0.024); e.g. a 0.1 segment gives 4 boxes at t = 0,
	/// 0.25, 0.5, 0.75. The next segment's first box covers each segment's end, except at the final
	/// point.
	/// </summary>
	public void BlockOutPipe(WaterPipe pipe)
	{
		Transform[] linePoints = pipe.GetLinePoints();
		for (int i = 0; i < linePoints.Length - 1; i++)
		{
			Vector3 segStart = linePoints[i].position;
			Vector3 segEnd = linePoints[i + 1].position;
			float segLength = Vector3.Distance(segStart, segEnd);
			int stepCount = Mathf.Max(1, (int)(segLength / (NODE_SIZE * 0.5f)));
			for (int j = 0; j < stepCount; j++)
			{
				Vector3 point = Vector3.Lerp(segStart, segEnd, (float)j / (float)stepCount);
				BlockOut(new Bounds(point, WORLD_CLEARANCE_RADIUS_VEC), pipe.transform);
			}
		}
	}

	/// <summary>
	/// Correct only because Awake put the local origin at the grid corner; the result is unclamped
	/// and may be negative or beyond m_dim.
	/// </summary>
	private IntVector3 GetNode(Vector3 worldpos)
	{
		return IntVector3.Floor(base.transform.InverseTransformPoint(worldpos) / NODE_SIZE);
	}

	private IntVector3 GetNodeClamped(Vector3 worldpos)
	{
		return IntVector3.Clamp(GetNode(worldpos), IntVector3.zero, m_dim - IntVector3.one);
	}

	private IntVector3 GetLocalNodeClamped(Vector3 localpos)
	{
		return IntVector3.Clamp(IntVector3.Floor(localpos / NODE_SIZE), IntVector3.zero, m_dim - IntVector3.one);
	}

	/// <summary>
	/// Finds a free cell near a connector by walking from entryPos along dir, one cell per step. At
	/// each step it tries the current cell, then ±1 on each of the two axes other than the main
	/// one. If the walk leaves the grid in its direction of travel, or 1000 steps pass, it falls
	/// back to the clamped entry cell, which may be blocked.
	/// </summary>
	private IntVector3 GetValidNode(Vector3 entryPos, Vector3 dir)
	{
		Vector3 localpos = base.transform.InverseTransformPoint(entryPos);
		dir = base.transform.InverseTransformDirection(dir);
		int mainAxis = UnityExt.MaxDim(dir);
		// Five rows of three offsets: row 0 stays zero for the current cell, and rows 1–4 hold −1
		// and +1 on each side axis. E.g. main axis z gives (0,0,0), (−1,0,0), (1,0,0), (0,−1,0),
		// (0,1,0).
		int[] offsets = new int[15];
		int offsetRow = 1;
		for (int i = 0; i < 3; i++)
		{
			if (i != mainAxis)
			{
				offsets[offsetRow * 3 + i] = -1;
				offsets[(offsetRow + 1) * 3 + i] = 1;
				offsetRow += 2;
			}
		}
		int stepsLeft = 1000;
		while (stepsLeft-- > 0)
		{
			IntVector3 current = IntVector3.Floor(localpos / NODE_SIZE);
			// An axis whose direction component is zero counts as exited on either side.
			if ((dir.x <= 0f && current.x < 0) || (dir.x >= 0f && current.x >= m_dim.x) || (dir.y <= 0f && current.y < 0) || (dir.y >= 0f && current.y >= m_dim.y) || (dir.z <= 0f && current.z < 0) || (dir.z >= 0f && current.z >= m_dim.z))
			{
				return GetNodeClamped(entryPos);
			}
			for (int j = 0; j < 5; j++)
			{
				IntVector3 candidate = current;
				candidate.x += offsets[j * 3];
				candidate.y += offsets[j * 3 + 1];
				candidate.z += offsets[j * 3 + 2];
				if (candidate.x >= 0 && candidate.x < m_dim.x && candidate.y >= 0 && candidate.y < m_dim.y && candidate.z >= 0 && candidate.z < m_dim.z && !Node(candidate).m_blocked)
				{
					return candidate;
				}
			}
			localpos += dir * NODE_SIZE;
			if (stepsLeft < 10)
			{
				Debug.LogWarning("This is taking a long time...?");
			}
		}
		Debug.LogWarning("Walked forever!?");
		return GetNodeClamped(entryPos);
	}

	private Vector3 GetNodePos(int x, int y, int z)
	{
		return base.transform.TransformPoint(GetNodePosLocal(x, y, z));
	}

	/// <summary>
	/// Takes a grid-local position; anything outside the grid counts as not free.
	/// </summary>
	private bool IsFreeNode(Vector3 localPos)
	{
		IntVector3 node = IntVector3.Floor(localPos / NODE_SIZE);
		if (node.x < 0 || node.x >= m_dim.x || node.y < 0 || node.y >= m_dim.y || node.z < 0 || node.z >= m_dim.z)
		{
			return false;
		}
		return !Node(node).m_blocked;
	}

	private Vector3 GetNodePos(IntVector3 v)
	{
		return GetNodePos(v.x, v.y, v.z);
	}

	private Vector3 GetNodePosLocal(int x, int y, int z)
	{
		// Cell centre; e.g. cell (2, 0, 1) maps to (0.12, 0.024, 0.072).
		return new Vector3((float)x, (float)y, (float)z) * NODE_SIZE + NODE_SIZE_VEC / 2f;
	}

	private Vector3 GetNodePosLocal(IntVector3 v)
	{
		return GetNodePosLocal(v.x, v.y, v.z);
	}

	/// <summary>
	/// No bounds check, so callers test indices first.
	/// </summary>
	private PathNode Node(IntVector3 v)
	{
		return m_nodes[v.x, v.y, v.z];
	}

	/// <summary>
	/// Returns world cell centres from start to goal, not the objects' own positions. Ends closer
	/// than 0.096, two cells, short-circuit to the start position alone.
	/// </summary>
	public List<Vector3> GetPath(GameObject from, GameObject to)
	{
		if (Vector3.Distance(from.transform.position, to.transform.position) < 0.096f)
		{
			return new List<Vector3>
			{
				from.transform.position
			};
		}
		List<IntVector3> path = PathFind(from, to);
		int index = 0;
		// While the straight line from a cell to the one two ahead is clear, the middle cell is
		// dropped and the same index is retried, so straight runs collapse to their two ends.
		while (index < path.Count - 2)
		{
			if (CanTravel(path[index], path[index + 2]))
			{
				path.RemoveAt(index + 1);
			}
			else
			{
				index++;
			}
		}
		return path.Select((IntVector3 x) => GetNodePos(x)).ToList();
	}

	/// <summary>
	/// A* search from the free cell found walking backwards along from's forward axis to the
	/// matching cell for to. Open cells are held in two parallel lists. A move costs
	/// offset.magnitude, and the heuristic is the magnitude to the goal. If the goal is never
	/// reached, the returned list holds only the goal cell.
	/// </summary>
	private List<IntVector3> PathFind(GameObject from, GameObject to)
	{
		IntVector3 startNode = GetValidNode(from.transform.position, -from.transform.forward);
		IntVector3 goalNode = GetValidNode(to.transform.position, -to.transform.forward);
		List<IntVector3> openPositions = new List<IntVector3>();
		List<PathNode> openNodes = new List<PathNode>();
		openPositions.Add(startNode);
		openNodes.Add(Node(startNode));
		Node(startNode).m_f = (startNode - goalNode).magnitude;
		// nextBest lets a newly found neighbour whose f beats the expanded cell's f be taken next
		// without scanning the open list.
		int nextBest = -1;
		while (openPositions.Count > 0)
		{
			int currentIndex = nextBest;
			nextBest = -1;
			if (currentIndex == -1)
			{
				float lowestF = float.MaxValue;
				for (int i = 0; i < openNodes.Count; i++)
				{
					PathNode openNode = openNodes[i];
					if (openNode.m_f < lowestF)
					{
						currentIndex = i;
						lowestF = openNode.m_f;
					}
				}
			}
			IntVector3 current = openPositions[currentIndex];
			PathNode currentNode = openNodes[currentIndex];
			openPositions.RemoveAt(currentIndex);
			openNodes.RemoveAt(currentIndex);
			if (current == goalNode)
			{
				break;
			}
			currentNode.m_closed = true;
			float bestF = currentNode.m_f;
			for (int j = -1; j <= 1; j++)
			{
				for (int k = -1; k <= 1; k++)
				{
					for (int l = -1; l <= 1; l++)
					{
						if (j == 0 && k == 0 && l == 0)
						{
							continue;
						}
						IntVector3 offset = new IntVector3(j, k, l);
						IntVector3 neighbour = current + offset;
						if (neighbour.x < 0 || neighbour.x >= m_dim.x || neighbour.y < 0 || neighbour.y >= m_dim.y || neighbour.z < 0 || neighbour.z >= m_dim.z)
						{
							continue;
						}
						PathNode neighbourNode = Node(neighbour);
						if (neighbourNode.m_closed && neighbour != goalNode)
						{
							continue;
						}
						// Blocked cells are never entered.
						if (!neighbourNode.m_active)
						{
							continue;
						}
						float gScore = currentNode.m_g + (float)offset.magnitude;
						float fScore = gScore + (float)(goalNode - neighbour).magnitude;
						// A first discovery always takes the new scores; a rediscovered cell keeps
						// its scores unless the new g is lower.
						if (!neighbourNode.m_found)
						{
							neighbourNode.m_found = true;
							openPositions.Add(neighbour);
							openNodes.Add(neighbourNode);
							if (fScore < bestF)
							{
								bestF = fScore;
								nextBest = openPositions.Count - 1;
							}
						}
						else if (gScore >= neighbourNode.m_g)
						{
							continue;
						}
						neighbourNode.m_from = current;
						neighbourNode.m_g = gScore;
						neighbourNode.m_f = fScore;
					}
				}
			}
		}
		// Follows m_from back from the goal. The start cell is never marked m_found, so the walk
		// also stops there.
		List<IntVector3> path = new List<IntVector3>();
		IntVector3 step = goalNode;
		while (true)
		{
			path.Insert(0, step);
			if (!Node(step).m_found)
			{
				break;
			}
			if (step == startNode)
			{
				break;
			}
			step = Node(step).m_from;
		}
		// Clears the search flags and parents on every cell so the next search on this grid starts
		// with nothing found or closed; blocking is kept.
		for (int x = 0; x < m_dim.x; x++)
		{
			for (int y = 0; y < m_dim.y; y++)
			{
				for (int z = 0; z < m_dim.z; z++)
				{
					m_nodes[x, y, z].m_found = false;
					m_nodes[x, y, z].m_closed = false;
					m_nodes[x, y, z].m_from = new IntVector3(-1, 0, 0);
				}
			}
		}
		return path;
	}

	public bool CanTravel(Vector3 start, Vector3 end)
	{
		return CanTravel(GetNode(start), GetNode(end));
	}

	/// <summary>
	/// Samples the line between cell centres in cell-index units, every 0.012 of an index, i.e.
	/// about 83 samples per cell. E.g. cells two apart give sampleCount 166. Samples outside the
	/// grid are skipped, and any sample in a blocked cell fails.
	/// </summary>
	private bool CanTravel(IntVector3 start, IntVector3 end)
	{
		Vector3 startPoint = start.ToVector3() + Vector3.one * 0.5f;
		Vector3 endPoint = end.ToVector3() + Vector3.one * 0.5f;
		Vector3 delta = endPoint - startPoint;
		int sampleCount = (int)(delta.magnitude / NODE_SIZE_SAMPLES);
		for (float step = 0f; step <= (float)sampleCount; step += 1f)
		{
			// Within a single cell sampleCount is 0, so only t = 0 is tested.
			IntVector3 v = new IntVector3(Vector3.Lerp(startPoint, endPoint, (sampleCount == 0) ? 0f : (step / (float)sampleCount)));
			if (v.x < 0 || v.x >= m_dim.x || v.y < 0 || v.y >= m_dim.y || v.z < 0 || v.z >= m_dim.z)
			{
				continue;
			}
			if (Node(v).m_blocked)
			{
				return false;
			}
		}
		return true;
	}

	internal Vector3 GetCentre()
	{
		return base.transform.TransformPoint(m_box.center);
	}

	/// <summary>
	/// Per-cell state: blocking set by UpdateBlocking, plus A* scores and flags used during one
	/// PathFind call.
	/// </summary>
	private class PathNode
	{
		public bool m_blocked;

		public Transform m_blockedBy;

		public float m_f;

		public float m_g;

		public bool m_closed;

		public bool m_found;

		/// <summary>
		/// (−1, 0, 0) means no parent.
		/// </summary>
		public IntVector3 m_from = new IntVector3(-1, 0, 0);

		public bool m_active => !m_blocked;
	}
}
