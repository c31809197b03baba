using UnityEngine;

public class Fan : MonoBehaviour
{
	// The blades, spun about their local axis while the part the fan belongs to has power.
	public Transform rotator;
	public Vector3 m_axis = Vector3.forward;
	public float m_speed = 720.0f;

	float m_direction = 1.0f;
	ComponentPC m_component;

	// A slot may mirror what it holds (negative scale); the blades must then turn the other way to keep blowing the same way.
	public void CheckFanOrientation()
	{
		Vector3 scale = transform.lossyScale;
		m_direction = scale.x * scale.y * scale.z < 0.0f ? -1.0f : 1.0f;
	}

	void Start()
	{
		CheckFanOrientation();
	}

	void Update()
	{
		if (!rotator)
		{
			return;
		}
		if (!m_component)
		{
			m_component = GetComponentInParent<ComponentPC>();
		}
		if (m_component && m_component.IsPowered())
		{
			rotator.Rotate(m_axis, m_speed * m_direction * Time.deltaTime, Space.Self);
		}
	}
}
