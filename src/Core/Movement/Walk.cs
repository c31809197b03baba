/*
 * Moves a CharacterController on the ground plane relative to a camera, using normalized stick
 * input, an optional run multiplier, footstep sounds and optional fixed gravity. Movement is
 * applied in either Update or FixedUpdate, chosen by frame length, and without gravity the height
 * is pinned to a reference point captured at start and after each teleport.
 */
using UnityEngine;

public class Walk : MonoBehaviour
{
    public bool IsMovementLocked { get; set; }

    public Transform cam;
    public float walkSpeed;
    public float stepFrequency;

    private CharacterController controller;
    private bool movedThisFrame;
    private bool playLeft;
    private float timeToSound;
    private Vector3 m_startingPoint;
    private Transform m_transform;

    public bool m_hasGravity;
    public bool m_allowRun;

    [SerializeField]
    [Tooltip("Movement is multiplied by this factor")]
    private float m_runSpeedFactor = 1.5f;

    private bool m_initialised;

    // Start is called before the first frame update
    void Start()
    {
	    Initialise();	
    }

    private void Initialise()
    {
        // Guarded so SetTeleported can initialise before Start has run.
        if(m_initialised)
        {
            return;
        }

        m_transform = gameObject.GetComponent<Transform>();
        controller = GetComponent<CharacterController>();

        m_startingPoint = m_transform.position;

	    m_initialised = true;
    }

    public void EnableRun(bool _enable)
    {
	    m_allowRun = _enable;
    }

    public void SetTeleported()
    {
	    Initialise();
        m_startingPoint = m_transform.position;
    }

    void Update()
    {
        // Frames shorter than a physics step move in Update with their own delta; otherwise Update
        // skips and FixedUpdate moves by the fixed step, once per physics step.
        movedThisFrame = Time.deltaTime < Time.fixedDeltaTime;
        if (movedThisFrame)
        {
            Move(Time.deltaTime);
        }
    }

    void FixedUpdate()
    {
        if (!movedThisFrame)
        {
            Move(Time.fixedDeltaTime);
        }
    }

    private void Move(float timeDelta)
    {
        if (!IsMovementLocked)
        {
            //Ignore vertical components of the camera direction when moving
            Vector3 forwards = cam.forward;
            forwards.y = 0.0f;
            forwards.Normalize();

            Vector3 right = cam.right;
            right.y = 0.0f;
            right.Normalize();

            Vector2 inputDirection = new Vector2(PCBSInput.m_moveX.Get(), PCBSInput.m_moveY.Get());

            // Input longer than 1 is scaled to unit length, so a diagonal (1, 1) becomes about
            // (0.707, 0.707) and is no faster; partial analog input is kept as is.
            float mag = inputDirection.magnitude;
            if(mag > 1.0f)
            {
                inputDirection /= mag;
            }

            Vector3 moveDir = (forwards * inputDirection.y + right * inputDirection.x) * walkSpeed * timeDelta;

            if (m_allowRun && PCBSInput.m_run.IsHeld())
            {
                moveDir *= m_runSpeedFactor;
            }

            if (moveDir.magnitude > 0.001f)
            {
                // The step timer keeps its overshoot when refilled and restarts full while
                // standing still, so with stepFrequency 0.5 the first footstep plays 0.5 s after
                // moving starts, then feet alternate.
                timeToSound -= timeDelta;

                if (timeToSound <= 0)
                {
                    SoundPlayer.Get().PlaySoundAtSource(playLeft ? SoundPlayer.Get().m_leftFootstepSounds : SoundPlayer.Get().m_rightFootstepSounds, m_transform);

                    playLeft = !playLeft;
                    timeToSound += stepFrequency;
                }
            }
            else
            {
                timeToSound = stepFrequency;
            }

            if (m_hasGravity)
            {
                Vector3 gravity = Vector3.down * 9.8f * Time.deltaTime;

                moveDir += gravity;
            }

            controller.Move(moveDir);

            // Without gravity, vertical drift from the controller on slopes or steps is undone by
            // pinning y to the reference height.
            if(!m_hasGravity)
            {
                if(!Mathf.Approximately(m_startingPoint.y, m_transform.position.y))
                {
                    m_transform.position = new Vector3(m_transform.position.x, m_startingPoint.y, m_transform.position.z);
                }
            }
        }
    }
}
