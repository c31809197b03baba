/*
 * Represents one installed PC part on its game object: it finds its slot from its parent, renames
 * its power connectors by case and slot when placed, and reports whether its required cables are
 * plugged in, which Update writes into the part's record each frame. What the part owns is found
 * by walking up the hierarchy, and anything under a nested ComponentPC belongs to that nested
 * part, so connectors, LEDs, screws and pipes are counted once. Proxies forward record lookups and
 * blocking to the part they stand for. Selection, highlight and blocking flags feed one outline
 * pass, built lazily on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cakeslice;

public class ComponentPC : MonoBehaviour, ISelectable
{
    // The slot type this part fits ("120mm", "Radiator 240mm", "M2", ...), or the name of the sub part of a case.
    public string Type;
    public CasePartName UIName;

    public int numberOfSlotsOccupied = 1;
    public bool m_dontFlip;
    public bool m_isMadeOfMetal;
    public bool m_blocksPipes = true;
    public MGPUBridgeLocator m_SLIBridgeConnector;

    [SerializeField]
    private float m_collisionThreshold = 0.003f;

    /// <summary>
    /// Placeholders and proxies are left out of collision checks, uninstalling and the per-frame
    /// record update; placeholders also outline renderers that are switched off.
    /// </summary>
    [NonSerialized]
    public bool m_isPlaceholder;
    [NonSerialized]
    public bool m_isProxy;
    [NonSerialized]
    public bool m_includesPipes;
    [NonSerialized]
    public bool m_hasDefaultPipes;
    [NonSerialized]
    public WaterLoop m_loop;

    private Slot m_slot;
    private ComponentPC m_proxyFor;
    private bool m_powered;
    private bool m_collisionEnabled = true;

    /// <summary>
    /// Each power connector's id as first seen, before any case or slot renaming, so a later
    /// placement rebuilds the id from it.
    /// </summary>
    private Dictionary<PowerConnector, string> m_baseConnectorIds;

    private List<CustomOutline> m_outlines = new List<CustomOutline>();
    /// <summary>
    /// Set by RefreshRenderables before it calls UpdateOutline, so the lazy build in UpdateOutline
    /// runs only once.
    /// </summary>
    private bool m_renderablesBuilt;
    private bool m_selected;
    private bool m_selectedBlocked;
    private bool m_showingSlotBlocking;
    private bool m_highlighted;
    private bool m_blocking;

    /// <summary>
    /// Falls back to the parent's Slot while none is cached; after SetComponentSlot the set value
    /// is returned, even if it is not the parent.
    /// </summary>
    public Slot Slot
    {
        get
        {
            if (!m_slot && transform.parent)
            {
                m_slot = transform.parent.GetComponent<Slot>();
            }
            return m_slot;
        }
    }

    public float CollisionThreshold
    {
        get { return m_collisionThreshold; }
    }

    public bool IsValidForCollision
    {
        get { return !m_isPlaceholder && !m_isProxy && m_collisionEnabled && Slot != null; }
    }

    // The collision boxes of the part, on its own object.
    public BoxCollider[] m_colliders
    {
        get { return GetComponents<BoxCollider>(); }
    }

    // The collider that picks the part as a whole.
    public Collider m_parentCollider
    {
        get { return GetComponent<Collider>(); }
    }

    public PowerConnector[] powerConnectors
    {
        get { return GetOwned<PowerConnector>(false); }
    }

    public WaterConnector[] waterConnectors
    {
        get { return GetOwned<WaterConnector>(false); }
    }

    private void Awake()
    {
        FindSLIBridgeConnector();
    }

    // The part's record follows its cables: the PC's status and the simulation read it from the PC's save.
    private void Update()
    {
        // A proxy resolves to the spanned part's record but checks only its own connectors, so
        // skipping it keeps it from overwriting the real part's state; placeholders are skipped
        // too.
        PartInstance instance = m_isProxy || m_isPlaceholder ? null : GetPartInstance();
        if (instance != null)
        {
            instance.SetConnected(IsConnected());
        }
    }

    // Connector ids of a part in a numbered slot carry the slot number, so cables know which part they reach.
    public static string GetConnectorIdForSlot(string id, int slotOrderNumber)
    {
        // Example: an id X in slot 2 becomes X2, while slot 0 keeps the id unchanged.
        return slotOrderNumber == 0 ? id : id + slotOrderNumber;
    }

    public PartInstance GetPartInstance()
    {
        if (m_isProxy)
        {
            return m_proxyFor ? m_proxyFor.GetPartInstance() : null;
        }
        PartInstanceContainer container = GetComponent<PartInstanceContainer>();
        return container ? container.GetInstance() : null;
    }

    public PartDesc GetPartDesc()
    {
        PartInstance instance = GetPartInstance();
        return instance != null ? instance.GetPart() : null;
    }

    public void SetComponentSlot(Slot slot)
    {
        m_slot = slot;
        // A null slot only clears the cached slot; connector ids keep whatever they were last set
        // to.
        if (!slot)
        {
            return;
        }

        if (m_baseConnectorIds == null)
        {
            m_baseConnectorIds = new Dictionary<PowerConnector, string>();
        }
        Case caseC = slot.GetComponentInParent<Case>();
        foreach (PowerConnector connector in powerConnectors)
        {
            string baseId;
            // Because the base id is stored only on the first call, ids are always rebuilt from
            // it: base A placed in slot 1 gives A1, and moved to slot 3 gives A3, not A13.
            if (!m_baseConnectorIds.TryGetValue(connector, out baseId))
            {
                baseId = connector.id;
                m_baseConnectorIds[connector] = baseId;
            }
            string id = caseC ? caseC.RenamePowerConnectorID(baseId) : baseId;
            connector.id = GetConnectorIdForSlot(id, slot.slotOrderNumber);
        }
    }

    // A proxy stands in a further slot taken by a part that spans several (GPU, radiator); it answers for that part.
    public void SetAsProxy(ComponentPC forComp)
    {
        m_isProxy = true;
        m_proxyFor = forComp;
        // The type is copied so the proxy reports the same slot type as the part it stands for.
        if (forComp)
        {
            Type = forComp.Type;
        }
    }

    public ComponentPC GetDecoration()
    {
        Slot slot = Slot;
        // Only the part the slot names as its component answers; other parts on the slot, and
        // parts with no slot, get null.
        if (slot && slot.GetComponent() == this)
        {
            return slot.GetDecoration();
        }
        return null;
    }

    public bool CanBeUninstalled()
    {
        if (m_isPlaceholder || m_isProxy)
        {
            return false;
        }
        Slot slot = Slot;
        // A part with no slot, or in a blocked slot, cannot be taken out.
        return slot && !slot.blocked;
    }

    public void PostSwap()
    {
        // Nested parts are included, inactive ones too, so each one finds its bridge locator and
        // rebuilds its outlines after the swap.
        foreach (ComponentPC component in GetComponentsInChildren<ComponentPC>(true))
        {
            component.FindSLIBridgeConnector();
            component.RefreshRenderables();
        }
    }

    private void FindSLIBridgeConnector()
    {
        // A locator set in the Inspector is kept; otherwise the first owned one is taken, inactive
        // ones included, or null.
        if (!m_SLIBridgeConnector)
        {
            MGPUBridgeLocator[] locators = GetOwned<MGPUBridgeLocator>(true);
            m_SLIBridgeConnector = locators.Length > 0 ? locators[0] : null;
        }
    }

    // The bridge joining this GPU to the other one: it hangs under one of the two.
    public MGPUBridge FindBridge()
    {
        MGPUBridge bridge = GetComponentInChildren<MGPUBridge>(true);
        if (bridge)
        {
            return bridge;
        }
        // When none hangs under this GPU, the other GPUs in the same board's GPU slots are
        // searched.
        Slot slot = Slot;
        if (!slot)
        {
            return null;
        }
        Motherboard motherboard = slot.GetComponentInParent<Motherboard>();
        Case caseC = slot.GetComponentInParent<Case>();
        // The motherboard's GPU slots are used when the slot is on one; only without a motherboard
        // are the case's slots used.
        Slot[] gpuSlots = motherboard ? motherboard.gpuSlots : (caseC ? caseC.gpuSlots : null);
        if (gpuSlots == null)
        {
            return null;
        }
        foreach (Slot gpuSlot in gpuSlots)
        {
            ComponentPC other = gpuSlot ? gpuSlot.GetComponent() : null;
            if (other && other != this && !other.m_isPlaceholder)
            {
                bridge = other.GetComponentInChildren<MGPUBridge>(true);
                if (bridge)
                {
                    return bridge;
                }
            }
        }
        return null;
    }

    public List<Screw> GetScrews()
    {
        return GetOwned<Screw>(true).ToList();
    }

    public LED[] GetLEDs()
    {
        return GetOwned<LED>(false);
    }

    public void SetPowered(bool powered)
    {
        m_powered = powered;
        foreach (LED led in GetLEDs())
        {
            // An LED lights only while the part is powered and the LED itself is enabled;
            // switching power off turns every owned LED off.
            led.SetOn(powered && led.m_enabled);
        }
    }

    public bool IsPowered()
    {
        return m_powered;
    }

    // Every connector the part must have plugged in (see PowerConnector.IsUIStart) is plugged in.
    public bool IsConnected()
    {
        // A part with no required connectors counts as connected.
        PowerConnector[] connectors = powerConnectors;
        foreach (PowerConnector connector in connectors)
        {
            if (IsRequired(connector) && !IsSatisfied(connector, connectors))
            {
                return false;
            }
        }
        return true;
    }

    // A fan takes its power through any one of its inputs: the motherboard header or the chain from another fan.
    public bool IsPoweredFan()
    {
        // Unlike IsConnected this needs one satisfied required connector, so a fan with no
        // required connectors is reported unpowered.
        PowerConnector[] connectors = powerConnectors;
        foreach (PowerConnector connector in connectors)
        {
            if (IsRequired(connector) && IsSatisfied(connector, connectors))
            {
                return true;
            }
        }
        return false;
    }

    // A cable leaves the case from this part (a monitor on the GPU's HDMI, ...).
    public bool IsConnectedExternal()
    {
        foreach (PowerConnector connector in powerConnectors)
        {
            if (!Cable.IsInternal(connector.id) && connector.IsConnected())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any mains connector is plugged in, or when the part has none; false only when it
    /// has mains connectors and all are unplugged.
    /// </summary>
    public bool AttachedToMains()
    {
        bool hasMains = false;
        foreach (PowerConnector connector in powerConnectors)
        {
            if (IsMains(connector.id))
            {
                if (connector.IsConnected())
                {
                    return true;
                }
                hasMains = true;
            }
        }
        return !hasMains;
    }

    private static bool IsMains(string id)
    {
        // An id counts as mains when it is in any of these three generic id lists.
        return Cable.genericIds[(int)Cable.GenericId.PCMains].Contains(id)
            || Cable.genericIds[(int)Cable.GenericId.InternalMains].Contains(id)
            || Cable.genericIds[(int)Cable.GenericId.PowerToElbowPSU].Contains(id);
    }

    private static bool IsRequired(PowerConnector connector)
    {
        // Required means enabled, not a middle connector and marked as a UI start.
        return connector.enabled && !connector.IsMiddle() && connector.IsUIStart();
    }

    // Superimposed connectors are alternatives at one place: one of them plugged in will do.
    private static bool IsSatisfied(PowerConnector connector, PowerConnector[] all)
    {
        // Satisfied when plugged itself, when one of its superimposed connectors is plugged, or
        // when another connector that lists this one as superimposed is plugged, so the link
        // counts even if only one side lists it.
        if (connector.IsConnected())
        {
            return true;
        }
        if (connector._superimposedConnectors != null && connector._superimposedConnectors.Any(x => x && x.IsConnected()))
        {
            return true;
        }
        return all.Any(x => x != connector && x._superimposedConnectors != null && x._superimposedConnectors.Contains(connector) && x.IsConnected());
    }

    public List<ComponentPC> GetConnectedByPipe()
    {
        List<ComponentPC> connected = new List<ComponentPC>();
        // Each other part appears once, however many of its connectors join this one; this part
        // itself is left out.
        foreach (WaterConnector connector in waterConnectors)
        {
            ComponentPC other = connector.GetConnected();
            if (other && other != this && !connected.Contains(other))
            {
                connected.Add(other);
            }
        }
        return connected;
    }

    // The pipes an all-in-one cooler comes with give way to the pipes of a saved computer.
    public void DestroyDefaultPipes()
    {
        if (!m_hasDefaultPipes)
        {
            return;
        }
        m_hasDefaultPipes = false;
        foreach (WaterPipe pipe in GetOwned<WaterPipe>(true))
        {
            // Immediate destruction keeps the pipes out of the renderer scan that follows; a
            // deferred Destroy would leave them in the hierarchy until the frame ends.
            DestroyImmediate(pipe.gameObject);
        }
        RefreshRenderables();
    }

    public void SetCollision(bool on)
    {
        m_collisionEnabled = on;
        // Also makes IsValidForCollision false while off; colliders of nested parts are left as
        // they are.
        foreach (Collider col in GetOwned<Collider>(true))
        {
            col.enabled = on;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        CheckCollision(other);
    }

    private void OnTriggerStay(Collider other)
    {
        CheckCollision(other);
    }

    private void CheckCollision(Collider other)
    {
        Slot slot = Slot;
        // IsValidForCollision already ensures the slot is not null before it is used; only the
        // part the slot names as its component reports contacts.
        if (!IsValidForCollision || slot.GetComponent() != this)
        {
            return;
        }
        ComponentPC otherComponent = other.GetComponentInParent<ComponentPC>();
        if (otherComponent && otherComponent != this)
        {
            slot.CalculateSlotComponentsCollision(otherComponent, other);
        }
    }

    public void SetSelected(bool selected, bool showBlockingState)
    {
        Slot slot = Slot;
        // The slot's blocking display is turned off when the part is deselected or the caller no
        // longer asks for it, and turned on at most once while it stays shown.
        if (m_showingSlotBlocking && (!selected || !showBlockingState))
        {
            m_showingSlotBlocking = false;
            if (slot)
            {
                slot.ShowBlocking(false);
            }
        }

        m_selected = selected;
        m_selectedBlocked = false;
        if (selected && showBlockingState && slot && slot.blocked)
        {
            m_selectedBlocked = true;
            if (!m_showingSlotBlocking)
            {
                m_showingSlotBlocking = true;
                slot.ShowBlocking(true);
            }
        }
        // Showing the slot's blockers marks the slot's own part too; the selected part keeps its selection colour.
        m_blocking = false;
        UpdateOutline();
    }

    public void SetHighlighted(bool highlighted)
    {
        m_highlighted = highlighted;
        UpdateOutline();
    }

    public void ShowBlocking(bool state)
    {
        // A proxy shows blocking on the part it stands for, so the whole spanning part is marked.
        if (m_isProxy)
        {
            if (m_proxyFor)
            {
                m_proxyFor.ShowBlocking(state);
            }
            return;
        }
        m_blocking = state;
        UpdateOutline();
    }

    // Collects the renderers that draw this part (not those of parts, screws, pins or connectors held in it).
    // Placeholders keep theirs hidden, yet are outlined to show where the part would go.
    public void RefreshRenderables()
    {
        // Old outlines are disabled before the list is cleared so renderers no longer owned do not
        // keep an outline.
        foreach (CustomOutline outline in m_outlines)
        {
            if (outline)
            {
                outline.enabled = false;
            }
        }
        m_outlines.Clear();
        m_renderablesBuilt = true;

        foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
        {
            // Disabled renderers are skipped unless the part is a placeholder.
            if ((!rend.enabled && !m_isPlaceholder) || !IsOwnRenderable(rend.transform))
            {
                continue;
            }
            CustomOutline outline = rend.GetComponent<CustomOutline>();
            if (!outline)
            {
                outline = rend.gameObject.AddComponent<CustomOutline>();
            }
            m_outlines.Add(outline);
        }
        UpdateOutline();
    }

    private void UpdateOutline()
    {
        if (!m_renderablesBuilt)
        {
            RefreshRenderables();
            return;
        }

        bool on;
        int colour;
        // Blocking wins over selection, and selection over highlight: a selected part shown as
        // blocking takes the blocking colour.
        if (m_blocking)
        {
            on = true;
            colour = CustomOutline.BLOCKING;
        }
        else if (m_selected)
        {
            on = true;
            colour = m_selectedBlocked ? CustomOutline.NOT_REMOVABLE : CustomOutline.REMOVABLE;
        }
        else
        {
            on = m_highlighted;
            colour = CustomOutline.NOT_REMOVABLE;
        }

        foreach (CustomOutline outline in m_outlines)
        {
            if (outline)
            {
                outline.enabled = on;
                outline.color = colour;
            }
        }
    }

    private bool IsOwnRenderable(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t == transform)
            {
                return true;
            }
            // This object is checked before the stop list, so its own ComponentPC does not end the
            // walk; the first other listed item above the renderer does.
            if (t.GetComponent<ComponentPC>() || t.GetComponent<Slot>() || t.GetComponent<CPin>() || t.GetComponent<Screw>()
                || t.GetComponent<PowerConnector>() || t.GetComponent<WaterConnector>())
            {
                return false;
            }
        }
        return false;
    }

    // The components of type T in this part's hierarchy that belong to it rather than to a part held in one of its slots.
    private T[] GetOwned<T>(bool includeInactive) where T : Component
    {
        List<T> owned = new List<T>();
        foreach (T c in GetComponentsInChildren<T>(includeInactive))
        {
            if (Owns(c.transform))
            {
                owned.Add(c);
            }
        }
        return owned.ToArray();
    }

    private bool Owns(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t == transform)
            {
                return true;
            }
            if (t.GetComponent<ComponentPC>())
            {
                return false;
            }
        }
        return false;
    }
}
