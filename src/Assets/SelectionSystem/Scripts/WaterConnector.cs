/*
 * Marks one end point of a pipe on a component. It tracks the attached pipe, shows a plug model
 * while nothing is attached, and toggles a selection outline on a highlight mesh spawned in Awake.
 */
using cakeslice;
using UnityEngine;

public class WaterConnector : MonoBehaviour, ISelectable
{
	/// <summary>
	/// Highlight prefab loaded once and shared by every connector.
	/// </summary>
	private static GameObject s_highlight;

	[HideInInspector]
	public float m_extension;

	private CustomOutline m_outline;

	private bool m_highlighted;

	private WaterPipe m_pipe;

	private GameObject m_plug;

	public void SpawnPlug(GameObject prefab)
	{
		m_plug = UnityEngine.Object.Instantiate(prefab);
		m_plug.transform.rotation = base.transform.rotation;
		// The prefab's own local position serves as an offset in the connector's frame.
		m_plug.transform.position = base.transform.position + base.transform.TransformDirection(m_plug.transform.localPosition);
		m_plug.transform.parent = base.transform;
		m_plug.transform.localScale = Vector3.one;
		// The plug shows only while no pipe is attached; SetConnected keeps this in step.
		m_plug.SetActive(m_pipe == null);
	}

	private void OnDestroy()
	{
		m_plug = null;
	}
	public void SetHighlighted(bool highlighted)
	{
		m_highlighted = highlighted;
		SetSelected(selected: false, showBlockingState: false);
	}

	public void SetSelected(bool selected, bool showBlockingState)
	{
		m_outline.enabled = selected || m_highlighted;
		// Selected draws the REMOVABLE colour; highlighted alone uses NOT_REMOVABLE.
		m_outline.color = ((!selected) ? CustomOutline.NOT_REMOVABLE : CustomOutline.REMOVABLE);
	}

	public bool IsConnected()
	{
		return m_pipe != null;
	}

	public WaterPipe GetPipe()
	{
		return m_pipe;
	}

	/// <summary>
	/// Gives the component at the pipe's other end, or null when unconnected.
	/// </summary>
	public ComponentPC GetConnected()
	{
		if (!m_pipe)
		{
			return null;
		}
		if (m_pipe.m_from == this)
		{
			return m_pipe.m_to.GetComponentInParent<ComponentPC>();
		}
		return m_pipe.m_from.GetComponentInParent<ComponentPC>();
	}

	public void SetConnected(WaterPipe pipe)
	{
		m_pipe = pipe;
		if (m_plug)
		{
			m_plug.SetActive(pipe == null);
		}
	}

	private void Awake()
	{
		if (!s_highlight)
		{
			s_highlight = Resources.Load<GameObject>("Prefabs/Generic/WaterConnectorHighlight");
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(s_highlight, base.transform);
		MeshRenderer componentInChildren = gameObject.GetComponentInChildren<MeshRenderer>();
		// The highlight mesh stays hidden; only its outline is switched on and off.
		componentInChildren.enabled = false;
		m_outline = componentInChildren.gameObject.GetOrAddComponent<CustomOutline>();
		m_outline.enabled = false;
	}

	/// <summary>
	/// Needs an attached pipe.
	/// </summary>
	public void ShowBlocking(bool state)
	{
		m_pipe.ShowBlocking(state);
	}
}
