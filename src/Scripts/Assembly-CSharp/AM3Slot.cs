/*
 * Animates a socket whose shield slides between two local positions while the socket and its
 * renderer turn about a pivot, and reports open or closed state to other slots. TogglePin runs
 * OpenSocket or CloseSocket as a coroutine, but only when no listed blocker is closed and nothing
 * is animating. PopOpen instead drains OpenSocket at once. A closed socket in turn blocks any slot
 * that lists it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Rewired;


public class AM3Slot : CPin
{
    public Transform slotPin;
    public Transform pinRotationPoint;
    public Transform slotShield;
    public Vector3 shieldClosedPosition;
    public Vector3 shieldOpenPosition;
    public Vector3 rotationAxis;
    public float m_movementSpeed = 1f;
    public float m_rotationSpeed = 1f;
    public bool m_locked;
    public bool m_open;
    public bool m_isPlayingAnimation;
    private bool m_highlighted;

    private cakeslice.CustomOutline m_outl;
    public Renderer m_rend;

    public CBlocker[] m_blockedBy;

    void Awake()
    {
        // Reuses an outline already on the renderer's GameObject if there is one, and keeps it
        // hidden until selection or highlight turns it on.
        m_outl = m_rend.gameObject.GetOrAddComponent<cakeslice.CustomOutline>();
        m_outl.enabled = false;
    }

    bool IsBlocked()
    {
        // An empty array never blocks.
        foreach (CBlocker blocker in m_blockedBy)
        {
            if (blocker.IsBlocking(null))
            {
                return true;
            }
        }
        return false;
    }

    public override void SetSelected(bool selected, bool showBlockingState)
    {
        // A highlight alone keeps the outline visible, but in the NOT_REMOVABLE colour, because
        // REMOVABLE needs both selection and no active blocker.
        m_outl.enabled = selected || m_highlighted;
        m_outl.color = selected && !IsBlocked() ? cakeslice.CustomOutline.REMOVABLE : cakeslice.CustomOutline.NOT_REMOVABLE;
        if (showBlockingState)
        {
            foreach (CBlocker blocker in m_blockedBy)
            {
                if (blocker.IsBlocking(null))
                {
                    blocker.ShowBlocking(selected);
                }
            }
        }
    }

    public override void SetHighlighted(bool highlighted)
    {
        m_highlighted = highlighted;
        // Redraws the slot as unselected so the new highlight state shows, which also hides any
        // blocking outlines on blockers.
        SetSelected(false, true);
    }

    public override void TogglePin()
    {
        if (IsBlocked())
        {
            return;
        }

        if (!m_open && !m_isPlayingAnimation)
        {
            StartCoroutine(OpenSocket());
        }
        else if (m_open && !m_isPlayingAnimation)
        {
            StartCoroutine(CloseSocket());
        }
    }

    public override void PopOpen()
    {
        // Driving the iterator by hand finishes the whole animation inside this call. The yielded
        // waits are discarded, and each MoveNext takes one more step until the shield is within
        // 0.001 of the open position.
        var iter = OpenSocket();
        while (iter.MoveNext());
    }

    public override void ReplaceBlocker(Slot oldSlot, Slot newSlot)
    {
        for (int i = 0; i < m_blockedBy.Length; i++)
        {
            // Replaces every entry equal to oldSlot, duplicates included.
            if (m_blockedBy[i] == oldSlot)
            {
                m_blockedBy[i] = newSlot;
            }
        }
    }

    IEnumerator OpenSocket()
    {
        m_isPlayingAnimation = true;
        while (Vector3.Distance(slotShield.localPosition, shieldOpenPosition) > 0.001f)
        {
            slotShield.localPosition = Vector3.MoveTowards(slotShield.localPosition, shieldOpenPosition, Time.smoothDeltaTime * m_movementSpeed);
            // The turn runs only while the shield is still moving, so its total angle follows the
            // travel time. For example, 0.05 to travel at m_movementSpeed 1 with smoothDeltaTime
            // 0.016 takes four steps, turning 4 × 0.016 × m_rotationSpeed degrees.
            transform.RotateAround(pinRotationPoint.position, transform.TransformDirection(rotationAxis), Time.smoothDeltaTime * m_rotationSpeed);

            //Rotate the renderer if it is not the transform.
            if (m_rend.transform != transform)
            {
                m_rend.transform.RotateAround(pinRotationPoint.position, transform.TransformDirection(rotationAxis), Time.smoothDeltaTime * m_rotationSpeed);
            }

            yield return new WaitForSeconds(Time.smoothDeltaTime);
        }
        m_isPlayingAnimation = false;

        m_open = true;

        Pin.OnPinChange();

        yield return null;
    }

    IEnumerator CloseSocket()
    {
        m_isPlayingAnimation = true;
        // Closed state is set and announced before anything moves, so the socket blocks others
        // during the whole close animation; opening announces only at the end.
        m_open = false;

        Pin.OnPinChange();

        while (Vector3.Distance(slotShield.localPosition, shieldClosedPosition) > 0.001f)
        {
            slotShield.localPosition = Vector3.MoveTowards(slotShield.localPosition, shieldClosedPosition, Time.smoothDeltaTime * m_movementSpeed);
            transform.RotateAround(pinRotationPoint.position, transform.TransformDirection(rotationAxis), -Time.smoothDeltaTime * m_rotationSpeed);

            //Rotate the renderer if it is not the transform.
            if (m_rend.transform != transform)
            {
                m_rend.transform.RotateAround(pinRotationPoint.position, transform.TransformDirection(rotationAxis), -Time.smoothDeltaTime * m_rotationSpeed);
            }

            yield return new WaitForSeconds(Time.smoothDeltaTime);
        }
        m_isPlayingAnimation = false;

        yield return null;
    }

    public override bool IsOpen()
    {
        return m_open;
    }

    public override bool IsAnimating()
    {
        return m_isPlayingAnimation;
    }

    public override bool IsBlocking(Slot checkingFor)
    {
        return !IsOpen();
    }

    public override void ShowBlocking(bool on)
    {
        m_outl.enabled = on;
        m_outl.color = cakeslice.CustomOutline.BLOCKING;
    }
}
