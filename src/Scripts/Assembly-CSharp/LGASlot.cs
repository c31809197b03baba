/*
 * Plays a two-phase open and close animation for a socket, frame by frame in Update, driven by
 * countdown timers rather than target positions. Opening first turns the pin about its pivot while
 * sliding the shield for timerDuration seconds. It then turns the shield about its own pivot for
 * another timerDuration, and only after that sets open and calls Pin.OnPinChange. Closing runs the
 * same motions inverted and in reverse order. TogglePin arms the first phase, Update advances it,
 * and the ok flag makes sure the second phase is armed only once.
 */
using UnityEngine;

public class LGASlot : CPin
{
    public GameObject pinRotationPoint;
    public GameObject pin;
    public GameObject shieldRotationPoint;
    public GameObject shield;
    /// <summary>
    /// Each direction string is one of up, down, right, left, front or back and names an axis of
    /// this slot; any other value makes that motion do nothing.
    /// </summary>
    public string pinRotationDirection;
    public string shieldMovementDirection;
    public string shieldRotationDirection;
    /// <summary>
    /// Rotation speeds are in degrees per second, so a phase turns roughly speed × timerDuration
    /// degrees; 40 with 1.25 gives 50°.
    /// </summary>
    public int pinRotationSpeed;
    public int shieldRotationSpeed;
    /// <summary>
    /// Shield slide speed in units per second, applied along the shield's own axes.
    /// </summary>
    public float shieldMovementSpeed;
    /// <summary>
    /// Seconds left in the pin phase; a positive value means that phase is running, and shieldTimer
    /// works the same way for the shield-rotation phase.
    /// </summary>
    public float pinTimer;
    /// <summary>
    /// Length in seconds of each of the two phases, so a full open or close takes about twice this.
    /// </summary>
    public float timerDuration = 1.25f;
    /// <summary>
    /// opening and closing mark an animation in progress; open is set only when opening finishes
    /// and cleared only when closing finishes.
    /// </summary>
    public bool opening;
    public bool closing;
    public bool open;
    public float shieldTimer;
    public GameController controller;
    /// <summary>
    /// One-shot guard that is true from TogglePin until the second phase is armed. After that, its
    /// false value lets the end of that phase finish the animation.
    /// </summary>
    public bool ok = true;

    public CBlocker[] m_blockedBy;
    private cakeslice.CustomOutline outl;
    private bool m_highlighted;

    /// <summary>
    /// Shows the outline in the BLOCKING colour, or hides it when state is false.
    /// </summary>
    public override void ShowBlocking(bool state) {
        outl.enabled = state;
        outl.color = cakeslice.CustomOutline.BLOCKING;
    }

    void Awake()
    {
        controller = GameController.Get();

        outl = gameObject.AddComponent<cakeslice.CustomOutline>();
        outl.enabled = false;
    }

    /// <summary>
    /// Maps a direction name to this slot's world axis or its negation; unknown names return zero.
    /// This is the mapping the gizmo preview uses.
    /// </summary>
    public Vector3 GetDirectionVector(string direction)
    {
        if (direction == "up") return transform.up;
        if (direction == "down") return -transform.up;
        if (direction == "right") return transform.right;
        if (direction == "left") return -transform.right;
        if (direction == "front") return transform.forward;
        if (direction == "back") return -transform.forward;

        return Vector3.zero;
    }

    void Update()
    {
        // Nothing advances while the game controller reports pause, so the timers keep their
        // values until play resumes.
        if (opening && !controller.paused)
        {
            // Phase one: the pin turns and the shield slides while pinTimer counts down.
            if (pinTimer > 0f)
            {
                if (pinRotationDirection == "up")
                {
                    // Rotations use this slot's world axes through the pivot's position, so the
                    // pivot object's own orientation plays no part.
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "down")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "right")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "left")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "front")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "back")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);
                }

                if (shieldMovementDirection == "up")
                {
                    // InverseTransformDirection of the slot's own up is the local axis (0, 1, 0).
                    // Translate works in the shield's local space by default, so the shield slides
                    // along its own up axis.
                    shield.transform.Translate(transform.InverseTransformDirection(transform.up) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "down")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.up) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "left")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.right) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "right")
                {
                    shield.transform.Translate(transform.InverseTransformDirection(transform.right) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "front")
                {
                    shield.transform.Translate(transform.InverseTransformDirection(transform.forward) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "back")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.forward) * Time.deltaTime * shieldMovementSpeed);
                }
                // The last frame can take the timer below zero, so a phase runs at least
                // timerDuration; with 1.25 and 0.02-second frames it lasts 63 frames.
                pinTimer -= Time.deltaTime;
            }
            else if (shieldTimer <= 0f && ok)
            {
                // The frame on which pinTimer runs out arms phase two once; ok then stays false,
                // so this branch cannot arm it again.
                shieldTimer = timerDuration;
                ok = false;
            }

            // Phase two: the shield turns about its own pivot, starting on the same frame it was
            // armed.
            if (shieldTimer > 0f)
            {
                if (shieldRotationDirection == "up")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "down")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "right")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "left")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "front")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "back")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
                }

                shieldTimer -= Time.deltaTime;
            }
            else if (!ok)
            {
                // Reached only after phase two expires with ok false: the socket becomes open and
                // other slots are notified.
                opening = false;
                open = true;
                Pin.OnPinChange();
            }
        }

        if (closing && !controller.paused)
        {
            // Closing undoes the opening in reverse order, shield rotation first, with each axis
            // negated.
            if (shieldTimer > 0f)
            {
                if (shieldRotationDirection == "up")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "down")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "right")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "left")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "front")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "back")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
                }

                shieldTimer -= Time.deltaTime;
            }
            else if (pinTimer <= 0f && ok)
            {
                // The reverse pin-and-slide phase is armed once, just as phase two is on opening.
                pinTimer = timerDuration;
                ok = false;
            }

            // The pin and shield move back along negated axes. Because the shield's rotation was
            // undone first, the shield slides back in the same orientation it slid out in.
            if (pinTimer > 0f)
            {
                if (pinRotationDirection == "up")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "down")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "right")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "left")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "front")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "back")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);
                }

                if (shieldMovementDirection == "up")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.up) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "down")
                {
                    shield.transform.Translate(transform.InverseTransformDirection(transform.up) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "left")
                {
                    shield.transform.Translate(transform.InverseTransformDirection(transform.right) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "right")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.right) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "front")
                {
                    shield.transform.Translate(-transform.InverseTransformDirection(transform.forward) * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "back")
                {
                    shield.transform.Translate(transform.InverseTransformDirection(transform.forward) * Time.deltaTime * shieldMovementSpeed);
                }
                pinTimer -= Time.deltaTime;
            }
            else if (!ok)
            {
                // The socket counts as closed only here, so IsBlocking keeps returning false
                // throughout the close animation.
                closing = false;
                open = false;
                Pin.OnPinChange();
            }
        }
    }

    bool IsBlocked()
    {
        // Any blocking entry blocks this slot; an empty array never does.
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
        // A highlight keeps the outline on even when unselected, in the NOT_REMOVABLE colour,
        // because REMOVABLE needs both selection and no active blocker.
        outl.enabled = m_highlighted ? true : selected;
        outl.color = selected && !IsBlocked() ? cakeslice.CustomOutline.REMOVABLE : cakeslice.CustomOutline.NOT_REMOVABLE;
        if (showBlockingState)
        {
            foreach (CBlocker blocker in m_blockedBy)
            {
                if (blocker.IsBlocking(null))
                {
                    // Passing selected makes deselection hide the blockers' outlines again.
                    blocker.ShowBlocking(selected);
                }
            }
        }
    }

    public override void SetHighlighted(bool highlighted)
    {
        m_highlighted = highlighted;
        // Redraws as unselected so the highlight shows, which also hides blockers' outlines.
        SetSelected(false, true);
    }

    public override bool IsBlocking(Slot checkingFor)
    {
        // The socket blocks others until its opening finishes; the asking slot is not considered.
        return !open;
    }

    public override bool IsOpen()
    {
        return open;
    }

    public override bool IsAnimating()
    {
        return opening || closing;
    }

    public override void TogglePin()
    {
        if (IsBlocked())
        {
            return;
        }

        // Opening needs a closed, idle socket. The else branch, with opening false, is reached
        // only when open is true, so closing needs an open, idle socket. As a result, neither can
        // start while an animation runs.
        if (!open && !opening)
        {
            opening = true;
            // Opening begins with the pin phase and closing with the shield phase, and each resets
            // ok so that its second phase can be armed.
            pinTimer = timerDuration;
            ok = true;
        }
        else if (!opening && !closing)
        {
            closing = true;
            ok = true;
            shieldTimer = timerDuration;
        }
    }

    public override void PopOpen()
    {
        // Starts the normal timed opening but skips the blocker check; the socket becomes open
        // only after both phases have run in Update.
        opening = true;
        pinTimer = timerDuration;
    }

    public override void ReplaceBlocker(Slot oldSlot, Slot newSlot)
    {
        // Replaces every entry equal to oldSlot, duplicates included.
        for(int i = 0; i < m_blockedBy.Length; i++)
        {
            if (m_blockedBy[i] == oldSlot)
            {
                m_blockedBy[i] = newSlot;
            }
        }
    }

    public void OnDrawGizmosSelected()
    {
        // Blue preview of the pin path. It draws a short tick along the rotation axis at the
        // pivot, a line to the pin's current position, and a line to where the pin would be after
        // speed × timerDuration degrees.
        if (pin != null && pinRotationPoint != null)
        {
            Vector3 cCenter = pinRotationPoint.transform.position;
            Vector3 cAxis = GetDirectionVector(pinRotationDirection);
            float cAngle = pinRotationSpeed * timerDuration; // angle in degree

            Vector3 cPos = pin.transform.position;
            // The preview starts from wherever the pin is now, so it shows the opening path only
            // while the socket is closed.
            Quaternion qRot = Quaternion.AngleAxis(cAngle, cAxis);
            Vector3 endLine;
            endLine = cPos - cCenter;
            endLine = qRot * endLine;

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(cCenter - cAxis * 0.02f, cCenter + cAxis * 0.02f);
            Gizmos.DrawLine(cCenter, cPos);
            Gizmos.DrawLine(cCenter, cCenter + endLine);
            Gizmos.color = Color.white;
        }

        if (shield != null && shieldRotationPoint != null)
        {
            // Slide distance of the shield; a shieldMovementSpeed of 0.02 with timerDuration 1.25
            // gives 0.025 along the named axis. The second tick and the last line are drawn from
            // the pivot shifted by this amount.
            Vector3 cMovement = GetDirectionVector(shieldMovementDirection) * shieldMovementSpeed * timerDuration;
            Vector3 cCenter = shieldRotationPoint.transform.position;
            Vector3 cAxis = GetDirectionVector(shieldRotationDirection);
            float cAngle = shieldRotationSpeed * timerDuration; // angle in degree

            Vector3 cPos = shield.transform.position;
            Quaternion qRot = Quaternion.AngleAxis(cAngle, cAxis);
            Vector3 endLine;
            endLine = cPos - cCenter;
            endLine = qRot * endLine;

            Gizmos.color = Color.green;
            Gizmos.DrawLine(cCenter - cAxis * 0.02f, cCenter + cAxis * 0.02f);
            Gizmos.DrawLine(cCenter + cMovement - cAxis * 0.02f, cCenter + cMovement + cAxis * 0.02f);
            Gizmos.DrawLine(cCenter, cPos);
            Gizmos.DrawLine(cCenter + cMovement, cCenter + endLine + cMovement);
            Gizmos.color = Color.white;
        }
    }
}
