/*
 * Moves the camera from one transform's pose to another's over a duration with ease-in-out, and
 * turns CameraOrbit off while the state is active. Both poses are copied at construction, which
 * also snaps the camera to the start pose.
 */
using UnityEngine;

public class HBPCCameraTransition : State
{
	Camera m_camera;
	Vector3 m_startPosition;
	Quaternion m_startRotation;
	Vector3 m_endPosition;
	Quaternion m_endRotation;

	float m_t;
	float m_duration;
	System.Action m_onDone;

	public HBPCCameraTransition(Camera cam, Transform from, Transform to, float duration, System.Action onDone)
	{
		m_startPosition = from.transform.position;
		m_startRotation = from.transform.rotation;
		m_endPosition = to.transform.position;
		m_endRotation = to.transform.rotation;
		m_camera = cam;
		m_camera.transform.position = m_startPosition;
		m_camera.transform.rotation = m_startRotation;
		m_duration = duration;
		m_onDone = onDone;
	}

	public override PCBS.GameState GetState() { return PCBS.GameState.HBPCCameraTransition; }

	public override void Tick()
	{
		// m_t is normalized progress; with a duration of 2 at 60 fps it gains about 0.0083 per
		// tick.
		m_t += Time.deltaTime / m_duration;
		if (m_t >= 1)
		{
			// onDone fires on each tick where m_t has reached 1, and the clamp below holds the
			// camera at the end pose.
			if (m_onDone != null) m_onDone();
		}
		m_t = Mathf.Min(m_t, 1);
		float t = Tween.EaseInOut(m_t);
		m_camera.transform.position = Vector3.Lerp(m_startPosition, m_endPosition, t);
		m_camera.transform.rotation = Quaternion.Slerp(m_startRotation, m_endRotation, t);
	}

	public override void OnStateEnter()
	{
		base.OnStateEnter();
		m_camera.GetComponent<CameraOrbit>().enabled = false;
	}

	public override void OnStateExit()
	{
		base.OnStateExit();
		m_camera.GetComponent<CameraOrbit>().enabled = true;
	}
}
