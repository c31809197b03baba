/*
 * A static input layer over Rewired's player 0. It holds named button and axis objects and
 * advances each of them once per frame in Update, or only consumes their frame input while input
 * is disabled. It then sets keyboard-and-mouse or joystick mode from whichever device pressed a
 * button. It also loads and saves cursor, zoom, invert and push-scroll options, and each
 * controller type's key maps per category, as XML in PlayerPrefs. Sensitivity and mode fields are
 * read by other code, such as the cursor module, every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using PCBS;

public static class PCBSInput {
    public enum Mode {
        KEYBOARD_AND_MOUSE,
        JOYSTICK
    }

    public enum GuiControllerMode {
        CURSOR,
        DIRECT
    }

    private const string s_cursorSensitivityPref = "CursorSensitivity";
    private const string s_zoomSensitivityPref = "ZoomSensitivity";
    private const string s_invertYPref = "InvertY";
    private const string s_pushScrollPref = "PushScroll";
    private const string s_keyMapPref = "KeyMap";

    private const float s_defaultCursorSensitivity = 1.0f;
    private const float s_defaultZoomSensitivity = 1.0f;

    /// <summary>
    /// The controller types whose maps are reset, loaded and saved; all three pref methods walk
    /// this same list.
    /// </summary>
    private static readonly ControllerType[] s_mappedControllers = { ControllerType.Keyboard, ControllerType.Mouse, ControllerType.Joystick };

    // Every control registers itself here when it is created (see InputBase), so this list comes first.
    public static List<InputBase> m_inputs = new List<InputBase>();

    public static InputButton m_action = new InputButton("Action");
    public static InputButton m_secondaryAction = new InputButton("Secondary Action");
    public static InputButton m_menu = new InputButton("Menu", false);
    public static InputButton m_menuBack = new InputButton("Back", false);
    public static InputButton m_exit = new InputButton("Exit Interaction");
    public static InputButton m_inventory = new InputButton("Inventory");
    public static InputButton m_run = new InputButton("Run");
    public static InputButton m_power = new InputButton("PC Power");
    public static InputButton m_assemblyMode = new InputButton("Assembly Mode");
    public static InputButton m_disassemblyMode = new InputButton("Disassembly Mode");
    public static InputButton m_cablingMode = new InputButton("Cabling Mode");
    public static InputButton m_pipingMode = new InputButton("Piping Mode");
    public static InputButton m_cameraPan = new InputButton("Camera Pan");
    public static InputButton m_cameraRotate = new InputButton("Camera Rotate");
    public static InputButton m_enterBios = new InputButton("Enter Bios");
    public static InputButton m_enterBiosAlt = new InputButton("Enter Bios Alt");
    public static InputButton m_increaseBios = new InputButton("Increase Bios Setting");
    public static InputButton m_decreaseBios = new InputButton("Decrease Bios Setting");
    public static InputButton m_hideUI = new InputButton("HideUI");
    public static InputButton m_toggleJobStatus = new InputButton("Toggle Job Status");
    public static InputButton m_dlcUsePhone = new InputButton("DLC_UsePhone", true, null, CareerID.eSports);
    public static InputButton m_dlcEndPhase = new InputButton("DLC_EndPhase", true, null, CareerID.eSports);

    public static InputAxis m_moveX = new InputAxis("Move X");
    public static InputAxis m_moveY = new InputAxis("Move Y");
    // Stick (or key) look: a rate, scaled by the frame time by its users, inverted here when asked.
    public static InputAxis m_lookX = new InputAxis("Look X");
    public static InputAxis m_lookY = new InputAxis("Look Y", true);
    // Mouse movement: a distance per frame, which moves the cursor and, while walking, the view.
    public static InputAxis m_mouseX = new InputAxis("Cursor X", false, InputAxis.ShowMouseAxis.X, false);
    public static InputAxis m_mouseY = new InputAxis("Cursor Y", false, InputAxis.ShowMouseAxis.Y, false);
    public static InputAxis m_scroll = new InputAxis("Scroll");

    /// <summary>
    /// Starts as keyboard and mouse; UpdateInputMode may change it each frame from connected
    /// joysticks and pressed buttons.
    /// </summary>
    public static Mode m_inputMode = Mode.KEYBOARD_AND_MOUSE;
    public static GuiControllerMode m_guiMode = GuiControllerMode.CURSOR;
    public static bool m_isInputEnabled = true;

    public static float m_cursorSensitivity = s_defaultCursorSensitivity;
    public static float m_zoomSensitivity = s_defaultZoomSensitivity;
    public static bool m_invertY;
    public static bool m_pushScrollEnabled = true;

    /// <summary>
    /// Raised by TriggerControlRedefineEvent; subscribers run in subscription order.
    /// </summary>
    public static event Action m_onControlRedefineAction;

    public static void Add(InputBase input) {
        // Ignores duplicates, so a control registered twice still updates once per frame.
        if (!m_inputs.Contains(input)) {
            m_inputs.Add(input);
        }
    }

    public static void Update() {
        foreach (InputBase input in m_inputs) {
            if (m_isInputEnabled) {
                input.Update();
            } else {
                // Keep the held state current so that nothing fires as "down" when input comes back on.
                input.ConsumeFrameInput();
            }
        }
        UpdateInputMode();
    }

    private static void UpdateInputMode() {
        // Only player 0 is read, so every device counts towards the same player.
        Player player = ReInput.players.GetPlayer(0);
        // With no joystick attached, the mode is forced back to keyboard and mouse, even during a
        // press.
        if (player.controllers.Joysticks.Count == 0) {
            m_inputMode = Mode.KEYBOARD_AND_MOUSE;
            return;
        }

        // Otherwise the first registered button that is down decides. Pressed on a joystick gives
        // JOYSTICK, anywhere else KEYBOARD_AND_MOUSE. With nothing pressed the mode stays as it
        // was, so moving only a stick or the mouse does not switch it.
        foreach (InputBase input in m_inputs) {
            InputButton button = input as InputButton;
            if (button == null || !button.IsDown()) {
                continue;
            }
            m_inputMode = button.IsDownOnJoystick() ? Mode.JOYSTICK : Mode.KEYBOARD_AND_MOUSE;
            return;
        }
    }

    public static void TriggerControlRedefineEvent() {
        if (m_onControlRedefineAction != null) {
            m_onControlRedefineAction();
        }
    }

    public static void ReadPrefs() {
        // Missing keys fall back to defaults: sensitivities 1, invert off, push scroll on.
        m_cursorSensitivity = PlayerPrefs.GetFloat(s_cursorSensitivityPref, s_defaultCursorSensitivity);
        m_zoomSensitivity = PlayerPrefs.GetFloat(s_zoomSensitivityPref, s_defaultZoomSensitivity);
        m_invertY = PlayerPrefs.GetInt(s_invertYPref, 0) != 0;
        m_pushScrollEnabled = PlayerPrefs.GetInt(s_pushScrollPref, 1) != 0;

        // Start from the default bindings, then lay the saved maps over them: maps that were never saved keep their defaults.
        Player player = ReInput.players.GetPlayer(0);
        foreach (ControllerType type in s_mappedControllers) {
            player.controllers.maps.LoadDefaultMaps(type);
            foreach (InputMapCategory category in ReInput.mapping.MapCategories) {
                string key = KeyMapPref(type, category.id);
                if (!PlayerPrefs.HasKey(key)) {
                    continue;
                }
                foreach (int controllerId in ControllerIds(player, type)) {
                    // A saved joystick map is applied to every joystick connected now; joysticks
                    // attached later are not reached by this call.
                    player.controllers.maps.AddMapFromXml(type, controllerId, PlayerPrefs.GetString(key));
                }
            }
        }
    }

    public static void WritePrefs() {
        // These only set PlayerPrefs values; they reach disk on PlayerPrefs.Save or when the
        // application quits.
        PlayerPrefs.SetFloat(s_cursorSensitivityPref, m_cursorSensitivity);
        PlayerPrefs.SetFloat(s_zoomSensitivityPref, m_zoomSensitivity);
        PlayerPrefs.SetInt(s_invertYPref, m_invertY ? 1 : 0);
        PlayerPrefs.SetInt(s_pushScrollPref, m_pushScrollEnabled ? 1 : 0);

        Player player = ReInput.players.GetPlayer(0);
        foreach (ControllerType type in s_mappedControllers) {
            // One key per type and category, so when several maps of a type share a category, as
            // with several joysticks, the later one overwrites the earlier.
            foreach (ControllerMap map in player.controllers.maps.GetAllMaps(type)) {
                PlayerPrefs.SetString(KeyMapPref(type, map.categoryId), map.ToXmlString());
            }
        }
    }

    // Puts the key maps back to the game's defaults; they are kept once WritePrefs is called (KeyBindingMenu's apply).
    public static void ResetPrefs() {
        Player player = ReInput.players.GetPlayer(0);
        foreach (ControllerType type in s_mappedControllers) {
            player.controllers.maps.LoadDefaultMaps(type);
        }
    }

    private static string KeyMapPref(ControllerType type, int categoryId) {
        // The type's enum name is used, e.g. KeyMap_Keyboard_0 for the keyboard's category 0.
        return s_keyMapPref + "_" + type + "_" + categoryId;
    }

    /// <summary>
    /// Lazily yields the ids of one controller type for the given player: the keyboard, the mouse,
    /// or each assigned joystick, possibly none.
    /// </summary>
    private static IEnumerable<int> ControllerIds(Player player, ControllerType type) {
        if (type == ControllerType.Keyboard) {
            yield return player.controllers.Keyboard.id;
        } else if (type == ControllerType.Mouse) {
            yield return player.controllers.Mouse.id;
        } else {
            foreach (Joystick joystick in player.controllers.Joysticks) {
                yield return joystick.id;
            }
        }
    }
}
