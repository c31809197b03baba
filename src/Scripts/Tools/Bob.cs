/*
 * Oscillates the local position sinusoidally around where it started, by m_offset, with m_speed
 * scaling the phase rate.
 */
using UnityEngine;

public class Bob : MonoBehaviour {

	public float m_speed = 1;
	public Vector3 m_offset;

	Vector3 m_startPos;
	float m_t;

	void Start() {
		m_startPos = transform.localPosition;
	}

	void Update() {
		m_t += Time.deltaTime * m_speed;
		transform.localPosition = m_startPos + m_offset * Mathf.Sin(m_t);
	}
}
