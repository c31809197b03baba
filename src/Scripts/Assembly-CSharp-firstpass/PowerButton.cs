/*
 * A clickable case power button that plays a press animation and, partway through it, turns the
 * motherboard found through the parent Case on or off. Start sets up the outlines and the rest and
 * pressed positions, so it must run before Press or selection. GetInteractions offers a switch-on
 * or switch-off action depending on whether the computer is running, and both actions call Press.
 * The outline state combines selection with an external highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using cakeslice;

public class PowerButton : MonoInteractable, ISelectable
{
	public Vector3 depressedOffset;
	private bool animationRunning;
	private float speed = 2f;
	public Transform button;
	public PowerConnector cableConnector;

	CustomOutline[] m_outline;

	private Case m_case;

	bool m_computerOn;

	bool m_buttonHighlighted;

	// Use this for initialization
	void Start ()
	{
		// Outlines go on the meshes under button if one is assigned, otherwise on this object's
		// meshes; they start hidden.
		var meshes = (button != null) ? button.GetComponentsInChildren<MeshRenderer>() : GetComponentsInChildren<MeshRenderer>();

		m_outline = new CustomOutline[meshes.Length];
		for (int i = 0; i < meshes.Length; i++)
		{
			m_outline[i] = meshes[i].gameObject.AddComponent<CustomOutline>();
		}
		SetOutline(false, CustomOutline.REMOVABLE);

		m_case = GetComponentInParent<Case> ();

		if (button == null) {
			button = transform;
		}

		normalPosition = button.localPosition;
		depressedPosition = button.localPosition + depressedOffset;

		// Each direction covers the offset's length, so at twice that speed each direction takes
		// half a second.
		speed = depressedOffset.magnitude * 2; // half the time in each direction.
	}

	public void Press ()
	{
		// Presses made while the animation is running are ignored.
		if (!animationRunning) {
			StartCoroutine (PressAnimation ());
		}
	}

	public bool IsConnected ()
	{
		return cableConnector.IsConnected ();
	}

	private void SetOutline(bool state, int color)
	{
		foreach (var o in m_outline)
		{
			o.enabled = state;
			o.color = color;
		}
	}

	/// <summary>
	/// With the default state of true, the button sinks, the motherboard toggles, then the button
	/// rises; passing false skips the sink.
	/// </summary>
	IEnumerator PressAnimation (bool state = true)
	{
		SoundPlayer.Get ().PlaySoundAtSource (SoundPlayer.Get ().m_buttonPushSounds, button);

		animationRunning = true;

		if (state) {
			while (Vector3.Distance (button.localPosition, depressedPosition) > 0.0002f) {
				// one press "goes off" the PC. So you press again to turn it back on.
				button.localPosition = Vector3.MoveTowards (button.localPosition, depressedPosition, Time.smoothDeltaTime * speed);
				yield return new WaitForEndOfFrame ();
			}
			button.localPosition = depressedPosition;
			state = false; // the second press will make it rise.
		}

		// Nothing toggles when the case has no motherboard, but the animation still completes.
		var mb = m_case.GetMotherboard();
		if (mb != null) {
			
			if (!mb.GetComputerRunning ()) {
				mb.TurnOn ();
			} else {
				mb.TurnOff ();

			}
		}

		if (!state) {
			while (Vector3.Distance (button.localPosition, normalPosition) > 0.0002f) {
				button.localPosition = Vector3.MoveTowards (button.localPosition, normalPosition, Time.smoothDeltaTime * speed);
				yield return new WaitForEndOfFrame ();
			}
			button.localPosition = normalPosition;
		}

		animationRunning = false;

		yield return null;
	}


	public override int GetPriority()
	{
		return 1;
	}

	public override List<WorldInteraction> GetInteractions()
	{
		var interactions = new List<WorldInteraction>();

		Motherboard mb = m_case.GetMotherboard();
		// Cached so WhileSelected can tell when the running state changes after the actions were
		// built.
		m_computerOn = mb && mb.GetComputerRunning();

		if (!m_computerOn)
		{
			interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWITCH_ON_PC, WorldInteraction.Control.DEFAULT, Press));
		} else {
			interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWITCH_OFF_PC, WorldInteraction.Control.DEFAULT, Press));
		}

		return interactions;
	}


	public override bool WhileSelected()
	{
		// True only while the case's running state matches the state the listed action was built
		// for.
		return m_computerOn == m_case.IsRunning();
	}

	public override void SetSelected(bool selected)
	{
		SetOutline(selected || m_buttonHighlighted, selected ? CustomOutline.REMOVABLE : CustomOutline.NOT_REMOVABLE);
	}

	void ISelectable.SetSelected(bool selected, bool showBlockingState)
	{
		SetSelected(selected);
	}


	public void SetHighlighted(bool highlighted)
	{
		m_buttonHighlighted = highlighted;
		// Redraws the outline: a highlight alone shows it in the not-removable colour, and any
		// selected look is cleared.
		SetSelected(false);
	}

	/// <summary>
	/// Set in Start from the button's local position and depressedOffset.
	/// </summary>
	private Vector3 normalPosition;
	private Vector3 depressedPosition;
}
