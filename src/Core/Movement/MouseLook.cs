/*
 * Turns the transform into a look camera: after a short startup delay, Update calls UpdateLook,
 * which adds scaled mouse and stick input to public yaw and pitch accumulators, wraps and clamps
 * them, then rebuilds localRotation from them. Other components may write the accumulators and
 * call UpdateLook to apply them at once.
 */
using UnityEngine;
using System;

public class MouseLook : MonoBehaviour
{
    public static string Pref = "MouseSensitivity";

    public bool IsLookCameraLocked { get; set; }

    enum Axes { MouseXandY = 0, MouseX = 1, MouseY = 2 }

    private Axes Axis;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    public float rotationX = 0F;
    public float rotationY = 0F;

    public bool m_dlcScene;

    /// <summary>
    /// Number of Update calls to skip before input is read; the freebuild reset handler sets it to
    /// zero so look starts at once.
    /// </summary>
    private int m_lockForFrames = 5;

    void Awake()
    {
        FreebuildConfig fb = FindObjectOfType<FreebuildConfig>();
        
        if(fb != null)
        {
            fb.RaiseResetConfigure += isFreebuildReset;
        }

        rotationY = transform.localEulerAngles.x;
        rotationX = transform.localEulerAngles.y;

        if (m_dlcScene)
        {
            rotationX = 0;
            rotationY = 0;
        }

        if (PlayerPrefs.HasKey(Pref))
        {
            sensitivityX = sensitivityY = PlayerPrefs.GetFloat(Pref);
        }
    }

    private void isFreebuildReset(object sender, EventArgs e)
    {
        m_lockForFrames = 0;
    }

    void Update()
    {
        if(m_lockForFrames > 0)
        {
            m_lockForFrames--;
            return;
        }

        UpdateLook();
    }

    public void UpdateLook()
    {
        // Axis is private and never assigned, so only the lock flag gates this; while locked, the
        // transform keeps its last rotation.
        if (Axis == Axes.MouseXandY && !IsLookCameraLocked)
        {
            rotationX += PCBSInput.m_mouseX.Get() * sensitivityX;
            rotationY += PCBSInput.m_mouseY.Get() * sensitivityY * (PCBSInput.m_invertY ? -1 : 1);
            // Mouse deltas are per-frame values, while stick values are rates: at sensitivity 15
            // and full stick, a 1/60 s frame adds 15 degrees. Invert Y affects only the mouse.
            rotationX += PCBSInput.m_lookX.Get() * sensitivityX * 60 * Time.deltaTime;
            rotationY += PCBSInput.m_lookY.Get() * sensitivityY * 60 * Time.deltaTime;
            Adjust360andClamp();

            transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
            transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
        }
    }

    void Adjust360andClamp()
    {
        // One turn is removed past ±360 (370 becomes 10) before clamping; a pitch of 70 then
        // clamps to 60 with the default limits.
        if (rotationX < -360F)
        {
            rotationX += 360F;
        }
        else if (rotationX > 360F)
        {
            rotationX -= 360F;
        }

        if (rotationY < -360F)
        {
            rotationY += 360F;
        }
        else if (rotationY > 360F)
        {
            rotationY -= 360F;
        }

        rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
    }
}
