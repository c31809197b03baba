/*
 * Renders part previews into sprites with a hidden camera. GetPreview hands back a sprite over a
 * blank texture at once and queues a request; Update then starts TakeAShot for one request at a
 * time, which instantiates the part, frames it, renders it and copies the pixels into that same
 * texture before caching the sprite by part id. RefreshPreview instead drains the whole queue
 * synchronously, and Regenerate re-queues every cached sprite so its texture is redrawn in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ComponentPreview : MonoBehaviour
{
    public GameObject m_PCComponentsBackground;
    public GameObject m_PeripheralsBackground;
    public GameObject m_ToolsBackground;
    public GameObject m_WaterCoolingBackground;

    public GameObject m_DefaultLighting;
    public GameObject m_CaseLighting;

    const int k_previewWidthDefault = 512;
    const int k_previewHeightDefault = 512;

    const int k_previewWidthCases = 512;
    const int k_previewHeightCases = 512;

    private static ComponentPreview s_instance;
    /// <summary>
    /// Set while a TakeAShot coroutine runs, so Update starts no second one.
    /// </summary>
    private static bool s_takingShot = false;

    struct PreviewRequest
    {
        public string m_id;
        public Sprite m_outSprite;
    }
    /// <summary>
    /// The request queue and id-to-sprite cache are static and shared by all callers; ids are the
    /// part id, or "id/subPart" for subparts.
    /// </summary>
    private static Queue<PreviewRequest> m_requests = new Queue<PreviewRequest>();
    private static Dictionary<string, Sprite> m_generated = new Dictionary<string, Sprite>();

    public static Sprite GetPreview(PartDesc part, bool forceNew = false)
    {
        string partId;
        if (part.m_subPart == null)
        {
            partId = part.m_id;
        }
        else
        {
            partId = part.m_id + "/" + part.m_subPart;
        }
        // GetPreview can run before this object's Awake, so Awake is called directly to set the
        // instance.
        if (!s_instance)
        {
            FindObjectOfType<ComponentPreview>().Awake();
        }

        if (!forceNew && m_generated.ContainsKey(partId))
        {
            return m_generated[partId];
        }
        else if (m_requests.Count(x => x.m_id == partId) == 0)
        {
            PreviewRequest req = new PreviewRequest()
            {
                m_id = partId
            };

            int width = k_previewWidthDefault;
            int height = k_previewHeightDefault;

            if (part.m_type == PartDesc.Type.CASE)
            {
                width = k_previewWidthCases;
                height = k_previewHeightCases;
            }

            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            // The pivot is the bottom-left corner.
            req.m_outSprite = Sprite.Create(tex, new Rect(0, 0, width, height), Vector2.zero);

            m_requests.Enqueue(req);
        }

        return m_requests.Where(x => x.m_id == partId).Select(x=> x.m_outSprite).First();
    }

    public static Sprite RefreshPreview(PartDesc part, bool customSetting, Vector3 rot, float zoom)
    {
        GetPreview(part, true);
        string partId = part.m_subPart == null ? part.m_id : part.m_id + "/" + part.m_subPart;
        // Each TakeAShot iterator is stepped to its end on the spot, so the one-frame wait inside
        // it costs nothing here; only the request for this part gets the custom rotation and zoom.
        while (m_requests.Count > 0)
        {
            bool isPart = m_requests.Peek().m_id == partId;
            var it = s_instance.TakeAShot(customSetting && isPart, rot, zoom);
            do
            {

            }
            while (it.MoveNext()) ;
        }

        // Null when the part's preview object could not be built, since such requests are dropped
        // without caching.
        if (m_generated.ContainsKey(partId))
        {
            return m_generated[partId];
        }
        else
        {
            return null;
        }
    }

    public static void Regenerate()
    {
        // Copied first because the cache is cleared; existing sprites go back into their requests,
        // so their textures are redrawn and anything holding them sees the new image.
        var preExist = m_generated.ToArray();
        m_generated.Clear();

        foreach(var p in preExist)
        {
            PreviewRequest req = new PreviewRequest()
            {
                m_id = p.Key,
                m_outSprite = p.Value
            };
            m_requests.Enqueue(req);
        }
    }

    public Vector3 m_eulerTall;
    public Vector3 m_eulerWide;

    public Vector4[] m_perTypeEuler;
    public Vector4 GetRotZoomForPart(PartDesc part)
    {
        // Decorations use the slot of the type they are for. xyz is the Euler rotation and w the
        // zoom; types past the array end get all zeros.
        int index = (int)(part.m_type == PartDesc.Type.DECORATION ? ((PartDescDecoration)part).m_forType : part.m_type);
        if (index >= m_perTypeEuler.Length)
        {
            return Vector4.zero;
        }
        return m_perTypeEuler[index];
    }

    private Camera m_camera;
    private RenderTexture m_renderTarget;

    void Awake()
    {
        s_instance = this;

        m_camera = GetComponentInChildren<Camera>();
        // Disabled so it renders only through the explicit Render call in TakeAShot.
        m_camera.enabled = false;

        m_DefaultLighting.SetActive(false);
        m_CaseLighting.SetActive(false);

        m_renderTarget = new RenderTexture(k_previewWidthDefault, k_previewHeightDefault, 24);
    }

    void Update()
    {
        if (m_requests.Count > 0 && !s_takingShot)
        {
            s_takingShot = true;

            StartCoroutine(TakeAShot(false, Vector3.zero, 1.0f));
        }
    }

    System.Collections.IEnumerator TakeAShot(bool customSetting, Vector3 rot, float customZoom)
    {
        PreviewRequest req = m_requests.Dequeue();
        PartDesc pDesc = PartsDatabase.GetDesc(req.m_id);
        GameObject comp = GeneratePreviewObject(pDesc);
        // If no object was built, the request is dropped: its sprite stays blank and nothing is
        // cached.
        if (!comp)
        {
            s_takingShot = false;
            yield break;
        }

        SetBackground(pDesc);
        SetLighting(pDesc);

        comp.transform.parent = m_camera.transform;
        // Zeroing the world position makes the bounds centre an offset from the pivot, which the
        // placement below subtracts.
        comp.transform.position = Vector3.zero;

        Bounds bounds = new Bounds();
        if(!comp.gameObject.GetBounds(ref bounds))
        {
            Debug.LogError("Couldn't identify bounds of " + req.m_id);
        }

        // MinDim and MaxDim give an axis index; here a subpart's rotation is picked by its
        // thinnest axis.
        int dim = bounds.size.MinDim();
        float zoom = 1.0f;

        if (customSetting)
        {
            comp.transform.eulerAngles = rot;
            zoom = customZoom;
        }
        // Part or subcomponent
        else if (pDesc.m_subPart == null)
        {
            Vector4 zs = GetRotZoomForPart(pDesc);
            comp.transform.eulerAngles = zs.xyz();
            zoom = zs.w;
        }
        else if (dim == 0 || dim == 2)
        {
            //xy flat OR yz flat face the camera direct
            comp.transform.eulerAngles = m_eulerWide;
        }
        else
        {
            //xz flat
            comp.transform.eulerAngles = m_eulerTall;
        }

        // Bounds are measured again because the rotation changed them.
        comp.gameObject.GetBounds(ref bounds);
        int maxDim = bounds.size.MaxDim(); //grab biggest bounds to calculate

        // Multiplier is just so that the component appears in the middle when a drive bay etc is the longest axis
        float focusDist = (bounds.size[maxDim] * 0.8f / Mathf.Tan(m_camera.fieldOfView * 0.5f * Mathf.Deg2Rad)) * zoom;
        // Example: a largest extent of 0.5 with a 60 degree field of view gives 0.4 / tan 30° ≈
        // 0.69 units at zoom 1; the part's centre is placed that far along the camera's forward.
        comp.transform.position = new Vector3(-bounds.center.x, -bounds.center.y, -bounds.center.z) + m_camera.transform.position + m_camera.transform.forward * focusDist;

        RenderTexture targetTexture = m_renderTarget;
        // Only the width is compared; a temporary target sized to the sprite's texture is used and
        // destroyed after the read.
        if(req.m_outSprite.texture.width != targetTexture.width)
        {
            targetTexture = new RenderTexture(req.m_outSprite.texture.width, req.m_outSprite.texture.height, 24);
        }

        m_camera.targetTexture = targetTexture;

        // When run as a coroutine, rendering waits one frame after setup.
        yield return null;

        m_camera.Render();

        RenderTexture.active = targetTexture;
        // ReadPixels copies from the active render texture into the sprite's texture, and Apply
        // uploads the change.
        req.m_outSprite.texture.ReadPixels(new Rect(0, 0, req.m_outSprite.texture.width, req.m_outSprite.texture.height), 0, 0);
        req.m_outSprite.texture.Apply();

        m_camera.targetTexture = null;

        m_generated[req.m_id] = req.m_outSprite;

        m_DefaultLighting.SetActive(false);
        m_CaseLighting.SetActive(false);
        DestroyImmediate(comp.gameObject);
        if(targetTexture != m_renderTarget)
        {
            // The shared target is made active again before the temporary one is destroyed.
            RenderTexture.active = m_renderTarget;
            DestroyImmediate(targetTexture);
        }
        s_takingShot = false;
    }

    private GameObject GeneratePreviewObject(PartDesc part)
    {
        // Cables, pipe connectors, pipes and coolant build their own preview objects; pipes and
        // coolant borrow the first pipe-connector part, and coolant is shown inside a fixed pipe
        // part given the coolant's material.
        if(part.m_type == PartDesc.Type.CABLE)
        {
            var sourceComp = PartsDatabase.GetCableVisuals(part);
            return sourceComp.BuildPreview(m_camera.transform);
        }

        if (part.m_type == PartDesc.Type.PIPE_CONNECTORS)
        {
            var connectorComp = PartsDatabase.GetPrefab(part).GetComponent<PipeConnectorDesc>();
            return connectorComp.BuildPreview(m_camera.transform);
        }
        
        if (part.m_type == PartDesc.Type.PIPES)
        {
            //Typical connectors
            PartDesc pc = PartsDatabase.GetAllParts().FirstOrDefault(x => x.m_type == PartDesc.Type.PIPE_CONNECTORS);
            PipeConnectorDesc useConnector = PartsDatabase.GetPrefab(pc).GetComponent<PipeConnectorDesc>();
            PipeDesc pgo = PartsDatabase.GetPrefab(part).GetComponent<PipeDesc>(); 

            return pgo.BuildPreview(part as PartDescPipe, useConnector, m_camera.transform);
        }

        if (part.m_type == PartDesc.Type.PIPE_COOLANT)
        {
            //Typical connectors
            PartDesc pc = PartsDatabase.GetAllParts().FirstOrDefault(x => x.m_type == PartDesc.Type.PIPE_CONNECTORS);
            PipeConnectorDesc useConnector = PartsDatabase.GetPrefab(pc).GetComponent<PipeConnectorDesc>();
            PartDescPipe pipe = PartsDatabase.GetDesc("WC_PIPE_FLEXIBLE_CLEAR") as PartDescPipe;
            PipeDesc pgo = PartsDatabase.GetPrefab(pipe).GetComponent<PipeDesc>();
            WaterCoolant wc = PartsDatabase.GetPrefab(part).GetComponent<WaterCoolant>();

            return pgo.BuildPreview(pipe, useConnector, m_camera.transform, wc.GetMaterialInstance(part));
        }

        MaterialSwap matSwap;
        var prefab = PartsDatabase.GetPrefab(part, out matSwap);
        if (!prefab)
        {
            return null;
        }

        GameObject comp = GameObject.Instantiate(prefab, m_camera.transform) as GameObject;
        // Object swaps apply only to whole parts, while material swaps apply to subparts too.
        if (matSwap)
        {
            //Swap objects if part and not a sub part
            if(part.m_subPart==null)   
            {
                matSwap.ApplyObjectSwaps(comp);
            }
            matSwap.ApplyMaterialSwaps(comp);
        }
        
        var componentPC = comp.GetComponent<ComponentPC>();
        if (componentPC)
        {
            componentPC.PostSwap();
        }
        comp.SetActive(true);
        // Unparented so the scale below is a world scale taken from the prefab; parts not marked
        // scale V2, other than cases, are shown at a fifth of it, so 1 becomes 0.2.
        comp.transform.parent = null;
        
        if (part.m_isScaleV2 || part.m_type == PartDesc.Type.CASE)
        {
            comp.transform.localScale = prefab.transform.lossyScale;
        }
        else
        {
            comp.transform.localScale = prefab.transform.lossyScale * 0.2f;
        }

        return comp;
    }

    private void SetBackground(PartDesc part)
    {
        m_PCComponentsBackground.SetActive(false);
        m_PeripheralsBackground.SetActive(false);
        m_ToolsBackground.SetActive(false);
        m_WaterCoolingBackground.SetActive(false);

        // Coolant gets no background at all; otherwise the checks run in order, so peripherals win
        // over the later groups.
        if (part.m_type == PartDesc.Type.PIPE_COOLANT)
        {
            return;
        }

        if (PartDesc.s_peripheralTypes.Contains(part.m_type))
        {
            m_PeripheralsBackground.SetActive(true);
        }
        else if (part.m_type == PartDesc.Type.WATER_COOLED_GPU || part.m_type == PartDesc.Type.CPU_BLOCK || part.m_type == PartDesc.Type.PIPES || part.m_type == PartDesc.Type.PIPE_CONNECTORS || part.m_type == PartDesc.Type.RESERVOIR || part.m_type == PartDesc.Type.RADIATOR)
        {
            m_WaterCoolingBackground.SetActive(true);
        }
        else if (part.m_type == PartDesc.Type.TOOL || part.m_type == PartDesc.Type.USB_DRIVE)
        {
            m_ToolsBackground.SetActive(true);
        }
        else
        {
            m_PCComponentsBackground.SetActive(true);
        }
    }

    private void SetLighting(PartDesc part)
    {
        // Cases get their own light rig; TakeAShot turns both rigs off after each shot.
        if (part.m_type == PartDesc.Type.CASE)
        {
            m_DefaultLighting.SetActive(false);
            m_CaseLighting.SetActive(true);
        }
        else
        {
            m_DefaultLighting.SetActive(true);
            m_CaseLighting.SetActive(false);
        }
    }
}
