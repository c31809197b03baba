/*
 * A pin or latch on a part that switches between open and closed using one of three animations.
 * Animation 1 rotates it about rotPoint, 2 screws it while the action is held, and 3 slides it
 * between closedPos and openPos. TogglePin first asks IsBlocked, which checks the blockedBy list
 * and, depending on the pin's state, the pins in the open- and closed-blocker lists. SetSelected
 * outlines the pin and lights up whatever blocks it. When an animation ends, open is flipped and
 * the shared static s_onPinChange event fires. A pin blocks its own slot while it is closed or
 * moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class Pin : CPin
{
	public GameObject rotPoint;

	/// <summary>
	/// Seconds left in the current animation; set to totalDuration before each run.
	/// </summary>
	private float duration;

	public bool open;

	public Vector3 moveDirection;

	public Vector3 rotationDirection;

	public Transform center;

	public Renderer rend;

	public bool useRotPointForward;

	public Vector3 openPos;

	public Vector3 closedPos;

	private cakeslice.CustomOutline outl;

	private bool m_highlighted;

	public CBlocker[] blockedBy;

	[Tooltip("List of pins that block this element when they are OPEN AND this element is OPEN as well. ASSIGN SLOT OBJECT CONTAINER FOR REMOVABLE PINS")]
	public CBlocker[] m_BlockedByOpenPins;

	[Tooltip("List of pins that block this element when they are OPEN AND this element is CLOSED. ASSIGN SLOT OBJECT CONTAINER FOR REMOVABLE PINS")]
	public CBlocker[] m_ClosedBlockedByOpenPins;

	/// <summary>
	/// Taken from the parent Slot in Awake; it stays null when there is no parent Slot.
	/// </summary>
	private CBlocker[] m_BlockedByClosedPins;

	private SoundPlayer m_soundPlayer;

	private bool m_isAnimating;

	public float speed = 3f;

	public int direction = 1;

	public int animationNumber = 1;

	public float totalDuration = 1f;

	public float rotationSpeed = 1f;

	public int rotationWay = 1;

	public bool locked = true;

	/// <summary>
	/// Static and shared by every pin; OnPinChange raises it after any pin finishes toggling.
	/// </summary>
	public static event Action s_onPinChange;

	public static void OnPinChange()
	{
		if (Pin.s_onPinChange != null)
		{
			Pin.s_onPinChange();
		}
	}

	private void Awake()
	{
		m_soundPlayer = SoundPlayer.Get();
		duration = 0f;
		// rend falls back to this object's Renderer. The outline goes on the renderer's object, is
		// added if missing, and starts disabled.
		if (rend == null && GetComponent<Renderer>() != null)
		{
			rend = GetComponent<Renderer>();
		}
		outl = rend.gameObject.GetComponent<cakeslice.CustomOutline>();
		if (outl == null)
		{
			outl = rend.gameObject.AddComponent<cakeslice.CustomOutline>();
		}
		outl.enabled = false;
		// A zero rotation direction defaults to forward for the screw animation.
		if (rotationDirection == Vector3.zero)
		{
			rotationDirection = Vector3.forward;
		}
		Slot slot = GetComponentInParent<Slot>();
		if (slot)
		{
			m_BlockedByClosedPins = slot.GetBlockedByClosedPins();
		}
	}

	public override void SetSelected(bool selected, bool showBlockingState)
	{
		// The outline stays on while highlighted even when not selected. Only a selected pin is
		// coloured by its blocked state.
		outl.enabled = selected || m_highlighted;
		if (selected)
		{
			outl.color = (IsBlocked() ? cakeslice.CustomOutline.NOT_REMOVABLE : cakeslice.CustomOutline.REMOVABLE);
		}
		else
		{
			outl.color = cakeslice.CustomOutline.NOT_REMOVABLE;
		}
		CBlocker[] blockers = blockedBy;
		foreach (CBlocker blocker in blockers)
		{
			// Only blockers that are blocking right now are shown. For the two pin lists below,
			// child pins count when open or animating.
			if (blocker.IsBlocking(null))
			{
				blocker.ShowBlocking(selected);
			}
		}
		blockers = m_BlockedByOpenPins;
		foreach (CBlocker blocker in blockers)
		{
			Pin[] childPins = blocker.GetComponentsInChildren<Pin>();
			foreach (Pin pin in childPins)
			{
				if (pin && pin.IsBlockingWhenOpen())
				{
					pin.ShowBlocking(selected);
				}
			}
		}
		blockers = m_ClosedBlockedByOpenPins;
		foreach (CBlocker blocker in blockers)
		{
			Pin[] childPins = blocker.GetComponentsInChildren<Pin>();
			foreach (Pin pin2 in childPins)
			{
				if (pin2 && pin2.IsBlockingWhenOpen())
				{
					pin2.ShowBlocking(selected);
				}
			}
		}
		if (m_BlockedByClosedPins != null)
		{
			Pin[] pins = GetPins(m_BlockedByClosedPins);
			for (int j = 0; j < pins.Length; j++)
			{
				if (pins[j].IsBlockingWhenClosed())
				{
					pins[j].ShowBlocking(selected);
				}
			}
		}
	}

	private Pin[] GetPins(CBlocker[] blockers)
	{
		List<Pin> pins = new List<Pin>();
		for (int i = 0; i < blockers.Length; i++)
		{
			Pin[] childPins = blockers[i].GetComponentsInChildren<Pin>();
			pins.AddRange(childPins);
		}
		return pins.ToArray();
	}

	/// <summary>
	/// A moving pin counts as both open and closed, so it blocks in every case.
	/// </summary>
	public bool IsBlockingWhenOpen()
	{
		return IsAnimating() || open;
	}

	public bool IsBlockingWhenClosed()
	{
		return IsAnimating() || !open;
	}

	public override void SetHighlighted(bool highlighted)
	{
		m_highlighted = highlighted;
		// Refreshes the outline with selected false, which also clears the blocker highlights this
		// pin turned on.
		SetSelected(selected: false, showBlockingState: true);
	}

	/// <summary>
	/// Checks in this order: any blocking entry in blockedBy; then, if open, open pins under
	/// m_BlockedByOpenPins; if closed, closed pins from the slot and then open pins under
	/// m_ClosedBlockedByOpenPins. For example, a closed pin with one open pin under
	/// m_ClosedBlockedByOpenPins is blocked.
	/// </summary>
	private bool IsBlocked()
	{
		CBlocker[] blockers = blockedBy;
		foreach (CBlocker blocker in blockers)
		{
			if (blocker != null && blocker.IsBlocking(null))
			{
				return true;
			}
		}
		if (IsOpen())
		{
			blockers = m_BlockedByOpenPins;
			foreach (CBlocker blocker in blockers)
			{
				Pin[] childPins = blocker.GetComponentsInChildren<Pin>();
				foreach (Pin pin in childPins)
				{
					if (pin && pin.IsBlockingWhenOpen())
					{
						return true;
					}
				}
			}
		}
		else if (m_BlockedByClosedPins != null)
		{
			Pin[] pins = GetPins(m_BlockedByClosedPins);
			foreach (Pin pin2 in pins)
			{
				if (pin2.IsBlockingWhenClosed())
				{
					return true;
				}
			}
		}
		if (!IsOpen())
		{
			blockers = m_ClosedBlockedByOpenPins;
			foreach (CBlocker blocker in blockers)
			{
				Pin[] childPins = blocker.GetComponentsInChildren<Pin>();
				foreach (Pin pin3 in childPins)
				{
					if (pin3 && pin3.IsBlockingWhenOpen())
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	private void Update()
	{
	}

	public override bool IsBlocking(Slot checkingFor)
	{
		// checkingFor is ignored; only motion and the closed state count.
		return IsAnimating() || !open;
	}

	public override void ShowBlocking(bool state)
	{
		outl.enabled = state;
		outl.color = cakeslice.CustomOutline.BLOCKING;
	}

	public override bool IsOpen()
	{
		return open;
	}

	public override bool IsAnimating()
	{
		return m_isAnimating;
	}

	public override void TogglePin()
	{
		// Refuses to toggle while blocked or already animating.
		if (!IsBlocked() && !m_isAnimating)
		{
			duration = totalDuration;
			StartCoroutine(PinAnimation(noInput: false));
		}
	}

	public override void PopOpen()
	{
		// Runs the whole animation at once by draining the enumerator, so its yields do nothing.
		// There is no blocked check, and noInput skips the held-input wait and the sounds.
		duration = totalDuration;
		IEnumerator animation = PinAnimation(true);
		while (animation.MoveNext())
		{
		}
	}

	public override void ReplaceBlocker(Slot oldSlot, Slot newSlot)
	{
		for (int i = 0; i < blockedBy.Length; i++)
		{
			if (blockedBy[i] == oldSlot)
			{
				blockedBy[i] = newSlot;
			}
		}
	}

	private float GetSmoothedTimeDeltaSafe()
	{
		float deltaTime = Time.smoothDeltaTime;
		// smoothDeltaTime is scaled and can reach zero, for example when time is scaled to zero.
		// Unscaled delta keeps the slide moving.
		if (Time.smoothDeltaTime < 0.001f)
		{
			deltaTime = Time.unscaledDeltaTime;
		}
		return deltaTime;
	}

	public IEnumerator PinAnimation(bool noInput)
	{
		m_isAnimating = true;
		if (animationNumber == 1)
		{
			while (duration > 0f)
			{
				Vector3 axis = base.transform.forward;
				if (useRotPointForward)
				{
					axis = rotPoint.transform.forward;
				}
				float prevDuration = duration;
				// Clamping makes the steps add up to exactly totalDuration, so the total turn is
				// speed times totalDuration degrees. For example, speed 90 and duration 1 gives 90
				// degrees, whatever the frame rate.
				duration = Mathf.Max(0f, duration - Time.unscaledDeltaTime);
				float angle = prevDuration - duration;
				// open still holds the starting state here; it is flipped only after the
				// animation.
				if (open)
				{
					base.transform.RotateAround(rotPoint.transform.position, axis * direction, speed * angle);
					if (rend.transform != base.transform)
					{
						rend.transform.RotateAround(rotPoint.transform.position, axis * direction, speed * angle);
					}
				}
				else
				{
					base.transform.RotateAround(rotPoint.transform.position, axis * direction * -1f, speed * angle);
					if (rend.transform != base.transform)
					{
						rend.transform.RotateAround(rotPoint.transform.position, axis * direction * -1f, speed * angle);
					}
				}
				yield return new WaitForEndOfFrame();
			}
		}
		if (animationNumber == 2)
		{
			while (duration > 0f)
			{
				// Time advances only while the action is held, or always when noInput is set, so
				// releasing the input pauses the screw.
				if (PCBSInput.m_action.IsHeld() || noInput)
				{
					float prevDuration2 = duration;
					duration = Mathf.Max(0f, duration - Time.unscaledDeltaTime);
					float angle2 = prevDuration2 - duration;
					if (!noInput)
					{
						m_soundPlayer.PlaySoundContinouslyAtSource(m_soundPlayer.m_screwSounds, base.transform);
					}
					if (open)
					{
						base.transform.Translate(moveDirection * speed * (float)direction * Time.deltaTime);
						base.transform.RotateAround(center.position, base.transform.parent.transform.TransformDirection(rotationDirection) * rotationWay, rotationSpeed * angle2);
						if (rend.transform != base.transform)
						{
							rend.transform.Translate(moveDirection * speed * (float)direction * Time.deltaTime);
							rend.transform.RotateAround(center.position, base.transform.parent.transform.TransformDirection(rotationDirection) * rotationWay, rotationSpeed * angle2);
						}
					}
					else
					{
						base.transform.Translate(moveDirection * (0f - speed) * (float)direction * Time.deltaTime);
						base.transform.RotateAround(center.position, base.transform.parent.transform.TransformDirection(rotationDirection) * -rotationWay, rotationSpeed * angle2);
						if (rend.transform != base.transform)
						{
							rend.transform.Translate(moveDirection * (0f - speed) * (float)direction * Time.deltaTime);
							rend.transform.RotateAround(center.position, base.transform.parent.transform.TransformDirection(rotationDirection) * -rotationWay, rotationSpeed * angle2);
						}
					}
					duration -= Time.unscaledDeltaTime;
				}
				yield return new WaitForEndOfFrame();
			}
			if (outl)
			{
				outl.enabled = false;
			}
			// Sets locked once the screw animation ends.
			locked = true;
		}
		if (animationNumber == 3)
		{
			if (!noInput && m_soundPlayer != null)
			{
				m_soundPlayer.PlaySoundAtSource(m_soundPlayer.m_plasticClipSounds, base.transform);
			}
			if (open)
			{
				// Moves at speed units per second toward the other position, stops within 0.002,
				// then snaps exactly so no drift builds up.
				while (Vector3.Distance(base.transform.localPosition, closedPos) > 0.002f)
				{
					base.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, closedPos, GetSmoothedTimeDeltaSafe() * speed);
					if (rend.transform != base.transform)
					{
						rend.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, closedPos, GetSmoothedTimeDeltaSafe() * speed);
					}
					yield return new WaitForEndOfFrame();
				}
				base.transform.localPosition = closedPos;
				if (rend.transform != base.transform)
				{
					rend.transform.localPosition = closedPos;
				}
			}
			else
			{
				while (Vector3.Distance(base.transform.localPosition, openPos) > 0.002f)
				{
					base.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, openPos, GetSmoothedTimeDeltaSafe() * speed);
					if (rend.transform != base.transform)
					{
						rend.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, openPos, GetSmoothedTimeDeltaSafe() * speed);
					}
					yield return new WaitForEndOfFrame();
				}
				base.transform.localPosition = openPos;
				if (rend.transform != base.transform)
				{
					rend.transform.localPosition = openPos;
				}
			}
		}
		// Flipping last means IsBlockingWhenOpen and IsBlockingWhenClosed hold through the whole
		// motion via m_isAnimating.
		open = !open;
		Pin.OnPinChange();
		m_isAnimating = false;
	}

	public void OnDrawGizmosSelected()
	{
		MeshFilter meshFilter = base.gameObject.GetComponent<MeshFilter>();
		if (!(meshFilter != null))
		{
			return;
		}
		// Only animation 3 draws a gizmo: a wire box of the mesh bounds moved by openPos in local
		// space.
		switch (animationNumber)
		{
		case 1:
		case 2:
			break;
		case 3:
		{
			Matrix4x4 gizmosMatrix = Gizmos.matrix;
			Gizmos.matrix = base.transform.localToWorldMatrix * gizmosMatrix;
			Bounds bounds = meshFilter.sharedMesh.bounds;
			Gizmos.DrawWireCube(bounds.center + openPos, meshFilter.sharedMesh.bounds.size);
			Gizmos.matrix = gizmosMatrix;
			break;
		}
		}
	}

	/// <summary>
	/// Adds an error for a missing renderer and for an unset uiName; both can be added.
	/// </summary>
	public void PartValidate(List<string> outErrors)
	{
		Renderer renderer = rend;
		if (!renderer)
		{
			renderer = GetComponent<Renderer>();
		}
		if (!renderer)
		{
			outErrors.Add("No renderer for pin " + base.gameObject.name);
		}
		if (m_uiName == PinName.Invalid)
		{
			outErrors.Add("No uiName for pin " + base.gameObject.name);
		}
	}
}
