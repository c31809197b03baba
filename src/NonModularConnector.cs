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

    public static void PopulateIds(List<string> powerConnectorIds)
    {
        foreach (string a in NonModularConnector.s_connectorIds)
        {
            if (!powerConnectorIds.Contains(a))
            {
                powerConnectorIds.Add(a);
            }
        }
    }

    private void Awake()
    {
        if (string.IsNullOrEmpty(this.m_cableVisuals))
        {
            this.m_cableVisuals = PartsDatabase.GetDefaultCables().m_id;
        }
        ComponentPC componentInParent = base.GetComponentInParent<ComponentPC>();
        List<string> list = new List<string>(NonModularConnector.s_connectorIds);
        foreach (PowerConnector powerConnector in componentInParent.GetComponentsInChildren<PowerConnector>())
        {
            list.Remove(powerConnector.id);
        }
        foreach (string id in list)
        {
            this.CreateStartConnector(id);
        }
        this.m_wires = new GameObject().transform;
        this.m_wires.parent = base.transform;
        this.m_wires.localPosition = Vector3.zero;
        this.m_wires.localRotation = Quaternion.identity;
    }

    public void SetInstalling(bool installing)
    {
        this.m_installing = installing;
        this.CreateCables();
    }

    public void CreateCables()
    {
        while (this.m_wires.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.m_wires.GetChild(this.m_wires.childCount - 1).gameObject);
        }
        this.m_colliders.Clear();
        foreach (string text in this.m_startConnector.Keys)
        {
            this.CreateCableAssembly(text);
        }
        base.GetComponentInParent<ComponentPC>().RefreshRenderables();
    }

    private void CreateStartConnector(string id)
    {
        if (!NonModularConnector.s_plugPrefab)
        {
            NonModularConnector.s_plugPrefab = Resources.Load<GameObject>("CodeReferenced/PowerConnector");
        }
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(NonModularConnector.s_plugPrefab);
        gameObject.name = id;
        gameObject.transform.position = base.transform.position;
        gameObject.transform.rotation = base.transform.rotation;
        gameObject.transform.parent = base.transform;
        PowerConnector component = gameObject.GetComponent<PowerConnector>();
        component.m_type = PowerConnector.Type.START;
        component.id = id;
        component.hasEndConnector = false;
        component.m_overrideCableVisuals = this.m_cableVisuals;
        this.m_startConnector[id] = component;
    }

    private void CreateCableAssembly(string id)
    {
        PowerConnector connector = this.m_startConnector[id];
        CableDesc cableDesc = PartsDatabase.ChooseCableDesc(id, string.Empty);
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(NonModularConnector.s_plugPrefab);
        Plug plug = UnityEngine.Object.Instantiate<Plug>(cableDesc.m_end);
        gameObject.transform.localScale = Vector3.one * 0.2f;
        plug.transform.parent = gameObject.transform;
        plug.transform.localPosition = Vector3.zero;
        plug.transform.localRotation = Quaternion.identity;
        plug.transform.localScale = Vector3.one;
        BoxCollider component = plug.GetComponent<BoxCollider>();
        Transform parent = base.transform.parent;
        int num = 100;
        while (num-- > 0)
        {
            if (this.m_installing)
            {
                gameObject.transform.eulerAngles = base.transform.eulerAngles + new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-90f, 90f), 0f) * 0.2f;
                gameObject.transform.position = parent.position + parent.forward.normalized * UnityEngine.Random.Range(1.3f, 1.4f) * 0.2f + gameObject.transform.forward.normalized * UnityEngine.Random.Range(0.1f, 0.2f) * 0.2f;
            }
            else
            {
                gameObject.transform.position = parent.position + parent.forward.normalized * UnityEngine.Random.Range(0.55f, 0.85f) * 0.2f + new Vector3(0f, -0.2f, 0f) * 0.2f + parent.right.normalized * UnityEngine.Random.Range(-0.25f, 0.25f) * 0.2f;
                gameObject.transform.eulerAngles = base.transform.eulerAngles + new Vector3(0f, UnityEngine.Random.Range(-90f, 90f), 0f);
            }
            bool flag = false;
            foreach (BoxCollider boxCollider in this.m_colliders)
            {
                if (boxCollider.bounds.Intersects(component.bounds))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                break;
            }
        }
        this.m_colliders.Add(component);
        gameObject.transform.parent = this.m_wires;
        PowerConnector plugConnector = gameObject.GetComponent<PowerConnector>();
        plugConnector.m_type = PowerConnector.Type.START;
        plugConnector.id = id + "_FAKE";
        plugConnector.hasEndConnector = false;
        plugConnector.remoteConnector = connector;
        plugConnector.RefreshRenderables();
        this.CreateCable(cableDesc, plugConnector);
    }

    private void CreateCable(CableDesc desc, PowerConnector plugConnector)
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.parent = this.m_wires;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        Transform transform = new GameObject().transform;
        transform.parent = base.transform;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        transform.localScale = Vector3.one;
        CableMesh cableMesh = gameObject.AddComponent<CableMesh>();
        cableMesh.Init(desc, PartsDatabase.GetCableVisuals(PartsDatabase.GetDefaultCables()), new Transform[]
        {
            transform,
            plugConnector.transform
        }, false, desc.m_startRigidity, desc.m_endRigidity, true);
        MeshRenderer component = gameObject.GetComponent<MeshRenderer>();
        MeshRenderer componentInChildren = plugConnector.GetComponentInChildren<MeshRenderer>();
        plugConnector.toHide = new Renderer[]
        {
            component,
            componentInChildren
        };
    }
}
