/*
 * Abstract scene component that reports and shows whether it blocks a given slot.
 */
using UnityEngine;

public abstract class CBlocker : MonoBehaviour, IBlocker
{
	public Slot.SlotType m_slotType;
	public abstract bool IsBlocking(Slot checkingFor);
	public abstract void ShowBlocking(bool on);
}
