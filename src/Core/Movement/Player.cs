/*
 * Gives other code one entry point to the player's look, walk and fade components. Locking sets a
 * flag that the component checks while its Update keeps running, whereas enabling toggles the
 * component itself. A teleport moves the body, sets the look angles, then rebases Walk's reference
 * height so a gravity-free walk keeps the new height.
 */
using UnityEngine;
public class PlayerController : MonoBehaviour
{
    public bool IsMovementLocked { get; set; }
    
    [SerializeField]
    private Walk m_movement;
    [SerializeField]
    private Camera m_camera;
    [SerializeField]
    private CameraFade m_cameraFade;
    [SerializeField]
    private MouseLook m_mouseLook;

    public Camera MainCamera
    {
        get
        {
            return m_camera;
        }
    }

    public MouseLook MouseLook
    {
        get
        {
            return m_mouseLook;
        }
    }

    public void LockCameraAndMovement(bool value)
    {
        LockCamera(value);
        LockMovement(value);
    }

    public void LockCamera(bool value)
    {
        m_mouseLook.IsLookCameraLocked = value;
    }

    public void EnableCamera(bool value)
    {
        MouseLook.enabled = value;
    }

    public void LockMovement(bool value)
    {
        m_movement.IsMovementLocked = value;
    }

    public void EnableMovement(bool value)
    {
        m_movement.enabled = value;
    }
    
    public void SetTeleported()
    {
        m_movement.SetTeleported();
    }

    public void CameraFadeOut()
    {
        m_cameraFade.FadeOut();
    }

    public void CameraFadeIn()
    {
        m_cameraFade.FadeIn();
    }

    public void SetPosition(Transform t, bool _useAdjustedRotation = true, bool _useTargetHeight = false)
    {
        // Height stays the player's own unless asked: target (3, 5, 7) with player y 1 gives (3,
        // 1, 7). SetTeleported must follow the move so Walk records the new height.
        if(_useTargetHeight)
        {
            transform.position = new Vector3(t.position.x, t.position.y, t.position.z);
        }
        else
        {
            transform.position = new Vector3(t.position.x, transform.position.y, t.position.z);
        }
        AdjustCameraRotation(_useAdjustedRotation, t);
        m_movement.SetTeleported();
    }

    /// <summary>
    /// On the adjusted path, a target with Euler (10, 30, 0) gives pitch -10 and yaw 120. The final
    /// UpdateLook clamps and applies these only when the look camera is unlocked; otherwise the
    /// transform changes on the first UpdateLook after unlocking.
    /// </summary>
    public void AdjustCameraRotation(bool _useAdjustedRotation, Transform t)
    {
        if (!_useAdjustedRotation)
        {
            // snap look camera to the terminal
            m_mouseLook.rotationY = t.eulerAngles.x;
            m_mouseLook.rotationX = t.eulerAngles.y;
        }
        else
        {
            //Offset the rotation by the Unity models initial difference in mouse look rotation and adjust for Y rotation
            m_mouseLook.rotationY = -t.eulerAngles.x;
            m_mouseLook.rotationX = t.eulerAngles.y + 90;
        }

        //Do one update to make sure the rotation is within bounds
        m_mouseLook.UpdateLook();
    }

    public void SetCameraSensitivity(float value)
    {
        m_mouseLook.sensitivityX = value;
        m_mouseLook.sensitivityY = value;
    }
}
