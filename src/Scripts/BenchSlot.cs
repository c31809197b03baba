/*
 * Holds at most one computer case in a workshop slot of a given type, offers the player context
 * actions on it, and caches a ComputerSave snapshot of what it holds. SetCaseInSlot and
 * SetComputer change the contents and raise dirty flags; GetComputer rebuilds the snapshot through
 * the SaveLoadSystem only while its flag is raised. Each frame Update sets the collider from game
 * state and what the player carries, then UpdateStatus refreshes the shared job status panel when
 * asked. Interaction delegates call into the WorkshopController to pick up, drop or place cases
 * and post-its.
 */
using I2.Loc;

using UnityEngine;
using System.Collections.Generic;
using PCBS;


public class BenchSlot : MonoInteractable
{

    public enum Type
    {
        SHOP_COMPUTER, WORKBENCH, STORAGE, DELIVERY
    };

    /// <summary>
    /// Only WORKBENCH slots can start unbuilt; Awake marks every other type as built.
    /// </summary>
    public Type m_type = Type.WORKBENCH;

    private WorkshopController ctrl;
    public SaveLoadSystem slsys;
    public Camera orbitCamera;

    public GameObject m_packedObject;
    public PostItSlot m_postItLocator;
    public GameObject m_ghostVisuals;
    /// <summary>
    /// Career status of the held computer or assigned job; GetComputer stamps it onto every
    /// snapshot it builds or reuses.
    /// </summary>
    public ComputerCareerStatus m_status = new ComputerCareerStatus();

    /// <summary>
    /// Last snapshot, reused by GetComputer while UpdateComputer is false.
    /// </summary>
    private ComputerSave m_save;
    private Case caseInSlot;
    private bool m_isSlotAvailable = true;
    public bool IsSlotAvailable { get { return m_isSlotAvailable; } private set { m_isSlotAvailable = value; } }
    public BoxCollider col;

    /// <summary>
    /// UpdateUI drives the panel refresh in UpdateStatus, and UpdateComputer makes GetComputer
    /// re-save the case.
    /// </summary>
    private bool UpdateUI = true;
    private bool UpdateComputer = true;
    /// <summary>
    /// Assigning any value, even false, raises both flags; RequestQuickUpdate raises only the UI
    /// flag, so the panel refreshes from the cached snapshot without a re-save.
    /// </summary>
    public bool updateStatus { set { UpdateUI = true; UpdateComputer = true; } }
    public void RequestQuickUpdate()
    {
        UpdateUI = true;
    }
    public bool IsBuilt { get; set; }

    public GameObject PlayerResetPosition;

    private void Awake()
    {
        if (m_type != Type.WORKBENCH)
        {
            IsBuilt = true;
        }
        ctrl = WorkshopController.Get();
        col = GetComponent<BoxCollider>();
        slsys = ctrl.GetComponent<SaveLoadSystem>();
        if (m_packedObject)
        {
            m_packedObject.SetActive(false);
        }
        if (m_ghostVisuals)
        {
            m_ghostVisuals.SetActive(false);
        }
        if (m_postItLocator)
        {
            m_postItLocator.m_benchSlot = this;
        }
        // Raising both flags and refreshing at once makes the panel and snapshot reflect the
        // slot's starting contents.
        updateStatus = true;
        UpdateStatus();
    }

    private void Update()
    {
        if (GameController.Get().GetCurrentGameState() == GameState.WalkingState)
        {
            if (m_ghostVisuals)
            {
                if (caseInSlot == null && ctrl.GetCarriedCase())
                {
                    m_ghostVisuals.SetActive(true);
                }
                else
                {
                    m_ghostVisuals.SetActive(false);
                }
            }
            if (caseInSlot == null)
            {
                // Empty delivery and shop-computer slots are clickable only while a case is
                // carried. Even then the collider is off when the camera is horizontally within
                // half the collider's XZ diagonal plus the player radius plus 0.1; for a 1 by 1
                // footprint and radius 0.5 that is about 0.71 + 0.5 + 0.1 = 1.31.
                if (m_type == Type.DELIVERY || m_type == Type.SHOP_COMPUTER)
                {
                    col.enabled = ctrl.GetCarriedCase();
                    if (col.enabled)
                    {
                        var playerCharacter = Camera.main.GetComponentInParent<CharacterController>();
                        if (playerCharacter)
                        {
                            float dist = Vector2.Distance(Camera.main.transform.position.xz(), col.bounds.center.xz());
                            if (dist < col.size.xz().magnitude / 2f + playerCharacter.radius + 0.1f)
                            {
                                col.enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    col.enabled = true;
                }
            }
            else
            {
                col.enabled = true;
            }
        }
        else
        {
            col.enabled = false;
        }

        UpdateStatus();
    }

    private void UpdateStatus()
    {
        // This local panel shadows the m_status field; this.m_status below is the slot's career
        // status.
        JobStatus m_status = WorkshopUI.m_jobStatus;
        if (UpdateUI)
        {
            // Cleared before the visibility check, so a request is used up even when the panel
            // shows another slot.
            UpdateUI = false;
            ComputerSave save = GetComputer();
            if (m_status && m_status.VisibleFor(this))
            {
                // With neither a job nor a case the panel is hidden. Otherwise it is filled from
                // the snapshot, then the parent WorkStation, if any, is told the configuration
                // changed.
                if (this.m_status.jobID != 0 || caseInSlot != null)
                {
                    m_status.UpdateJob(save.m_status.jobID, save);
                    m_status.UpdatePC(this, save);
                }
                else
                {
                    m_status.gameObject.SetActive(false);
                }
                WorkStation ws = GetComponentInParent<WorkStation>();
                if (ws)
                {
                    ws.OnConfigChange();
                }
            }
        }
    }

    public void SetCaseInSlot(Case caseC, ComputerCareerStatus status)
    {

        // With a packed object, the case object is hidden and the packed visual stands in for it;
        // passing null hides the packed visual.
        if (m_packedObject)
        {
            m_packedObject.SetActive(caseC != null);
            if (caseC)
            {
                caseC.gameObject.SetActive(false);
            }
        }

        this.caseInSlot = caseC;
        m_status = status;
        // Raised before UpdatePostIt, so its GetComputer call re-saves the new contents instead of
        // returning the previous snapshot.
        updateStatus = true;
        IsSlotAvailable = this.caseInSlot == null;
        if (GameController.IsElratorDLC())
        {
            if (m_type == Type.WORKBENCH)
            {
                if (caseInSlot != null)
                {
                    caseInSlot.SetPCInternalsVisible(false);
                }
            }
        }
        this.UpdatePostIt();
    }

    public Case GetCaseInSlot()
    {
        return caseInSlot;
    }

    /// <summary>
    /// Returns the cache unless UpdateComputer is raised or nothing is cached yet; a rebuild clears
    /// the flag, so repeated calls save the case only once.
    /// </summary>
    public ComputerSave GetComputer()
    {
        if (!UpdateComputer && m_save != null)
        {
            return m_save;
        }
        if (caseInSlot == null)
        {
            // An empty slot that still has a Case among its children returns the previous m_save
            // unchanged, possibly null, and skips the status stamp below.
            if (!caseInSlot && GetComponentInChildren<Case>())
            {
                return m_save;
            }
            m_save = new ComputerSave();
            UpdateComputer = false;
        }
        else
        {
            // The case may be inactive because SetCaseInSlot hid it behind the packed object, so
            // it is activated for the save and then restored.
            bool before = caseInSlot.gameObject.activeSelf;
            caseInSlot.gameObject.SetActive(true);
            m_status.inDelivery = m_type == Type.DELIVERY;
            m_save = slsys.SaveComputer(caseInSlot, m_status);
            caseInSlot.gameObject.SetActive(before);
            if (GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.FREEBUILD)
            {
                Achievements.OnPC(caseInSlot, m_save);
            }
            UpdateComputer = false;
        }
        // The current status is stamped even onto a cached snapshot, so status changes show
        // without a re-save.
        m_save.m_status = m_status;
        return m_save;
    }

    /// <summary>
    /// Returns the cache with no rebuild, status stamp or achievement check, so it can be stale; an
    /// empty slot gives null unless a Case child exists.
    /// </summary>
    public ComputerSave GetComputerButDontDoAnythingElseWithIt()
    {
        if (caseInSlot == null)
        {
            if (!caseInSlot && GetComponentInChildren<Case>())
            {
                return m_save;
            }
            return null;
        }
        return m_save;
    }

    /// <summary>
    /// Does nothing for an empty slot or a case without a motherboard; otherwise it needs a parent
    /// WorkStation with a VirtualComputer child.
    /// </summary>
    public void AlreadyOn()
    {
        var mb = caseInSlot ? caseInSlot.GetMotherboard() : null;
        if (mb != null)
        {
            mb.TurnOn();
            RealIllumination.HideComputer();
            GetComponentInParent<WorkStation>().GetComponentInChildren<VirtualComputer>().JumpStraightToOS(true);
        }
    }

    public void DestroyComputer()
    {
        if (caseInSlot != null)
        {
            // OnPickup runs before the object is destroyed; SetCaseInSlot then resets the status,
            // flags and post-it.
            caseInSlot.OnPickup();
            m_isSlotAvailable = true;
            Destroy(caseInSlot.gameObject);
        }
        SetCaseInSlot(null, new ComputerCareerStatus());
    }

    /// <summary>
    /// With a case present, the second action depends on what the player holds, checked in this
    /// order: carried case, droppable post-it, free hands. An empty slot tries a post-it, then a
    /// case, then a stored job, and otherwise shows an info-only line.
    /// </summary>
    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> opts = new List<WorldInteraction>();
        if (caseInSlot != null)
        {
            // Working on the PC needs a workbench, free hands and no auction for this computer.
            if (m_type == Type.WORKBENCH && ctrl.AreHandsFree() && CareerStatus.Get().GetAuction(GetComputer()) == null)
            {
                opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.WORK_ON_PC, WorldInteraction.Control.DEFAULT, delegate ()
                {
                    SetSelected(false);
                    GameController.Get().SetCurrentState(new WorkingOnComputerState(caseInSlot, orbitCamera));
                }));
            }
            bool showSwapPc = true;
            if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
            {
                showSwapPc = m_type != Type.SHOP_COMPUTER;
            }
            if (ctrl.GetCarriedCase())
            {
                if (showSwapPc)
                {
                    opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWAP_PC, WorldInteraction.Control.ALTERNATIVE, delegate ()
                    {
                        SetSelected(false);
                        ctrl.DropCase(this);
                        updateStatus = true;
                    }));
                }
            }
            else if (ctrl.GetCarriedPostIt() && m_postItLocator && m_postItLocator.CanDrop(ctrl.GetCarriedPostIt()))
            {
                if (ctrl.GetCarriedPostIt().IsAuction())
                {
                    opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.START_AUCTION, WorldInteraction.Control.DEFAULT, delegate ()
                    {
                        ctrl.DropPostIt(this);
                    }));
                }
                else
                {
                    opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PLACE_POST_IT, WorldInteraction.Control.DEFAULT, delegate ()
                    {
                        ctrl.DropPostIt(this);
                    }));
                }
            }
            else if (ctrl.AreHandsFree())
            {
                ComputerSave save = GetComputer();
                if (showSwapPc)
                {
                    opts.Add(new WorldInteraction(save.IsEmptyCase() ? ScriptLocalization.InWorldActions.PICK_UP_CASE : ScriptLocalization.InWorldActions.PICK_UP_PC, WorldInteraction.Control.ALTERNATIVE, delegate ()
                    {
                        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS && m_status != null)
                        {
                            ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance.Onboarding.CheckEsportsFirstPC(m_status.jobID);
                        }
                        SetSelected(false);
                        // The current status goes with the case before SetCaseInSlot replaces it
                        // with a fresh one.
                        ctrl.PickUpCase(caseInSlot, m_status);
                        SetCaseInSlot(null, new ComputerCareerStatus());
                        updateStatus = true;
                    }));
                }
            }
            // Delivery slots get no power toggle; a case without a motherboard still lists
            // switch-on, and that action then does nothing.
            if (m_type != Type.DELIVERY)
            {
                var mb = caseInSlot ? caseInSlot.GetMotherboard() : null;
                if (!mb || !mb.GetComputerRunning())
                {
                    opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWITCH_ON_PC, WorldInteraction.Control.POWER, delegate ()
                    {
                        if (mb)
                        {
                            mb.TurnOn();
                        }
                    }));
                }
                else
                {
                    opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWITCH_OFF_PC, WorldInteraction.Control.POWER, delegate ()
                    {
                        mb.TurnOff();
                    }));
                }
            }
        }
        else if (ctrl.GetCarriedPostIt() && m_postItLocator && m_postItLocator.CanDrop(ctrl.GetCarriedPostIt()))
        {
            opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PLACE_POST_IT, WorldInteraction.Control.DEFAULT, delegate ()
            {
                ctrl.DropPostIt(this);
                UpdatePostIt();
                updateStatus = true;
            }));
        }
        else if (ctrl.GetCarriedCase() && ctrl.CanDropCase(this))
        {
            opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PLACE_PC, WorldInteraction.Control.DEFAULT, delegate ()
            {
                SetSelected(false);
                ctrl.DropCase(this);
                CareerStatus.Get().CheckTutorial(GameTutorial.PLACE_PC);
                updateStatus = true;
            }));
        }
        else if (m_status.jobID != 0)
        {
            // A job with no case: with free hands the job becomes a carried post-it and the slot's
            // status resets; otherwise only an info line is listed.
            if (ctrl.AreHandsFree())
            {
                opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.STORE_JOB, WorldInteraction.Control.DEFAULT, delegate ()
                {
                    ctrl.SpawnJobPostItCarried(CareerStatus.Get().GetJob(m_status.jobID));
                    m_status = new ComputerCareerStatus();
                    UpdatePostIt();
                    updateStatus = true;
                }));
            }
            else
            {
                opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE, delegate ()
                {
                }));
            }
        }
        else
        {
            opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.BENCH_EMPTY, WorldInteraction.Control.NONE, delegate ()
            {
            }));
        }
        return opts;
    }

    /// <summary>
    /// Rebuilds the post-it from scratch. An auction for the current snapshot wins over an assigned
    /// job, and with neither the locator stays empty; the GetComputer call may trigger a re-save.
    /// </summary>
    public void UpdatePostIt()
    {
        if (m_postItLocator)
        {
            m_postItLocator.Clear();
            Auction ac = CareerStatus.Get().GetAuction(GetComputer());
            if (ac != null)
            {
                m_postItLocator.AddPostIt(ctrl.m_postItPrefab.InstantiateAuction(ac), false);
            }
            else if (m_status.jobID != 0)
            {
                m_postItLocator.AddPostIt(ctrl.m_postItPrefab.Instantiate(CareerStatus.Get().GetJob(m_status.jobID)), false);
            }
        }
    }

    public override void SetSelected(bool selected)
    {
        // A visible case gets the outline; with a hidden or missing case, the slot's own highlight
        // is used.
        if (caseInSlot && caseInSlot.gameObject.activeSelf)
        {
            caseInSlot.SetOutline(selected, cakeslice.CustomOutline.REMOVABLE);
        }
        else
        {
            base.SetSelected(selected);
        }
        // The shared panel targets this slot only when it is selected and holds a job or case;
        // every other call sets its target to null.
        JobStatus m_status = WorkshopUI.m_jobStatus;
        if ((this.m_status.jobID != 0 || caseInSlot != null) && selected)
        {
            m_status.SetVisible(this);
            updateStatus = true;
        }
        else
        {
            m_status.SetVisible(null);
        }
    }

    public override bool WhileSelected()
    {
        return true;
    }

    public override void OnMouseWheel(float dir)
    {
        JobStatus m_status = WorkshopUI.m_jobStatus;
        if (m_status.VisibleFor(this))
        {
            m_status.ScrollFromWalkState(dir);
        }
    }

    /// <summary>
    /// Sets the snapshot directly, with no Case object; the status comes from the save or starts
    /// fresh for null, and no dirty flag changes.
    /// </summary>
    public void SetComputer(ComputerSave pc, bool showPackedObjectIfApplicable)
    {
        m_save = pc;
        m_status = pc != null ? pc.m_status : new ComputerCareerStatus();
        IsSlotAvailable = pc == null;
        if (showPackedObjectIfApplicable && m_packedObject != null)
        {
            m_packedObject.SetActive(pc != null);
        }
    }
}
