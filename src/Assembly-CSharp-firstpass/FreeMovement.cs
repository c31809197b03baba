using UnityEngine;

// The debug fly camera: while its camera is the active one (GameController.ToggleFreeCam), it flies with the
// walking controls and looks around with the mouse or the look stick.
[RequireComponent(typeof(Camera))]
public class FreeMovement : MonoBehaviour
{
	public float m_speed = 2.0f;
	public float m_runMultiplier = 4.0f;
	public float m_lookSensitivity = 2.0f;

	private Camera m_camera;
	private float m_yaw;
	private float m_pitch;

	private void Awake()
	{
		m_camera = GetComponent<Camera>();
	}

	private void OnEnable()
	{
		Vector3 euler = transform.eulerAngles;
		m_yaw = euler.y;
		m_pitch = euler.x > 180.0f ? euler.x - 360.0f : euler.x;
	}

	private void Update()
	{
		if (!m_camera.isActiveAndEnabled)
		{
			return;
		}

		float dt = Time.unscaledDeltaTime;
		m_yaw += PCBSInput.m_mouseX.Get() * m_lookSensitivity + PCBSInput.m_lookX.Get() * m_lookSensitivity * 60.0f * dt;
		m_pitch -= PCBSInput.m_mouseY.Get() * m_lookSensitivity * (PCBSInput.m_invertY ? -1.0f : 1.0f) + PCBSInput.m_lookY.Get() * m_lookSensitivity * 60.0f * dt;
		m_pitch = Mathf.Clamp(m_pitch, -89.0f, 89.0f);
		transform.rotation = Quaternion.Euler(m_pitch, m_yaw, 0.0f);

		float speed = m_speed * (PCBSInput.m_run.IsHeld() ? m_runMultiplier : 1.0f);
		Vector3 move = transform.forward * PCBSInput.m_moveY.Get() + transform.right * PCBSInput.m_moveX.Get();
		transform.position += move * speed * dt;
	}
}
