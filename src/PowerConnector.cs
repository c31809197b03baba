/*
 * Models a cable connection point: its role, its outline highlighting, and which other connectors
 * a cable can join it to. A connector becomes a proxy by setting remoteConnector. Awake and Start
 * then point the remote's m_sourceConnector back at it, IsConnected and the cable checks use the
 * remote, and Update hides the proxy's toHide renderers while the remote is connected. Cable rules
 * come from the Cable components under the enclosing WorkStation or Case, matched by id in either
 * direction. Selection and candidate search also reach the connectors listed in
 * _superimposedConnectors.
 */
using cakeslice;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PowerConnector : MonoBehaviour, ISelectable, IBlocker
{
    public const float s_touchTolerance = 1.5f;

    [HideInInspector]
    private bool connected;
    public PowerConnector.Type m_type;
    public string id;
    public bool hasEndConnector;
    [HideInInspector]
    public string m_overrideCableVisuals;
    [NonSerialized]
    public string m_uiName;
    private bool toHideHidden;
    /// <summary>
    /// When set, this connector mirrors the remote's connection state and stands in for it in cable
    /// checks.
    /// </summary>
    public PowerConnector remoteConnector;
    public Renderer[] toHide;
    public Plug overridePlug;
    private Renderer[] highlightedParts;
    /// <summary>
    /// Set by the proxy whose remoteConnector is this one. A connector with a source gets no
    /// candidates and fails CanConnectTo.
    /// </summary>
    private PowerConnector m_sourceConnector;
    private bool m_outlineEnabled;
    private int m_outlineColor;
    private bool m_highlighted;
    private bool m_cannotConnect;
    private CableInstance m_currentCableInstance;
    [SerializeField]
    public PowerConnector[] _superimposedConnectors;

    public PowerConnector()
    {
        this.m_type = PowerConnector.Type.NOT_SET;
        this.id = "XXX";
    }

    public PowerConnector SourceConnector
    {
        get
        {
            return this.m_sourceConnector;
        }
    }

    public PeripheralSlot ForBenchPerifSlot { get; set; }
    public BoxCollider m_collider { get; private set; }

    private void Awake()
    {
        Scene activeScene = SceneManager.GetActiveScene();
        // In the PhotoMode scene, the object is disabled and this component removed, so nothing
        // below runs.
        if (activeScene.name == "PhotoMode")
        {
            base.gameObject.SetActive(false);
            UnityEngine.Object.DestroyImmediate(this);
            return;
        }
        if (string.IsNullOrEmpty(this.m_uiName))
        {
            this.m_uiName = this.id;
        }
        this.m_collider = base.GetComponent<BoxCollider>();
        if (this.m_collider)
        {
            // Enlarges the box 1.5 times on each axis, so (0.02, 0.01, 0.02) becomes (0.03, 0.015,
            // 0.03).
            this.m_collider.size *= PowerConnector.s_touchTolerance;
            this.m_collider.enabled = true;
        }
        if (base.GetComponent<MeshRenderer>())
        {
            base.GetComponent<MeshRenderer>().enabled = false;
        }
        Case parentCase = base.GetComponentInParent<Case>();
        // Registers with the enclosing Case once; the Contains check prevents duplicates.
        if (parentCase != null && !parentCase.cablePointsInThisCase.Contains(this))
        {
            parentCase.cablePointsInThisCase.Add(this);
        }
        if (this.remoteConnector)
        {
            // A remote outside this Case is replaced by the connector with the same id inside it.
            // First throws if there is none.
            if (this.remoteConnector.GetComponentInParent<Case>() != parentCase)
            {
                this.remoteConnector = (from x in parentCase.GetComponentsInChildren<PowerConnector>()
                                        where x.id == this.remoteConnector.id
                                        select x).First<PowerConnector>();
            }
            this.remoteConnector.m_sourceConnector = this;
        }
        this.RefreshRenderables();
    }

    public void RefreshRenderables()
    {
        // Picks a renderer in this order: for a proxy, its own renderer; otherwise the first
        // renderer under its first child; finally its own. At most one renderer ends up
        // highlighted.
        Renderer renderer = null;
        if (this.remoteConnector)
        {
            renderer = this.transform.GetComponent<Renderer>();
        }
        if (!renderer && this.transform.childCount > 0)
        {
            renderer = this.transform.GetChild(0).GetComponentInChildren<Renderer>();
        }
        if (!renderer)
        {
            renderer = base.GetComponent<Renderer>();
        }
        if (renderer)
        {
            this.highlightedParts = new Renderer[]
            {
                renderer
            };
        }
        else
        {
            this.highlightedParts = new Renderer[0];
        }
        foreach (Renderer partRenderer in this.highlightedParts)
        {
            // Each chosen renderer gets a disabled outline, so SetOutline can later find it with
            // GetComponent.
            partRenderer.gameObject.GetOrAddComponent<CustomOutline>().enabled = false;
        }
    }

    private void Start()
    {
        if (this.remoteConnector)
        {
            this.remoteConnector.m_sourceConnector = this;
        }
    }

    public bool IsStart()
    {
        return this.m_type == PowerConnector.Type.START;
    }

    public bool IsMiddle()
    {
        return this.m_type == PowerConnector.Type.MIDDLE;
    }

    public bool IsEnd()
    {
        return this.m_type == PowerConnector.Type.END;
    }

    public bool IsType(Cable.GenericId genericId)
    {
        // Indexes Cable.genericIds by the enum's integer value and checks whether that entry
        // contains this id.
        return Cable.genericIds[(int)genericId].Contains(this.id);
    }

    private void Update()
    {
        if (this.remoteConnector)
        {
            bool visibilityChanged = false;
            // toHideHidden makes each hide or show run once per change instead of every frame.
            if (this.remoteConnector.connected && !this.toHideHidden)
            {
                for (int i = 0; i < this.toHide.Length; i++)
                {
                    if (this.toHide[i])
                    {
                        this.toHide[i].enabled = false;
                    }
                }
                this.toHideHidden = true;
                visibilityChanged = true;
            }
            else if (!this.remoteConnector.connected && this.toHideHidden && (this.remoteConnector.m_currentCableInstance == null || !this.remoteConnector.m_currentCableInstance.Uninstalling))
            {
                // Renderers reappear only once the remote is disconnected and its cable is absent
                // or not uninstalling.
                for (int j = 0; j < this.toHide.Length; j++)
                {
                    if (this.toHide[j])
                    {
                        this.toHide[j].enabled = true;
                    }
                }
                this.toHideHidden = false;
                visibilityChanged = true;
            }
            if (visibilityChanged)
            {
                // Any visibility change makes the parent component rebuild its renderable list.
                ComponentPC parentComponent = base.GetComponentInParent<ComponentPC>();
                if (parentComponent)
                {
                    parentComponent.RefreshRenderables();
                }
            }
            this.connected = this.remoteConnector.connected;
        }
    }

    public void SetSelected(bool selected, bool showBlockingState)
    {
        List<PowerConnector> visited = new List<PowerConnector>();
        // The visited list stops cycles: if A lists B and B lists A, A outlines and recurses into
        // B, and B then finds A already visited.
        this.SetSelectedRecursive(visited, selected);
    }

    public void SetSelectedLocal(bool selected)
    {
        // Colour is REMOVABLE when selected; otherwise BLOCKING if marked unable to connect, else
        // NOT_REMOVABLE.
        this.SetOutline(selected || this.m_highlighted, (!selected) ? ((!this.m_cannotConnect) ? CustomOutline.NOT_REMOVABLE : CustomOutline.BLOCKING) : CustomOutline.REMOVABLE);
    }

    public string GetUIName()
    {
        // Looks up the key PowerConnector/<m_uiName>, falling back to the raw name when the lookup
        // gives null or empty.
        string localized = StringExt.Localized("PowerConnector/" + this.m_uiName, true);
        return (!string.IsNullOrEmpty(localized)) ? localized : this.m_uiName;
    }

    public string GetUIFunction()
    {
        // Same lookup with a _Function suffix; the fallback is still the plain name.
        string localized = StringExt.Localized("PowerConnector/" + this.m_uiName + "_Function", true);
        return (!string.IsNullOrEmpty(localized)) ? localized : this.m_uiName;
    }

    private void SetSelectedRecursive(List<PowerConnector> visited, bool selected)
    {
        this.SetSelectedLocal(selected);
        visited.Add(this);
        if (this._superimposedConnectors != null)
        {
            for (int i = 0; i < this._superimposedConnectors.Length; i++)
            {
                if (!visited.Contains(this._superimposedConnectors[i]))
                {
                    this._superimposedConnectors[i].SetSelectedRecursive(visited, selected);
                }
            }
        }
    }

    public void SetCannotConnect(bool cannotConnect)
    {
        this.m_cannotConnect = cannotConnect;
    }

    public void SetHighlighted(bool highlighted)
    {
        Collider ownCollider = base.GetComponent<Collider>();
        if (ownCollider)
        {
            ownCollider.enabled = false;
            ownCollider.enabled = true;
        }
        this.m_highlighted = highlighted;
        // Reapplies the outline through the unselected path, so the highlight flag alone decides
        // visibility.
        this.SetSelected(false, true);
    }

    public void SetConnected(bool connected, CableInstance cable = null)
    {
        this.connected = connected;
        this.m_currentCableInstance = cable;
        // On a bench peripheral slot, the connection state also switches the peripheral on or off.
        if (this.ForBenchPerifSlot)
        {
            if (connected)
            {
                this.ForBenchPerifSlot.TurnPerifOn();
            }
            else
            {
                this.ForBenchPerifSlot.TurnPerifOff();
            }
        }
    }

    public bool IsConnected()
    {
        // A proxy reports its remote's state rather than its own field.
        if (this.remoteConnector)
        {
            return this.remoteConnector.connected;
        }
        return this.connected;
    }

    public bool IsInternal()
    {
        return Cable.IsInternal(this.id);
    }

    public bool IsBlocking(Slot checkingFor)
    {
        // Any connected connector blocks, whatever slot is being checked.
        return this.IsConnected();
    }

    public void ShowBlocking(bool state)
    {
        Plug plug = base.GetComponentInChildren<Plug>();
        // A child plug with a cable is outlined directly; otherwise the cable that the enclosing
        // Case reports as starting here is outlined.
        if (plug && plug.m_cable != null)
        {
            plug.SetOutline(state, (!state) ? CustomOutline.REMOVABLE : CustomOutline.BLOCKING);
        }
        else
        {
            Case parentCase = base.GetComponentInParent<Case>();
            CableInstance cableInstance = (!parentCase) ? null : parentCase.GetCableFromStart(this);
            if (cableInstance)
            {
                CustomOutline customOutline = cableInstance.GetComponent<CustomOutline>();
                if (!customOutline && state)
                {
                    customOutline = cableInstance.gameObject.AddComponent<CustomOutline>();
                }
                if (customOutline)
                {
                    // Turning off leaves an outline already in REMOVABLE colour as it is. An
                    // outline component is only added when turning on.
                    if (!state && customOutline.color == CustomOutline.REMOVABLE)
                    {
                        return;
                    }
                    customOutline.enabled = state;
                    customOutline.color = ((!state) ? CustomOutline.REMOVABLE : CustomOutline.BLOCKING);
                }
            }
        }
    }

    public PowerConnector Remote()
    {
        if (this.remoteConnector)
        {
            return this.remoteConnector;
        }
        return this;
    }

    private IEnumerable<Cable> GetCables()
    {
        // Cables are searched across the whole WorkStation when there is one, otherwise the
        // enclosing Case.
        WorkStation workStation = base.GetComponentInParent<WorkStation>();
        if (workStation)
        {
            return workStation.GetComponentsInChildren<Cable>();
        }
        Case parentCase = base.GetComponentInParent<Case>();
        return parentCase.GetComponentsInChildren<Cable>();
    }

    public List<PowerConnector> GetConnectionCandidates(bool includeWorkStation)
    {
        List<PowerConnector> result = new List<PowerConnector>();
        // A connector that a proxy points at returns no candidates.
        if (this.m_sourceConnector)
        {
            return result;
        }
        PowerConnector thisConnector = this;
        if (this.remoteConnector)
        {
            thisConnector = this.remoteConnector;
        }
        IEnumerable<Cable> cables = this.GetCables();
        // Only cables whose origins or ends include this id can match, so the list is narrowed
        // first.
        Cable[] currentCables = (from x in cables
                                 where x.GetOriginPoints().Contains(thisConnector.id) || x.GetEndPoints().Contains(thisConnector.id)
                                 select x).ToArray<Cable>();
        MonoBehaviour searchRoot = base.GetComponentInParent<WorkStation>();
        // The search covers the WorkStation only when asked and when one exists; otherwise it
        // covers the Case.
        if (!searchRoot || !includeWorkStation)
        {
            searchRoot = base.GetComponentInParent<Case>();
        }
        PowerConnector[] connectors = searchRoot.GetComponentsInChildren<PowerConnector>();
        foreach (PowerConnector candidate in connectors)
        {
            // Connected candidates and proxies are skipped. A match that has a source is reported
            // as that source.
            if (!candidate.IsConnected() && !(candidate.remoteConnector != null))
            {
                if (PowerConnector.CanCable(currentCables, thisConnector, candidate))
                {
                    result.Add((!candidate.m_sourceConnector) ? candidate : candidate.m_sourceConnector);
                }
            }
        }
        if (this._superimposedConnectors != null)
        {
            // Each unconnected superimposed connector adds at most the first connector, in search
            // order, that a cable can join to it. These candidates are not filtered by connection
            // state.
            for (int j = 0; j < this._superimposedConnectors.Length; j++)
            {
                if (this._superimposedConnectors[j].IsConnected())
                {
                    continue;
                }
                currentCables = (from x in cables
                                 where x.GetOriginPoints().Contains(this._superimposedConnectors[j].id) || x.GetEndPoints().Contains(this._superimposedConnectors[j].id)
                                 select x).ToArray<Cable>();
                foreach (PowerConnector candidate in connectors)
                {
                    if (PowerConnector.CanCable(currentCables, this._superimposedConnectors[j], candidate))
                    {
                        result.Add((!candidate.m_sourceConnector) ? candidate : candidate.m_sourceConnector);
                        break;
                    }
                }
            }
        }
        return result;
    }

    public bool IsUIStart()
    {
        // True with no parent component and false on a PSU. On a motherboard, true only for its
        // CPU and main power connectors; otherwise true unless the id starts with USB, HDMI,
        // CASEFAN_END or FANCASE.
        ComponentPC parentComponent = base.GetComponentInParent<ComponentPC>();
        if (!parentComponent)
        {
            return true;
        }
        if (parentComponent.GetPartInstance().GetPart().m_type == PartDesc.Type.PSU)
        {
            return false;
        }
        Motherboard motherboard = parentComponent.GetComponent<Motherboard>();
        if (motherboard)
        {
            return this == motherboard.cpuPowerCable || this == motherboard.mainPowerCable;
        }
        return !this.id.StartsWith("USB") && !this.id.StartsWith("HDMI") && !this.id.StartsWith("CASEFAN_END") && !this.id.StartsWith("FANCASE");
    }

    public bool CanConnectTo(PowerConnector other)
    {
        if (other == null)
        {
            return false;
        }
        // Connectors under different WorkStations never connect; two with no WorkStation count as
        // the same.
        if (other.GetComponentInParent<WorkStation>() != base.GetComponentInParent<WorkStation>())
        {
            return false;
        }
        // Neither side may be the target of a proxy. Proxies on either side are then resolved to
        // their remotes.
        if (other.m_sourceConnector != null || this.m_sourceConnector != null)
        {
            return false;
        }
        PowerConnector thisConnector = this;
        if (this.remoteConnector)
        {
            thisConnector = this.remoteConnector;
        }
        if (other.remoteConnector)
        {
            other = other.remoteConnector;
        }
        IEnumerable<Cable> cables = this.GetCables();
        if (PowerConnector.CanCable(cables, thisConnector, other))
        {
            return true;
        }
        // Falls back to the superimposed connectors, checked against all cables in scope.
        if (this._superimposedConnectors != null)
        {
            for (int i = 0; i < this._superimposedConnectors.Length; i++)
            {
                if (PowerConnector.CanCable(cables, this._superimposedConnectors[i], other))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool CanCable(IEnumerable<Cable> cables, PowerConnector a, PowerConnector b)
    {
        return PowerConnector.CanCable(cables, a.id, b.id);
    }

    public static bool CanCable(IEnumerable<Cable> cables, string a, string b)
    {
        return PowerConnector.GetCable(cables, a, b) != null;
    }

    public static Cable GetCable(IEnumerable<Cable> cables, string a, string b)
    {
        foreach (Cable cable in cables)
        {
            // Order does not matter: with a cable from X to Y, GetCable(cables, Y, X) matches
            // through the second clause. Returns the first match in enumeration order, or null if
            // none matches.
            if ((cable.GetOriginPoints().Contains(a) && cable.GetEndPoints().Contains(b)) || (cable.GetOriginPoints().Contains(b) && cable.GetEndPoints().Contains(a)))
            {
                return cable;
            }
        }
        return null;
    }

    private void SetOutline(bool state, int color)
    {
        // Skips repeat calls that use the same state and colour.
        if (state == this.m_outlineEnabled && color == this.m_outlineColor)
        {
            return;
        }
        this.m_outlineEnabled = state;
        this.m_outlineColor = color;
        foreach (Renderer renderer in this.highlightedParts)
        {
            CustomOutline outline = renderer.GetComponent<CustomOutline>();
            outline.color = color;
            outline.enabled = state;
        }
    }

    public void PartValidate(List<string> errors)
    {
    }

    /// <summary>
    /// Role of a connector in a cable run; new instances start as NOT_SET with id XXX.
    /// </summary>
    public enum Type
    {
        START,
        MIDDLE,
        END,
        NOT_SET
    }
}
