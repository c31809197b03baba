/*
 * Gives a program window its title bar behaviour inside the OS canvas: dragging, resizing,
 * minimising, maximising, auto-closing and scaling its contents to its width. Minimise and
 * maximise share saved free offsets, which are recorded before either state is entered and written
 * back by RestoreFreeSize. Pointer deltas arrive in screen pixels and are converted to canvas
 * units by CalcScreenToCanvasScale before moving or resizing. Size changes raise OnSizeChanged so
 * hosted apps can relayout.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WindowFrame : MonoBehaviour
{
    private OSProgramDesc m_desc;
    /// <summary>
    /// Offsets of the window in its normal state, kept while it is minimised or maximised.
    /// </summary>
    private Vector2 m_freeOffsetMin;
    private Vector2 m_freeOffsetMax;
    private bool m_minimised;
    private bool m_maximised;
    private OS m_os;
    /// <summary>
    /// Zero unless Init is told the frame has no built-in title bar. In that case 30 units are
    /// reserved at the top when clamping, resizing and maximising.
    /// </summary>
    private float m_topBarHeight;
    public Text m_title;
    public Image m_icon;
    public RectTransform m_scaleRect;
    /// <summary>
    /// Width and height of the scale rect at Start; later scaling is relative to this width.
    /// </summary>
    private Vector2 m_scaleRefSize;
    private const float TOP_BAR_HEIGHT = 30.0f;

    /// <summary>
    /// Seconds left before the window closes itself; zero or less means no auto-close.
    /// </summary>
    private float m_autoCloseTime = -1;

    public event System.Action OnSizeChanged;

    public bool IsMinimised => m_minimised;
    public bool IsMaximised => m_maximised;

    private void Start()
    {
        m_os = GetComponentInParent<OS>();

        if (m_scaleRect)
        {
            m_scaleRefSize = new Vector2(m_scaleRect.rect.width, m_scaleRect.rect.height);
            UpdateScale();
        }
    }

    public OSProgramDesc GetProgramDesc()
    {
        return m_desc;
    }

    public void Init(OSProgramDesc desc, bool windowFrameIncluded)
    {
        m_desc = desc;

        if (m_title)
        {
            m_title.text = desc.m_uiName;
        }

        if (m_icon)
        {
            m_icon.sprite = desc.m_icon;
        }

        if (!windowFrameIncluded)
        {
            m_topBarHeight = TOP_BAR_HEIGHT;
        }

        m_autoCloseTime = desc.m_autoCloseTime;
    }

    public void SetDesc(OSProgramDesc desc)
    {
        m_desc = desc;
    }

    void Update()
    {
        // hasChanged is cleared after rescaling so each transform change rescales once.
        if (transform.hasChanged)
        {
            UpdateScale();
            transform.hasChanged = false;
        }

        if (m_autoCloseTime > 0)
        {
            m_autoCloseTime -= Time.deltaTime;

            if (m_autoCloseTime <= 0)
            {
                // Set to -1 before closing so the close is requested only once.
                m_autoCloseTime = -1;

                //Close.
                OnClose();
            }
        }
    }

    public void OnClose()
    {
        m_os.CloseWindow(this);
    }

    public void OnMouseDrag(BaseEventData bev)
    {
        PointerEventData mouseEvent = bev as PointerEventData;

        // Converts the pointer's pixel delta into canvas units.
        float scale = CalcScreenToCanvasScale(mouseEvent.pressEventCamera);

        transform.localPosition += new Vector3(mouseEvent.delta.x, mouseEvent.delta.y, 0.0f) * scale;

        //Clamp in window.
        RectTransform parentRT = transform.parent.transform as RectTransform;
        RectTransform RT = transform as RectTransform;

        // Keeps x between 120 minus half the window width and the parent width plus half the width
        // minus 120. Keeps y between the taskbar and the top bar, so part of the window stays
        // reachable.
        transform.localPosition = new Vector3(
            Mathf.Clamp(transform.localPosition.x, 120.0f - RT.rect.width / 2, parentRT.rect.width + RT.rect.width / 2 - 120.0f),
            Mathf.Clamp(transform.localPosition.y, -RT.rect.height / 2 + m_os.m_taskbarHeight, parentRT.rect.height - RT.rect.height / 2 - m_topBarHeight),
            transform.localPosition.z);
    }

    public void OnResize(BaseEventData bev)
    {
        if (!m_desc.m_resizable)
        {
            return;
        }

        PointerEventData mouseEvent = bev as PointerEventData;

        RectTransform RT = transform as RectTransform;

        float scale = CalcScreenToCanvasScale(mouseEvent.pressEventCamera);

        RectTransform parent = transform.parent.transform as RectTransform;

        float deltaWidth = mouseEvent.delta.x * scale;

        // Width grows with rightward movement, limited to the program's minimum and the parent
        // width; the clamped delta then replaces the raw one.
        float width = Mathf.Clamp(RT.rect.width + deltaWidth, m_desc.m_minWidth, parent.rect.width);
        deltaWidth = width - RT.rect.width;

        float deltaHeight = mouseEvent.delta.y * scale;

        // Moving down gives a negative y delta and so a taller window. Height is limited to the
        // minimum and to the parent height less the top bar and taskbar.
        float height = Mathf.Clamp(RT.rect.height - deltaHeight, m_desc.m_minHeight, parent.rect.height - m_topBarHeight - m_os.m_taskbarHeight);
        float currentHeight = RT.rect.height;
        deltaHeight = currentHeight - height;

        RT.offsetMax += new Vector2(deltaWidth, 0);
        // The right edge offset never drops below 120 minus the parent width.
        RT.offsetMax = new Vector2(Mathf.Max(RT.offsetMax.x, -parent.rect.width + 120.0f), RT.offsetMax.y);

        // Height changes move only the bottom edge, so the top stays in place.
        RT.offsetMin += new Vector2(0, deltaHeight);

        OnSizeChanged?.Invoke();
    }

    float CalcScreenToCanvasScale(Camera camera)
    {
        Canvas canvas = GetComponentInParent<Canvas>();
        float result = 1.0f;

        // For a world-space canvas, the visible height at the window's depth d is 2·d·tan(fov/2).
        // Dividing it by the canvas's world height gives the share of the view the canvas fills.
        if (canvas.renderMode == RenderMode.WorldSpace)
        {
            //Calculate scale.
            Transform cameraTransform = camera.transform;
            float d = Vector3.Dot(transform.position - cameraTransform.position, cameraTransform.forward);
            float length = 2.0f * d * Mathf.Tan(camera.fieldOfView / 2.0f * Mathf.Deg2Rad);
            float screenLength = (canvas.transform as RectTransform).rect.height * canvas.transform.lossyScale.y;

            result *= length / screenLength;
        }

        // Canvas height over screen height turns pixels into canvas units; for a 1080-unit canvas
        // on a 2160-pixel screen, one pixel is 0.5 units.
        result *= (canvas.transform as RectTransform).rect.height / Screen.height;

        return result;
    }

    public void OnMaximise()
    {
        // A visible maximised window toggles back to its free size. Anything else, including a
        // maximised window that is minimised, fills the parent between the top bar and taskbar.
        if (m_maximised && !m_minimised)
        {
            RestoreFreeSize();
        }
        else
        {
            RecordFreeSize();

            m_minimised = false;
            m_maximised = true;

            RectTransform RT = transform as RectTransform;

            RT.offsetMax = new Vector2(0, -m_topBarHeight);
            RT.offsetMin = new Vector2(0, m_os.m_taskbarHeight);

            OnSizeChanged?.Invoke();
        }
    }

    void UpdateScale()
    {
        if (m_scaleRect)
        {
            // A window that started 400 wide and is now 600 wide scales its contents by 1.5.
            float scale = gameObject.rectTransform().rect.width / m_scaleRefSize.x;

            m_scaleRect.transform.localScale = new Vector3(scale, scale, 1);
        }
    }

    public void OnMinimise()
    {
        RecordFreeSize();

        m_minimised = true;
        // Minimising moves the window far off its parent instead of deactivating it. m_maximised
        // is kept, so the taskbar can bring the window back maximised.
        transform.localPosition = new Vector2(10000, 10000);
    }

    public void OnTaskBar()
    {
        // A minimised maximised window is refilled through OnMaximise, and a minimised free window
        // gets its saved offsets back. A visible window is left alone.
        if (m_maximised && m_minimised)
        {
            OnMaximise();
        }
        else if (m_minimised)
        {
            RestoreFreeSize();
        }
    }

    void RestoreFreeSize()
    {
        if (!m_maximised && !m_minimised)
        {
            return;
        }

        m_maximised = false;
        m_minimised = false;

        RectTransform RT = transform as RectTransform;

        RT.offsetMin = m_freeOffsetMin;
        RT.offsetMax = m_freeOffsetMax;

        OnSizeChanged?.Invoke();
    }

    void RecordFreeSize()
    {
        // Skipped while minimised or maximised so the saved free size is not overwritten by a
        // non-free layout.
        if (m_maximised || m_minimised)
        {
            return;
        }

        RectTransform RT = transform as RectTransform;

        m_freeOffsetMin = RT.offsetMin;
        m_freeOffsetMax = RT.offsetMax;
    }
}
