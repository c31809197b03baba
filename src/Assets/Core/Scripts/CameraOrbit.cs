/*
 * Orbits the camera around a point, using a yaw, a pitch and a distance. Configure derives these
 * from the camera's current pose relative to a case. LateUpdate then changes them from the rotate,
 * pan and scroll input, and Apply rebuilds the transform from them. Nothing moves until Configure
 * has run.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour {

	public float m_rotateSpeed = 3f;
	public float m_panSpeed = 0.02f;
	public float m_zoomSpeed = 0.1f;
	public float m_minDistance = 0.25f;
	public float m_maxDistance = 1.5f;
	public float m_minPitch = -80f;
	public float m_maxPitch = 80f;

	Vector3 m_target;
	float m_distance;
	float m_yaw;
	float m_pitch;
	bool m_configured;

	// Orbits around the middle of the case, starting from where the camera is now.
	public void Configure(Case caseC) {
		m_target = caseC.col ? caseC.transform.TransformPoint(caseC.col.center) : caseC.transform.position;
		Vector3 offset = transform.position - m_target;
		m_distance = Mathf.Clamp(offset.magnitude, m_minDistance, m_maxDistance);
		// When the camera sits on the target, the offset has no direction, so the back direction
		// comes from where the camera faces.
		Vector3 back = offset.sqrMagnitude > 0.000001f ? offset.normalized : -transform.forward;
		m_pitch = Mathf.Clamp(Mathf.Asin(Mathf.Clamp(back.y, -1f, 1f)) * Mathf.Rad2Deg, m_minPitch, m_maxPitch);
		// Atan2 of the negated back vector gives the yaw that faces the target. A camera on +Z of
		// the target has back (0,0,1) and yaw 180, and Apply then puts it back at +Z.
		m_yaw = Mathf.Atan2(-back.x, -back.z) * Mathf.Rad2Deg;
		m_configured = true;
		Apply();
	}

	void LateUpdate() {
		if (!m_configured) {
			return;
		}
		if (PCBSInput.m_cameraRotate.IsHeld()) {
			m_yaw += PCBSInput.m_mouseX.Get() * m_rotateSpeed;
			m_pitch = Mathf.Clamp(m_pitch - PCBSInput.m_mouseY.Get() * m_rotateSpeed, m_minPitch, m_maxPitch);
		} else if (PCBSInput.m_cameraPan.IsHeld()) {
			m_target -= (transform.right * PCBSInput.m_mouseX.Get() + transform.up * PCBSInput.m_mouseY.Get()) * m_panSpeed * m_distance;
		}
		float scroll = PCBSInput.m_scroll.Get();
		if (scroll != 0f) {
			// Zoom is proportional. A scroll of 1, with speed 0.1 and sensitivity 1, shortens the
			// distance by 10%.
			m_distance = Mathf.Clamp(m_distance * (1f - scroll * m_zoomSpeed * PCBSInput.m_zoomSensitivity), m_minDistance, m_maxDistance);
		}
		Apply();
	}

	void Apply() {
		Quaternion rotation = Quaternion.Euler(m_pitch, m_yaw, 0f);
		transform.rotation = rotation;
		transform.position = m_target - rotation * Vector3.forward * m_distance;
	}
}
