/*
 * Describes which connector ids a cable may run between, and builds the cable object that joins
 * two of them. Each side combines a serialized id list with a GenericId whose entry in genericIds,
 * indexed by the enum's integer value, is appended. Awake caches these combined lists unless the
 * active scene is PhotoMode. CreateCableInstance finds the two connectors by index into those
 * lists and rejects missing or already-connected ends. It then spawns plugs through
 * InstantiatePlug, gathers the route points and hands them to a CableMesh, registers the
 * CableInstance with the case and marks both connectors connected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;


public class Cable : MonoBehaviour {
    /// <summary>
    /// Each value's integer is the index of its id array in genericIds, so the enum and that array
    /// must keep the same order and the same count, 34 entries each.
    /// </summary>
    public enum GenericId
    {
        None,
        Psu6Pin,
        Psu8Pin,
        MotherboardSata,
        MotherboardFan,
        MotherboardUsb,
        CaseFan,
        Gpu6PinBoth,
        Gpu6Pin1,
        Gpu6Pin2,
        Gpu8PinBoth,
        Gpu8Pin1,
        Gpu8Pin2,
        CpuFan,
        MotherboardCaseFan,
        Psu8PinCPU,
        MB8PinCPU,
        Psu24Pin,
        MB24Pin,
        HDDSata,
        HDDPower,
        FanHub,
        GpuHDMI,
        PCMains,
        Case,
        Any,
        FanChainBegin,
        FanChainEnd,
        Pump,
        FanHubPower,
        GpuRiserStart,
        GpuRiserEnd,
        InternalMains,
        PowerToElbowPSU,
    }

    /// <summary>
    /// None maps to null, which InitializeGenericPoints never reads because it returns before
    /// indexing; Any maps to an empty array and so adds no ids. The last four unlabeled entries
    /// line up by position with GpuRiserStart, GpuRiserEnd, InternalMains and PowerToElbowPSU.
    /// </summary>
    public static string[][] genericIds = {
        null,

        new string[] { "122", "123", "124", "125", "131", "132", "004" } /*Psu6Pin*/,

        new string[] { "117", "118", "119", "120", "121", "127", "128", "129", "130", "004" } /*Psu8Pin*/,

        new string[] { "036", "037", "133", "134", "135", "136" } /*MotherboardSata*/,

        new string[] { "MB_FAN_CPU" } /*MotherboardFan*/,

        new string[] { "USB1", "USB2", "USB3", "USB4", "USB5", "USB6" } /*MotherboardUsb*/,

        GenerateIds("CASEFAN_MB", MAX_FANS_PER_CASE) /*CaseFan*/,

        new string[] { "0111", "0112", "011a1", "011b1", "011a2", "011b2" } /*Gpu6PinBoth*/,

        new string[] { "0111", "011a1", "011b1" }, /*Gpu6Pin1*/

        new string[] { "0112", "011a2", "011b2" }, /*Gpu6Pin2*/

        new string[] { "0251", "0252", "025a1", "025b1", "025a2", "025b2" } /*Gpu8PinBoth*/,

        new string[] { "0251", "025a1", "025b1" }, /*Gpu8Pin1*/

        new string[] { "0252", "025a2", "025b2" } /*Gpu8Pin2*/,

        new string[] { "028" } /*CpuFan*/,

        new string[] { "MB_FAN_LEFT", "MB_FAN_LEFT1", "MB_FAN_LEFT2", "MB_FAN_LEFT3",
            "MB_FAN_RIGHT", "MB_FAN_RIGHT1", "MB_FAN_RIGHT2", "MB_FAN_BOTTOM", "MB_FAN_TOP" } /*MotherboardCaseFan*/,
        new string[] { "116" } /*Psu8PinCPU*/,
        new string[] { "012" } /*MB8PinCPU*/,
        new string[] { "115" } /*Psu24Pin*/,
        new string[] { "007" } /*MB24Pin*/,
        GenerateIds("033", 20) /*HDDSata*/,
        GenerateIds("026", 20) /*HDDPower*/,
        GenerateIds("FANCASE", 30) /*FanHub*/,
        GenerateIds("HDMI", 5) /*GpuHDMI*/,
        new string[] { "MAINS" } /*PCMains*/,
        new string[] { "114" /*Case*/ },
        new string[0] /*Any*/,
        GenerateIds("CASEFAN_CHAIN", 30) /*FanChainBegin*/,
        GenerateIds("CASEFAN_END", 30) /*FanChainEnd*/,
        GenerateIds("PUMP", 4) /*Pump*/,
        new string[] { "FANHUB" } /*FanHubPower*/,

        GenerateIds("GPU_RISER", 4),
        GenerateIds("GPU_RISER_MB", 4),
        new string[] { "INTERNAL_MAINS" },
        new string[] { "POWER_TO_ELBOW_PSU" }
    };

    /// <summary>
    /// Being a const, it already has its value when the static genericIds initializer above uses
    /// it, even though it is declared later.
    /// </summary>
    private const int MAX_FANS_PER_CASE = 30;

    /// <summary>
    /// Explicit origin ids; RemoveConnector edits this list, while the combined list from
    /// GetOriginPoints also holds the generic ids.
    /// </summary>
    [SerializeField]
    private List<string> originPoints;
    public GenericId originPointsGeneric;
    /// <summary>
    /// Ids of intermediate connectors the cable is routed through, in order, between the two plugs;
    /// an id with no matching connector is skipped.
    /// </summary>
    public string[] points;
    [SerializeField]
    private List<string> endPoints;
    public GenericId endPointsGeneric;

    /// <summary>
    /// Combined lists cached by Awake; an empty list counts as not cached, so the getters rebuild
    /// on every call.
    /// </summary>
    private List<string> m_allOriginPoints = new List<string>();
    private List<string> m_allEndPoints = new List<string>();

    /// <summary>
    /// A cable is internal if it's entirely within the bounds of its case.
    /// </summary>
    public static bool IsInternal(string id) => !id.StartsWith("USB") && !id.StartsWith("HDMI") && id != "MAINS";

    /// <summary>
    /// Builds max ids, one per slot index 0 to max-1, through ComponentPC.GetConnectorIdForSlot;
    /// for example GenerateIds("PUMP", 4) yields the ids for pump slots 0 through 3.
    /// </summary>
    private static string[] GenerateIds(string root, int max)
    {
        var a = new string[max];
        for (int i = 0; i < max; i++)
        {
            a[i] = ComponentPC.GetConnectorIdForSlot(root, i);
        }
        return a;
    }

    /// <summary>
    /// Once Awake has filled the cache, returns that cached list itself, so changes a caller makes
    /// to it show in later calls. Before that, or when the combined list is empty, a new list is
    /// built on each call.
    /// </summary>
    public List<string> GetOriginPoints()
    {
        if(m_allOriginPoints.Count == 0)
        {
            var res = new List<string>();
            res.AddRange(originPoints);
            InitializeGenericPoints(res, originPointsGeneric);
            return res;
        }

        return m_allOriginPoints;
    }

    /// <summary>
    /// Same as GetOriginPoints, for the end side.
    /// </summary>
    public List<string> GetEndPoints()
    {
        if(m_allEndPoints.Count == 0)
        {
            var res = new List<string>();
            res.AddRange(endPoints);
            InitializeGenericPoints(res, endPointsGeneric);
            return res;
        }

        return m_allEndPoints;
    }

    /// <summary>
    /// In the PhotoMode scene the component removes itself at once and nothing is cached.
    /// </summary>
    private void Awake()
    {
        var currentScene = SceneManager.GetActiveScene().name;
        if(currentScene == "PhotoMode")
        {
            DestroyImmediate(this);
            return;
        }


        m_allOriginPoints = GetOriginPoints();
        m_allEndPoints = GetEndPoints();
    }

    /// <summary>
    /// Appends in place, and the MB_FAN_LEFT and MB_FAN_RIGHT expansion runs even for
    /// GenericId.None. Example: {"MB_FAN_LEFT"} with None becomes {"MB_FAN_LEFT", "MB_FAN_LEFT1",
    /// "MB_FAN_LEFT2"}, while a list that already holds MB_FAN_LEFT1 gets no extra entries.
    /// </summary>
    private void InitializeGenericPoints(List<string> listIds, GenericId genericId)
    {
        if(listIds.Contains("MB_FAN_LEFT") && !listIds.Contains("MB_FAN_LEFT1"))
        {
            listIds.Add("MB_FAN_LEFT1");
            listIds.Add("MB_FAN_LEFT2");
        }

        if(listIds.Contains("MB_FAN_RIGHT") && !listIds.Contains("MB_FAN_RIGHT1"))
        {
            listIds.Add("MB_FAN_RIGHT1");
            listIds.Add("MB_FAN_RIGHT2");
        }

        if (genericId == GenericId.None) return;

        // Generic ids already in the list are skipped, so this step adds no duplicates.
        foreach (var point in genericIds[(int)genericId])
        {
            if (!listIds.Contains(point))
                listIds.Add(point);
        }
    }

    /// <summary>
    /// Removes the id from the serialized lists only; the lists cached in Awake keep it. Returns
    /// true when one side now has no explicit ids and no generic group, so that side can no longer
    /// match any connector.
    /// </summary>
    public bool RemoveConnector(string id)
    {
        originPoints.Remove(id);
        endPoints.Remove(id);

        return (originPoints.Count == 0 && originPointsGeneric == Cable.GenericId.None) ||
               (endPoints.Count == 0 && endPointsGeneric == Cable.GenericId.None);
    }

    /// <summary>
    /// originIndex and endIndex index the combined lists from GetOriginPoints and GetEndPoints.
    /// When an end is missing or already connected, it logs a warning and returns null before
    /// creating anything.
    /// </summary>
    public CableInstance CreateCableInstance(PartDesc cableType, Case caseParent, IEnumerable<PowerConnector> connectors, int originIndex, int endIndex)
    {
        // Null entries in connectors are skipped, and the first connector with a matching id wins.
        PowerConnector start = connectors.Where(x => x != null && x.id == GetOriginPoints()[originIndex]).FirstOrDefault();
        PowerConnector end = connectors.Where(x => x != null && x.id == GetEndPoints()[endIndex]).FirstOrDefault();

        if (!start || !end)
        {
            Debug.LogWarningFormat("Couldn't make cable ({0}-{1}) because one or both of the ends were missing", GetOriginPoints()[originIndex], GetEndPoints()[endIndex]);
            return null;
        }

        if (end.IsConnected())
        {
            Debug.LogWarningFormat("Ignored this cable ({0}-{1}) because the other end is already connected", GetOriginPoints()[originIndex], GetEndPoints()[endIndex]);
            return null;
        }

        if (start.IsConnected())
        {
            Debug.LogWarningFormat("Ignored this cable ({0}-{1}) because the start end is already connected", GetOriginPoints()[originIndex], GetEndPoints()[endIndex]);
            return null;
        }

        // Despite its name, defaultVisuals is true when the start connector overrides the visuals.
        // The cable type is then replaced, and m_playerChoice ends up false.
        bool defaultVisuals = !string.IsNullOrEmpty(start.m_overrideCableVisuals);

        if (defaultVisuals)
            cableType = PartsDatabase.GetDesc(start.m_overrideCableVisuals, null);

        GameObject cableObj = new GameObject();
        cableObj.name = name;
        cableObj.transform.parent = caseParent.transform;
        cableObj.transform.localPosition = Vector3.zero;
        cableObj.transform.localRotation = Quaternion.identity;

        // A connector's own overridePlug takes precedence over the plug from the CableDesc chosen
        // for this id pair.
        CableDesc desc = PartsDatabase.ChooseCableDesc(start.id, end.id);
        Plug startPlug = InstantiatePlug(!start.overridePlug ? desc.m_start : start.overridePlug, start, cableObj, true);
        Plug endPlug = InstantiatePlug(!end.overridePlug ? desc.m_end : end.overridePlug, end, cableObj, false);

        // Route order: the start plug's cable point, then each intermediate connector in points
        // order (its remoteConnector is used instead when set), then the end plug's cable point.
        List<Transform> points = new List<Transform>();
        points.Add(!startPlug.m_cablePoint ? startPlug.transform : startPlug.m_cablePoint);

        for (int i = 0; i < this.points.Length; i++)
        {
            foreach (PowerConnector connector in connectors)
            {
                if (connector.id == this.points[i])
                {
                    if (!connector.remoteConnector)
                    {
                        points.Add(connector.transform);
                    }
                    else
                    {
                        points.Add(connector.remoteConnector.transform);
                    }

                    break;
                }
            }
        }

        points.Add(!endPlug.m_cablePoint ? endPlug.transform : endPlug.m_cablePoint);

        CableInstance instance = cableObj.AddComponent<CableInstance>();
        instance.m_start = start;
        instance.m_end = end;
        instance.m_desc = cableType;
        instance.m_playerChoice = !desc.m_alwaysUseDefaulVisuals && !defaultVisuals && !desc.m_nonInteractive;
        caseParent.currentCables.Add(instance);

        CableMesh mesh = cableObj.AddComponent<CableMesh>();
        instance.m_cableMesh = mesh;

        float endRigidity = desc.m_endRigidity;
        // When the start connector is not under a Case, the end rigidity comes from the desk
        // setting of the end connector's case, which must then exist.
        if (start.GetComponentInParent<Case>() == null)
        {
            endRigidity = end.GetComponentInParent<Case>().m_deskCableRigidity;
        }

        mesh.Init(desc, PartsDatabase.GetCableVisuals(cableType), points.ToArray(), start.hasEndConnector, desc.m_startRigidity, endRigidity, true);

        caseParent.OnChangePart(endPlug.gameObject);

        // From here on both connectors report connected, so a second call with the same ends
        // returns null at the IsConnected checks.
        start.SetConnected(true, null);
        end.SetConnected(true, null);
        return instance;
    }

    /// <summary>
    /// A start slot without an end connector, or a missing prefab, gets an empty placeholder Plug
    /// at the slot instead of a model, with the same orientation and 0.2 scale. Start plugs are
    /// turned 180 degrees about their up axis so they point opposite the end plugs.
    /// </summary>
    private Plug InstantiatePlug(Plug prefab, PowerConnector slot, GameObject cable, bool start)
    {
        if ((start && !slot.hasEndConnector) || !prefab)
        {
            Plug noPrefabPlug = new GameObject().AddComponent<Plug>();
            noPrefabPlug.m_cable = cable;
            noPrefabPlug.transform.rotation = slot.transform.rotation;
            if (start)
            {
                noPrefabPlug.transform.Rotate(noPrefabPlug.transform.up, 180);
            }
            noPrefabPlug.transform.position = slot.transform.position;
            noPrefabPlug.transform.parent = slot.transform;
            noPrefabPlug.transform.localScale *= 0.2f;
            return noPrefabPlug;
        }

        Plug plug = Instantiate(prefab);
        plug.transform.rotation = slot.transform.rotation;
        if (start)
        {
            plug.transform.Rotate(plug.transform.up, 180f);
        }

        // The plug gets a 90 degree turn when the slot's scaled collider is taller (y) than it is
        // wide (x); for example, scale 1 with a collider 0.5 wide and 1.2 tall turns it.
        BoxCollider slotCollider = slot.GetComponent<BoxCollider>();
        if (slotCollider)
        {
            // Port is orientated incorrectly, need to rotate
            if (slot.transform.localScale.y * slotCollider.size.y > slot.transform.localScale.x * slotCollider.size.x)
            {
                plug.transform.Rotate(plug.transform.forward, 90f);
            }
        }
        BoxCollider plugCollider = plug.GetComponent<BoxCollider>();
        float slotOffset = 0f;
        if (slotCollider)
        {
            // Distance from the slot origin to the collider center moved back by size.z / 3
            // (size.z / 1.5 / 2); for a unit-scale slot with a zero center and size.z 3, the
            // offset is 1.
            slotOffset = Vector3.Distance(slot.transform.TransformPoint(slotCollider.center - new Vector3(0f, 0f, slotCollider.size.z / 1.5f/ 2f)), slot.transform.position);
        }

        // Pulls the plug back along its forward axis by its collider depth plus the slot offset,
        // times 0.2 to match the 0.2 scale applied below; depth 1 and offset 1 move it 0.4 units.
        // plugCollider is read without a check, so the prefab is expected to carry a BoxCollider.
        plug.transform.position = slot.transform.position + (plug.transform.forward * ((-plugCollider.size.z - slotOffset) * 0.2f));

        plug.transform.parent = slot.transform;
        plug.transform.localScale *= 0.2f;
        plug.m_cable = cable;
        return plug;
    } 
}
