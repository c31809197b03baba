/*
 * Turns the workshop lights on or off by updating the shared IsLightsOn flag on GameController, a
 * global shader int, a set of objects and CareerStatus, then raising a static event for listeners.
 * Awake turns the lights on, so every load starts lit.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class LightSwitch : MonoInteractable
{
    public Vector3 m_onRotation;
    public Vector3 m_offRotation;
    public string m_shaderPropertyName;
    public GameObject[] m_objectsToHide;
    public delegate void ClickLightSwitchAction();
    public static event ClickLightSwitchAction OnClickedLightSwitch;
    GameController m_gameCtrl;

    void Awake()
    {
        // Runs from Awake, so the scene starts with the lights on and the controller cached before
        // any interaction.
        SetOn(true);
    }

    public void SetOn(bool on)
    {
        if (m_gameCtrl == null)
        {
            m_gameCtrl = GameController.Get();
        }
        m_gameCtrl.IsLightsOn = on;
        // NOTE: In the future this should become a dedicated class
        if (!string.IsNullOrEmpty(m_shaderPropertyName))
        {
            // Shaders read 1 for on and 0 for off.
            Shader.SetGlobalInt(m_shaderPropertyName, on ? 1 : 0);
        }
        // NOTE: Turn off lights in the scene that are ugly without a visible light source
        for (int i = 0; i < m_objectsToHide.Length; i++)
        {
            if (m_objectsToHide[i] != null)
            {
                // Listed objects are active only while the lights are on; null slots are skipped.
                m_objectsToHide[i].SetActive(on);
            }
        }
        //Inform CareerStatus of new state
        if (CareerStatus.Get())
        {
            CareerStatus.Get().SetLightOn(m_gameCtrl.IsLightsOn);
        }

        //Notify external listeners
        if (OnClickedLightSwitch != null)
        {
            OnClickedLightSwitch();
        }
    }

    public override List<WorldInteraction> GetInteractions()
    {
        var interactions = new List<WorldInteraction>();

        interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.LIGHTS, WorldInteraction.Control.DEFAULT, () =>
        {
            SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_lightSwitchSounds, transform);
            // Toggles from the controller's flag rather than a local copy, so it follows changes
            // made elsewhere.
            SetOn(!m_gameCtrl.IsLightsOn);
        }));

        return interactions;
    }
}
