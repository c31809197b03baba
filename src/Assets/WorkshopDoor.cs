/*
 * Door interactable that exists only in CAREER and DLC_ESPORTS modes. When the player's hands are
 * free, it opens the day summary and plays a door sound at the door; otherwise it shows a
 * non-interactive hint.
 */
using ElraTor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class WorkshopDoor : MonoInteractable {

	public Transform m_entryPoint;

    private SoundPlayer m_soundPlayer;

	void Start() {
        m_soundPlayer = SoundPlayer.Get();

        StartCoroutine(DisableInFreebuild());
    }

    private IEnumerator DisableInFreebuild()
    {
        // Waits for both the GameController and a chosen mode. Deactivating the object in other
        // modes also stops this coroutine.
        while (!GameController.Get() || GameController.Get().m_gameMode == GameMode.NONE) {
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.DLC_ESPORTS);
    }

    public override List<WorldInteraction> GetInteractions() {
        List<WorldInteraction> actions = new List<WorldInteraction>();

        if (WorkshopController.Get().AreHandsFree()) {
            actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DOOR, WorldInteraction.Control.DEFAULT, () => {
                // Player must have nothing carried, as AreHandsFree checks.
                WorkshopUI.m_daySummary.Activate();
                m_soundPlayer.PlaySoundAtSource(m_soundPlayer.m_doorOpenSounds, transform);
            }));
        } else {
            actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE));
        }

        return actions;
    }

}
