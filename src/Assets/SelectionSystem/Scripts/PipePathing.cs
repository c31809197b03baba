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

	private PathNode[,,] m_nodes;

	private IntVector3 m_dim;

	private Transform[] m_children;

	public Dictionary<Transform, Bounds> m_blockers = new Dictionary<Transform, Bounds>();

	private BoxCollider m_box;

	public const float NODE_SIZE = 0.048f;

	private const float NODE_SIZE_SAMPLES = 0.012f;

	private const float CLEARANCE_RADIUS = 0.025f;

	private Vector3 NODE_SIZE_VEC => new Vector3(0.048f, 0.048f, 0.048f);

	private void Awake()
	{
		m_box = GetComponent<BoxCollider>();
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

	public void UpdateBlocking(Case caseC)
	{
		Quaternion rotation = caseC.transform.rotation;
		caseC.transform.rotation = Quaternion.identity;
		List<ComponentPC> list = new List<ComponentPC>();
		foreach (Slot miscSlot in caseC.miscSlots)
		{
			if (miscSlot.GetComponent() == null)
			{
				list.Add(miscSlot.InstantiatePart(miscSlot.GetPlaceholderPart(), placeholder: false));
			}
		}
		m_dim = new IntVector3(m_box.size / 0.048f);
		m_nodes = new PathNode[m_dim.x, m_dim.y, m_dim.z];
		m_nodes.CreateAll(() => new PathNode());
		for (int i = 0; i < base.transform.childCount; i++)
		{
			BoxCollider component = base.transform.GetChild(i).GetComponent<BoxCollider>();
			if ((bool)component)
			{
				BlockOut(component, base.transform.GetChild(i));
			}
		}
		ComponentPC[] componentsInChildren = caseC.GetComponentsInChildren<ComponentPC>();
		foreach (ComponentPC comp in componentsInChildren)
		{
			if (!comp.m_isPlaceholder || list.Contains(comp))
			{
				BlockOutComponent(comp);
			}
		}
		WaterPipe[] componentsInChildren2 = caseC.GetComponentsInChildren<WaterPipe>();
		foreach (WaterPipe p in componentsInChildren2)
		{
			ComponentPC componentInParent = p.GetComponentInParent<ComponentPC>();
			if (!componentInParent || !componentInParent.m_isPlaceholder)
			{
				BlockOutPipe(p);
			}
		}
		foreach (ComponentPC item in list)
		{
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		caseC.transform.rotation = rotation;
	}

	public void BlockOutComponent(ComponentPC comp)
	{
		if (!comp.m_blocksPipes)
		{
			return;
		}
		foreach (PowerConnector powerConnector in comp.powerConnectors)
		{
			BoxCollider component2 = powerConnector.GetComponent<BoxCollider>();
			if ((bool)component2)
			{
				Bounds bounds = component2.bounds;
				bounds.min -= powerConnector.transform.forward * component2.size.z * powerConnector.transform.lossyScale.z;
				bounds.max -= powerConnector.transform.forward * component2.size.z * powerConnector.transform.lossyScale.z;
				BlockOut(bounds, comp.transform);
			}
		}
		BoxCollider[] colliders = comp.m_colliders;
		foreach (BoxCollider bc in colliders)
		{
			BlockOut(bc, comp.transform);
		}
	}

	public Vector3 Constrain(PipeDesc pipeDesc, Vector3 position)
	{
		Vector3 vector = base.transform.InverseTransformPoint(position);
		float num = 0.01f;
		Vector3 vector2 = m_box.size / 2f - new Vector3(pipeDesc.m_radius, pipeDesc.m_radius, pipeDesc.m_radius) - new Vector3(num, num, num);
		vector.x = Mathf.Clamp(vector.x, m_box.center.x - vector2.x, m_box.center.x + vector2.x);
		vector.y = Mathf.Clamp(vector.y, m_box.center.y - vector2.y, m_box.center.y + vector2.y);
		vector.z = Mathf.Clamp(vector.z, m_box.center.z - vector2.z, m_box.center.z + vector2.z);
		return base.transform.TransformPoint(vector);
	}

	public Vector3 FindFirstPoint(PipeDesc pipeDesc, Vector3 ideal, Vector3 origin)
	{
		Vector3 vector = base.transform.InverseTransformPoint(ideal);
		Vector3 vector2 = base.transform.InverseTransformPoint(origin);
		Vector3 result = vector2;
		bool flag = false;
		float num = Mathf.Max(2f, Vector3.Distance(vector, vector2) / 0.012f);
		for (int i = 0; (float)i < num; i++)
		{
			Vector3 b = Vector3.Lerp(vector2, vector, (float)i / (num - 1f));
			if (flag && !IsFreeNode(b))
			{
				break;
			}
			flag = true;
			result = b;
		}
		return base.transform.TransformPoint(result);
	}

	public bool IsPathValid(WaterPipe pipe)
	{
		if (!pipe.Inside(m_box))
		{
			return false;
		}
		for (int i = 0; i < m_children.Length; i++)
		{
			BoxCollider component = m_children[i].GetComponent<BoxCollider>();
			if ((bool)component && pipe.Touches(component))
			{
				return false;
			}
		}
		return true;
	}

	private static Vector3 LOCAL_CLEARANCE_RADIUS_VEC => new Vector3(0.025f, 0.025f, 0.025f);

	private static Vector3 WORLD_CLEARANCE_RADIUS_VEC => LOCAL_CLEARANCE_RADIUS_VEC * 0.2f;

	private void BlockOut(Bounds bounds, Transform comp)
	{
		IntVector3 min = GetNodeClamped(bounds.min - WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3 max = GetNodeClamped(bounds.max + WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3.Bounds(ref min, ref max);
		bool flag = false;
		for (int i = min.x; i <= max.x; i++)
		{
			for (int j = min.y; j <= max.y; j++)
			{
				for (int k = min.z; k <= max.z; k++)
				{
					m_nodes[i, j, k].m_blockedBy = comp;
					m_nodes[i, j, k].m_blocked = true;
					if (!flag)
					{
						m_blockers[comp] = bounds;
						flag = true;
					}
				}
			}
		}
	}

	private void BlockOut(BoxCollider bc, Transform comp)
	{
		Bounds bounds = default(Bounds);
		bounds.SetMinMax(new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), new Vector3(float.MinValue, float.MinValue, float.MinValue));
		Vector3[] worldCorners = bc.GetWorldCorners();
		foreach (Vector3 point in worldCorners)
		{
			bounds.Encapsulate(base.transform.InverseTransformPoint(point));
		}
		IntVector3 min = GetLocalNodeClamped(bounds.min - WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3 max = GetLocalNodeClamped(bounds.max + WORLD_CLEARANCE_RADIUS_VEC);
		IntVector3.Bounds(ref min, ref max);
		bool flag = false;
		Vector3 vector = bc.transform.InverseTransformPoint(GetNodePos(min));
		Vector3 vector2 = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(1, 0, 0))) - vector;
		Vector3 vector3 = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(0, 1, 0))) - vector;
		Vector3 vector4 = bc.transform.InverseTransformPoint(GetNodePos(min + new IntVector3(0, 0, 1))) - vector;
		vector -= bc.center;
		IntVector3 node = GetNode(bc.transform.TransformPoint(bc.center));
		Vector3 a = bc.size / 2f + UnityExt.Div(WORLD_CLEARANCE_RADIUS_VEC, bc.transform.lossyScale);
		Vector3 vector5 = vector;
		for (int i = min.x; i <= max.x; i++)
		{
			Vector3 vector6 = vector5;
			for (int j = min.y; j <= max.y; j++)
			{
				Vector3 vector7 = vector5;
				for (int k = min.z; k <= max.z; k++)
				{
					Vector3 vector8 = vector5 + vector2 * ((i < node.x) ? 0.5f : (-0.5f)) + vector3 * ((j < node.y) ? 0.5f : (-0.5f)) + vector4 * ((k < node.z) ? 0.5f : (-0.5f));
					if (Mathf.Abs(vector8.x) < a.x && Mathf.Abs(vector8.y) < a.y && Mathf.Abs(vector8.z) < a.z)
					{
						m_nodes[i, j, k].m_blockedBy = comp.transform;
						m_nodes[i, j, k].m_blocked = true;
						if (!flag)
						{
							m_blockers[comp] = bounds;
							flag = true;
						}
					}
					vector5 += vector4;
				}
				vector5 = vector7;
				vector5 += vector3;
			}
			vector5 = vector6;
			vector5 += vector2;
		}
	}

	public void BlockOutPipe(WaterPipe pipe)
	{
		Transform[] linePoints = pipe.GetLinePoints();
		for (int i = 0; i < linePoints.Length - 1; i++)
		{
			Vector3 position = linePoints[i].position;
			Vector3 position2 = linePoints[i + 1].position;
			float num = Vector3.Distance(position, position2);
			int num2 = Mathf.Max(1, (int)(num / (NODE_SIZE * 0.5f)));
			for (int j = 0; j < num2; j++)
			{
				Vector3 point = Vector3.Lerp(position, position2, (float)j / (float)num2);
				BlockOut(new Bounds(point, WORLD_CLEARANCE_RADIUS_VEC), pipe.transform);
			}
		}
	}

	private IntVector3 GetNode(Vector3 worldpos)
	{
		return IntVector3.Floor(base.transform.InverseTransformPoint(worldpos) / 0.048f);
	}

	private IntVector3 GetNodeClamped(Vector3 worldpos)
	{
		return IntVector3.Clamp(GetNode(worldpos), IntVector3.zero, m_dim - IntVector3.one);
	}

	private IntVector3 GetLocalNodeClamped(Vector3 localpos)
	{
		return IntVector3.Clamp(IntVector3.Floor(localpos / 0.048f), IntVector3.zero, m_dim - IntVector3.one);
	}

	private IntVector3 GetValidNode(Vector3 entryPos, Vector3 dir)
	{
		Vector3 localpos = base.transform.InverseTransformPoint(entryPos);
		dir = base.transform.InverseTransformDirection(dir);
		int num = UnityExt.MaxDim(dir);
		int[] array = new int[15];
		int num2 = 1;
		for (int i = 0; i < 3; i++)
		{
			if (i != num)
			{
				array[num2 * 3 + i] = -1;
				array[(num2 + 1) * 3 + i] = 1;
				num2 += 2;
			}
		}
		int num3 = 1000;
		while (num3-- > 0)
		{
			IntVector3 intVector = IntVector3.Floor(localpos / 0.048f);
			if ((dir.x <= 0f && intVector.x < 0) || (dir.x >= 0f && intVector.x >= m_dim.x) || (dir.y <= 0f && intVector.y < 0) || (dir.y >= 0f && intVector.y >= m_dim.y) || (dir.z <= 0f && intVector.z < 0) || (dir.z >= 0f && intVector.z >= m_dim.z))
			{
				return GetNodeClamped(entryPos);
			}
			for (int j = 0; j < 5; j++)
			{
				IntVector3 key = intVector;
				key.x += array[j * 3];
				key.y += array[j * 3 + 1];
				key.z += array[j * 3 + 2];
				if (key.x >= 0 && key.x < m_dim.x && key.y >= 0 && key.y < m_dim.y && key.z >= 0 && key.z < m_dim.z && !Node(key).m_blocked)
				{
					return key;
				}
			}
			localpos += dir * 0.048f;
			if (num3 < 10)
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

	private bool IsFreeNode(Vector3 localPos)
	{
		IntVector3 intVector = IntVector3.Floor(localPos / 0.048f);
		if (intVector.x < 0 || intVector.x >= m_dim.x || intVector.y < 0 || intVector.y >= m_dim.y || intVector.z < 0 || intVector.z >= m_dim.z)
		{
			return false;
		}
		return !Node(intVector).m_blocked;
	}

	private Vector3 GetNodePos(IntVector3 v)
	{
		return GetNodePos(v.x, v.y, v.z);
	}

	private Vector3 GetNodePosLocal(int x, int y, int z)
	{
		return new Vector3((float)x, (float)y, (float)z) * 0.048f + NODE_SIZE_VEC / 2f;
	}

	private Vector3 GetNodePosLocal(IntVector3 v)
	{
		return GetNodePosLocal(v.x, v.y, v.z);
	}

	private PathNode Node(IntVector3 v)
	{
		return m_nodes[v.x, v.y, v.z];
	}

	public List<Vector3> GetPath(GameObject from, GameObject to)
	{
		if (Vector3.Distance(from.transform.position, to.transform.position) < 0.096f)
		{
			return new List<Vector3>
			{
				from.transform.position
			};
		}
		List<IntVector3> list = PathFind(from, to);
		int num = 0;
		while (num < list.Count - 2)
		{
			if (CanTravel(list[num], list[num + 2]))
			{
				list.RemoveAt(num + 1);
			}
			else
			{
				num++;
			}
		}
		return list.Select((IntVector3 x) => GetNodePos(x)).ToList();
	}

	private List<IntVector3> PathFind(GameObject from, GameObject to)
	{
		IntVector3 validNode = GetValidNode(from.transform.position, -from.transform.forward);
		IntVector3 validNode2 = GetValidNode(to.transform.position, -to.transform.forward);
		List<IntVector3> list = new List<IntVector3>();
		List<PathNode> list2 = new List<PathNode>();
		list.Add(validNode);
		list2.Add(Node(validNode));
		Node(validNode).m_f = (validNode - validNode2).magnitude;
		int num = -1;
		while (list.Count > 0)
		{
			int num2 = num;
			num = -1;
			if (num2 == -1)
			{
				float num3 = float.MaxValue;
				for (int i = 0; i < list2.Count; i++)
				{
					PathNode pathNode = list2[i];
					if (pathNode.m_f < num3)
					{
						num2 = i;
						num3 = pathNode.m_f;
					}
				}
			}
			IntVector3 intVector = list[num2];
			PathNode node = list2[num2];
			list.RemoveAt(num2);
			list2.RemoveAt(num2);
			if (intVector == validNode2)
			{
				break;
			}
			node.m_closed = true;
			float num4 = node.m_f;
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
						IntVector3 intVector2 = new IntVector3(j, k, l);
						IntVector3 intVector3 = intVector + intVector2;
						if (intVector3.x < 0 || intVector3.x >= m_dim.x || intVector3.y < 0 || intVector3.y >= m_dim.y || intVector3.z < 0 || intVector3.z >= m_dim.z)
						{
							continue;
						}
						PathNode pathNode2 = Node(intVector3);
						if (pathNode2.m_closed && intVector3 != validNode2)
						{
							continue;
						}
						if (!pathNode2.m_active)
						{
							continue;
						}
						float f = node.m_g + (float)intVector2.magnitude;
						float f2 = f + (float)(validNode2 - intVector3).magnitude;
						if (!pathNode2.m_found)
						{
							pathNode2.m_found = true;
							list.Add(intVector3);
							list2.Add(pathNode2);
							if (f2 < num4)
							{
								num4 = f2;
								num = list.Count - 1;
							}
						}
						else if (f >= pathNode2.m_g)
						{
							continue;
						}
						pathNode2.m_from = intVector;
						pathNode2.m_g = f;
						pathNode2.m_f = f2;
					}
				}
			}
		}
		List<IntVector3> list3 = new List<IntVector3>();
		IntVector3 intVector4 = validNode2;
		while (true)
		{
			list3.Insert(0, intVector4);
			if (!Node(intVector4).m_found)
			{
				break;
			}
			if (intVector4 == validNode)
			{
				break;
			}
			intVector4 = Node(intVector4).m_from;
		}
		for (int m = 0; m < m_dim.x; m++)
		{
			for (int n = 0; n < m_dim.y; n++)
			{
				for (int num5 = 0; num5 < m_dim.z; num5++)
				{
					m_nodes[m, n, num5].m_found = false;
					m_nodes[m, n, num5].m_closed = false;
					m_nodes[m, n, num5].m_from = new IntVector3(-1, 0, 0);
				}
			}
		}
		return list3;
	}

	public bool CanTravel(Vector3 start, Vector3 end)
	{
		return CanTravel(GetNode(start), GetNode(end));
	}

	private bool CanTravel(IntVector3 start, IntVector3 end)
	{
		Vector3 a = start.ToVector3() + Vector3.one * 0.5f;
		Vector3 b = end.ToVector3() + Vector3.one * 0.5f;
		Vector3 vector = b - a;
		int num = (int)(vector.magnitude / 0.012f);
		for (float num2 = 0f; num2 <= (float)num; num2 += 1f)
		{
			IntVector3 v = new IntVector3(Vector3.Lerp(a, b, (num == 0) ? 0f : (num2 / (float)num)));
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

	private class PathNode
	{
		public bool m_blocked;

		public Transform m_blockedBy;

		public float m_f;

		public float m_g;

		public bool m_closed;

		public bool m_found;

		public IntVector3 m_from = new IntVector3(-1, 0, 0);

		public bool m_active => !m_blocked;
	}
}
