/*
 * Toggles a set of scene decorations, the matching camera post-processing profiles and a music
 * track. A static event links every enabled switch: turning one on broadcasts its id, and each
 * other switch that is on turns itself off. Subclasses set m_id in their Start before calling the
 * base Start, which restores the serialized state. Each change is saved through the workshop's
 * freebuild save.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using System.Collections.Generic;
using I2.Loc;

public abstract class DecorationSwitch : MonoInteractable
{
    /// <summary>
    /// Set to None in Awake; subclasses overwrite it in Start, which Unity runs after Awake, so the
    /// subclass id is the one the event compares.
    /// </summary>
    public PCBS.DecorationID m_id { get; protected set; }

    [SerializeField]
    bool m_isActive;

    [SerializeField]
    PostProcessingProfile m_lightsOnProfile;

    [SerializeField]
    PostProcessingProfile m_lightsOffProfile;

    [SerializeField]
    GameObject[] m_objectsToShow;

    [SerializeField]
    GameObject[] m_objectsToHide;

    [SerializeField]
    AudioClip m_customTune;

    //Event to tell all other decoration switches to turn off
    delegate void HideDecorationsAction(PCBS.DecorationID current);
    /// <summary>
    /// Static, so it is shared by all switches; each subscribes on enable and unsubscribes on
    /// destroy.
    /// </summary>
    static event HideDecorationsAction HideActiveDecorations;

    string m_originalDecoPrompt;

    private void OnEnable()
    {
        HideActiveDecorations += HideCurrentActiveDecorations;
    }

    void Awake()
    {
        m_id = PCBS.DecorationID.None;
    }

    protected virtual void Start()
    {
        m_originalDecoPrompt = ScriptLocalization.InWorldActions.CHANGE_DECORATION_DEFAULT;

        // Applies the serialized m_isActive without broadcasting, so loading does not switch other
        // decorations off.
        StartDecoration(m_isActive);
    }

    public void StartDecoration(bool active)
    {
        SetActiveObjects(active);

        // Profiles are only applied when on, so an inactive switch starting up leaves alone
        // whatever profile another switch applied.
        if (active)
        {
            ApplyPostProcessPF();
        }

        WorkshopController.Get().slsys.FreebuildSave();
    }

    public void SetActive(bool active)
    {
        if (HideActiveDecorations != null)
        {
            // Broadcast first: any other switch that is on turns off and resets the camera
            // profiles, and only then does this switch apply its own, so the last call wins. The
            // sender passes its own id and so ignores its own broadcast.
            HideActiveDecorations(m_id);
        }

        SetActiveObjects(active);
        // Unlike StartDecoration, this runs in both states: when turning off it resets the
        // profiles on every camera with CheckWorkshopLights.
        ApplyPostProcessPF();
        WorkshopController.Get().slsys.FreebuildSave();

        //Store the set state in the music manager
        var music = MusicManager.Get();
        if (music)
        {
            // The custom tune is added to or removed from the music manager to match the new
            // state; this is skipped when no manager exists.
            if (active) music.AddTrack(m_customTune);
            else music.RemoveTrack(m_customTune);
        }
    }

    /// <summary>
    /// Resets the profiles on every camera carrying CheckWorkshopLights, regardless of m_isActive
    /// and without touching objects or music.
    /// </summary>
    public void DisablePostProcessPF()
    {
        //because cameras deactivate after nav to browser app, we use FindObjectsOfType here  
        Camera[] tCameras = Resources.FindObjectsOfTypeAll<Camera>();
        for (int i = 0; i < tCameras.Length; i++)
        {
            if ((null != tCameras[i]))
            {
                var tCheckWorkshopLights = tCameras[i].GetComponent<PCBS.CheckWorkshopLights>();
                if (null != tCheckWorkshopLights)
                {
                    tCheckWorkshopLights.ResetLightProfiles();
                }
            }
        }
    }

    void SetActiveObjects(bool active)
    {
        // The show list follows the state and the hide list the opposite; for example, turning on
        // enables m_objectsToShow and disables m_objectsToHide.
        m_isActive = active;
        SetShowObjects(active);
        SetHideObjects(!active);
    }

    void ApplyPostProcessPF()
    {
        //because cameras deactivate after nav to browser app, we use FindObjectsOfType here  
        Camera[] tCameras = Resources.FindObjectsOfTypeAll<Camera>();
        for (int i = 0; i < tCameras.Length; i++)
        {
            if ((null != tCameras[i]))
            {
                var tCheckWorkshopLights = tCameras[i].GetComponent<PCBS.CheckWorkshopLights>();
                if ((null != tCheckWorkshopLights))
                {
                    // Reads m_isActive, so SetActiveObjects must run first for the new state to
                    // take effect.
                    if (m_isActive)
                    {
                        tCheckWorkshopLights.ApplyLightProfiles(m_lightsOnProfile, m_lightsOffProfile);
                    }
                    else
                    {
                        tCheckWorkshopLights.ResetLightProfiles();
                    }
                }
            }
        }
    }

    void SetShowObjects(bool active)
    {
        for (int i = 0; i < m_objectsToShow.Length; i++)
        {
            // Null slots in the serialized arrays are skipped.
            if (m_objectsToShow[i] != null)
            {
                m_objectsToShow[i].SetActive(active);
            }
        }
    }

    void SetHideObjects(bool active)
    {
        for (int i = 0; i < m_objectsToHide.Length; i++)
        {
            if (m_objectsToHide[i] != null)
            {
                m_objectsToHide[i].SetActive(active);
            }
        }
    }

    void HideCurrentActiveDecorations(PCBS.DecorationID current)
    {
        // Only switches that are on and have a different id react; the switch that raised the
        // event and switches already off do nothing.
        if (m_isActive && m_id != current)
        {
            SetActive(false);
        }
    }

    protected List<WorldInteraction> BuildInteractionPrompt(string prompt)
    {
        var interactions = new List<WorldInteraction>();

        ////Check if we are the current active prompt first
        if (m_isActive)
        {
            // While on, the given prompt is replaced by the default-decoration text, since a click
            // now turns this decoration off.
            prompt = m_originalDecoPrompt;
        }

        interactions.Add(new WorldInteraction(prompt, WorldInteraction.Control.DEFAULT, () =>
        {
            OnClickSwitch();
        }));

        return interactions;
    }

    private void OnClickSwitch()
    {
        // Flips the state through SetActive, so turning on also switches other decorations off.
        SetActive(!m_isActive);
    }

    public bool IsDecorationActive()
    {
        return m_isActive;
    }

    void OnDestroy()
    {
        HideActiveDecorations -= HideCurrentActiveDecorations;
    }
}
