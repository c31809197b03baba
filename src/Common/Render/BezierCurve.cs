/*
 * A cubic Bézier curve built from four control points and evaluated in Bernstein form. Its length
 * is estimated by summing straight chords.
 */
using UnityEngine;

public class BezierCurve {

	private Vector3 m_p0;
	private Vector3 m_p1;
	private Vector3 m_p2;
	private Vector3 m_p3;

	public BezierCurve(Vector3 start, Vector3 t1, Vector3 t2, Vector3 end) {
		m_p0 = start;
		m_p1 = t1;
		m_p2 = t2;
		m_p3 = end;
	}

	/// <summary>
	/// The inner points sit along start's forward and behind end's forward, so the curve leaves and
	/// enters along those directions.
	/// </summary>
	public BezierCurve(Transform start, Transform end, float strength1, float strength2) {
		m_p0 = start.position;
		m_p1 = start.position + start.forward * strength1;
		m_p2 = end.position - end.forward * strength2;
		m_p3 = end.position;
	}

	public Vector3 At(float t) {
		var inv = (1f - t);
		return inv * inv * inv * m_p0 + 3f * inv * inv * t * m_p1 + 3f * inv * t * t * m_p2 + t * t * t * m_p3;
	}

	public float EstimateLength() {
		float len = 0;
		// Sums chord lengths between samples 0.1 apart in t.
		for (float t = 0; t < 1; t += 0.1f) {
			len += Vector3.Distance(At(t), At(t + 0.1f));
		}
		return len;
	}
}
