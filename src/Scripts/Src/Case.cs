/*
 * Manages a PC case in the scene. It finds and caches the slots, LEDs, dust volumes, outlines and
 * power connectors beneath it, switches components on and off, creates and removes cables, and
 * decides whether a part fits. Awake collects cables and connectors, then calls RefreshSlots,
 * which fills the slot caches; before that, each slot property searches the hierarchy on every
 * read. PowerOn checks the power button, PSU and bench, then PowerComponents follows cables
 * outward from the PSU; PowerOff switches every component off. Part changes pass through
 * OnChangePart, which may stop the computer, and then UpdateGameStatus, which updates the water
 * loops and notifies the parent workstation and bench slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using I2.Loc;
using PCBS;

/// <summary>
/// Derives from CBlocker, but IsBlocking always returns false, and ShowBlocking only drives the
/// case outline.
/// </summary>
public class Case : CBlocker {
    /// <summary>
    /// Cable components under the case, captured when InitializeCableLists last ran. CreateCable
    /// and IsCableAvailableBetween search this list only when the case is not inside a WorkStation.
    /// </summary>
    [HideInInspector]
    public List<Cable> cablesInThisCase;
    /// <summary>
    /// Read by GetCableFromStart and EnableAllCableColliders. This class never adds entries to it.
    /// </summary>
    [HideInInspector]
    public List<CableInstance> currentCables = new List<CableInstance>();
    /// <summary>
    /// Power connectors under the case, captured with cablesInThisCase.
    /// EnableAllPowerConnectorColliders walks this list, so it can miss connectors added after the
    /// last InitializeCableLists call.
    /// </summary>
    [HideInInspector]
    public List<PowerConnector> cablePointsInThisCase;

    /// <summary>
    /// The first active slot of each type that RefreshSlots finds, or null when the case has none.
    /// </summary>
    [HideInInspector]
    public Slot motherboardSlot, psuSlot;

    /// <summary>
    /// Save data for this build. GetCompatiblity reads its part IDs for messages, and OnChangePart
    /// flags cooler swaps on it.
    /// </summary>
    [HideInInspector]
    public ComputerSave m_computer;
    /// <summary>
    /// Fetched in Awake. Update does nothing while it is null.
    /// </summary>
    private GameController ctrl;
    public BoxCollider col;

    public Transform slotsHolder;

    /// <summary>
    /// Flat pairs read by RenamePowerConnectorID: each even entry is an ID to match, and the entry
    /// after it is the replacement.
    /// </summary>
    public string[] m_powerConnectorRename;
    /// <summary>
    /// When the inspector leaves this unset, RefreshSlots points it at psuSlot, so
    /// EnableSlotCollider still has a slot to toggle.
    /// </summary>
    public Slot psuScrewSlot;
    public Slot pciScrewInheritor;

    /// <summary>
    /// While false, the slot properties search the hierarchy live. While true, they return the
    /// cached arrays themselves, so writing into a returned array changes the cache.
    /// </summary>
    private bool m_generatedCaches = false;
    private Slot[] m_pciCoverCache = new Slot[0];
    private Slot[] m_miscSlotsCache = new Slot[0];
    private Slot[] m_storageSlotsCache = new Slot[0];
    private Slot[] m_optionalSlotsCache = new Slot[0];
    private Slot[] m_caseFanSlotsCache = new Slot[0];
    private Slot[] m_radiatorSlotsCache = new Slot[0];
    private Slot[] m_gpuProxySlotsCache = new Slot[0];
    private Slot[] m_reservoirSlotsCache = new Slot[0];
    private Slot[] m_gpuSlots = new Slot[0];
    private LightProbeProxyVolume m_lightProbeVolume = null;
    private DustVolume[] m_dustVolumesCache = new DustVolume[0];

    /// <summary>
    /// LEDs switched by PowerOn and PowerOff. RefreshSlots rebuilds the array, and RebuildLEDs
    /// refills entries whose objects were destroyed.
    /// </summary>
    public LED[] m_leds;

    public bool m_disallowMotherboardGPUSlots = false;

    /// <summary>
    /// Child PipePathing found in Awake, or null if the case has none.
    /// </summary>
    [HideInInspector]
    public PipePathing m_pipePathing;

    /// <summary>
    /// The first power connector under the case with ID "MAINS". AttachedToMains treats a missing
    /// one as connected.
    /// </summary>
    private PowerConnector m_mains = null;

    public float m_deskCableRigidity = 0.5f;
    /// <summary>
    /// Outline components added by AddCaseRenderersOutline, together with the last state SetOutline
    /// applied, so repeated calls with the same state return early.
    /// </summary>
    private List<cakeslice.CustomOutline> m_caseOutline = new List<cakeslice.CustomOutline> ();
    private bool m_outlined = false;
    private int m_outlineColour = 0;

    /// <summary>
    /// m_pcVisible and m_disabledRenderers are shared by SetPCVisible and SetPCInternalsVisible.
    /// Only renderers that one of them switched off are recorded, and only those are switched back
    /// on.
    /// </summary>
    private bool m_pcVisible = true;
    private List<Renderer> m_disabledRenderers = new List<Renderer>();

    /// <summary>
    /// Every slot property below follows the same pattern: live lookup through GetSlotsOfType
    /// before the caches are built, and the cached array afterwards.
    /// </summary>
    public Slot[] pciCoverSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType (Slot.SlotType.PCI_COVER).ToArray ();
            } else {
                return m_pciCoverCache;
            }
        }
    }

    public Slot[] miscSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.CASE_PART_REQUIRED).ToArray();
            } else {
                return m_miscSlotsCache;
            }
        }
    }

    public Slot[] storageSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType (Slot.SlotType.STORAGE).ToArray ();
            } else {
                return m_storageSlotsCache;
            }
        }
    }

    public Slot[] caseFanSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType (Slot.SlotType.CASE_COOLER).ToArray ();
            } else {
                return m_caseFanSlotsCache;
            }
        }
    }

    public Slot[] optionalSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.CASE_PART_OPTIONAL).ToArray();
            } else {
                return m_optionalSlotsCache;
            }
        }
    }

    public Slot[] radiatorSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.RADIATOR).ToArray();
            } else {
                return m_radiatorSlotsCache;
            }
        }
    }
    
    public Slot[] gpuProxySlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.GPU_PROXY).ToArray();
            } else {
                return m_gpuProxySlotsCache;
            }
        }
    }
    
    public Slot[] reservoirSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.RESERVOIR).ToArray();
            } else {
                return m_reservoirSlotsCache;
            }
        }
    }

    public Slot[] gpuSlots {
        get {
            if (m_generatedCaches == false) {
                return GetSlotsOfType(Slot.SlotType.PCI).ToArray();
            } else {
                return m_gpuSlots;
            }
        }
    }

    /// <summary>
    /// Before the caches exist, this returns the active DustVolume components anywhere under the
    /// case, with no slot filtering.
    /// </summary>
    public DustVolume[] dustVolumes {
        get {
            if (m_generatedCaches == false) {
                return GetComponentsInChildren<DustVolume> ();
            } else {
                return m_dustVolumesCache;
            }
        }
    }

    /// <summary>
    /// Added as a new component in Awake. UpdateGameStatus refreshes it, and PowerOn refuses to
    /// start while it is animating.
    /// </summary>
    public WaterLoopController m_loops { get; private set; }

    /// <summary>
    /// Set only by InitOpenBenchValue, from the case's part description. An open bench lets PowerOn
    /// skip the power-button check.
    /// </summary>
    private bool m_isOpenBench = false;

    public bool m_SliBehindGpus = true;

    public bool IsOpenBench()
    {
        return m_isOpenBench;
    }

    // Gets any components that are colliding with each other
    public List<Slot> GetComponentsColliding()
    {
        // Searches every Slot at any depth, including slots nested inside installed components,
        // and keeps the ones whose component reports a collision.
        var colliding = new List<Slot>();

        Slot[] components = this.GetComponentsInChildren<Slot>();

        foreach(var c in components)
        {
            if(c.componentCollides)
            {
                colliding.Add(c);
            }
        }

        return colliding;
    }

    // Gets wheter there are any components that are still colliding
    public bool HasComponentsColliding
    {
        // Same search as GetComponentsColliding, but returns as soon as one collision is found,
        // without building a list.
        get
        {
            Slot[] components = this.GetComponentsInChildren<Slot>();

            foreach (var c in components)
            {
                if (c.componentCollides)
                {
                    return true;
                }
            }

            return false;
        }
    }


    //Awake code
    void Awake () {
        // ctrl must be set before Update runs. RefreshSlots runs last, so the caches, LEDs,
        // outlines and mains connector are in place before Start calls AddDust.
        ctrl = GameController.Get ();
        col = GetComponent<BoxCollider> ();
        InitializeCableLists ();
        m_loops = gameObject.AddComponent<WaterLoopController>();
        m_pipePathing = GetComponentInChildren<PipePathing>();
        RefreshSlots();
    }

    /// <summary>
    /// Rebuilds every cached lookup from the current active hierarchy. Call it again after slots
    /// are added, removed or activated, because the properties keep returning the old arrays until
    /// then.
    /// </summary>
    public void RefreshSlots()
    {
        var mobo = GetSlotsOfType(Slot.SlotType.MOTHERBOARD);
        motherboardSlot = (mobo != null && mobo.Count > 0) ? mobo[0] : null;

        var psu = GetSlotsOfType(Slot.SlotType.PSU);
        psuSlot = (psu != null && psu.Count > 0) ? psu[0] : null;

        if ( psuScrewSlot == null )
        {
            psuScrewSlot = psuSlot;
        }

        // Clearing the flag first makes each property below do a live search, rather than return
        // the stale cache it is about to replace.
        m_generatedCaches = false;

        m_pciCoverCache = pciCoverSlots;
        m_miscSlotsCache = miscSlots;
        m_storageSlotsCache = storageSlots;
        m_optionalSlotsCache = optionalSlots;
        m_caseFanSlotsCache = caseFanSlots;
        m_radiatorSlotsCache = radiatorSlots;
        m_dustVolumesCache = dustVolumes;
        m_gpuProxySlotsCache = gpuProxySlots;
        m_reservoirSlotsCache = reservoirSlots;
        m_gpuSlots = gpuSlots;

        m_generatedCaches = true;

        // LEDs are collected only after the caches are built, and the outline list is rebuilt
        // after that.
        m_leds = GetLEDsInCaseParts();

        m_caseOutline.Clear ();

        AddCaseRenderersOutline (transform);


        // Stops at the first connector with ID "MAINS". If none exists, m_mains keeps whatever
        // value it already had.
        PowerConnector[] connectors = GetComponentsInChildren<PowerConnector>();

        foreach (PowerConnector connector in connectors)
        {
            if (connector.id == "MAINS")
            {
                m_mains = connector;
                break;
            }
        }

        // Radiator slots refresh their own state only after the new radiator cache has been
        // assigned.
        for( int i = 0; i < m_radiatorSlotsCache.Length; i++ )
        {
            m_radiatorSlotsCache[i].RefreshRadiatorSlots();
        }

    }

    /// <summary>
    /// Combines the LEDs on the case object itself with the LEDs on child components whose UIName
    /// is not Generic. Contains prevents the same LED from being added twice.
    /// </summary>
    private LED[] GetLEDsInCaseParts()
    {
        List<LED> caseLEDs = new List<LED>();
        caseLEDs.AddRange(GetComponents<LED>());

        ComponentPC[] leds = GetComponentsInChildren<ComponentPC>().Where(x => x.GetComponent<LED>() != null).ToArray();

        foreach (var led in leds)
        {
            if (led.UIName != CasePartName.Generic)
            {
                caseLEDs.AddRange(led.GetComponents<LED>().Where(x => !caseLEDs.Contains(x)));
            }
        }

        return caseLEDs.ToArray();
    }

    void Start () {
        // Registers the case object itself with the first dust volume that accepts it, then reads
        // the open-bench flag.
        AddDust (gameObject);
        Init();
    }

    public void Init()
    {
        InitOpenBenchValue();
    }

    private void InitOpenBenchValue()
    {
        // Leaves m_isOpenBench unchanged unless the case has a part instance whose part is a
        // PartDescCase.
        PartInstanceContainer partInstanceContainer = GetComponent<PartInstanceContainer>();
        if (partInstanceContainer != null && partInstanceContainer.GetInstance() != null)
        {
             PartDescCase partDescCase = partInstanceContainer.GetInstance().GetPart() as PartDescCase;
                if (partDescCase != null)
             {
                 m_isOpenBench = partDescCase.m_isOpenBench;
             }
        }
     }

    public void InitializeCableLists () {
        // Each call takes new snapshots, including inactive-state filtering by
        // GetComponentsInChildren. Existing references to the old lists are not updated.
        cablesInThisCase = new List<Cable> (GetComponentsInChildren<Cable> ());
        cablePointsInThisCase = new List<PowerConnector> (GetComponentsInChildren<PowerConnector> ());
    }

    /// <summary>
    /// Storage slots are sorted by slotOrderNumber, so storage index 0 is the lowest-numbered bay.
    /// Every other type keeps hierarchy order.
    /// </summary>
    List<Slot> GetSlotsOfType (Slot.SlotType type) {
        List<Slot> slots = new List<Slot>();

        CollectSlots(transform, type, slots);

        if ( type == Slot.SlotType.STORAGE )
        {
            return slots.OrderBy(slot => slot.slotOrderNumber).ToList();
        }

        return slots;
    }

    /// <summary>
    /// Depth-first search over the children of obj. A matching slot is added before the search
    /// descends, so parents come before their nested slots.
    /// </summary>
    void CollectSlots(Transform obj, Slot.SlotType type, List<Slot> slots)
    {
        for (int i = 0; i < obj.childCount; i++)
        {
            var slot = obj.GetChild(i).GetComponent<Slot>();

            // An inactive child is skipped together with its whole subtree, so slots on disabled
            // parts never appear in any cache.
            if (!obj.GetChild(i).gameObject.activeSelf)
            {
                continue;
            }

            if (slot)
            {
                if (slot.m_slotType == type)
                {
                    slots.Add(slot);
                }

                // The search continues below case-part slots only. Slots of any other type end the
                // descent, which keeps, for example, motherboard sub-slots out of the case lists.
                if (slot.m_slotType != Slot.SlotType.CASE_PART_OPTIONAL &&
                    slot.m_slotType != Slot.SlotType.CASE_PART_REQUIRED)
                {
                    continue;
                }
            }


            CollectSlots(obj.GetChild(i), type, slots);
        }
    }
    /// <summary>
    /// Adds a disabled CustomOutline to each MeshRenderer child, except those tagged "Do Not
    /// Outline", and records it for SetOutline.
    /// </summary>
    void AddCaseRenderersOutline(Transform obj)
    {
        for (int i = 0; i < obj.childCount; i++)
        {
            var mr = obj.GetChild(i).GetComponent<MeshRenderer>();

            if (mr)
            {
                if (mr.tag == "Do Not Outline")
                    continue;

                cakeslice.CustomOutline c = obj.GetChild(i).gameObject.AddComponent<cakeslice.CustomOutline>();
                c.enabled = false;
                m_caseOutline.Add(c);
            }

            // This tests obj, the current parent, rather than the child. When obj carries a Slot,
            // none of its children are searched further, so only the first level under a slot
            // object gets outlines.
            if ( obj.GetComponent<Slot>() == null )
            {
                AddCaseRenderersOutline(obj.GetChild(i));
            }
        }
    }

    void Update () {
        // Fails if no gamecontroller exists e.g. when running on workshop store scene
        if (ctrl == null) 
            return;

        // While the player works on the computer, the case's box collider is off so it cannot
        // catch interaction. In the walking state it comes back on, unless this case is the one
        // being carried.
        if (ctrl.GetCurrentGameState () == GameState.WorkingOnComputerState) {
            if (col.enabled) {
                col.enabled = false;
            }
        } else if (ctrl.GetCurrentGameState () == GameState.WalkingState) {
            if (WorkshopController.Get ().GetCarriedCase () != this) {
                col.enabled = true;
            }

        }
    }

    public Vector3 GetCarryOffset () {
        // The offset moves down by a fifth of the collider height plus 0.2, and forward by 0.2.
        // For example, a height of 1.0 gives (0, -0.4, 0.2).
        return new Vector3 (0, -(col.size.y * 0.2f) - 0.2f, 0.2f);
    }

    public void UpdateGameStatus () {
        // The loops are updated first, so the workstation and bench slot notified next see the
        // current loop state. The bench slot is only flagged and does not recompute here.
        m_loops.UpdateLoops ();

        WorkStation ws = GetComponentInParent<WorkStation> ();
        if (ws) {
            ws.OnConfigChange ();
        }

        BenchSlot bs = GetComponentInParent<BenchSlot> ();
        if (bs) {
            bs.updateStatus = true;
        }
    }

    public Motherboard GetMotherboard () {
        // Retries the lookup when no motherboard slot was cached. A slot holding a placeholder
        // component counts as having no motherboard.
        if (!motherboardSlot) {
            //Took this out of the if statement because the list is a refernec eand will always exist but migth be empty
            List<Slot> mobo = GetSlotsOfType(Slot.SlotType.MOTHERBOARD); 
            motherboardSlot = mobo.Count > 0 ? mobo [0] : null;
        }
        ComponentPC comp = motherboardSlot.GetComponent ();
        if (comp && !comp.m_isPlaceholder) {
            return comp.GetComponent<Motherboard> ();
        }
        return null;
    }

    public bool IsRunning () {
        // False when there is no motherboard or the motherboard reports that it is not running.
        Motherboard m = GetMotherboard ();
        return m && m.GetComputerRunning ();
    }

    public override void ShowBlocking (bool blocking) {
        // Blocking highlights reuse the normal outline path with the BLOCKING colour.
        SetOutline (blocking, cakeslice.CustomOutline.BLOCKING);
    }

    public void SetOutline (bool outline, int colour)
    {
        // Returns early only when both the on/off state and the colour match the last call. A
        // colour change alone still reapplies the outlines.
        if(outline == m_outlined && m_outlineColour == colour)
        {
            return;
        }

        m_outlined = outline;
        m_outlineColour = colour;

        foreach(var caseOutline in m_caseOutline)
        {
            if(caseOutline)
            {
                caseOutline.enabled = outline;
                caseOutline.color = colour;
            }

        }

        Slot[] slots = GetComponentsInChildren<Slot>();

        foreach( var slot in slots)
        {
            // Outlines inside slots are enabled only for misc (required case part) slots. Every
            // other slot's outlines are switched off but still take the new colour.
            bool outlineSlot = outline && miscSlots.Contains(slot);

            var outlines = slot.GetComponentsInChildren<cakeslice.CustomOutline>();

            foreach( var outl in outlines )
            {
                outl.enabled = outlineSlot;
                outl.color = colour;
            }
        }
    }

    public void OnChangePart (GameObject obj) {
        // Cables that can be changed while running leave the computer on
        Plug plug = (obj != null) ? obj.GetComponent<Plug>() : null;
        // A plug's cable that can change while running returns before any shutdown, so
        // hot-swappable cables leave the PC on.
        CableInstance cable = (plug != null) ? plug.m_cable.GetComponent<CableInstance>() : null;

        if (cable != null && cable.CanChangeWhileRunning())
        { return; }

        // Requires obj to have a parent transform. Only a slot directly above obj is checked.
        Slot slot = (obj != null) ? obj.transform.parent.GetComponent<Slot>() : null;
        if( slot != null && slot.m_slotType.CanChangeWhileRunning())
        {
            // see if it has any leds we include in the config
            if (!obj.GetComponentsInChildren<LED>().Any(x => x.IncludeInConfig()))
                return;
        }

        //Otherwise shut the PC off and then go ahead and change the part out
        Motherboard mb = GetMotherboard ();
        // Beyond this point the computer is switched off before the bench status and game status
        // are updated.
        if (mb && mb.GetComputerRunning ()) {
            mb.TurnOff ();
        }

        // Plugging or unplugging a cable whose end is MAINS does not reset the bench status.
        if ( cable == null || cable.m_end.id != "MAINS" )
        {
            BenchSlot bs = GetComponentInParent<BenchSlot>();
            if (bs)
            {
                bs.m_status.OnChangePart();

            }
        }

        PartDesc part = null;
        if ( obj != null && obj.GetComponent<PartInstanceContainer>() != null && obj.GetComponent<PartInstanceContainer>().GetInstance() != null)
        {
            part = obj.GetComponent<PartInstanceContainer>().GetInstance().GetPart();
        }

        if (part != null )
        {
            // Only air and liquid coolers set the player-changed flag. Other parts leave it
            // unchanged.
            if ( part.m_type == PartDesc.Type.AIR_COOLER || part.m_type == PartDesc.Type.LIQUID_COOLER )
            {
                m_computer.cpuCoolerChangedByPlayer = true;
            }
        }


        // Always reached on the non-returning paths, so loops, workstation and bench are updated
        // after every shutdown-triggering change.
        UpdateGameStatus();


    }

    public CableInstance CreateCable (IEnumerable<Cable> cables, IEnumerable<PowerConnector> connectors, PartDesc cableType, string origin, string end) {
        // Find the right point type
        foreach( Cable cable in cables)
        {
            // The first cable listing origin among its origin points and end among its end points
            // wins. The two list indices select the route passed to CreateCableInstance. Returns
            // null when no cable matches.
            int src = cable.GetOriginPoints().IndexOf(origin);

            if(src != -1)
            {
                int dst = cable.GetEndPoints().IndexOf(end);

                if(dst != -1)
                {
                    return cable.CreateCableInstance(cableType, this, connectors, src, dst);
                }
            }
        }

        return null;
    }

    public CableInstance GetCableFromStart(PowerConnector c)
    {
        // Remote connectors stand in for their real connector, so the search compares against the
        // connector that cables actually attach to. Returns the first cable with either end on it.
        if(c.remoteConnector != null)
        {
            c = c.remoteConnector;
        }

        foreach(CableInstance CI in currentCables)
        {
            if(CI.m_start == c || CI.m_end == c)
            {
                return CI;
            }
        }

        return null;
    }

    // Find a component from a part instance
    public ComponentPC GetComponent (PartInstance pi) {
        // Several components can share a part instance, so proxy copies are skipped and the first
        // non-proxy match is returned.
        ComponentPC[] components = GetComponentsInChildren<ComponentPC>();
        for (int i = 0; i < components.Length; i++) {
            if (pi == components [i].GetPartInstance()) {
                if (components [i].m_isProxy == false)
                {
                    return components[i];
                }
            }
        }
        return null;
    }

    public bool PowerOn()
    {
        // Refuses while the loops animate, then checks the power button (skipped on an open
        // bench), then the PSU. Any failure returns false with nothing powered.
        if (m_loops.IsAnimating())
            return false;

        // The power button needs to be both attached to a power connector and turned on
        PowerButton pb = GetComponentInChildren<PowerButton>();
        if (!IsOpenBench() &&  (!pb || !pb.IsConnected()))
        { return false; }

        // Requires psuSlot to be set. The first ComponentPC under it is taken as the power supply.
        ComponentPC power = psuSlot.GetComponentInChildren<ComponentPC>();
        //Don't turn on If there is no PSU Power
        if (!power || power.GetPartInstance().IsBroken())
            return false;

        // With no bench slot above the case, success stays true. A workbench needs mains, other
        // bench types other than shop computers always fail.
        BenchSlot bs = GetComponentInParent<BenchSlot>();
        bool success = true;
        if (bs)
        {
            switch (bs.m_type)
            {
                case BenchSlot.Type.WORKBENCH:
                    if (m_mains)
                    {
                        // When the case has its own mains connector, both the PSU and the case
                        // mains must be connected, though the AutoConnect upgrade can substitute
                        // for the case mains. Without a case mains, the upgrade alone is enough.
                        success = power.AttachedToMains() && (AttachedToMains() || CareerStatus.Get().IsUpgradeActive("AutoConnect"));
                    }
                    else
                    {
                        success = power.AttachedToMains() || CareerStatus.Get().IsUpgradeActive("AutoConnect");
                    }
                    break;
                case BenchSlot.Type.SHOP_COMPUTER: success = true; break;
                default: success = false; break;
            }
        }

        // The order matters: PSU and cable-connected parts first, then LEDs, then reservoirs,
        // which start only if the cable walk powered them, then GPUs.
        if (success)
        {
            power.SetPowered(true);
            PowerComponents(power);

            foreach (var led in m_leds)
            {
                if (led) led.SetOn(true);
            }


            Slot[] reservoirMounts = reservoirSlots;

            for (int i = 0; i < reservoirMounts.Length; i++)
            {
                ComponentPC comp = reservoirMounts[i].GetComponent();
                if (comp && comp.m_loop != null && comp.IsPowered())
                {
                    comp.m_loop.TurnOn();
                }
            }

            // GPUs in PCI slots are powered whenever they report a connection, even if the cable
            // walk did not reach them.
            Slot[] GPUslots = gpuSlots;
            for (int i = 0; i < GPUslots.Length; i++)
            {
                ComponentPC comp = GPUslots[i].GetComponent();
                if (comp && comp.IsConnected())
                {
                    comp.SetPowered(true);
                }
            }

            // Auto-connect cables are created only after the power pass, so they were not part of
            // the cable walk above.
            AutoConnect(true);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A case with no MAINS connector counts as attached.
    /// </summary>
    private bool AttachedToMains()
    {
        return (m_mains == null || m_mains.IsConnected());
    }

    /// <summary>
    /// Breadth-first walk from the PSU. Each connected connector follows its first matching cable
    /// to the component at the far end, powers that component, and queues it for the next round.
    /// </summary>
    public void PowerComponents (ComponentPC psu) {
        // set power on for psu
        psu.SetPowered (true);

        // Find all the cables in this case
        List<CableInstance> cables = GetComponentsInChildren<CableInstance> ().ToList ();

        // Start with the psu as the first component to turn the power on
        List<ComponentPC> queue = new List<ComponentPC> ();
        // Snapshots every CableInstance under the case. Cables outside the case are never
        // followed.
        queue.Add (psu);

        // Search all connected power connectors recursively until they have all been turned on
        while (queue.Count > 0) {
            List<ComponentPC> nextQueue = new List<ComponentPC> ();

            foreach (ComponentPC comp in queue) {
                // Only connected connectors are followed. A component reached by two cables is
                // queued twice, but each cable is used once.
                foreach (PowerConnector pc in comp.powerConnectors) {
                    if (pc.IsConnected ()) {
                        CableInstance cable = null;
                        PowerConnector endPoint = null;

                        foreach (CableInstance c in cables) {
                            if (c.m_start == pc) {
                                cable = c;
                                endPoint = c.m_end;
                                break;
                            } else if (c.m_end == pc) {
                                cable = c;
                                endPoint = c.m_start;
                                break;
                            }
                        }


                        if (cable != null) {
                            ComponentPC nextComponent = endPoint.gameObject.GetComponentInParent<ComponentPC> ();
                            if (nextComponent != null) {
                                nextComponent.SetPowered (true);
                                nextQueue.Add (nextComponent);
                            }
                            // Removing the used cable stops the walk from crossing back to the
                            // component it came from, so the loop ends once no new cables are
                            // found.
                            cables.Remove (cable);
                        }
                    }
                }
            }

            queue = nextQueue;
        }

        // Pipe connector LEDs light after all components are powered.
        PowerPipeConnectors(true);
    }

    public void PowerOff()
    {
        // turn all the components off
        ComponentPC[] comps = GetComponentsInChildren<ComponentPC>();

        // Turns off every component under the case, not only the ones PowerComponents reached.
        foreach (ComponentPC comp in comps)
        {
            comp.SetPowered(false);
        }

        foreach (var led in m_leds)
        {
            if (led) led.SetOn(false);
        }

        Slot[] reservoirMounts = reservoirSlots;

        for (int i = 0; i < reservoirMounts.Length; i++)
        {
            ComponentPC comp = reservoirMounts[i].GetComponent();
            if (comp && comp.m_loop != null)
            {
                comp.m_loop.TurnOff();
            }
        }

        Slot[] GPUslots = gpuSlots;
        for ( int i = 0; i < GPUslots.Length; i++)
        {
            ComponentPC comp = GPUslots[i].GetComponent();
            if (comp && comp.IsConnected() )
            {
                comp.SetPowered(false);
            }
        }

        PowerPipeConnectors(false);

        AutoConnect(false);
    }

    private void PowerPipeConnectors(bool on)
    {
        // Finds pipe connectors that have LEDs on the same object and switches each of those LEDs
        // to match on.
        PipeConnectorDesc[] connectors = GetComponentsInChildren<PipeConnectorDesc>().Where(x => x != null && x.GetComponents<LED>() != null).ToArray();

        for (int i = 0; i < connectors.Length; i++)
        {
            LED[] leds = connectors[i].GetComponents<LED>();
            for (int j = 0; j < leds.Length; j++)
            {
                if (leds[j])
                {
                    if (on)
                    {
                        leds[j].TurnLEDOn();
                    }
                    else
                    {
                        leds[j].TurnLEDOff();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only turns off a computer that is running. Used when the case is picked up.
    /// </summary>
    void StopComputer () {
        Motherboard m = GetMotherboard ();
        if (m && m.GetComputerRunning ()) {
            m.TurnOff ();
        }
    }

    public PowerConnector FindEndConnector (Cable cable) {
        // Returns the first free connector whose ID is among the cable's end points, or null.
        PowerConnector[] connectors = GetComponentsInChildren<PowerConnector> ();

        foreach (PowerConnector c in connectors) {
            if (!c.IsConnected () && cable.GetEndPoints ().Contains (c.id)) {
                return c;
            }
        }
        return null;
    }

    public void ConnectCables (PartDesc cableType, IEnumerable<PowerConnector> from) {
        // For each free connector in from, links it to the first free connector in the case that
        // it can connect to. Connectors already connected on either side are skipped.
        IEnumerable<PowerConnector> connectors = GetComponentsInChildren<PowerConnector> ();
        foreach (PowerConnector a in from) {
            if (a.IsConnected ()) {
                continue;
            }
            foreach (PowerConnector b in connectors) {
                if (b.IsConnected ()) {
                    continue;
                }
                if (a.CanConnectTo (b)) {
                    // The case-side connector is passed as start. CreateCable swaps the ends
                    // itself when start turns out to be the end connector.
                    CreateCable (cableType, b, a);
                    break;
                }
            }
        }
    }

    public bool CreateCable(PartDesc cableType, PowerConnector start, PowerConnector end)
    {
        // Make sure start is the male connector and end is the female
        if (start.IsEnd() && !end.IsEnd())
        {
            // Normalises the order so that start is never the end connector while end is not.
            return CreateCable(cableType, end, start);
        }

        // If it's a remote connector, default to the actual connector for cable search
        if (start.remoteConnector)
        {
            // Cable routes are defined on the real connectors, so remote connectors are replaced
            // before the IDs are looked up.
            start = start.remoteConnector;
        }
        if (end.remoteConnector)
        {
            end = end.remoteConnector;
        }
            
        // try to find a compatible path from the start to the end on each cable in this case
        IEnumerable<Cable> cables = cablesInThisCase;
        IEnumerable<PowerConnector> cablePoints = cablePointsInThisCase;

        // Inside a workstation, routes and connectors come from the whole workstation, so cables
        // can reach connectors outside this case.
        WorkStation ws = GetComponentInParent<WorkStation>();
        if (ws)
        {
            cables = ws.GetComponentsInChildren<Cable>();
            cablePoints = ws.GetComponentsInChildren<PowerConnector>();
        }

        foreach (Cable cable in cables)
        {
            // The first cable with start.id among its origins and end.id among its ends creates
            // the instance. Game status updates once, on success.
            int src = cable.GetOriginPoints().IndexOf(start.id);

            if (src != -1)
            {
                int dst = cable.GetEndPoints().IndexOf(end.id);

                if (dst != -1)
                {
                    cable.CreateCableInstance(cableType, this, cablePoints, src, dst);
                    UpdateGameStatus();
                    return true;
                }
            }
        }

        // If we failed, attempt to find a superimposed connection (for missing fan headers)
        if (start._superimposedConnectors != null)
        {
            // Falls back to connectors superimposed on start and uses the first one
            // PowerConnector.CanCable accepts. The cable is then created from that connector's ID
            // to end.
            for (int i = 0; i < start._superimposedConnectors.Length; i++)
            {
                if (PowerConnector.CanCable(cables, start._superimposedConnectors[i], end))
                {
                    CreateCable(cables, cablePoints, cableType, start._superimposedConnectors[i].id, end.id);
                    UpdateGameStatus();
                    return true;
                }
            }
        }

        // Logs a warning and returns false when neither the direct route nor a superimposed route
        // exists.
        Debug.LogWarningFormat("There is no cable between points {0} and {1}", start.id, end.id);
        return false;
    }

    public bool IsCableAvailableBetween(PowerConnector a, PowerConnector b)
    {
        // Uses the same list, or workstation-wide search, as CreateCable, but only checks IDs, so
        // remote and superimposed connectors are not considered.
        IEnumerable<Cable> cables = cablesInThisCase;

        WorkStation ws = GetComponentInParent<WorkStation>();
        if (ws)
        {
            cables = ws.GetComponentsInChildren<Cable>();
        }

        // Search all cables in this case
        foreach (var cable in cables)
        {

            // Either direction counts: a may be the origin and b the end, or the reverse.
            if (cable.GetOriginPoints().Contains(a.id) && cable.GetEndPoints().Contains(b.id))
            {
                return true;
            }

            if (cable.GetOriginPoints().Contains(b.id) && cable.GetEndPoints().Contains(a.id))
            {
                return true;
            }
        }
        return false;
    }

    public void OnPickup () {
        StopComputer ();

        // Cables whose start connector is outside every Case, such as workstation cables reaching
        // into this case, are uninstalled and destroyed so they do not travel with the case.
        CableInstance[] cableInInventory = this.GetComponentsInChildren<CableInstance> ();

        foreach (CableInstance f in cableInInventory) {
            if (f.m_start.GetComponentInParent<Case>() == null) {
                f.Uninstall();
                Destroy(f.gameObject);
            }
        }

        Motherboard m = GetMotherboard ();

        if (m) {
            // Every part in the motherboard's USB slots goes back into the career inventory and
            // its object is destroyed.
            foreach ( Slot s in m.usbSlots ) {
                if (s.GetComponent()) {
                    CareerStatus.Get().AddItemToInventory(s.GetComponent().GetPartInstance());
                    Destroy( s.GetComponent().gameObject ); 
                }
            }
        }
    }

    public void AddDust (GameObject go) {

        // Each volume updates its bounds before it is tried. Only the first volume that accepts
        // the object keeps it.
        foreach( DustVolume d in dustVolumes )
        {
            d.UpdateBounds();
            if (d.AddComponent(go))
            {
                return;
            }
        }
    }

    public void AutoConnect (bool connect) {

        if (CareerStatus.Get () == null)
            return;
       
        // Does nothing without career status, outside a workstation, or when the AutoConnect
        // upgrade is off. Disconnecting removes the same external cables that OnPickup removes.
        WorkStation ws = GetComponentInParent<WorkStation> ();
        if (ws && CareerStatus.Get ().IsUpgradeActive ("AutoConnect")) {
            if (connect) {
                ConnectCables (GameController.Get ().GetCableType (), ws.m_connectors);
            } else {
                CableInstance[] cables = GetComponentsInChildren<CableInstance> ();

                // Cables passing through this case
                foreach (CableInstance c in cables) {
                    if (c.m_start.GetComponentInParent<Case>() == null) {
                        c.Uninstall();
                        Destroy(c.gameObject);
                    }
                }
            }
        }
    }

	public string RenamePowerConnectorID(string id)
	{
		if (m_powerConnectorRename != null) {
			// Steps through pairs. For example, with {"A","B","C","D"}, the ID "C" matches at i=3
			// and returns "D". An odd last entry has no pair and is never matched, and unmatched
			// IDs come back unchanged.
			for (int i = 1; i < m_powerConnectorRename.Length; i += 2) {
				if (id == m_powerConnectorRename [i - 1]) {
					return m_powerConnectorRename [i];
				}
			}
		}
		return id;
	}

    public void RebuildLEDs(ComponentPC component)
    {
        // Places the component's LEDs, in order, into m_leds entries whose objects are gone.
        // Entries that are still valid are not touched.
        LED[] componentLeds = component.GetComponentsInChildren<LED>();

        if (componentLeds.Length == 0)
            return;

        int newLedIndex = 0;
        //Go through all the LED entries in the current case and fill the empty ones
        for (int i = 0; i < m_leds.Length; i++)
        {
            // Unity objects compare false once destroyed, so this finds entries left by removed
            // parts.
            if (m_leds[i] == false)
            {
                m_leds[i] = componentLeds[newLedIndex++];

                if (newLedIndex == componentLeds.Length)
                    break;
            }
        }

        // Warns when the array ran out of empty entries before every LED from the component was
        // placed.
        if(newLedIndex != componentLeds.Length)
            Debug.LogWarningFormat("Couldn't fit all LEDs from {0} back into case's list", component.name);
    }

    public void RebuildSlots (ComponentPC component)
    {
        // Uses the case and component prefabs as a map: a slot's position in the prefab case
        // arrays tells which cache entry the matching new slot belongs in.
        Case prefabCase = PartsDatabase.GetPrefab(GetComponent<PartInstanceContainer>().GetInstance().GetPart()).GetComponent<Case>();

        Slot[] componentSlots = component.GetComponentsInChildren<Slot>();

        Slot[] prefabSlots = PartsDatabase.GetPrefab( component.GetPartInstance().GetPart()).GetComponentsInChildren<Slot>();

        // A count mismatch is only logged. The passes still run, pairing new and prefab slots by
        // index.
        if ( componentSlots.Length != prefabSlots.Length )
        {
            Debug.LogErrorFormat("Mismatch between new slots and prefab slots ({0} vs {1})", componentSlots.Length, prefabSlots.Length);
        }

        // The properties return the cache arrays themselves once caches exist, so these passes
        // write the new slots straight into the caches.
        RebuildSlots(storageSlots, prefabCase.storageSlots, componentSlots, prefabSlots);
        RebuildSlots(caseFanSlots, prefabCase.caseFanSlots, componentSlots, prefabSlots);
        RebuildSlots(optionalSlots, prefabCase.optionalSlots, componentSlots, prefabSlots);
        RebuildSlots(miscSlots, prefabCase.miscSlots, componentSlots, prefabSlots);
        
        // Each pass sets the slots it placed to null, so any entry still set here was not found in
        // any of the four slot groups.
        for (int i = 0; i < componentSlots.Length; i++)
        {
            if (componentSlots[i] != null)
            {
                Debug.LogErrorFormat("Failed to replace slot {0} index {1}", componentSlots[i].name, i);
            }
        }
    }

    

    private void RebuildSlots(Slot[] mySlots, Slot[] prefabSlots, Slot[] newSlots, Slot[] prefabComponentSlots)
    {
        for (int i = 0; i < newSlots.Length; i++)
        {
            if (!newSlots[i])
                continue;

            // Looks up the prefab slot at the same index in the prefab case's array for this
            // group. An index of -1 means it belongs to another group.
            int index = Array.IndexOf(prefabSlots, prefabComponentSlots[i]);
            if (index != -1)
            {
                if (mySlots[index])
                {
                    Debug.LogError("Replacing an existing slot");
                }
                mySlots[index] = newSlots[i];
                newSlots[i] = null;
            }
        }
    }

    public void FixupBlockers(ComponentPC component)
    {
        // Blocker references copied from a prefab can point at objects outside this case. Each one
        // is swapped for the case's blocker at the same relative path.
        CBlocker[] blockers = GetComponentsInChildren<CBlocker>();

        foreach (var slot in component.GetComponentsInChildren<Slot>())
        {
            FixupBlockers(slot.blockedBy, blockers);
            FixupBlockers(slot.closePins, blockers);
            FixupBlockers(slot.fillSlots, blockers);
        }

        foreach (var pin in component.GetComponentsInChildren<Pin>())
        {
            FixupBlockers(pin.blockedBy, blockers);
        }

    }

    private void FixupBlockers(List<CBlocker> blockers, CBlocker[] blockersInCase)
    {
        // Works on an array copy, then writes the result back into the list, so order and count
        // stay the same.
        var blockerArray = blockers.ToArray();
        FixupBlockers(blockerArray, blockersInCase);
        blockers.Clear();
        blockers.AddRange(blockerArray);
    }

    private void FixupBlockers(CBlocker[] blockers, CBlocker[] blockersInCase)
    {
        for (int i = 0; i < blockers.Length; ++i)
        {
            var blocker = blockers[i];
            // Null entries and blockers already inside this case are left alone.
            if (!blocker || blocker.GetComponentInParent<Case>() == this)
            {
                continue;
            }

            foreach (var check in blockersInCase)
            {
                if (MatchPath(blocker.transform, check.transform))
                {
                    blockers[i] = check;
                    break;
                }
            }
        }
    }

    // Matching path from end to root as there might be additional transforms in the root in the "chassis".
    private bool MatchPath(Transform prefab, Transform scene)
    {
        // Compares names upward until the scene side reaches the case root, so the root names are
        // never compared. For example, Case/A/B matches Prefab/A/B after checking B, then A.
        while (scene != transform)
        {
            if (prefab.name != scene.name)
            {
                return false;
            }
            prefab = prefab.parent;
            scene = scene.parent;
        }
        return true;
    }
    
    // The case itself never blocks a slot.
    public override bool IsBlocking(Slot checkingFor)
    {
        return false;
    }
    
    public Compatibility GetCompatiblity(PartDesc desc, ref string reason)
    {
        // The part's own rules run first. Only a COMPATIBLE result goes on to the case-specific
        // checks, and each check below can return early.
        var compat = desc.GetCompatiblity(m_computer, ref reason);
        if (compat != Compatibility.COMPATIBLE)
            return compat;

        // Water-cooling parts need at least one reservoir slot. The reason is only filled when the
        // caller passed a non-null string.
        if (PartDesc.s_waterCoolingTypes.Contains(desc.m_type) && reservoirSlots.Length == 0)
        {
            if (reason != null)
                reason = string.Format(ScriptLocalization.Inventory.No_Water_Cooling, m_computer.caseID.GetPart().m_uiName);
            return Compatibility.INCOMPATIBLE;
        }

        // Coolers need a slot that accepts them: radiator slots for liquid coolers and radiators,
        // case fan slots for fans. Otherwise the result is WONT_FIT.
        if (desc.m_type == PartDesc.Type.CASE_FAN || desc.m_type == PartDesc.Type.LIQUID_COOLER || desc.m_type == PartDesc.Type.RADIATOR)
        {
			PartDescCooler coolerDesc = desc as PartDescCooler;
            if (desc.m_type == PartDesc.Type.LIQUID_COOLER || desc.m_type == PartDesc.Type.RADIATOR)
            {
                if (radiatorSlots.Any(x => x.CanInstallFanOrRadiator(this, coolerDesc, null)))
                {
                    return Compatibility.COMPATIBLE;
                }
            }
            else
            {
                if (caseFanSlots.Any(x => x.CanInstallFanOrRadiator(this, coolerDesc, null)))
                {
                    return Compatibility.COMPATIBLE;
                }
            }

            if (reason != null)
                reason = string.Format(ScriptLocalization.Inventory.No_Slot, m_computer.caseID.GetPart().m_uiName, desc.m_uiName);
            return Compatibility.WONT_FIT;
        }

        if (desc.m_type == PartDesc.Type.M2)
        {
            var mobo = GetMotherboard();
            if (mobo)
            {
                // All over an empty set is true, so a motherboard with no M.2 slots returns
                // WONT_FIT, as does one where every slot is thinner than the heatsink.
                var mm2s = mobo.GetComponentsInChildren<Slot>().Where(x => x != null && x.m_slotType == Slot.SlotType.M2).ToArray();
                var m = desc as PartDescStorage;
                if (mm2s.All(x => m.m_heatsinkThickness > x.maxPartThicknessAllowed))
                {
                    if (reason != null)
                        reason = string.Format(ScriptLocalization.Inventory.No_Space_For_Heatsink, m_computer.motherboardID.GetPart().m_uiName);
                    return Compatibility.WONT_FIT;
                }
            }
        }
        
        if( desc.m_type == PartDesc.Type.GPU )
        {
            // Make sure we actually have the correct place to put the GPU since we changed how we 
            // now look at GPU slot positions.
            PartDescGPU gpuDesc = desc as PartDescGPU;

            if( gpuDesc != null && pciCoverSlots.Length > 0 )
            {
                // For example, a GPU needing 3 slots in a case with 2 PCI covers will not fit.
                // Cases with no PCI covers skip the check.
                if (gpuDesc.m_slotSize > pciCoverSlots.Length)
                {
                    return Compatibility.WONT_FIT;
                }
            }
        }

        if (desc.m_type == PartDesc.Type.RESERVOIR)
        {
            var r = desc as PartDescReservoir;
            // The first reservoir slot that can take the part makes it compatible. Cases with no
            // reservoir slots fall through here, but the water-cooling check above has already
            // handled that case.
            if (r != null && reservoirSlots.Length > 0)
            {
                for (int i = 0; i < reservoirSlots.Length; ++i)
                {
                    if (reservoirSlots[i].CanInstallReservoir(r))
                        return Compatibility.COMPATIBLE;
                }

                if (reason != null)
                    reason = string.Format(ScriptLocalization.Inventory.No_Slot, m_computer.caseID.GetPart().m_uiName, desc.m_uiName);
                return Compatibility.WONT_FIT;
            }
        }



        return Compatibility.COMPATIBLE;
    }

    /// <summary>
    /// Enable or disable all of the slot colliders and power connectors.
    /// Needed for shifting guard in Workshop
    /// </summary>
    /// <param name="enable"></param>
    public void EnableCaseColliders(bool enable)
    {
        // Uses the cached slot arrays and the cable and connector lists, so RefreshSlots and
        // InitializeCableLists must already have run.
        col.enabled = enable;

        EnableAllSlotColliders(enable);
        EnableAllPowerConnectorColliders(enable);
        EnableAllCableColliders(enable);
    }

    /// <summary>
    /// Only slots that hold a component are affected. Each one toggles that component's parent
    /// collider and box colliders, not the slot's own collider.
    /// </summary>
    private void EnableAllSlotColliders(bool enable)
    {
        //Motherboard
        EnableSlotCollider(enable, motherboardSlot);

        // Psu
        EnableSlotCollider(enable, psuSlot);

        // PSU Screws
        EnableSlotCollider(enable, psuScrewSlot);

        // All other slot types
        var allSlots = new[] { m_pciCoverCache, m_miscSlotsCache, m_storageSlotsCache, m_optionalSlotsCache, 
            m_caseFanSlotsCache, m_radiatorSlotsCache, m_gpuProxySlotsCache, m_reservoirSlotsCache, m_gpuSlots};
        // psuScrewSlot can be the same slot as psuSlot, in which case it is simply toggled twice
        // to the same value.
        EnableSlotCollider(enable, allSlots);
    }

    private void EnableSlotCollider(bool enable, Slot slot)
    {
        if(slot != null && slot.GetComponent() != null)
        {
            if (slot.GetComponent().m_parentCollider != null)
            {
                slot.GetComponent().m_parentCollider.enabled = enable;
            }

            foreach (BoxCollider col in slot.GetComponent().m_colliders)
            {
                col.enabled = enable;
            }
        }
    }
    private void EnableSlotCollider(bool enable, params Slot[][] slots)
    {
        foreach(var slotArray in slots)
        {
            for (int i = 0; i < slotArray.Length; i++)
            {
                EnableSlotCollider(enable, slotArray[i]);
            }
        }
    }

    private void EnableAllPowerConnectorColliders(bool enable)
    {
        for (int i = 0; i < cablePointsInThisCase.Count; i++)
        {
            if (cablePointsInThisCase[i].m_collider != null)
            {
                cablePointsInThisCase[i].m_collider.enabled = enable;
            }
        }
    }

    private void EnableAllCableColliders(bool enable)
    {
        for (int i = 0; i < currentCables.Count; i++)
        {
            EnableCableColliders(enable, currentCables[i]);
        }
    }

    /// <summary>
    /// Toggles each box collider on the cable mesh. The mesh must already exist when this runs.
    /// </summary>
    private void EnableCableColliders(bool enable,CableInstance cableInstance)
    {
        for (int i = 0; i < cableInstance.m_cableMesh.m_boxColliders.Length; i++)
        {
            cableInstance.m_cableMesh.m_boxColliders[i].enabled = enable;
        }
    }
    

    /// <summary>
    /// Hiding records only renderers that were enabled, including those on inactive objects.
    /// Showing re-enables just those, so renderers that were already off stay off.
    /// </summary>
    private void SetPCVisible(bool _visible)
    {
        if (m_pcVisible == _visible)
        {
            return;
        }

        if (!_visible)
        {
            // find the renderers we should hide
            Renderer[] componentRenderers = GetComponentsInChildren<Renderer>(true);

            m_disabledRenderers.Clear();

            for (int i = 0; i < componentRenderers.Length; i++)
            {
                if (componentRenderers[i].enabled)
                {
                    m_disabledRenderers.Add(componentRenderers[i]);
                    componentRenderers[i].enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_disabledRenderers.Count; i++)
            {
                m_disabledRenderers[i].enabled = true;
            }

            m_disabledRenderers.Clear();
        }

        m_pcVisible = _visible;
    }

    /// <summary>
    /// Hides only renderers under direct children of slotsHolder whose names contain one of the
    /// listed fragments. Its state flag and list are shared with SetPCVisible.
    /// </summary>
    public void SetPCInternalsVisible(bool _visible)
    {
        if (m_pcVisible == _visible)
        {
            return;
        }

        if (!_visible)
        {
            m_disabledRenderers.Clear();
            List<Renderer> newDisabledRenderers = new List<Renderer>();
            // Matching is by substring. A child whose name contains two fragments adds its
            // renderers twice, and the enabled check below records each renderer only once.
            string[] partNames = {"_Motherboard","_PSU","PCI","HDD","_Reservoir","_GPU_R"};

            foreach (Transform child in slotsHolder)
            {
                for (int i = 0; i < partNames.Length; i++)
                {
                    if (child.name.Contains(partNames[i]))
                    {
                        Renderer[] r = child.GetComponentsInChildren<Renderer>(true);
                        newDisabledRenderers.AddRange(r);
                    }
                }
            }

            for (int i = 0; i < newDisabledRenderers.Count; i++)
            {
                if (newDisabledRenderers[i].enabled)
                {
                    m_disabledRenderers.Add(newDisabledRenderers[i]);
                    newDisabledRenderers[i].enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_disabledRenderers.Count; i++)
            {
                m_disabledRenderers[i].enabled = true;
            }

            m_disabledRenderers.Clear();
        }

        m_pcVisible = _visible;
    }

}
