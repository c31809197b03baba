using System;
using UnityEngine;

[Serializable]
public class WaterPipeSave
{
	// A water connector, found again through the part it belongs to and its place among that part's connectors
	[Serializable]
	public class ConnectorId
	{
		public PartInstance m_component;
		public int m_index;

		public ConnectorId(Case caseC, WaterConnector connector)
		{
			ComponentPC pc = connector.GetComponentInParent<ComponentPC>();
			if (pc == null || !pc.transform.IsChildOf(caseC.transform))
			{
				Debug.LogError("Water connector " + connector.name + " isn't on a part of the case", caseC);
				m_index = -1;
				return;
			}
			m_component = pc.GetPartInstance();
			m_index = Array.IndexOf(pc.waterConnectors, connector);
		}

		public WaterConnector GetInCase(Case caseC)
		{
			ComponentPC pc = caseC.GetComponent(m_component);
			if (pc == null || pc.waterConnectors == null || m_index < 0 || m_index >= pc.waterConnectors.Length)
			{
				return null;
			}
			return pc.waterConnectors[m_index];
		}
	}

	// A point of the pipe's path, kept relative to the case
	[Serializable]
	public class Node
	{
		public float m_x;
		public float m_y;
		public float m_z;

		public Node(Case caseC, Transform node)
		{
			Vector3 pos = caseC.transform.InverseTransformPoint(node.position);
			m_x = pos.x;
			m_y = pos.y;
			m_z = pos.z;
		}

		public Vector3 GetPos()
		{
			return new Vector3(m_x, m_y, m_z);
		}
	}

	public ConnectorId m_from;
	public ConnectorId m_to;
	public string m_pipeDesc;
	public string m_pipeConnectorDesc;
	public Node[] m_points;
}
