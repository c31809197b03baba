/*
 * Gives a component START power connectors for each fixed connector id it lacks, and builds a
 * loose plug and cable for each of them. Awake creates those connectors under this object, along
 * with an empty container for wires. CreateCables, called directly or through SetInstalling,
 * clears that container and rebuilds one plug and cable per created connector. Each plug carries
 * its own PowerConnector whose remoteConnector is the created connector, so its plug and cable
 * renderers can be hidden once that connector is connected. Awake must run before CreateCables,
 * because the container and the shared prefab are set up there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class NonModularConnector : MonoBehaviour, IInstallingState
{
    private static string[] s_connectorIds = new string[] { "115", "116", "117", "118", "119", "120", "121", "122", "123", "124", "125" };
    public string m_cableVisuals;
    private static GameObject s_plugPrefab;
    private bool m_installing;
    private Transform m_wires;
    private Dictionary<string, PowerConnector> m_startConnector = new Dictionary<string, PowerConnector>();
    private List<BoxCollider> m_colliders = new List<BoxCollider>();

    public NonModularConnector()
    {
    }

    /// <summary>
    /// Appends each fixed id the caller's list lacks, changing that list in place. Ids already
    /// present are not added twice.
    /// </summary>
    public static void PopulateIds(List<string> powerConnectorIds)
    {
        foreach (string connectorId in NonModularConnector.s_connectorIds)
        {
            if (!powerConnectorIds.Contains(connectorId))
            {
                powerConnectorIds.Add(connectorId);
            }
        }
    }

    private void Awake()
    {
        if (string.IsNullOrEmpty(this.m_cableVisuals))
        {
            this.m_cableVisuals = PartsDatabase.GetDefaultCables().m_id;
        }
        ComponentPC parentComponent = base.GetComponentInParent<ComponentPC>();
        // Each child connector removes one matching id, so what remains are ids no child uses; a
        // START connector is built for each of those.
        List<string> missingIds = new List<string>(NonModularConnector.s_connectorIds);
        foreach (PowerConnector powerConnector in parentComponent.GetComponentsInChildren<PowerConnector>())
        {
            missingIds.Remove(powerConnector.id);
        }
        foreach (string id in missingIds)
        {
            this.CreateStartConnector(id);
        }
        // Holds every plug and cable built by CreateCables, so they can be cleared together.
        this.m_wires = new GameObject().transform;
        this.m_wires.parent = base.transform;
        this.m_wires.localPosition = Vector3.zero;
        this.m_wires.localRotation = Quaternion.identity;
    }

    public void SetInstalling(bool installing)
    {
        // The flag selects which placement CreateCableAssembly uses, and the cables are rebuilt at
        // once so the new placement shows.
        this.m_installing = installing;
        this.CreateCables();
    }

    public void CreateCables()
    {
        // DestroyImmediate is needed here, because a deferred Destroy would leave childCount
        // unchanged and the loop would never end.
        while (this.m_wires.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.m_wires.GetChild(this.m_wires.childCount - 1).gameObject);
        }
        // Emptied so overlap checks do not test against plugs that were just destroyed.
        this.m_colliders.Clear();
        foreach (string connectorId in this.m_startConnector.Keys)
        {
            this.CreateCableAssembly(connectorId);
        }
        base.GetComponentInParent<ComponentPC>().RefreshRenderables();
    }

    private void CreateStartConnector(string id)
    {
        // Loaded once and shared by all instances; CreateCableAssembly also instantiates this
        // prefab.
        if (!NonModularConnector.s_plugPrefab)
        {
            NonModularConnector.s_plugPrefab = Resources.Load<GameObject>("CodeReferenced/PowerConnector");
        }
        GameObject connectorObject = UnityEngine.Object.Instantiate<GameObject>(NonModularConnector.s_plugPrefab);
        connectorObject.name = id;
        connectorObject.transform.position = base.transform.position;
        connectorObject.transform.rotation = base.transform.rotation;
        connectorObject.transform.parent = base.transform;
        PowerConnector connector = connectorObject.GetComponent<PowerConnector>();
        connector.m_type = PowerConnector.Type.START;
        connector.id = id;
        connector.hasEndConnector = false;
        connector.m_overrideCableVisuals = this.m_cableVisuals;
        this.m_startConnector[id] = connector;
    }

    private void CreateCableAssembly(string id)
    {
        PowerConnector connector = this.m_startConnector[id];
        CableDesc cableDesc = PartsDatabase.ChooseCableDesc(id, string.Empty);
        GameObject plugObject = UnityEngine.Object.Instantiate<GameObject>(NonModularConnector.s_plugPrefab);
        Plug plug = UnityEngine.Object.Instantiate<Plug>(cableDesc.m_end);
        plugObject.transform.localScale = Vector3.one * 0.2f;
        plug.transform.parent = plugObject.transform;
        plug.transform.localPosition = Vector3.zero;
        plug.transform.localRotation = Quaternion.identity;
        plug.transform.localScale = Vector3.one;
        BoxCollider plugCollider = plug.GetComponent<BoxCollider>();
        Transform parent = base.transform.parent;
        // Tries up to 100 random poses and keeps the first whose plug bounds miss every plug
        // already placed. If all of them overlap, the last pose stays.
        int attemptsLeft = 100;
        while (attemptsLeft-- > 0)
        {
            if (this.m_installing)
            {
                // Installing pose: tilt within ±4° and turn within ±18° (the ranges are scaled by
                // 0.2). The plug sits 0.26–0.28 out along the parent's forward, plus 0.02–0.04
                // along its own forward.
                plugObject.transform.eulerAngles = base.transform.eulerAngles + new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-90f, 90f), 0f) * 0.2f;
                plugObject.transform.position = parent.position + parent.forward.normalized * UnityEngine.Random.Range(1.3f, 1.4f) * 0.2f + plugObject.transform.forward.normalized * UnityEngine.Random.Range(0.1f, 0.2f) * 0.2f;
            }
            else
            {
                // Resting pose: 0.11–0.17 ahead of the parent, 0.04 lower and up to 0.05 to either
                // side, turned anywhere within ±90°.
                plugObject.transform.position = parent.position + parent.forward.normalized * UnityEngine.Random.Range(0.55f, 0.85f) * 0.2f + new Vector3(0f, -0.2f, 0f) * 0.2f + parent.right.normalized * UnityEngine.Random.Range(-0.25f, 0.25f) * 0.2f;
                plugObject.transform.eulerAngles = base.transform.eulerAngles + new Vector3(0f, UnityEngine.Random.Range(-90f, 90f), 0f);
            }
            bool overlaps = false;
            foreach (BoxCollider boxCollider in this.m_colliders)
            {
                if (boxCollider.bounds.Intersects(plugCollider.bounds))
                {
                    overlaps = true;
                    break;
                }
            }
            if (!overlaps)
            {
                break;
            }
        }
        // Added even when no free pose was found, so later plugs still try to avoid it.
        this.m_colliders.Add(plugCollider);
        plugObject.transform.parent = this.m_wires;
        PowerConnector plugConnector = plugObject.GetComponent<PowerConnector>();
        plugConnector.m_type = PowerConnector.Type.START;
        // The plug's id is the connector's id with _FAKE appended. remoteConnector ties it to the
        // created connector, whose connected state it then mirrors.
        plugConnector.id = id + "_FAKE";
        plugConnector.hasEndConnector = false;
        plugConnector.remoteConnector = connector;
        plugConnector.RefreshRenderables();
        this.CreateCable(cableDesc, plugConnector);
    }

    private void CreateCable(CableDesc desc, PowerConnector plugConnector)
    {
        GameObject cableObject = new GameObject();
        cableObject.transform.parent = this.m_wires;
        cableObject.transform.localPosition = Vector3.zero;
        cableObject.transform.localRotation = Quaternion.identity;
        cableObject.transform.localScale = Vector3.one;
        // The cable runs from a new transform at this object, turned 180° about Y, to the plug.
        Transform cableStart = new GameObject().transform;
        cableStart.parent = base.transform;
        cableStart.localPosition = Vector3.zero;
        cableStart.localEulerAngles = new Vector3(0f, 180f, 0f);
        cableStart.localScale = Vector3.one;
        CableMesh cableMesh = cableObject.AddComponent<CableMesh>();
        cableMesh.Init(desc, PartsDatabase.GetCableVisuals(PartsDatabase.GetDefaultCables()), new Transform[]
        {
            cableStart,
            plugConnector.transform
        }, false, desc.m_startRigidity, desc.m_endRigidity, true);
        MeshRenderer cableRenderer = cableObject.GetComponent<MeshRenderer>();
        MeshRenderer plugRenderer = plugConnector.GetComponentInChildren<MeshRenderer>();
        // The plug's PowerConnector hides both renderers while its remote connector is connected.
        plugConnector.toHide = new Renderer[]
        {
            cableRenderer,
            plugRenderer
        };
    }
}
