/*
 * Blocker for a slot held by two pins. Awake adds it to the slot's blockedBy list, and it blocks
 * unless both pins are open. Update closes any open pin once each time the slot starts blocking;
 * dirty stops it repeating until blocking ends.
 */
using UnityEngine;

public class RAMSlot : CBlocker
{
	public GameObject pin1;

	public GameObject pin2;

	public GameObject slot;

	private bool dirty = true;

	public void Awake()
	{
		slot.GetComponent<Slot>().blockedBy.Add(this);
	}

	private void Update()
	{
		if (slot.GetComponent<Slot>().IsBlocking(null) && dirty)
		{
			if (pin1.GetComponent<Pin>().open)
			{
				pin1.GetComponent<Pin>().TogglePin();
			}
			if (pin2.GetComponent<Pin>().open)
			{
				pin2.GetComponent<Pin>().TogglePin();
			}
			dirty = false;
		}
		if (!slot.GetComponent<Slot>().IsBlocking(null) && !dirty)
		{
			dirty = true;
		}
	}

	public override bool IsBlocking(Slot checkingFor)
	{
		if (pin1.GetComponent<Pin>().open)
		{
			return !pin2.GetComponent<Pin>().open;
		}
		return true;
	}

	public override void ShowBlocking(bool state)
	{
		SetBlockingIfClosed(pin1.GetComponent<Pin>(), state);
		SetBlockingIfClosed(pin2.GetComponent<Pin>(), state);
	}

	private void SetBlockingIfClosed(Pin pin, bool state)
	{
		if (!pin.open)
		{
			pin.ShowBlocking(state);
		}
	}
}
