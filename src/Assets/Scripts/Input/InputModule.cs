/*
 * Runs the custom UI cursor and joystick selection each frame: Update moves the stored cursor,
 * pushes vertical scroll lists while the cursor rests near their edges, redraws the cursor
 * graphic, scrolls a newly selected control into view in joystick mode, and fits a highlight
 * around the selection. Cursor position and visibility are static, so other code can read and set
 * them without an instance; the setters refresh the graphic only when one exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Lives on the EventSystem. Owns the game's own cursor: the mouse moves it by its deltas (scaled by the cursor
// sensitivity option) and a joystick by its stick, pulled towards clickable controls by the cursor gravity.
[RequireComponent(typeof(EventSystem))]
public class InputModule : MonoBehaviour {
    /// <summary>
    /// Last instance to wake; OnDestroy clears it only if it still points at the module being
    /// destroyed.
    /// </summary>
    public static InputModule s_instance;
    public static CursorGravity s_cursorGravity;

    public RectTransform m_cursor;
    public RectTransform m_selectionHighlight;
    public float m_joystickCursorSpeed = 800f;
    public float m_pushScrollBorder = 24f;
    public float m_pushScrollSpeed = 1.5f;

    /// <summary>
    /// Set when the class is first touched, so it starts at that moment's screen centre, e.g. (960,
    /// 540) on 1920x1080.
    /// </summary>
    private static Vector2 s_cursorPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    private static bool s_cursorVisible = true;

    private EventSystem m_eventSystem;
    private GameObject m_lastSelected;

    public static Vector2 GetLocalCursorPos() {
        return s_cursorPos;
    }

    public static void SetLocalCursorPos(Vector2 pos) {
        // Each axis is clamped to the screen; on 1920x1080, (2000, -5) becomes (1920, 0).
        s_cursorPos = new Vector2(Mathf.Clamp(pos.x, 0f, Screen.width), Mathf.Clamp(pos.y, 0f, Screen.height));
        if (s_instance) {
            s_instance.UpdateCursorGraphic();
        }
    }

    public static bool IsCursorVisible() {
        return s_cursorVisible;
    }

    public static void SetCursorVisible(bool visible) {
        s_cursorVisible = visible;
        if (s_instance) {
            s_instance.UpdateCursorGraphic();
        }
    }

    private void Awake() {
        s_instance = this;
        m_eventSystem = GetComponent<EventSystem>();
        s_cursorGravity = GetComponent<CursorGravity>();
        if (!s_cursorGravity) {
            s_cursorGravity = gameObject.AddComponent<CursorGravity>();
        }

        // The system cursor stays hidden and locked: the game draws its own.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        SetLocalCursorPos(s_cursorPos);
    }

    private void OnDestroy() {
        if (s_instance == this) {
            s_instance = null;
            s_cursorGravity = null;
        }
    }

    private void Update() {
        if (UsesCursor()) {
            MoveCursor();
            if (PCBSInput.m_pushScrollEnabled) {
                UpdatePushScroll();
            }
        }
        // Runs even when the cursor is not in use, so the graphic hides as soon as UsesCursor
        // turns false.
        UpdateCursorGraphic();

        GameObject selected = m_eventSystem.currentSelectedGameObject;
        // Auto-scroll reacts only to a change of selection, so a list scrolled by hand is not
        // pulled back every frame.
        if (selected != m_lastSelected) {
            m_lastSelected = selected;
            if (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK) {
                UpdateAutoScroll();
            }
        }
        UpdateSelectionHighlightPosition();
    }

    // With a joystick driving the GUI directly (DirectUI), there is no cursor: the selection moves instead.
    private static bool UsesCursor() {
        return s_cursorVisible && !(PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK && PCBSInput.m_guiMode == PCBSInput.GuiControllerMode.DIRECT);
    }

    private void MoveCursor() {
        Vector2 move = new Vector2(PCBSInput.m_mouseX.Get(), PCBSInput.m_mouseY.Get()) * PCBSInput.m_cursorSensitivity;
        bool joystick = PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK;
        // Stick axes are a rate: a full stick at sensitivity 1, speed 800 and a 1/60 s frame moves
        // about 13.3 pixels. Mouse axes are used unscaled.
        if (joystick) {
            move *= m_joystickCursorSpeed * Time.unscaledDeltaTime;
        }

        Vector2 pos = s_cursorPos + move;
        // Gravity applies only to joystick movement, and only while a CursorGravity component is
        // set.
        if (joystick && s_cursorGravity) {
            pos = s_cursorGravity.ApplyGravity(pos);
        }
        SetLocalCursorPos(pos);
    }

    private void UpdateCursorGraphic() {
        if (!m_cursor) {
            return;
        }
        bool show = UsesCursor();
        if (m_cursor.gameObject.activeSelf != show) {
            m_cursor.gameObject.SetActive(show);
        }
        m_cursor.position = s_cursorPos;
    }

    // Scrolls a list while the cursor is held against its top or bottom edge.
    private void UpdatePushScroll() {
        // The loop stops at the first active vertical list whose screen rect holds the cursor,
        // scrolled or not, so overlapping lists never scroll together.
        foreach (ScrollRect scroll in FindObjectsOfType<ScrollRect>()) {
            if (!scroll.isActiveAndEnabled || !scroll.vertical || !scroll.content) {
                continue;
            }
            Rect view = GetScreenRect(scroll.viewport ? scroll.viewport : scroll.transform as RectTransform);
            if (view.width <= 0f || s_cursorPos.x < view.xMin || s_cursorPos.x > view.xMax || s_cursorPos.y < view.yMin || s_cursorPos.y > view.yMax) {
                continue;
            }

            float dir = 0f;
            // The band is in screen pixels: with a 24-pixel border, a view spanning y 100 to 500
            // scrolls towards the top above 476 and towards the bottom below 124, at 1.5
            // normalized units per second.
            if (s_cursorPos.y > view.yMax - m_pushScrollBorder) {
                dir = 1f;
            } else if (s_cursorPos.y < view.yMin + m_pushScrollBorder) {
                dir = -1f;
            }
            if (dir != 0f) {
                scroll.verticalNormalizedPosition = Mathf.Clamp01(scroll.verticalNormalizedPosition + dir * m_pushScrollSpeed * Time.unscaledDeltaTime);
            }
            break;
        }
    }

    private static Rect GetScreenRect(RectTransform rt) {
        if (!rt) {
            return new Rect(0f, 0f, 0f, 0f);
        }
        Canvas canvas = rt.GetComponentInParent<Canvas>();
        // Overlay canvases map world corners to screen points with a null camera; other render
        // modes use the canvas camera.
        Camera cam = canvas && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        // Taking the min and max of all four projected corners gives a positive-size rect even for
        // rotated or flipped transforms.
        Vector2 min = RectTransformUtility.WorldToScreenPoint(cam, corners[0]);
        Vector2 max = min;
        for (int i = 1; i < 4; i++) {
            Vector2 p = RectTransformUtility.WorldToScreenPoint(cam, corners[i]);
            min = Vector2.Min(min, p);
            max = Vector2.Max(max, p);
        }
        return new Rect(min, max - min);
    }

    // Brings the selected control into view in the scroll list that holds it.
    public void UpdateAutoScroll() {
        GameObject selected = m_eventSystem.currentSelectedGameObject;
        if (!selected) {
            return;
        }
        DirectUIAutoScrollOverride scrollOverride = selected.GetComponent<DirectUIAutoScrollOverride>();
        if (scrollOverride && scrollOverride.m_useThis) {
            selected = scrollOverride.m_useThis;
        }

        ScrollRect scroll = selected.GetComponentInParent<ScrollRect>();
        if (!scroll || !scroll.content) {
            return;
        }
        Transform item = selected.transform;
        // Climbs to the ancestor that is a direct child of the list's content, which is what
        // ScrollTo is given; if the walk reaches the root first, nothing scrolls.
        while (item.parent && item.parent != scroll.content) {
            item = item.parent;
        }
        if (item.parent == scroll.content) {
            scroll.ScrollTo(item.gameObject);
        }
    }

    public void DeselectAll() {
        m_eventSystem.SetSelectedGameObject(null);
        m_lastSelected = null;
        UpdateSelectionHighlightPosition();
    }

    // Fits the highlight frame around the selected control while a joystick navigates the GUI.
    public void UpdateSelectionHighlightPosition() {
        if (!m_selectionHighlight) {
            return;
        }
        GameObject selected = m_eventSystem.currentSelectedGameObject;
        RectTransform target = selected ? selected.transform as RectTransform : null;
        // Shown only in joystick mode, and only for an active selected object with a
        // RectTransform.
        bool show = target && selected.activeInHierarchy && PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK;
        if (m_selectionHighlight.gameObject.activeSelf != show) {
            m_selectionHighlight.gameObject.SetActive(show);
        }
        if (!show) {
            return;
        }

        Vector3[] corners = new Vector3[4];
        target.GetWorldCorners(corners);
        // Corners 0 and 2 are bottom-left and top-right; the highlight is centred between them and
        // sized from their distance in its parent's space, with Abs keeping flipped targets
        // positive.
        Transform space = m_selectionHighlight.parent ? m_selectionHighlight.parent : m_selectionHighlight;
        Vector3 min = space.InverseTransformPoint(corners[0]);
        Vector3 max = space.InverseTransformPoint(corners[2]);
        m_selectionHighlight.position = (corners[0] + corners[2]) * 0.5f;
        m_selectionHighlight.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Abs(max.x - min.x));
        m_selectionHighlight.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Abs(max.y - min.y));
    }
}
