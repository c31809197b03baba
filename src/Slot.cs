/*
 * Represents one mount point in a case or on a motherboard, holding an installed part as its first
 * child and an optional decoration as its second. InstantiatePart spawns and positions a part,
 * then wires up screws, standoffs, PCI blockers, proxies on related slots, radiator groups, GPU
 * riser cables and multi-GPU bridges. Whether the part can be removed comes from CurrentBlockers
 * (configured lists, pins, fill slots, connectors, pipes, PCI covers, GPU length limits and
 * radiator neighbours) plus two runtime lists, one filled by a raycast along the uninstall
 * direction and one by collider penetration checks. ShowBlocking spreads a highlight state through
 * all of these, and FitsSlot and CanFillWithCurrentItem decide whether the selected part may go
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class Slot : CBlocker
{

    /// <summary>
    /// Axis along which a part leaves the slot, taken relative to the slot's own transform; NONE
    /// gives a zero vector in GetUninstallDirection, and HINGE_BACK means the part is rotated
    /// instead of moved (see RotatingInstall and GetUninstallRotation).
    /// </summary>
    public enum Direction
    {
        LEFT,
        RIGHT,
        UP,
        DOWN,
        FORWARDS,
        BACK,
        NONE,
        HINGE_BACK
    }

    /// <summary>
    /// Category compared against m_slotType to choose type-specific rules in CurrentBlockers,
    /// FitsSlot, CanFillWithCurrentItem and InstantiatePart.
    /// </summary>
    public enum SlotType
    {
        NOT_SET, CASE_PART_REQUIRED, PCI_COVER, MOTHERBOARD, PSU, STORAGE, CPU, CPU_COOLER, CASE_COOLER, PCI, RAM, CASE_PART_OPTIONAL, USB, RADIATOR, GPU_PROXY, M2, RESERVOIR
    }

    /// <summary>
    /// Cached in Awake; CanFillWithCurrentItem reads the selected item and the paused flag from it.
    /// </summary>
    private GameController controller;

    [NonSerialized]
    public PartInstance part;

    /// <summary>
    /// CurrentBlockers yields each non-null entry whose IsBlocking(this) is true; SetPCIBlockers
    /// rewrites its PCI_COVER entries at runtime, and the dynamic lists skip components whose slot
    /// is already listed here so nothing is counted twice.
    /// </summary>
    [Tooltip("A list of elements that block this slot by default. It's filled manually.")]
    [SerializeField] public List<CBlocker> blockedBy;

    /// <summary>
    /// Rebuilt from scratch by UpdateDynamicBlockedBy every time IsUninstallingPathBlocked runs, so
    /// its contents only reflect the latest raycast.
    /// </summary>
    [Tooltip("All the components that block the install/uninstall path of the selected component. This value is filled in runtime.")]
    [SerializeField] private List<ComponentPC> m_dynamicBlockedBy;

    /// <summary>
    /// Only ever appended to by CalculateSlotComponentsCollision and emptied by FitsSlot; any entry
    /// makes componentCollides, and therefore blocked, true.
    /// </summary>
    [Tooltip("All the components that collide with the componenr in the slot. This value is filled in runtime.")]
    [SerializeField] private List<ComponentPC> m_dynamicComponentCollidesWith;

    /// <summary>
    /// A pin blocks this slot while it is open or still animating.
    /// </summary>
    public CPin[] closePins;
    /// <summary>
    /// CurrentBlockers yields a fill slot while that slot is not blocking, i.e. still empty or
    /// holding a placeholder; FitsSlot for storage refuses parts until every fill slot is occupied.
    /// </summary>
    public CBlocker[] fillSlots; // Slots that require another slot to be filled with the given part
    /// <summary>
    /// Only consulted while this slot holds a non-proxy component; slot entries count only when
    /// they also hold a non-proxy component, other entries count whenever non-null.
    /// </summary>
    public List<CBlocker> headOnlyBlockedBy;
    /// <summary>
    /// Matched against the ids of every PowerConnector under the case; a matching connector blocks
    /// this slot while it is connected.
    /// </summary>
    public string[] blockedByConnectorIds;
    /// <summary>
    /// Compared with the prototype's Type in FitsSlot, appended to the case part id to build the
    /// placeholder part id, and compared with "&lt;size&gt;mm" for odd cooler sizes.
    /// </summary>
    public string partType;

    /// <summary>
    /// Bit mask selecting only physics layer 19 for the uninstall raycast.
    /// </summary>
    private const int m_raycastLayerMask = (1 << 19);

    /// <summary>
    /// CanInstallReservoir accepts any height when this is 0 or negative; with 0.2, a reservoir of
    /// height 0.25 is refused and 0.2 is accepted.
    /// </summary>
    [Tooltip("0 value allows all reservoir heights")]
    [SerializeField]
    [HideInInspector]
    public float m_reservoirMaxHeight = 0f;

    /// <summary>
    /// Local position of an installed part; homePos copies it, plus offsetFan140mm for 140mm parts
    /// in cooler or radiator slots.
    /// </summary>
    public Vector3 finalPosition;
    /// <summary>
    /// Links slots of the same number: PCI slots to GPU proxy slots and to the motherboard's GPU
    /// slots.
    /// </summary>
    public int slotOrderNumber;

    /// <summary>
    /// Spawned by Awake only when the slot has no children yet.
    /// </summary>
    public string m_autoInstantiatePartID;
    public string m_autoInstantiateDecorationID;

    /// <summary>
    /// InstantiatePart marks every part placed here as flipped; IsSlotNear only chains slots with
    /// the same flag and reverses the spacing sign for flipped ones.
    /// </summary>
    public bool installFlipped;

    /// <summary>
    /// When set, UninstallAfterLoad moves the part to its uninstall pose and marks it as a
    /// placeholder instead of destroying it.
    /// </summary>
    public bool leaveAttachedWhenRemoved;
    public float overridePipeRigidity;

    /// <summary>
    /// When set, every Screw under a newly spawned part is destroyed.
    /// </summary>
    public bool noScrewHoles;

    /// <summary>
    /// A cooler whose m_size equals this value is treated as mixed-size and checked against
    /// fanMixed.
    /// </summary>
    public const int MAGIC_MIXED_CONSTANT = 11;

    /// <summary>
    /// Added to finalPosition for 140mm parts in CASE_COOLER or RADIATOR slots.
    /// </summary>
    [HideInInspector] public Vector3 offsetFan140mm = Vector3.zero;

    /// <summary>
    /// Upper bound, inclusive, for cooler thickness and M.2 heatsink thickness; with the default 0
    /// only parts whose thickness is 0 or less pass.
    /// </summary>
    [HideInInspector]
    [FormerlySerializedAs("maxM2HeatsinkThickness")] 
    public float maxPartThicknessAllowed = 0f;

    /// <summary>
    /// When above 0 and this reservoir slot is occupied, GPUs whose length is at least this value
    /// block and are blocked by it.
    /// </summary>
    [HideInInspector]
    public int m_restrictGPULength = 0;
    /// <summary>
    /// Skips InstantiateStandOffs entirely.
    /// </summary>
    public bool disableStandOffs;

    /// <summary>
    /// CanInstallGPU sums this value over all the case's PCI cover slots to get the number of slots
    /// a card may span.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public int m_pciSlotsCovered = 1;

    /// <summary>
    /// This slot followed by the neighbouring radiator slots chained to it; index 0 is this slot,
    /// so HandleRadiator only proxies indices 1 and up.
    /// </summary>
    private Slot[] radiatorSlots;
    /// <summary>
    /// Set only while a radiator placeholder sits here, cleared on every new install and whenever
    /// the slot becomes empty; CurrentBlockers checks these slots.
    /// </summary>
    private Slot[] radiatorSlotsWanted;

    /// <summary>
    /// Multiplied componentwise into the spawned part's local scale.
    /// </summary>
    public Vector3 scale = Vector3.one;
    /// <summary>
    /// Index into the case's pciCoverSlots of the first cover a card in this slot spans; a card
    /// occupying n slots covers indices firstSlotOccupied through firstSlotOccupied + n - 1.
    /// </summary>
    public int firstSlotOccupied = 1;

    /// <summary>
    /// Fan size flags; FitsSlot and CanInstallFanOrRadiator accept a size only when its flag is
    /// set, and IsSlotNear only chains slots whose three flags all match.
    /// </summary>
    [HideInInspector] public bool fan120mm = true;
    [HideInInspector] public bool fan140mm = true;
    [HideInInspector] public bool fanMixed = true;
    /// <summary>
    /// CanInstallFanOrRadiator refuses radiators needing fewer slots than this.
    /// </summary>
    [HideInInspector] public int minRadiatorSlots = 1;
    /// <summary>
    /// Blockers of an AIO placeholder's pipes, computed at install time in InstantiatePart and
    /// yielded by CurrentBlockers.
    /// </summary>
    private IBlocker[] m_AIOPipeBlockers;
    /// <summary>
    /// Used by the raycast direction, the uninstall position and the hinge rotation.
    /// </summary>
    [HideInInspector] public Direction m_uninstallDirection = Direction.NONE;

    /// <summary>
    /// Length of the uninstall offset and of the blocking raycast, in world units.
    /// </summary>
    public float spawnDist = 0.120000005f;

    private ComponentPC m_component;

    /// <summary>
    /// Local install position for the current part, recomputed on every InstantiatePart call.
    /// </summary>
    private Vector3 homePos;

    // power cable connection for gpu risers
    private PowerConnector m_spawnedConnector;
    /// <summary>
    /// The motherboard GPU slot paired with this one for a riser cable; the link is set on both
    /// slots and cleared on both by ResetGPURiserRemoteSlot.
    /// </summary>
    private Slot m_GPURiserMBSlot;

    /// <summary>
    /// Re-runs the uninstall raycast on every read, which also refreshes m_dynamicBlockedBy.
    /// </summary>
    public bool pathBlocked
    {
        get { return IsUninstallingPathBlocked(); }
    }

    public bool componentCollides
    {
        get { return m_dynamicComponentCollidesWith.Count > 0 ? true : false; }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a missing case skips only the CurrentBlockers check;
    /// the raycast and collision checks still apply.
    /// </summary>
    public bool blocked
    {
        get
        {
            return (m_case && CurrentBlockers(false).Any() || pathBlocked || componentCollides);
        }
    }

    /// <summary>
    /// Extra object hidden on Awake and whenever the slot is empty, shown when a non-placeholder
    /// part is installed; a PowerConnector inside it drives the GPU riser cable.
    /// </summary>
    public GameObject m_assembly;
    public Direction m_assemblyUninstallDirection;
    public float m_assemblyUninstallDist;
    /// <summary>
    /// Found in Start or lazily in InstantiatePart; CurrentBlockers and several PCI and radiator
    /// helpers dereference it.
    /// </summary>
    private Case m_case;

    /// <summary>
    /// True only while ShowBlocking has spawned a placeholder that must be destroyed when
    /// highlighting turns off.
    /// </summary>
    private bool m_spawnedPlaceholderForBlocking = false;

    /// <summary>
    /// Last state passed to ShowBlocking; repeated calls with the same state return at once, which
    /// stops mutual propagation between slots.
    /// </summary>
    private bool m_showingBlocking = false;
    [SerializeField]
    [Tooltip("Use this to block removable pins inside this slot which are blocked by external closed pins")]
    private CBlocker[] m_slotPinsBlockedByClosedPins;

    /// <summary>
    /// Copies finalPosition into homePos before any spawn, hides the assembly, auto-spawns
    /// configured parts, chains radiator slots and hides the slot's own marker renderer.
    /// </summary>
    private void Awake()
    {
        homePos = finalPosition;

        if (m_assembly)
        {
            m_assembly.SetActive(false);
        }
        // A slot that already has a child is left as it is, so configured parts are only spawned
        // into an empty slot.
        if (!string.IsNullOrEmpty(m_autoInstantiatePartID) && transform.childCount == 0)
        {
            PartDesc part = PartsDatabase.GetDesc(m_autoInstantiatePartID);
            if (part != null)
            {
                InstantiatePart(new PartInstance(part.m_id));
            }
            // The decoration is spawned after the main part so it becomes the second child, which
            // is where GetDecoration looks.
            if (!string.IsNullOrEmpty(m_autoInstantiateDecorationID))
            {
                PartDesc decor = PartsDatabase.GetDesc(m_autoInstantiateDecorationID);
                if (decor != null)
                {
                    InstantiatePart(new PartInstance(decor.m_id));
                }
            }
        }
        RefreshRadiatorSlots();

        controller = GameController.Get();

        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Editor-only guard: both runtime lists are emptied with a warning if they were filled in the
    /// inspector.
    /// </summary>
    private void OnValidate()
    {
        if (m_dynamicBlockedBy != null && m_dynamicBlockedBy.Count > 0)
        {
            Debug.LogWarning("Dynamic Blocked By field is filled in runtime, please don't fill manually!");
            m_dynamicBlockedBy.Clear();
        }
        if (m_dynamicComponentCollidesWith != null && m_dynamicComponentCollidesWith.Count > 0)
        {
            Debug.LogWarning("Dynamic Component Collides With field is filled in runtime, please don't fill manually!");
            m_dynamicComponentCollidesWith.Clear();
        }
    }

    /// <summary>
    /// Destroys the slot object's own colliders and outlines, then caches the case and the first
    /// child's ComponentPC.
    /// </summary>
    new void Start()
    {
        foreach (var o in GetComponents<Collider>())
        {
            Destroy(o);
        }

        foreach (var o in GetComponents<cakeslice.CustomOutline>())
        {
            Destroy(o);
        }

        m_case = GetComponentInParent<Case>();
        if (m_case)
        {
            m_component = null;
            if (m_component == null && transform.childCount > 0)
            {
                m_component = transform.GetChild(0).GetComponent<ComponentPC>();
            }
        }
    }

    /// <summary>
    /// Breaks the riser link on both sides so neither slot keeps pointing at the other.
    /// </summary>
    private void ResetGPURiserRemoteSlot()
    {
        if (m_GPURiserMBSlot)
        {
            m_GPURiserMBSlot.m_GPURiserMBSlot = null;
            m_GPURiserMBSlot = null;
        }
    }

    /// <summary>
    /// Keeps m_component in step with the children; once the slot is empty it drops radiator state,
    /// removes any riser connector and its cable, and hides the assembly.
    /// </summary>
    private void Update()
    {
        if (m_component == null && transform.childCount > 0)
        {
            m_component = transform.GetChild(0).GetComponent<ComponentPC>();
        }
        if (transform.childCount == 0)
        {
            m_component = null;
            radiatorSlotsWanted = null;
            if (m_spawnedConnector)
            {
                // The cable is looked up by its start connector, disconnected, and destroyed
                // before the connector itself.
                CableInstance ci = m_case.GetCableFromStart(m_spawnedConnector);
                if (ci)
                {
                    ci.m_start.SetConnected(false);
                    Destroy(ci.gameObject);
                }
                Destroy(m_spawnedConnector.gameObject);
                ResetGPURiserRemoteSlot();
            }
            if (m_assembly)
            {
                m_assembly.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the cached component or, if none is cached, the first child's ComponentPC; returns
    /// null when the slot is empty or the child has none.
    /// </summary>
    public ComponentPC GetComponent()
    {
        if (!m_component && transform.childCount > 0)
        {
            m_component = transform.GetChild(0).GetComponent<ComponentPC>();
        }
        return m_component;
    }

    /// <summary>
    /// The decoration is always the second child; a slot with one or no children has none.
    /// </summary>
    public ComponentPC GetDecoration()
    {
        if (transform.childCount > 1)
        {
            return transform.GetChild(1).GetComponent<ComponentPC>();
        }
        return null;
    }

    public CBlocker[] GetBlockedByClosedPins()
    {
        return m_slotPinsBlockedByClosedPins;
    }

    /// <summary>
    /// A slot blocks only when its first child is a non-placeholder ComponentPC; it never blocks a
    /// slot whose component holds the same PartInstance, so a part does not block itself through
    /// another slot.
    /// </summary>
    public override bool IsBlocking(Slot checkingFor = null)
    {
        if (transform.childCount == 0)
        {
            return false;
        }
        ComponentPC component = transform.GetChild(0).GetComponent<ComponentPC>();
        if (!component)
        {
            return false;
        }
        if (checkingFor && checkingFor.GetComponent() && checkingFor.GetComponent().GetPartInstance() == component.GetPartInstance())
        {
            return false;
        }
        return !component.m_isPlaceholder;
    }

    /// <summary>
    /// Drops the radiator neighbours so CurrentBlockers stops checking them once the component is
    /// gone.
    /// </summary>
    public void OnDestroyComponent()
    {
        radiatorSlotsWanted = null;
    }

    /// <summary>
    /// Casts a ray from the centre of the removable part's collider along the uninstall direction
    /// for spawnDist and reports whether any other component lies in the way; it has the side
    /// effect of rebuilding m_dynamicBlockedBy.
    /// </summary>
    public bool IsUninstallingPathBlocked()
    {
        if (m_component)
        {
            // If decoration is populated, check his blocking instead
            ComponentPC decoration = GetDecoration();
            // A decoration sits on top of the part, so it is what would be pulled out first and
            // its path is tested instead.
            ComponentPC compToRemove = decoration ? decoration : m_component ? m_component : null;
            if (compToRemove)
            {
                Collider compToRemoveCollider = compToRemove.GetComponent<Collider>();
                if (compToRemoveCollider)
                {
                    UpdateDynamicBlockedBy(compToRemove, compToRemoveCollider.bounds.center, GetUninstallDirection(), spawnDist);
                    if (m_dynamicBlockedBy.Count > 0)
                        return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Reused hit buffer; RaycastNonAlloc stores at most 20 hits, so any further hits are dropped.
    /// </summary>
    RaycastHit[] m_rchits = new RaycastHit[20];
    private void UpdateDynamicBlockedBy(ComponentPC toRemove, Vector3 start, Vector3 direction, float distance)
    {
        // Cleared before casting, so the list only ever holds hits from this ray.
        m_dynamicBlockedBy.Clear();
        int numHits = Physics.RaycastNonAlloc(start, direction, m_rchits, distance, m_raycastLayerMask);
        if (numHits > 0)
        {
            for (int i = 0; i < numHits; i++)
            {
                // Only non-mesh colliders count as blockers; mesh colliders on layer 19 are
                // skipped.
                if (m_rchits[i].collider != null && m_rchits[i].collider.GetType() != typeof(MeshCollider))
                {
                    // The ComponentPC must be on the hit transform itself; a null result is later
                    // ignored by AddToDynamicBlockedBy.
                    ComponentPC lastHit = m_rchits[i].transform.GetComponent<ComponentPC>();
                    if (lastHit != toRemove)
                    {
                        AddToDynamicBlockedBy(lastHit);
                    }
                }
            }
        }
        m_dynamicBlockedBy.TrimExcess();
    }

    /// <summary>
    /// Adds a real, non-placeholder component once, and only if it sits under a Slot that is not
    /// already a static blocker and it is not already recorded as colliding.
    /// </summary>
    private void AddToDynamicBlockedBy(ComponentPC blocker)
    {
        if (blocker && !blocker.m_isPlaceholder)
        {
            CBlocker blockerSlot = blocker.transform.GetComponentInParent<Slot>();
            if (blockerSlot
                && !blockedBy.Contains(blockerSlot)
                && !m_dynamicComponentCollidesWith.Contains(blocker)
                && !m_dynamicBlockedBy.Contains(blocker))
            {
                m_dynamicBlockedBy.Add(blocker);
            }
        }
    }

    /// <summary>
    /// Records otherComponent as colliding with this slot's part when both are valid for collision,
    /// in the same case, not already a blocker, and some collider of this part penetrates the other
    /// box collider deeper than either part's threshold.
    /// </summary>
    public void CalculateSlotComponentsCollision(ComponentPC otherComponent, Collider otherCollider)
    {
        if (m_component != null
            && otherComponent != null
            && m_component != otherComponent
            && m_component.IsValidForCollision
            && otherComponent.IsValidForCollision
            && otherCollider.GetType() == typeof(BoxCollider)
            && m_component.GetComponentInParent<Case>() == otherComponent.GetComponentInParent<Case>())
        {
            // Components whose slot is already a static blocker, placeholders and raycast blockers
            // are excluded so a part is reported in only one list.
            Slot blockerSlot = otherComponent.GetComponentInParent<Slot>();
            bool isPlaceholder = otherComponent.m_isPlaceholder;
            bool isBlockedBySlot = blockerSlot && blockedBy.Contains(blockerSlot);
            bool isBlockedByDynamic = m_dynamicBlockedBy.Contains(otherComponent);
            if (isPlaceholder == false && isBlockedBySlot == false && isBlockedByDynamic == false)
            {
                foreach (var myCollider in m_component.m_colliders)
                {
                    float clippingLength = GetClippingLength(myCollider, otherCollider as BoxCollider);
                    // Either threshold is enough: with thresholds 0.002 and 0.005, a depth of
                    // 0.003 exceeds the first and is recorded.
                    if (clippingLength > m_component.CollisionThreshold || clippingLength > otherComponent.CollisionThreshold)
                    {
                        if (!m_dynamicComponentCollidesWith.Contains(otherComponent))
                        {
                            m_dynamicComponentCollidesWith.Add(otherComponent);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Penetration depth of the two boxes at their current world poses; the boolean result of
    /// ComputePenetration is ignored and the depth starts at 0.
    /// </summary>
    public float GetClippingLength(BoxCollider thisCollider, BoxCollider otherCollider)
    {
        float clippingLength = 0f;
        Vector3 clipPushVector;

        Vector3 pos1 = thisCollider.transform.position;
        Quaternion rot1 = thisCollider.transform.rotation;
        Vector3 pos2 = otherCollider.transform.position;
        Quaternion rot2 = otherCollider.transform.rotation;

        Physics.ComputePenetration(thisCollider, pos1, rot1, otherCollider, pos2, rot2, out clipPushVector, out clippingLength);

        return clippingLength;
    }

    /// <summary>
    /// Turns highlighting of this slot and everything blocking it on or off, then either highlights
    /// the installed part or, when the slot is empty, a temporary placeholder.
    /// </summary>
    public override void ShowBlocking(bool state)
    {
        if (state == m_showingBlocking)
        {
            // To avoid blocking propagation loops and repeated calls
            return;
        }
        m_showingBlocking = state;
        // Called for its side effect so m_dynamicBlockedBy matches the current scene before it is
        // walked.
        IsUninstallingPathBlocked();

        // A copy is iterated so the list may change while other components react to ShowBlocking.
        foreach (var collision in m_dynamicBlockedBy.ToList())
        {
            collision.ShowBlocking(state);
        }

        foreach (var collision in m_dynamicComponentCollidesWith.ToList())
        {
            collision.ShowBlocking(state);
        }

        foreach (var blocker in CurrentBlockers(false))
        {
            blocker.ShowBlocking(state);
        }
        // A real part is installed, so it is highlighted directly and no placeholder is needed.
        if (IsBlocking(null))
        {
            ComponentPC component = GetComponent();
            if (component == null)
            {
                if (!gameObject.activeInHierarchy)
                {
                    Debug.LogErrorFormat(gameObject, "Slot {0} was never initialized properly, make sure it is set to be active in the prefab", gameObject.name);
                }
                else
                {
                    Debug.LogErrorFormat(gameObject, "Slot {0} has a child that is not a ComponentPC", gameObject.name);
                }
                return;
            }
            component.ShowBlocking(state);
            return;
        }
        // Turning on for an empty slot spawns a collision-free placeholder so the required part
        // can be highlighted.
        if (state)
        {
            ComponentPC component = GetComponent();

            if (!component)
            {
                PartInstance pi = GetPlaceholderPart();
                if (pi != null)
                {
                    component = InstantiatePlaceholderPart(pi);
                    component.SetCollision(false);
                    m_spawnedPlaceholderForBlocking = true;
                }
            }

            if (component)
            {
                component.ShowBlocking(state);
            }
        }
        else
        {
            // Only the placeholder this method spawned is removed, and only if the first child is
            // still a placeholder.
            if (m_spawnedPlaceholderForBlocking)
            {
                m_spawnedPlaceholderForBlocking = false;
                ComponentPC component = transform.GetChild(0).GetComponent<ComponentPC>();
                if (component && component.m_isPlaceholder)
                {
                    GameObject.Destroy(component.gameObject);
                }
            }
            return;
        }
    }

    /// <summary>
    /// Lazy sequence of everything currently stopping this slot, checked in a fixed order; the same
    /// blocker may be yielded more than once. excludeRadiatorBlockers skips the radiator-neighbour
    /// checks, and recurseProxies false stops PCI and GPU proxy slots from recursing back into each
    /// other.
    /// </summary>
    public IEnumerable<IBlocker> CurrentBlockers(bool excludeRadiatorBlockers, bool recurseProxies = true)
    {
        for (int i = 0; i < blockedBy.Count; i++)
        {
            if (blockedBy[i] != null && blockedBy[i].IsBlocking(this))
                yield return blockedBy[i];
        }

        for (int i = 0; i < closePins.Length; i++)
        {
            if (closePins[i] != null)
            {
                if (closePins[i].IsOpen() || closePins[i].IsAnimating())
                    yield return closePins[i];
            }
        }

        foreach (var slot in fillSlots)
        {
            if (slot != null && !slot.IsBlocking(this))
                yield return slot;
        }

        // For each listed id, every PowerConnector under the case is scanned, so cost grows with
        // ids times connectors.
        if (blockedByConnectorIds != null)
        {
            foreach (var id in blockedByConnectorIds)
            {
                foreach (var pc in m_case.GetComponentsInChildren<PowerConnector>())
                {
                    if (pc.id == id && pc.IsConnected())
                        yield return pc;
                }
            }
        }
        // For a placeholder, any pipe of a real part that touches it blocks; pipes inside other
        // placeholders are skipped.
        if (m_component && m_component.m_isPlaceholder)
            foreach (var pipe in m_case.GetComponentsInChildren<WaterPipe>())
            {
                var pipeParent = pipe.GetComponentInParent<ComponentPC>();
                if (pipeParent != null && pipeParent.m_isPlaceholder)
                    continue;
                if (pipe.Touches(m_component))
                    yield return pipe;
            }
        // Pipe blockers worked out when an AIO placeholder was installed are replayed here.
        if (m_component && m_component.m_isPlaceholder && m_component.m_includesPipes)
        {
            foreach (var blocker in (m_AIOPipeBlockers))
                yield return blocker;
        }

        if (m_component && !m_component.m_isProxy && headOnlyBlockedBy != null)
        {
            foreach (var blocker in headOnlyBlockedBy)
            {
                Slot blockerSlot = blocker as Slot;
                if (blockerSlot)
                {
                    ComponentPC otherComp = blockerSlot.GetComponent();
                    if (otherComp && !otherComp.m_isProxy)
                        yield return blockerSlot;
                }
                else if (blocker)
                {
                    yield return blocker;
                }
            }
        }

        // A GPU proxy slot forwards the blockers of the motherboard GPU slot with the same order
        // number, asked not to recurse further.
        if (m_slotType == Slot.SlotType.GPU_PROXY)
        {
            if (recurseProxies)
            {
                Motherboard mb = m_case.GetMotherboard();
                if (mb)
                {
                    foreach (var gpu in mb.gpuSlots)
                    {
                        if (gpu.slotOrderNumber == slotOrderNumber)
                        {
                            foreach (var b in gpu.CurrentBlockers(excludeRadiatorBlockers, false))
                            {
                                yield return b;
                            }
                        }
                    }
                }
            }

        }

        // A PCI slot first forwards the blockers of matching GPU proxy slots, then checks covers,
        // reservoirs and card size.
        if (m_slotType == Slot.SlotType.PCI)
        {
            if (recurseProxies)
            {
                foreach (var proxy in m_case.gpuProxySlots)
                {
                    if (proxy.slotOrderNumber == slotOrderNumber)
                    {
                        foreach (var b in proxy.CurrentBlockers(excludeRadiatorBlockers, false))
                        {
                            yield return b;
                        }
                    }
                }
            }

            if (m_component)
            {
                for (int i = 0; i < m_case.pciCoverSlots.Length; i++)
                {
                    // With firstSlotOccupied 1 and a two-slot card, covers 1 and 2 are checked and
                    // each blocked one is yielded.
                    if (i >= firstSlotOccupied && i < firstSlotOccupied + m_component.numberOfSlotsOccupied && i < m_case.pciCoverSlots.Length)
                    {
                        if (m_case.pciCoverSlots[i].blocked)
                            yield return m_case.pciCoverSlots[i];
                    }
                }

                // The card length is compared against every occupied reservoir slot with a limit;
                // length 300 against a limit of 300 blocks because the test is inclusive.
                int gpuLength = (m_component.GetPartInstance().GetPart() as PartDescGPU).m_length;
                foreach (var reservoirSlot in m_case.reservoirSlots)
                {
                    if (reservoirSlot.m_restrictGPULength > 0 
                        && reservoirSlot.GetComponent()
                        && gpuLength >= reservoirSlot.m_restrictGPULength)
                    {
                        yield return reservoirSlot;
                    }
                }

                // The case itself is yielded when the card does not fit the available PCI slot
                // span.
                if (!CanInstallGPU(m_component))
                {
                    yield return m_case;
                }
            }
        }

        // The mirror check for a reservoir placeholder: any installed GPU on the motherboard at
        // least as long as the limit blocks it.
        if (m_slotType == Slot.SlotType.RESERVOIR && m_restrictGPULength > 0 && GetComponent() && GetComponent().m_isPlaceholder)
        {
            Motherboard mb = m_case.GetMotherboard();
            if (mb)
            {
                foreach (var gpuSlot in mb.gpuSlots)
                {
                    if (gpuSlot.GetComponent())
                    {
                        PartDescGPU gpuPart = gpuSlot.GetComponent().GetPartInstance().GetPart() as PartDescGPU;
                        if (gpuPart.m_length >= m_restrictGPULength)
                        {
                            yield return gpuSlot;
                        }
                    }
                }
            }
        }

        // A radiator placeholder needs its pump's motherboard slot filled, and every neighbour
        // slot it spans must be free of blockers and empty.
        if (!excludeRadiatorBlockers && radiatorSlotsWanted != null)
        {
            if (GetComponent().GetComponent<Radiator>().m_pump && !m_case.motherboardSlot.IsBlocking(null))
            {
                yield return m_case.motherboardSlot;
            }
            foreach (var slot in radiatorSlotsWanted)
            {
                // Neighbours are asked with radiator checks excluded so chained radiator slots do
                // not recurse into one another.
                foreach (var b in slot.CurrentBlockers(true))
                {
                    yield return b;
                }
                if (slot.IsBlocking(this))
                {
                    yield return slot;
                }
            }
        }
    }

    /// <summary>
    /// Decides by prototype Type whether a part can go here; it also empties the collision list
    /// first. Fans and radiators also check slot type, size flag and thickness, M.2 parts only
    /// thickness, and everything else must match partType exactly.
    /// </summary>
    public bool FitsSlot(PartDesc part)
    {
        m_dynamicComponentCollidesWith.Clear();
        m_dynamicComponentCollidesWith.TrimExcess();
        // GPU proxy slots only ever receive proxies, never a real part.
        if (m_slotType == Slot.SlotType.GPU_PROXY)
            return false;

        // A part without a prefab or without a ComponentPC on it never fits.
        GameObject prefab = PartsDatabase.GetPrefab(part);
        if (prefab == null)
        {
            return false;
        }
        ComponentPC proto = prefab.GetComponent<ComponentPC>();
        if (proto == null)
        {
            return false;
        }
        if (proto.Type == "120mm")
        {
            PartDescCooler pd = part as PartDescCooler;
            return m_slotType == Slot.SlotType.CASE_COOLER && fan120mm && pd.m_thickness <= maxPartThicknessAllowed;
        }
        else if (proto.Type == "140mm")
        {
            PartDescCooler pd = part as PartDescCooler;
            return m_slotType == Slot.SlotType.CASE_COOLER && fan140mm && pd.m_thickness <= maxPartThicknessAllowed;
        }
        else if (proto.Type == "Mixed")
        {
            PartDescCooler pd = part as PartDescCooler;
            return m_slotType == Slot.SlotType.CASE_COOLER && fanMixed && pd.m_thickness <= maxPartThicknessAllowed;
        }
        else if (proto.Type.StartsWith("Radiator"))
        {
            PartDescCooler pd = part as PartDescCooler;
            // CanInstallFanOrRadiator is given no case here, so the slot-count check runs only if
            // radiatorSlots has already been chained.
            if (m_slotType != Slot.SlotType.RADIATOR || !CanInstallFanOrRadiator(null, pd) || pd.m_thickness > maxPartThicknessAllowed)
                return false;
            // The suffix picks the size flag; a radiator type with none of these suffixes falls
            // through to the exact partType comparison.
            if (proto.Type.EndsWith("120mm"))
                return fan120mm;
            if (proto.Type.EndsWith("140mm"))
                return fan140mm;
            if (proto.Type.EndsWith("Mixed"))
                return fanMixed;
        }
        else if (proto.Type.StartsWith("M2") && partType.StartsWith("M2"))
        {
            PartDescStorage ps = (PartDescStorage)part;
            var thickFits = (ps.m_heatsinkThickness <= maxPartThicknessAllowed);
            // The error is logged only when IsElratorDLC() is true; in all cases the result is
            // just the thickness test.
            if (GameController.IsElratorDLC() && thickFits == false)
            {
                string motherboardName = "NOT FOUND";
                Motherboard motherboard = GetComponentInParent<Motherboard>();
                if (motherboard != null)
                    motherboardName = motherboard.name;
                Debug.LogErrorFormat("Slot:The M2 drive is too thick for this slot. Slot size = [{0}] on motherboard [{1}]", maxPartThicknessAllowed, motherboardName);
            }
            return thickFits;
        }
        else if (m_slotType == Slot.SlotType.STORAGE && fillSlots != null && fillSlots.Length > 0)
        {
            for (var i = 0; i < fillSlots.Length; i++)
            {
                if (!fillSlots[i].IsBlocking(this))
                {
                    return false;
                }
            }
        }

        return proto.Type == partType;
    }

    /// <summary>
    /// Whether the currently selected item can be dropped here: nothing while paused or with no
    /// selection, decorations only onto a matching part that has none yet, other parts only into an
    /// empty or placeholder slot that FitsSlot accepts, and a PCI cover never where an installed
    /// card already spans.
    /// </summary>
    public bool CanFillWithCurrentItem()
    {
        if (controller.selectedItem == null || controller.paused)
        {
            return false;
        }
        if (controller.selectedItem.GetPart().m_type == PartDesc.Type.DECORATION)
        {
            if (GetComponent() == null || GetDecoration() != null)
            {
                return false;
            }
            ComponentPC proto = PartsDatabase.GetPrefab(controller.selectedItem.GetPart()).GetComponent<ComponentPC>();
            // A decoration must share its prototype Type with the installed part.
            if (proto == null || proto.Type != GetComponent().Type)
            {
                return false;
            }
        }
        else 
        {
            if (GetComponent() && !GetComponent().m_isPlaceholder)
            {
                return false;
            }
            if (!FitsSlot(controller.selectedItem.GetPart()))
            {
                return false;
            }
        }
        // Is a PCI Slot and would overlap with a shield
        if (m_slotType == SlotType.PCI_COVER)
        {
            var parentCase = GetComponentInParent<Case>();
            var parentMb = parentCase.GetMotherboard();
            if (parentMb)
            {
                // Position of this cover in the case list, compared against the span of every
                // installed card in motherboard or case PCI slots; a card with firstSlotOccupied 2
                // spanning 2 slots rules out covers 2 and 3.
                int thisIndex = Array.IndexOf(parentCase.pciCoverSlots, this);
                foreach (var otherPci in parentMb.GetComponentsInChildren<Slot>().Concat(m_case.gpuSlots))
                {
                    if (otherPci.m_slotType != SlotType.PCI || otherPci.m_component == null || otherPci.m_component.m_isPlaceholder)
                        continue;

                    if (thisIndex >= otherPci.firstSlotOccupied && thisIndex < otherPci.firstSlotOccupied + otherPci.m_component.numberOfSlotsOccupied)
                        return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Adds a child named Proxy whose ComponentPC stands in for forComp, so this slot reads as
    /// filled by a part that lives elsewhere.
    /// </summary>
    public void SetProxy(ComponentPC forComp)
    {
        var go = new GameObject("Proxy");
        go.transform.parent = transform;
        var comp = go.AddComponent<ComponentPC>();
        comp.SetAsProxy(forComp);
    }

    /// <summary>
    /// A motherboard slot uses the first shop-available motherboard in the database (First throws
    /// when there is none); other slots build "&lt;case part id&gt;/&lt;partType&gt;". Null when
    /// there is no parent case.
    /// </summary>
    public PartInstance GetPlaceholderPart()
    {
        if (m_slotType == SlotType.MOTHERBOARD)
        {
            var part = PartsDatabase.GetAllParts().First(x => x.m_type == PartDesc.Type.MOTHERBOARD && CareerStatus.Get().IsAvailableInShop(x));
            return new PartInstance(part.m_id);
        }
        else
        {
            var compCase = GetComponentInParent<Case>();
            if (compCase)
            {
                string fullPath = compCase.GetComponent<PartInstanceContainer>().GetInstance().GetPartId() + "/" + partType;
                return new PartInstance(fullPath);
            }
        }
        return null;
    }

    /// <summary>
    /// Clears a slot after loading: parts marked to stay attached are moved or rotated to their
    /// uninstall pose and become placeholders, all others are destroyed at once.
    /// </summary>
    public void UninstallAfterLoad()
    {
        if (transform.childCount == 0)
        {
            return;
        }
        if (leaveAttachedWhenRemoved)
        {
            var item = GetComponent();
            if (m_uninstallDirection == Direction.HINGE_BACK)
            {
                item.transform.localEulerAngles = GetUninstallRotation();
            }
            else
            {
                item.transform.localPosition = GetUninstallPosition();
            }

            item.m_isPlaceholder = true;
        }
        else
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Spawns a part under this slot and places it at homePos with the slot's rotation, scale and
    /// optional flip, then runs the type-specific setup. A null part means the slot's placeholder
    /// part, and proxy parts are never spawned here.
    /// </summary>
    public ComponentPC InstantiatePart(PartInstance part, bool placeholder = false)
    {
        if (part != null && part.IsProxy())
        {
            return null;
        }

        if (part == null)
        {
            part = GetPlaceholderPart();
        }

        if (!m_case)
        {
            m_case = GetComponentInParent<Case>();
        }
        PartDesc partDesc = part.GetPart();
        GameObject instance = PartsDatabase.InstantiatePart(part, transform);
        ComponentPC comp = instance.GetComponent<ComponentPC>();
        // Decorations become the second child and do not replace the cached main component.
        if (partDesc.m_type != PartDesc.Type.DECORATION)
        {
            m_component = comp;
        }
        if ((m_slotType == Slot.SlotType.CASE_COOLER || m_slotType == Slot.SlotType.RADIATOR) && comp.Type == "140mm")
        {
            homePos = finalPosition + offsetFan140mm;
        }
        else
        {
            homePos = finalPosition;
        }
        // homePos is local to the slot, so it is converted to world space before placing the part.
        instance.transform.position = transform.TransformPoint(homePos);
        instance.transform.rotation = transform.rotation;

        // Componentwise product: local scale (2,1,1) with slot scale (1,0.5,1) gives (2,0.5,1).
        var combinedScale = instance.transform.localScale;
        combinedScale.Scale(scale);
        instance.transform.localScale = combinedScale;
        
        if (installFlipped)
        {
            // The flip is stored on the part instance, so it stays on that part after the spawn.
            part.SetFlipped(true);
        }
        // Parts whose orientation option is Z_180 or SLOT_SPECIFIC_Z_180 turn 180 degrees about
        // their local forward axis, all others about local up; m_dontFlip opts out.
        if (part.IsFlipped() && !comp.m_dontFlip)
        {
            Vector3 rotAxis;
            PartDesc.OrientationOption orientation = part.GetPart().GetOrientable();
            bool isRotOther = orientation == PartDesc.OrientationOption.Z_180 || orientation == PartDesc.OrientationOption.SLOT_SPECIFIC_Z_180;
            rotAxis = isRotOther ? Vector3.forward : Vector3.up;
            instance.transform.Rotate(rotAxis, 180, Space.Self);
        }

        if (!comp)
        {
            Debug.LogErrorFormat("No ComponentPC found in part '{0}' for a slot of type [{1}]", part.GetPartId(), this.m_slotType);
            if (GameController.IsElratorDLC())
            {
                return new ComponentPC();
            }
        }
        // The part learns its slot before the screw, standoff and PCI helpers below read
        // comp.Slot.
        comp.SetComponentSlot(this);
        comp.m_isPlaceholder = placeholder;

        // The assembly is shown only for real parts, never for placeholders.
        if (!placeholder && m_assembly)
        {
            m_assembly.SetActive(true);
        }

        HandlePSUScrews(comp);
        InstantiateStandOffs(comp);
        // A PCI card gets a proxy in each GPU proxy slot with the same order number, then claims
        // its PCI covers as blockers.
        if (m_slotType == Slot.SlotType.PCI)
        {
            foreach (var gpuProxy in m_case.gpuProxySlots)
            {
                if (gpuProxy.slotOrderNumber == this.slotOrderNumber)
                {
                    gpuProxy.SetProxy(comp);
                }
            }

            this.SetPCIBlockers(comp.numberOfSlotsOccupied);

            // GPP special connection
            if (!placeholder && m_assembly)
            {
                var pc = m_assembly.GetComponentInChildren<PowerConnector>();
                if (pc)
                {
                    var mb = m_case.GetMotherboard();

                    if (mb)
                    {
                        LocateGPPURiser(mb, pc);
                    }
                }
            }

            // Screws go onto the card directly only when the case names no screw inheritor slot.
            if (m_case && m_case.pciScrewInheritor == null)
            {
                InstantiatePCIScrews(comp, m_case);
            }
        }

        // When this slot is the screw inheritor, the PCI screws of every GPU on the motherboard
        // are moved onto this part, each nudged along its own up axis by 0.01 × 0.2 = 0.002 units.
        if (m_case && m_case.pciScrewInheritor == this)
        {
            var mb = m_case.GetMotherboard();
            if (mb)
            {
                foreach (var gpuSlot in mb.gpuSlots)
                {
                    if (gpuSlot.GetComponent())
                    {
                        InstantiatePCIScrews(gpuSlot.GetComponent(), m_case);

                        foreach (var screw in gpuSlot.GetComponent().GetScrews())
                        {
                            screw.transform.parent = comp.transform;
                            screw.transform.position += new Vector3(screw.transform.up.x, screw.transform.up.y, screw.transform.up.z) * 0.01f * 0.2f;
                        }
                    }
                }
            }
        }

        if (m_slotType == Slot.SlotType.CASE_COOLER)
        {
            var fan = instance.GetComponent<Fan>();
            if (fan)
            {
                fan.CheckFanOrientation();
            }
        }

        // Cleared here so that only HandleRadiator, for a placeholder, can set it again.
        radiatorSlotsWanted = null;

        var rad = instance.GetComponent<Radiator>();
        if (rad)
        {
            HandleRadiator(comp, rad, placeholder);
        }

        if (m_slotType == Slot.SlotType.PCI)
        {
            HandleMGPUBridge();
        }

        // A placeholder keeps its objects and colliders but is made invisible.
        if (placeholder)
        {
            foreach (var r in comp.GetComponentsInChildren<Renderer>())
            {
                r.enabled = false;
            }
        }

        // Recursive call; the decoration becomes another child of this slot.
        if(part.GetDecorationId() != null)
        {
            InstantiatePart(new PartInstance(part.GetDecorationId()));
        }

        if (placeholder && comp.m_includesPipes)
        {
            // For an AIO placeholder, collects what blocks each of its pipes, checked against this
            // part and the case's real parts and against the case's pipes that belong to other
            // parts.
            m_AIOPipeBlockers = comp.GetComponentsInChildren<WaterPipe>().SelectMany(x => x.CurrentBlockers(m_case, m_case.GetComponentsInChildren<ComponentPC>().Where(y => y == comp || !y.m_isPlaceholder),
                m_case.GetComponentsInChildren<WaterPipe>().Where(y => y.GetComponentInParent<ComponentPC>() != comp))).ToArray();
        }
        else
        {
            m_AIOPipeBlockers = null;
        }

        if(noScrewHoles)
            RemoveContainedScrews(comp);

        return comp;
    }

    /// <summary>
    /// Pairs this case GPU slot with a motherboard GPU slot and runs a cable between them. The
    /// motherboard index mirrors the case index: with three motherboard slots, case index 0 maps to
    /// 2. If the mirrored index is out of range, the last free motherboard slot is used instead.
    /// </summary>
    private void LocateGPPURiser(Motherboard mb, PowerConnector pc)
    {
        ResetGPURiserRemoteSlot();
        int gpuSlotIndex = Array.IndexOf(m_case.gpuSlots, this);
        int mbGPUIndex = mb.gpuSlots.Length - 1 - gpuSlotIndex;
        if (mbGPUIndex >= 0 && mbGPUIndex < mb.gpuSlots.Length)
        {
            m_GPURiserMBSlot = mb.gpuSlots[mbGPUIndex];
        }
        else
        {
            // try all other slots if it's not found
            var remSlots = mb.gpuSlots;
            for (int i = remSlots.Length - 1; i >= 0; i--)
            {
                var slot = remSlots[i];
                // Only a motherboard slot not already linked to another riser is taken.
                if (slot && slot.m_GPURiserMBSlot == null)
                {
                    m_GPURiserMBSlot = slot;
                    break;
                }
            }
        }
        if (m_GPURiserMBSlot != null)
        {
            m_GPURiserMBSlot.m_GPURiserMBSlot = this;
            m_spawnedConnector = GameObject.Instantiate(PartsDatabase.GetGPURiserConnectorPrefab(), m_GPURiserMBSlot.transform);
            // The connector is spawned at the motherboard slot and then moved up to that slot's
            // parent.
            m_spawnedConnector.transform.parent = m_GPURiserMBSlot.transform.parent;
            m_spawnedConnector.id = Cable.genericIds[31][gpuSlotIndex]; // GPUPowerCable (start)
            // The cable runs from the assembly's connector to the newly spawned one.
            m_case.CreateCable(PartsDatabase.GetDefaultCables(), pc, m_spawnedConnector);
        }
    }

    public ComponentPC InstantiatePlaceholderPart(PartInstance pi)
    {
        var comp = InstantiatePart(pi, true);
        return comp;
    }

    /// <summary>
    /// Only for the case's PSU screw slot: turns the part 180 degrees about its collider centre
    /// when the installed PSU is flipped, then adds a copy of the case's first screw set matching
    /// the PSU size plus the database screw set placed at the PSU's pose.
    /// </summary>
    public void HandlePSUScrews(ComponentPC comp)
    {
        var parent = GetComponentInParent<Case>();
        if (parent && parent.psuScrewSlot == this)
        {
            var psu = parent.psuSlot.GetComponent();
            if (psu)
            {
                if (psu.GetPartInstance().IsFlipped())
                {
                    comp.transform.RotateAround(comp.GetComponent<Collider>().bounds.center, psu.transform.forward, 180);
                }

                var screwType = ((PartDescPSU)psu.GetPartInstance().GetPart()).m_size;
                // Inactive sets are searched too, and the copy is activated before being attached.
                foreach (var set in parent.GetComponentsInChildren<PSUScrewSet>(true))
                {
                    if (set.m_forPSU == screwType)
                    {
                        PSUScrewSet screwCopy = GameObject.Instantiate(set, set.transform.parent);
                        screwCopy.gameObject.SetActive(true);
                        screwCopy.transform.parent = comp.transform;
                        break;
                    }
                }

                var screwSet = PartsDatabase.GetScrewSet(screwType);
                if (screwSet != null)
                {
                    PSUScrewSet psuScrews = GameObject.Instantiate(screwSet);
                    psuScrews.transform.parent = comp.transform;
                    psuScrews.transform.position = psu.transform.position;
                    psuScrews.transform.rotation = psu.transform.rotation;
                }
            }
        }
    }

    /// <summary>
    /// Adds a standoff under every screw when the part's first screw asks for one; all screws get
    /// the same standoff type.
    /// </summary>
    private void InstantiateStandOffs(ComponentPC comp)
    {
        if(disableStandOffs)
        {
            return;
        }

        var screws = comp.GetScrews();
        
        if(screws.Count > 0)
        {
            var standOffType = screws[0].m_requiresStandOff;

            if (standOffType)
            {
                var collider = standOffType.GetComponent<BoxCollider>();
                // Moves the standoff down by half its height less its centre, corrected for the
                // part's scale and the 0.2 size factor: size.y 0.01, centre 0 and scale 1 give
                // -0.001.
                Vector3 offset = new Vector3(0, -(collider.size.y / 2 - collider.center.y) / comp.transform.lossyScale.y, 0) * 0.2f;

                foreach(var screw in screws)
                {
                    Screw standoff = GameObject.Instantiate(standOffType);
                    standoff.m_isStandOff = true;
                    standoff.transform.parent = screw.transform.parent;
                    standoff.transform.localRotation = screw.transform.localRotation;
                    standoff.transform.localPosition = screw.transform.localPosition + offset;
                    standoff.transform.localScale *= 0.2f;
                }
            }
        }
    }

    /// <summary>
    /// Moves PCI screws onto a card, taking them from the case prefab's bracket templates, one per
    /// covered slot; if no screws were taken, it uses the generic set loaded from Resources
    /// instead.
    /// </summary>
    private static void InstantiatePCIScrews(ComponentPC comp, Case caseC)
    {
        // The prefab, not the live case, supplies the bracket templates, because the live covers
        // may be empty.
        var caseType = PartsDatabase.GetPrefab(caseC.GetComponent<PartInstanceContainer>().GetInstance().GetPartId()).GetComponent<Case>();

        bool foundProperScrews = true;
        // Add brackets from case onto PCI cards
        if (caseType.pciCoverSlots.Length > 0 && caseType.pciCoverSlots[0].transform.childCount > 0)
        {
            for (int i = comp.Slot.firstSlotOccupied; i < comp.Slot.firstSlotOccupied + comp.numberOfSlotsOccupied && i < caseC.pciCoverSlots.Length; i++)
            {
                // Each template bracket is cloned under the live cover, its screw moved onto the
                // card, and the clone destroyed; the loop stops at the first bracket without a
                // screw.
                var bracket = caseType.pciCoverSlots[i].transform.GetChild(0);
                var bracketCopy = GameObject.Instantiate(bracket, caseC.pciCoverSlots[i].transform);
                var screw = bracketCopy.GetComponentInChildren<Screw>();
                if (screw == null)
                {
                    DestroyImmediate(bracketCopy.gameObject);
                    break;
                }
                screw.transform.parent = comp.transform;
                DestroyImmediate(bracketCopy.gameObject);
                // From here on the generic backup below is skipped.
                foundProperScrews = false;
            }
        }

        // Backup: create generic ones if no bracket screws were taken from the case
        if (foundProperScrews)
        {
            GameObject screws = GameObject.Instantiate(Resources.Load<GameObject>("CodeReferenced/GenericPCIScrews"));
            screws.transform.parent = comp.transform;
            screws.transform.localPosition = Vector3.zero;
            screws.transform.localRotation = Quaternion.identity;
            Screw[] screwChildren = screws.GetComponentsInChildren<Screw>();
            for (int i = 0; i < comp.numberOfSlotsOccupied; i++)
            {
                // The first numberOfSlotsOccupied generic screws are kept on the card before the
                // holder is destroyed.
                screwChildren[i].transform.parent = comp.transform;
            }
            DestroyImmediate(screws);
        }
    }

    /// <summary>
    /// Replaces the cover blockers from any earlier card with the covers the new card spans, then
    /// for riser assemblies makes the motherboard slot a required fill slot.
    /// </summary>
    private void SetPCIBlockers(int numberOfSlotsOccupied)
    {
        if (m_case)
        {
            // Remove blockers added by component spawned previously (if any)
            blockedBy.RemoveAll(x => x.m_slotType == SlotType.PCI_COVER);

            // Add slots covered by new component
            int loopUntil = Math.Min(firstSlotOccupied + numberOfSlotsOccupied, m_case.pciCoverSlots.Length);
            // With firstSlotOccupied 1, three slots occupied and three covers, the upper bound is
            // min(4, 3) = 3, so covers 1 and 2 are added, and only if they hold a bracket.
            for (int i = firstSlotOccupied; i < loopUntil; i++)
            {
                if (m_case.pciCoverSlots[i].transform.childCount > 0 && !blockedBy.Contains(m_case.pciCoverSlots[i]))
                {
                    blockedBy.Add(m_case.pciCoverSlots[i]);
                }
            }
        }

        bool hadConnector = m_assembly && m_assembly.GetComponentInChildren<PowerConnector>(true);

        // ---------------------- //
        // HANDLE GPP SPECIAL CASE
        if (m_case && m_assembly && hadConnector)
        {
            var mbSlot = m_case.motherboardSlot ;
            // Added once only; as a fill slot it blocks this slot while the motherboard slot is
            // empty.
            if (!fillSlots.Contains(mbSlot))
            {
                Array.Resize(ref fillSlots, fillSlots.Length + 1);
                fillSlots[fillSlots.Length - 1] = mbSlot;
            }
        }
    }

    /// <summary>
    /// Places a radiator's pump at the motherboard's CPU cooler slot, or at the case's pipe centre
    /// when there is no motherboard. A real radiator puts proxies into the CPU cooler slot and the
    /// extra radiator slots it spans; a placeholder only records them in radiatorSlotsWanted.
    /// </summary>
    private void HandleRadiator(ComponentPC comp, Radiator radiator, bool isPlaceholder)
    {
        var slots = new List<Slot>();
        if (radiator.m_pump)
        {
            var mb = m_case.GetMotherboard();

            if (mb)
            {
                var cpcSlot = mb.cpuCoolerSlot;
                radiator.m_pump.transform.position = cpcSlot.transform.position;
                radiator.m_pump.transform.rotation = cpcSlot.transform.rotation;
                slots.Add(mb.cpuCoolerSlot);
                if (!isPlaceholder)
                    mb.cpuCoolerSlot.SetProxy(comp);
            }
            else
            {
                radiator.m_pump.transform.position = comp.GetComponentInParent<Case>().m_pipePathing.GetCentre();
            }
        }

        // Starts at 1 because radiatorSlots[0] is this slot; a three-slot radiator proxies indices
        // 1 and 2.
        for (int i = 1; i < comp.numberOfSlotsOccupied; i++)
        {
            var slot = radiatorSlots[i];
            slots.Add(slot);
            if (!isPlaceholder) slot.SetProxy(comp);
	    }
        if (isPlaceholder)
            radiatorSlotsWanted = slots.ToArray();
        radiator.PostInstall();
    }

    public void RemoveContainedScrews(ComponentPC comp)
    {
        foreach(var screw in comp.GetComponentsInChildren<Screw>())
        {
            DestroyImmediate(screw.gameObject);
        }
    }

    /// <summary>
    /// Swaps one blocker for another in blockedBy, closePins and fillSlots; headOnlyBlockedBy is
    /// not touched.
    /// </summary>
    public void ReplaceBlocker(CBlocker remove, CBlocker add)
    {
        ReplaceBlocker(blockedBy, remove, add);
        ReplaceBlocker(closePins, remove, add);
        ReplaceBlocker(fillSlots, remove, add);
    }

    private void ReplaceBlocker(List<CBlocker> list, CBlocker remove, CBlocker add)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == remove)
            {
                list[i] = add;
            }
        }
    }

    private void ReplaceBlocker<T>(T[] list, CBlocker remove, CBlocker add) where T : CBlocker
    {
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == remove)
            {

                // For the typed arrays, an add that is not a T is stored as null.
                list[i] = add as T;
            }
        }
    }

    /// <summary>
    /// When another real GPU is installed, spawns the database's chosen bridge between the two
    /// cards' bridge locators, parented to this slot's card.
    /// </summary>
    private void HandleMGPUBridge()
    {
        if (m_component)
        {
            var curGpu = FindCurrentGPU();

            if (curGpu)
            {
                MGPUBridgeLocator lowL = m_component.m_SLIBridgeConnector;
                MGPUBridgeLocator topL = curGpu.m_SLIBridgeConnector;

                if (lowL && topL)
                {
                    // After this step lowL is whichever locator lies farther along the first
                    // locator's up axis, and the bridge is anchored there.
                    if (Vector3.Dot(lowL.transform.up, (lowL.transform.position - topL.transform.position)) < 0)
                    {
                        MGPUBridgeLocator t = topL;
                        topL = lowL;
                        lowL = t;
                    }

                    var best = PartsDatabase.ChooseBridge(m_component, curGpu);

                    if (best)
                    {
                        Quaternion bridgeRot = lowL.transform.rotation;
                        // Cases with the bridge behind the GPUs turn it 180 degrees about its
                        // local Z.
                        if (m_case.m_SliBehindGpus)
                        {
                            bridgeRot *= Quaternion.Euler(0f, 0f, 180f);
                        }
                        var bridge = Instantiate(best);
                        bridge.transform.parent = m_component.transform;
                        bridge.transform.position = lowL.transform.position;
                        bridge.transform.rotation = bridgeRot;
                        bridge.SetBottomTransform(topL.transform, lowL.m_arc, m_case.m_SliBehindGpus);
                        m_component.RefreshRenderables();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first non-placeholder GPU in another GPU slot of the motherboard this slot sits
    /// on, or of the case when there is no motherboard; null when none.
    /// </summary>
    private ComponentPC FindCurrentGPU()
    {
        Slot[] slots = null;
        var motherBoard = this.GetComponentInParent<Motherboard>();
        if (motherBoard)
            slots = motherBoard.gpuSlots;
        else if (m_case)
            slots = m_case.gpuSlots;

        if (slots != null)
        {
            foreach (var slot in slots)
            {
                if (slot != this)
                {
                    if (slot.GetComponent() && !slot.GetComponent().m_isPlaceholder)
                    {
                        return slot.GetComponent();
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Empty object parented to the slot at the current home pose with the slot's rotation.
    /// </summary>
    public GameObject CreateDummyTransform(GameObject prefab)
    {
        GameObject result = new GameObject();
        result.transform.rotation = this.transform.rotation;
        result.transform.parent = this.transform;
        result.transform.position = transform.TransformPoint(homePos);
        return result;
    }

    public Vector3 GetUninstallPosition()
    {
        return GetWorldPosition(homePos, m_uninstallDirection, spawnDist);
    }

    /// <summary>
    /// Offsets the world-space basePos along the slot's own axes: UP with dist 0.12 gives the home
    /// point plus 0.12 along transform.up. HINGE_BACK and NONE leave the point unmoved.
    /// </summary>
    private Vector3 GetWorldPosition(Vector3 basePos, Direction dir, float dist)
    {
        switch (dir)
        {
            case Direction.UP:
                return transform.TransformPoint(basePos) + (transform.up) * dist;
            case Direction.DOWN:
                return transform.TransformPoint(basePos) + (transform.up) * -dist;
            case Direction.RIGHT:
                return transform.TransformPoint(basePos) + (transform.right) * dist;
            case Direction.LEFT:
                return transform.TransformPoint(basePos) + (transform.right) * -dist;
            case Direction.FORWARDS:
                return transform.TransformPoint(basePos) + (transform.forward) * dist;
            case Direction.BACK:
                return transform.TransformPoint(basePos) + (transform.forward) * -dist;
            case Direction.HINGE_BACK:
                // This is not intended to be used, but is added so that it won't leave the item in the air
                return transform.TransformPoint(basePos); 
            default: return transform.TransformPoint(basePos);
        }
    }

    /// <summary>
    /// Only hinged slots rotate, by 90 degrees about local Y; the caller applies it as local Euler
    /// angles.
    /// </summary>
    public Vector3 GetUninstallRotation()
    {
        switch (m_uninstallDirection)
        {
            case Direction.HINGE_BACK:
                return new Vector3(0f, 90f, 0f); // this will be used as a localRotation
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Unit axis used for the blocking raycast; HINGE_BACK and NONE return zero.
    /// </summary>
    public Vector3 GetUninstallDirection()
    {
        switch (m_uninstallDirection)
        {
            case Direction.UP:
                return transform.up;
            case Direction.DOWN:
                return -transform.up;
            case Direction.RIGHT:
                return transform.right;
            case Direction.LEFT:
                return -transform.right;
            case Direction.FORWARDS:
                return transform.forward;
            case Direction.BACK:
                return -transform.forward;
            default:
                return Vector3.zero;
        }
    }

    public bool RotatingInstall()
    {
        return m_uninstallDirection == Direction.HINGE_BACK;
    }

    public Vector3 GetHomePos()
    {
        return transform.TransformPoint(homePos);
    }

    /// <summary>
    /// Uses the slot origin rather than homePos, with the assembly's own direction and distance.
    /// </summary>
    public Vector3 GetAssemblyUninstallPosition()
    {
        return GetWorldPosition(Vector3.zero, m_assemblyUninstallDirection, m_assemblyUninstallDist);
    }

    /// <summary>
    /// Chains radiator slots in one pass through the case list, each one judged against the last
    /// slot added; a neighbour that appears earlier in the array than the slot it follows is
    /// missed.
    /// </summary>
    public Slot[] DeriveRadiatorSlots(Case caseC, Slot[] caseRadiatorSlots = null)
    {
        var slots = new List<Slot>();
        slots.Add(this);
        Vector3 lasCompatibleSlotPos = transform.position;

        if (caseRadiatorSlots == null)
            caseRadiatorSlots = caseC.radiatorSlots;

        foreach (var slot in caseRadiatorSlots)
        {
            if (IsSlotNear(slot, lasCompatibleSlotPos))
            {
                slots.Add(slot);
                lasCompatibleSlotPos = slot.transform.position;
            }
        }

        return slots.ToArray();
    }

    /// <summary>
    /// Only radiator slots chain neighbours; other slot types leave radiatorSlots null.
    /// </summary>
    public void RefreshRadiatorSlots()
    {
        if (m_slotType == SlotType.RADIATOR)
        {
            var prefabCase = GetComponentInParent<Case>();
            radiatorSlots = DeriveRadiatorSlots(prefabCase);
        }
    }

    /// <summary>
    /// Grows a chain of at most radiatorSlotSize nearby slots, then merges it with the existing
    /// chain without duplicates and caches the result, which may therefore hold more than
    /// radiatorSlotSize slots.
    /// </summary>
    public Slot[] GetSlotsForRadiator(int radiatorSlotSize)
    {
        List<Slot> slots = new List<Slot>();
        slots.Add(this);

        if (radiatorSlotSize > 0)
        {
            Slot[] allCaseRadiatorSlots = null;
            
            if (m_case)
            {
                allCaseRadiatorSlots = m_case.radiatorSlots;
            }
            else
            {
                var prefabCase = GetComponentInParent<Case>();

                if (prefabCase)
                {
                    allCaseRadiatorSlots = prefabCase.radiatorSlots;
                }
            }

            if(allCaseRadiatorSlots != null)
            {
                var lastValidCheckPoint = transform.position;
                int cnt = -1;
                // Passes repeat until the size is reached or a pass adds nothing, so the array
                // order of the slots does not limit the chain.
                while (cnt != slots.Count && slots.Count < radiatorSlotSize)
                {
                    cnt = slots.Count;
                    for (int i = 0; i < allCaseRadiatorSlots.Length; i++)
                    {
                        Slot slot = allCaseRadiatorSlots[i];
                        if (slot)
                        {
                            if (IsSlotNear(slot, lastValidCheckPoint) && !slots.Contains(slot))
                            {
                                slots.Add(slot);
                                lastValidCheckPoint = slot.transform.position;
                            }
                        }
                    }
                }
            }
        }
        slots.AddRange(this.radiatorSlots);
        radiatorSlots = slots.Distinct().ToArray();
        return radiatorSlots;
    }

    /// <summary>
    /// Two slots chain when their fan flags and flip match, their right axes agree (dot above
    /// 0.18), they line up within 0.002 along the other slot's up and forward axes, and their
    /// spacing along its right axis lies between 0.1 and 0.16; spacing 0.14 passes, 0.2 fails.
    /// </summary>
    bool IsSlotNear(Slot slot, Vector3 lasCompatibleSlotPos)
    {
        bool result = false;
        var posDiff = slot.transform.position - lasCompatibleSlotPos;
        float dot1 = Vector3.Dot(slot.transform.right, transform.right); // world right
        float dot2 = Mathf.Abs(Vector3.Dot(posDiff, slot.transform.up)); // slot vert
        float dot3 = Mathf.Abs(Vector3.Dot(posDiff, slot.transform.forward)); // slot hori

        if (slot.fan120mm == fan120mm && slot.fan140mm == fan140mm && slot.fanMixed == fanMixed && slot.installFlipped == installFlipped 
            && dot1 > 0.17999999f && dot2 < 0.002f && dot3 < 0.002f)
        {
            // Flipped slots chain in the opposite direction, so the spacing sign is reversed.
            float dot4 = Vector3.Dot(posDiff, slot.transform.right) * (!slot.installFlipped ? 1 : -1);
            // distance between two linked fan slots
            if (dot4 > 0.1f && dot4 < 0.16000001f)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// A card fits when the case has no PCI covers, or when it starts at index 0 or above and ends
    /// within the summed slot count; with seven covers worth one each, a three-slot card starting
    /// at 5 needs 8 and fails. Slots outside a motherboard also need every spanned cover to exist.
    /// </summary>
    internal bool CanInstallGPU(ComponentPC gpu)
    {
        bool fits = false;

        var preRendPcis = m_case.pciCoverSlots.Sum(x => x.m_pciSlotsCovered); // forced changed value from overrides
        fits = m_case.pciCoverSlots.Length == 0
            || (firstSlotOccupied >= 0 && !(firstSlotOccupied + gpu.numberOfSlotsOccupied > preRendPcis));

        // Do case-specific size checks
        if (!GetComponentInParent<Motherboard>())
        {
            fits &= CanInstallGPUInCaseSlot(gpu);
        }
        return fits;
    }

    /// <summary>
    /// Counts the covers the card can really reach: with four covers, firstSlotOccupied 2 and a
    /// three-slot card, the bound is min(5, 4) = 4, so two are covered and the card is refused.
    /// </summary>
    private bool CanInstallGPUInCaseSlot(ComponentPC gpu)
    {
	    if (m_case.pciCoverSlots.Length > 0)
        {
            var loopUntil = Math.Min(firstSlotOccupied + gpu.numberOfSlotsOccupied, m_case.pciCoverSlots.Length);
            var slotsCovered = loopUntil - firstSlotOccupied;
            var slotsNeeded = gpu.numberOfSlotsOccupied;
            return slotsCovered >= slotsNeeded;
        }
        
        return true;
    }

    /// <summary>
    /// Checks slot count, thickness and size for a fan or radiator; the count check runs only when
    /// a case is given or this slot already has a chain.
    /// </summary>
    internal bool CanInstallFanOrRadiator(Case caseC, PartDescCooler desc, Slot[] caseRadiatorSlots = null)
    {
        bool hasRadiatorSlots = radiatorSlots != null && radiatorSlots.Length > 0;

        // do radiator slot expansion checks
        if (caseC || hasRadiatorSlots)
        {
            Slot[] slots = null;
            if (hasRadiatorSlots)
            {
                slots = GetSlotsForRadiator(desc.m_slots);
            }
            else
            {
                slots = DeriveRadiatorSlots(caseC, caseRadiatorSlots);
            }
            // A radiator needing more slots than the chain offers, or fewer than minRadiatorSlots,
            // is refused.
            if (desc.m_slots > slots.Length || desc.m_slots < minRadiatorSlots)
            {
                return false;
            }
        }

        if (desc.m_thickness > maxPartThicknessAllowed)
        {
            return false;

        }

        // A size of 11 means mixed and checks fanMixed, 140 and 120 check their flags, and any
        // other size, such as 92, is compared with partType as "92mm".
        int cool_size = desc.m_size;
        bool isMixed = false;
        if (cool_size == MAGIC_MIXED_CONSTANT)
        {
            cool_size = 120;
            isMixed = true;
        }

        if (isMixed)
        {
            return fanMixed;
        }
        else if (cool_size == 140)
        {
            return fan140mm;
        }
        else if (cool_size == 120)
        {
            return fan120mm;
        }
        else
        {
            return partType == cool_size + "mm";
        }
    }

    /// <summary>
    /// A null description is refused; otherwise the height limit applies as described on
    /// m_reservoirMaxHeight.
    /// </summary>
    internal bool CanInstallReservoir(PartDescReservoir reservoirDesc)
    {
        if(reservoirDesc != null)
        {
            if(m_reservoirMaxHeight <= 0f || reservoirDesc.m_height <= m_reservoirMaxHeight)
            {
                return true;
            }
        }

        return false;
    }
}
