/*
 * Elevator door interactable that, when the hands are free, plays a button sound and runs a timed
 * teleport. Input is turned off and the camera and movement are locked, then the door animates and
 * the camera fades out. After two seconds the player is moved to m_teleportPoint and control is
 * restored.
 */
using ElraTor;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using I2.Loc;

public class WorkshopElevatorDoor : MonoInteractable 
{
    [SerializeField] private Transform m_teleportPoint = null;
    [SerializeField] private Animator m_doorAnimator = null;
    /// <summary>
    /// Optional; the other two serialised fields must be assigned for the teleport to work.
    /// </summary>
    [SerializeField] private Transform m_soundToPlay = null;

    private PlayerController m_playerController;
    private SoundPlayer m_soundPlayer;

    private void Start()
    {
        m_playerController = WorkshopController.Get().PlayerController;
        m_soundPlayer = SoundPlayer.Get();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> actions = new List<WorldInteraction>();

        if (WorkshopController.Get().AreHandsFree())
        {
            actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.GBA_ELEVATOR, WorldInteraction.Control.DEFAULT, () =>
            {
                m_soundPlayer.Play2DSound(m_soundPlayer.m_tactileButton);
                StartCoroutine(TeleportPlayer());
            }));
        }
        else
        {
            actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE));
        }

        return actions;
    }

    public override bool WhileSelected()
    {
        bool controlPressed = true;
        // True only while input is enabled, so it turns false during the teleport.
        return (PCBSInput.m_isInputEnabled == controlPressed);
    }

    private IEnumerator TeleportPlayer()
    {
        PCBSInput.m_isInputEnabled = false;
        m_playerController.LockCameraAndMovement(true);
        m_doorAnimator.SetTrigger("Open");
        m_playerController.CameraFadeOut();

        if (m_soundToPlay)
        {
            m_soundPlayer.PlaySoundAtSource(m_soundToPlay, transform);
        }

        // WaitForSeconds uses scaled time, so a paused time scale holds the player here, locked
        // and faded out.
        yield return new WaitForSeconds(2.0f);
        WorkshopController.Get().PlayerController.SetPosition(m_teleportPoint, true, true);
        m_playerController.CameraFadeIn();
        m_playerController.LockCameraAndMovement(false);

        PCBSInput.m_isInputEnabled = true;

        yield return null;
    }
}
