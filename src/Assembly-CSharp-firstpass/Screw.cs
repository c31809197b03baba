/*
 * Animates a screw that moves along its up axis and spins as it is tightened or loosened. Tighten
 * is driven by a per-frame delta whose sign picks the direction. StartInstall or StartUninstall
 * must first record the seated position that all offsets are measured from.
 */
using UnityEngine;

public class Screw : MonoBehaviour
{
	private const float s_screwDuration = 1.0f;
	private const float s_screwRotationSpeed = 360.0f; // 360 deg/sec

	public Screw m_requiresStandOff;

	SoundPlayer m_soundPlayer;

	MultiOutline m_outline;

	Vector3 m_homePos;
	float m_uninstallDist;
	float m_offset;
	float m_speed;

	public bool m_isStandOff;

	public bool m_hideWhenRemoved = true;

	float m_rotation;

	private void Awake()
	{
		m_outline = gameObject.AddComponent<MultiOutline>();
		m_soundPlayer = SoundPlayer.Get();

		m_homePos = transform.localPosition;
		var boxCol = GetComponent<BoxCollider>();

		// Travel distance comes from the box collider: a size.y of 0.02 and a center.y of 0.002
		// give 0.01 - 0.002 = 0.008.
		m_uninstallDist = boxCol.size.y / 2.0f - boxCol.center.y;

		m_speed = m_uninstallDist / s_screwDuration;
	}

	// Use this for initialization
	void Start ()
	{
		new ComponentMeshMerger(transform);
	}
	
	public void StartInstall()
	{
		gameObject.SetActive(true);

		// Returns the screw to its seated position before recording it, so a screw left partly out
		// is not re-homed at that spot.
		if (this.m_offset != 0)
		{
			this.m_offset = 0;
			UpdateTransform();
		}

		m_homePos = transform.localPosition;

		m_offset = m_uninstallDist;

		UpdateTransform();
	}

	public void StartUninstall()
	{
		m_homePos = transform.localPosition;
	}

	
	public bool Tighten(float delta)
	{
		gameObject.SetActive(true);

		bool result = false;

		// A positive delta drives the screw in and a negative one drives it out; the method
		// returns true on reaching either end.
		m_offset -= delta * m_speed;

		if (m_offset <= 0.0f)
		{
			m_offset = 0.0f;
			result = true;
		}

		if (m_offset >= m_uninstallDist)
		{
			m_offset = m_uninstallDist;
			result = true;

			if (m_hideWhenRemoved)
			{
				gameObject.SetActive(false);
			}
		}


				
		m_soundPlayer.PlaySoundContinouslyAtSource(m_soundPlayer.m_screwSounds, transform);

		UpdateTransform();
		
		float rot = s_screwRotationSpeed * delta;

		// Spin accumulates up to one full turn; past that, rot is clipped to the remainder and the
		// count restarts. For example, at 350 with rot 18, rot becomes 10.
		if (Mathf.Abs(m_rotation + rot) > s_screwRotationSpeed)
		{
			rot = (s_screwRotationSpeed - Mathf.Abs(m_rotation)) * Mathf.Sign(m_rotation);
			m_rotation = 0.0f;
		}
		else
		{
			m_rotation += rot;
		}

		transform.Rotate(Vector3.up, rot);

		return result;
	}

	void UpdateTransform()
	{
		transform.position = transform.parent.TransformPoint(m_homePos) + transform.up * (m_offset * transform.lossyScale.y);
	}

	public void SetOutline(int color)
	{
		m_outline.SetColor(color);
	}
}
