/*
 * Builds UI glyph objects that show which keyboard, mouse or joystick elements are bound to a game
 * input, using Rewired's mappings for player 0. CreateForCurrent chooses the keyboard-and-mouse
 * path or the first-joystick path from the current input mode. Both paths collect the
 * ActionElementMaps bound to the action and lay out one glyph per map side by side, in a container
 * whose width is the sum of the glyph widths. Mouse buttons and axes use dedicated prefabs,
 * joystick elements are found among this object's children by element name, and anything else
 * falls back to a key image labelled with the element name.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System.Collections.Generic;

public class InputIcon: MonoBehaviour {
    public Image[] m_mouseButtons;
    public Image m_key;
    public Image m_mouseDir;
    public Image m_mouseWheelDir;
    public Image m_noJoystickIcon;

    /// <summary>
    /// Attach an icon such that its right edge is align
    /// </summary>
    public GameObject Align(GameObject icon, float align = 0.5f) {
        // Null passes straight through, so this can wrap a Create call that found no binding. The
        // icon moves left by size.x plus align times size.y; with align 0.5 and a size of (40,
        // 20), it moves 50 units left.
        if (icon) {
            var size = TextGraphicInsert.GetIconWidth(icon);
            icon.rectTransform().anchoredPosition += new Vector2(-size.y * align - size.x, 0);
        }
        return icon;
    }

    public GameObject CreateForKM(InputBase mapping, Transform parent) {
        // Axes flagged to show a mouse axis get the generic arrow glyph instead of their bound
        // elements.
        if (mapping is InputAxis && ((InputAxis)mapping).m_showMouseAxis != InputAxis.ShowMouseAxis.NONE) {
            return CreateForMouseAxis(((InputAxis)mapping).m_showMouseAxis == InputAxis.ShowMouseAxis.X, parent);
        }
        var playerInput = ReInput.players.GetPlayer(0);
        var mappings = new List<ActionElementMap>();
        // Both queries append to the same list, but because of the && the mouse maps are queried
        // only when the keyboard has none. An action bound on both devices therefore shows only
        // its keyboard glyphs.
        if (playerInput.controllers.maps.GetElementMapsWithAction(playerInput.controllers.Keyboard, mapping.GetActionId(), true, mappings) == 0 &&
            playerInput.controllers.maps.GetElementMapsWithAction(playerInput.controllers.Mouse, mapping.GetActionId(), true, mappings) == 0) {
            return null;
        }

        return CreateForMapping(mappings, parent);
    }

    public GameObject CreateForJoy(InputBase mapping, Transform parent) {
        var playerInput = ReInput.players.GetPlayer(0);
        // Only the first joystick is considered; with none connected, no icon is made.
        if (playerInput.controllers.Joysticks.Count == 0) {
            return null;
        }
        var mappings = new List<ActionElementMap>();
        if (playerInput.controllers.maps.GetElementMapsWithAction(playerInput.controllers.Joysticks[0], mapping.GetActionId(), true, mappings) == 0) {
            return null;
        }
        
        return CreateForMapping(mappings, parent);
    }

    public GameObject CreateForCurrent(InputBase mapping, Transform parent, float scale = 1f) {
        // Any mode other than keyboard and mouse takes the joystick path.
        var icon = (PCBSInput.m_inputMode == PCBSInput.Mode.KEYBOARD_AND_MOUSE ? CreateForKM(mapping, parent) : CreateForJoy(mapping, parent));

        if (icon) {
            icon.transform.localScale = new Vector3(scale, scale, scale);
        }
        return icon;
    }
    public GameObject CreateForMapping(List<ActionElementMap> list, Transform parent) {
        var container = new GameObject("Icon", typeof(RectTransform));
        // The parent is set while keeping the world position, so local position and scale are
        // reset just below.
        container.transform.SetParent(parent, true);
        var rectTransform = container.rectTransform();
        // Anchors and pivot share the left-middle point, so children can be laid out by a running
        // x offset from there.
        rectTransform.anchorMax = rectTransform.anchorMin = rectTransform.pivot = new Vector2(0, 0.5f);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;

        var xPos = 0f;
        foreach (var mapping in list) {
            var icon = CreateForMapping(mapping, container.transform);
            icon.transform.SetParent(container.transform, true);
            icon.transform.localPosition = new Vector3(xPos, 0);
            // Each glyph starts where the previous one ends, placed at its local origin without
            // the rect-center offset used by the array overload below.
            xPos += icon.rectTransform().rect.width;
        }
        var tex = container.rectTransform().offsetMax;
        // With both anchors at one point, offsetMax.x sets the container's right edge to the
        // summed width; for example, glyphs 30 and 45 wide give 75.
        container.rectTransform().offsetMax = tex.WithX(xPos);
        return container;
    }

    public GameObject CreateForMouseAxis(bool x, Transform parent) {
        var gameObject = Instantiate(m_mouseDir, parent).gameObject;
        gameObject.GetComponentInChildren<Text>().text = x ? "←→" : "↑↓";
        return gameObject;
    }

    public GameObject CreateForMapping(ActionElementMap aem, Transform parent) {
        if (aem.controllerMap is MouseMap) {
            // Only mouse button indices 0 to 2 have images. Axis 0 and 1 map to the X and Y arrow
            // glyph and axis 2 to the wheel glyph; other mouse elements fall through to the key
            // glyph.
            if (aem.elementType == ControllerElementType.Button && aem.elementIndex < 3) {
                return Instantiate(m_mouseButtons[aem.elementIndex], parent).gameObject;
            } else if (aem.elementType == ControllerElementType.Axis && aem.elementIndex < 2) {
                return CreateForMouseAxis(aem.elementIndex == 0, parent);
            } else if (aem.elementType == ControllerElementType.Axis && aem.elementIndex == 2) {
                return Instantiate(m_mouseWheelDir, parent).gameObject;
            }
        }
        if (aem.controllerMap is JoystickMap) {
            // Joystick glyphs are child objects of this component named after Rewired's element
            // identifier names. An unmatched name is logged and gets the generic key glyph.
            foreach (Transform child in transform) {
                if (child.name == aem.elementIdentifierName) {
                    return Instantiate(child.gameObject, parent);
                }
            }
            Debug.Log("Missing controller glyph " + aem.elementIdentifierName);
        }
        var gameObject = Instantiate(m_key, parent).gameObject;
        gameObject.GetComponentInChildren<Text>().text = aem.elementIdentifierName;
        return gameObject;
    }

    public GameObject CreateForCurrent(InputBase[] mapping, Transform parent) {
        var container = new GameObject("IconContainer", typeof(RectTransform));
        container.transform.SetParent(parent, true);
        var rectTransform = container.rectTransform();
        rectTransform.anchorMax = rectTransform.anchorMin = rectTransform.pivot = new Vector2(0, 0.5f);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;

        var xPos = 0f;
        foreach (var map in mapping) {
            var icon = CreateForCurrent(map, container.transform);
            // Inputs with no binding are skipped without advancing the x offset.
            if (!icon) continue;
            (icon.transform as RectTransform).localPosition = (icon.transform as RectTransform).localPosition.WithX(xPos + (icon.transform as RectTransform).rect.center.x);
            xPos += (icon.transform as RectTransform).rect.width;
        }
        var tex = container.rectTransform().offsetMax;
        container.rectTransform().offsetMax = tex.WithX(xPos);
        return container;
    }
}
