/*
 * One row of the key binding menu, showing an input's localized name and, on two buttons, the
 * glyphs bound for keyboard/mouse and for the first joystick. Clicking a button asks the parent
 * KeyBindingMenu to rebind the input in that controller's first map for the input's category. The
 * menu then calls UpdateBinding to rebuild the glyphs.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System.Collections.Generic;

public class KeyBinding : MonoBehaviour {
    public Text m_text;
    public Button m_keyboard;
    public Button m_joystick;
    private GameObject m_keyBinding;
    private GameObject m_jsBinding;
    private InputBase m_control;

	/// <summary>
	/// Called on the prefab: it clones the prefab, then initializes the clone, not the prefab
	/// itself.
	/// </summary>
	public KeyBinding Instantiate(InputBase control, Transform parent) {
		var obj = Instantiate<KeyBinding>(this, parent);
        obj.Init(control, parent);
        return obj;
	}

    void OnDestroy() {
        // Undoes the subscription made in Init, so a destroyed row no longer receives localize
        // events.
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    private void Init(InputBase control, Transform parent) {
        m_control = control;
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
        OnLocalize();
        UpdateBinding();
        Player playerInput = ReInput.players.GetPlayer(0);
        var mappings = new List<ActionElementMap>();
        // The keyboard button is disabled when the action has any mouse binding or shows a mouse
        // axis, so those inputs cannot be redefined from it.
        m_keyboard.interactable = playerInput.controllers.maps.GetElementMapsWithAction(playerInput.controllers.Mouse, control.GetActionId(), true, mappings) == 0;
        if (control is InputAxis && ((InputAxis)control).m_showMouseAxis != InputAxis.ShowMouseAxis.NONE) {
            m_keyboard.interactable = false;
        }
    }

    public void OnRedefineKey() {
        Player playerInput = ReInput.players.GetPlayer(0);
        GetComponentInParent<KeyBindingMenu>().Redefine(m_control, playerInput.controllers.maps.GetFirstMapInCategory(playerInput.controllers.Keyboard, m_control.GetMapCategory()));
    }

    public void OnRedefineJoystick() {
        Player playerInput = ReInput.players.GetPlayer(0);
        if (playerInput.controllers.Joysticks.Count > 0) {
            GetComponentInParent<KeyBindingMenu>().Redefine(m_control, playerInput.controllers.maps.GetFirstMapInCategory(playerInput.controllers.Joysticks[0], m_control.GetMapCategory()));
        }
    }

    public void UpdateBinding() {
        // Old glyphs are destroyed before new ones are made, so repeated updates do not stack
        // icons on the buttons.
        if (m_keyBinding) {
            Destroy(m_keyBinding);
        }
        if (m_jsBinding) {
            Destroy(m_jsBinding);
        }
        var iconUI = CommonUI.inputIcon;
        m_keyBinding = iconUI.Align(iconUI.CreateForKM(m_control, m_keyboard.transform));
        Player playerInput = ReInput.players.GetPlayer(0);
        if (playerInput.controllers.Joysticks.Count == 0) {
            // With no joystick connected, a placeholder icon goes on the joystick button instead.
            m_jsBinding = iconUI.Align(Instantiate(iconUI.m_noJoystickIcon, m_joystick.transform).gameObject);
        } else {
            m_jsBinding = iconUI.Align(iconUI.CreateForJoy(m_control, m_joystick.transform));
        }
    }

    private void OnLocalize() {
        m_text.text = m_control.m_uiName;
    }
}
