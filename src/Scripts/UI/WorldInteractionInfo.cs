/*
 * Shows one prompt. SetAction destroys the previous icon, creates an icon through
 * CommonUI.inputIcon for the inputs mapped from the interaction's control, sets the name and moves
 * the text to the right of the icon. GetWidth adds the same icon width and spacing to the text's
 * preferred width, so it matches the layout only after SetAction has run.
 */
using UnityEngine;
using UnityEngine.UI;

// One prompt of the row at the bottom of the screen: the input icon of an interaction followed by its name.
public class WorldInteractionInfo : MonoBehaviour
{
    public Text m_text;
    public RectTransform m_iconRoot;
    public float m_spacing = 8.0f;

    private WorldInteraction m_interaction;
    private GameObject m_icon;

    public void SetAction(WorldInteraction interaction)
    {
        m_interaction = interaction;

        if (m_icon)
        {
            Destroy(m_icon);
            m_icon = null;
        }

        // A null interaction hides the prompt, and GetWidth then returns 0.
        gameObject.SetActive(interaction != null);
        if (interaction == null)
        {
            return;
        }

        InputBase[] controls = GetControls(interaction.m_control);
        Transform iconParent = m_iconRoot ? m_iconRoot : transform;
        // Walking maps to two axes and goes to the multi-control overload; a control with no
        // mapping gets no icon, and the text then starts at x 0.
        if (controls.Length == 1)
        {
            m_icon = CommonUI.inputIcon.CreateForCurrent(controls[0], iconParent);
        }
        else if (controls.Length > 1)
        {
            m_icon = CommonUI.inputIcon.CreateForCurrent(controls, iconParent);
        }

        m_text.text = interaction.m_name;
        // For example, an icon 32 wide at x scale 0.5 with spacing 8 puts the text at x 24.
        float textX = m_icon ? GetIconWidth() + m_spacing : 0.0f;
        m_text.rectTransform.anchoredPosition = m_text.rectTransform.anchoredPosition.WithX(textX);
    }

    public float GetWidth()
    {
        if (m_interaction == null)
        {
            return 0.0f;
        }
        float width = m_text.preferredWidth;
        if (m_icon)
        {
            width += GetIconWidth() + m_spacing;
        }
        return width;
    }

    private float GetIconWidth()
    {
        // Only the icon's own x scale is counted, not that of its parents.
        return m_icon.rectTransform().rect.width * m_icon.transform.localScale.x;
    }

    private static InputBase[] GetControls(WorldInteraction.Control control)
    {
        switch (control)
        {
            case WorldInteraction.Control.DEFAULT:
            case WorldInteraction.Control.HOLD_DEFAULT:
            case WorldInteraction.Control.DRAG_DEFAULT:
                return new InputBase[] { PCBSInput.m_action };
            case WorldInteraction.Control.ALTERNATIVE:
            case WorldInteraction.Control.HOLD_ALTERNATIVE:
                return new InputBase[] { PCBSInput.m_secondaryAction };
            case WorldInteraction.Control.POWER:
                return new InputBase[] { PCBSInput.m_power };
            case WorldInteraction.Control.EXIT_INTERACTION:
                return new InputBase[] { PCBSInput.m_exit };
            case WorldInteraction.Control.ROTATE_CAMERA:
                return new InputBase[] { PCBSInput.m_cameraRotate };
            case WorldInteraction.Control.PAN_CAMERA:
                return new InputBase[] { PCBSInput.m_cameraPan };
            case WorldInteraction.Control.WALK_CONTROLS:
                return new InputBase[] { PCBSInput.m_moveX, PCBSInput.m_moveY };
        }
        return new InputBase[0];
    }
}
