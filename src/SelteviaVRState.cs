using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using PCBS;

// The player has put on the Seltevia VR glasses: the view goes to the VR camera, which looks at the VR canvas,
// used with the cursor; the glasses themselves are not drawn while they are worn.
public class SelteviaVRState : State
{
    private Camera m_camera;
    private Canvas m_canvas;
    private Transform m_glasses;

    private bool m_canvasWasActive;
    private List<Renderer> m_hiddenRenderers = new List<Renderer>();

    public SelteviaVRState(Camera camera, Canvas canvas, Transform glasses)
    {
        m_camera = camera;
        m_canvas = canvas;
        m_glasses = glasses;
    }

    /// <summary>
    /// Reported as UI, like the other menu states.
    /// </summary>
    public override GameState GetState()
    {
        return GameState.UI;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        ctrl.SetCamera(m_camera);

        // The canvas's prior active state is stored so exit restores it rather than always hiding
        // it.
        m_canvasWasActive = m_canvas.gameObject.activeSelf;
        m_canvas.gameObject.SetActive(true);
        m_canvas.worldCamera = m_camera;
        if (InputModule.s_cursorGravity)
        {
            InputModule.s_cursorGravity.SetGravityRoot(m_canvas);
        }
        InputModule.SetCursorVisible(true);

        HideGlasses();

        var interactions = new List<WorldInteraction>();
        // The entry only shows the exit prompt. Its callback does nothing.
        interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.GBA_EXIT_VR_SET, WorldInteraction.Control.EXIT_INTERACTION, () => { }));
        CommonUI.ShowWorldInteractionInfo(interactions);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        CommonUI.ShowWorldInteractionInfo(null);
        if (InputModule.s_cursorGravity)
        {
            InputModule.s_cursorGravity.SetGravityRoot(null);
        }
        ToolTips.Clear();

        // Unity null checks skip objects destroyed while the state was active.
        if (m_canvas)
        {
            m_canvas.gameObject.SetActive(m_canvasWasActive);
        }

        // Only renderers this state disabled are re-enabled. Ones already off stay off, because
        // HideGlasses skips them.
        foreach (Renderer rend in m_hiddenRenderers)
        {
            if (rend)
            {
                rend.enabled = true;
            }
        }
        m_hiddenRenderers.Clear();
    }

    private void HideGlasses()
    {
        foreach (Renderer rend in m_glasses.GetComponentsInChildren<Renderer>())
        {
            // The VR camera and canvas may sit under the glasses: only the glasses' own meshes go.
            if (!rend.enabled || rend.transform.IsChildOf(m_camera.transform) || rend.transform.IsChildOf(m_canvas.transform))
            {
                continue;
            }
            rend.enabled = false;
            m_hiddenRenderers.Add(rend);
        }
    }
}
