/*
 * Acts as the shared entry point to the in-game UI: Awake stores the instance, registers the
 * object with GameController, finds the menus among its children and copies inspector references
 * into static fields. The static helpers then work through s_instance and those fields, so they
 * depend on Awake having run first. It also lays out the world interaction prompts, toggles and
 * centres the crosshair, and adds a controller back-button icon in joystick mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class CommonUI : MonoBehaviour 
{
    public static CommonUI s_instance;

    [HideInInspector] public static InGameMenu inGameMenu;
    [HideInInspector] public static SaveLoadMenu saveMenu;
    [HideInInspector] public static OptionsMenu optionsMenu;
    [HideInInspector] public static PCBS.WorkshopSelectionMenu workshopSelectionMenu;
    [HideInInspector] public static KeyBindingMenu keyBindings;
    
    public static GameObject RotationIndicator;
    public GameObject _RotationIndicator;
    
    public static PipeDepthHint PipeDepthHint;

    public GameObject _PipeNodePreview;
    public static GameObject PipeNodePreview;

    [HideInInspector] public static DebugMenu debugMenu;

    [HideInInspector] public static MessageBox messageBox;

    public static Button backButton;
    public Button _backButton;

    [HideInInspector] public static TutorialUI tutorialUI;
    [HideInInspector] public static InputIcon inputIcon;

    public Image crosshairTexture;

    public float alternativeWorldInteractionPosY;
    float defaultWorldInteractionPosY;
    public static WorldInteractionInfo[] actions;

    public static Transform dlcActionRoot;
    public Transform _dlcActionRoot;

    public static MaskableGraphic dlcActionBackground;
    public MaskableGraphic _dlcActionBackground;

    GameObject m_backIcon;

    /// <summary>
    /// Passing true includes inactive children, so menus that start hidden are still found.
    /// </summary>
    private T FindUI<T>() where T : Component
    {
        return transform.GetComponentInChildren<T>(true);
    }

    void Awake()
    {
        s_instance = this;
        GameController.Get().AddUI(gameObject);

        optionsMenu = FindUI<OptionsMenu>();
        workshopSelectionMenu = FindUI<PCBS.WorkshopSelectionMenu>();
        inGameMenu = FindUI<InGameMenu>();
        saveMenu = FindUI<SaveLoadMenu>();
        tutorialUI = FindUI<TutorialUI>();
        messageBox = FindUI<MessageBox>();
        keyBindings = FindUI<KeyBindingMenu>();
        inputIcon = FindUI<InputIcon>();

        // Searched in the whole scene rather than under this object, then hidden straight away.
        debugMenu = FindObjectOfType<DebugMenu>();
        if (debugMenu)
        {
            debugMenu.gameObject.SetActive(false);
        }

        RotationIndicator = _RotationIndicator;

        backButton = _backButton;

        PipeDepthHint = FindUI<PipeDepthHint>();
        PipeNodePreview = _PipeNodePreview;

        if (PipeNodePreview)
        {
            PipeNodePreview.SetActive(false);
        }

        if (PipeDepthHint)
        {
            PipeDepthHint.gameObject.SetActive(false);
        }

        ShowBackIcon();

        actions = GetComponentsInChildren<WorldInteractionInfo>();
        if (actions.Length > 0)
        {
            // The first prompt's starting height becomes the default Y that
            // MoveWorldInteractionPrompts restores.
            defaultWorldInteractionPosY = ((RectTransform)actions[0].transform).anchoredPosition.y;
        }

        dlcActionRoot = _dlcActionRoot;
        dlcActionBackground = _dlcActionBackground;
        if (dlcActionBackground != null)
        {
            dlcActionBackground.enabled = false;
        }
    }

    public static void EnableCrosshair()
    {
        s_instance.crosshairTexture.enabled = true;
    }

    public static void DisableCrosshair()
    {
        s_instance.crosshairTexture.enabled = false;
    }

    public static void UpdateCrosshairPosition()
    {
        // Integer division, so on an odd screen width the centre rounds down by half a pixel.
        s_instance.crosshairTexture.transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
    }

    public static void ShowWorldInteractionInfo(List<WorldInteraction> m_interactions)
    {
        float w = 0.0f;
        bool anyInteractions = false;
        // Slots fill in order; slots past the interaction count are cleared with null, and w sums
        // the widths of the filled ones.
        for (int i = 0; i < actions.Length; i++)
        {
            if (m_interactions != null && i < m_interactions.Count)
            {
                actions[i].SetAction(m_interactions[i]);
                w += actions[i].GetWidth();
                anyInteractions = true;
            }
            else actions[i].SetAction(null);
        }

        if (GameController.IsElratorDLC())
        {
            // In the DLC layout only the backing is shown or hidden, depending on whether any slot
            // was filled.
            dlcActionBackground.enabled = anyInteractions;
        }
        else
        {
            if (m_interactions != null && m_interactions.Count > 0)
            {
                int inbetween = 40;
                // Centres the row with 40 units between prompts: widths 100 and 60 give w = 160,
                // so x starts at -(160 + 40) / 2 = -100, then moves to -100 + 100 + 40 = 40.
                float x = -(w + inbetween * (m_interactions.Count - 1)) / 2f;
                for (int i = 0; i < m_interactions.Count; i++)
                {
                    RectTransform rt = (RectTransform)actions[i].transform;
                    rt.anchoredPosition = rt.anchoredPosition.WithX(x);
                    x += actions[i].GetWidth() + inbetween;
                }
            }
        }
    }

    public static void FlushDLCActionRoot()
    {
        ElraTor.UIHelper.UpdateLayout(dlcActionRoot);
    }

    public static void MoveWorldInteractionPrompts(bool alternative)
    {
        if (GameController.IsElratorDLC())
        {
            FlushDLCActionRoot();
        }
        else
        {
            // Every prompt moves to the same Y; the DLC branch re-runs the layout of dlcActionRoot
            // instead.
            float y = alternative ? s_instance.alternativeWorldInteractionPosY : s_instance.defaultWorldInteractionPosY;
            foreach (var action in actions)
            {
                RectTransform rt = (RectTransform)action.transform;
                rt.anchoredPosition = rt.anchoredPosition.WithY(y);
            }
        }
    }

    public static void HideBackIcon()
    {
        if (s_instance.m_backIcon)
        {
            Destroy(s_instance.m_backIcon);
        }
    }

    public static void ShowBackIcon()
    {
        // Any previous icon is destroyed first so repeated calls never leave more than one.
        HideBackIcon();
        // The icon is only created when a back button exists and the input mode is joystick, so in
        // any other mode this call just leaves it removed.
        if (backButton && PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
        {
            s_instance.m_backIcon = inputIcon.CreateForCurrent(PCBSInput.m_exit, backButton.transform, 0.5f);
            s_instance.m_backIcon.transform.position = backButton.transform.TransformPoint(backButton.gameObject.rectTransform().rect.GetPos(0, 0.5f));
            inputIcon.Align(s_instance.m_backIcon, 1f);
        }
    }
}
