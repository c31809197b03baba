/*
 * Holds the player's carry state, which is at most one case with its career status or one post-it
 * note, and mediates every pick-up and drop between bench slots, post-it slots and the camera.
 * Post-it moves raise OnPickUpPostIt and OnDropPostIt, which each PostItSlot uses to update
 * highlight and layer. PCs are spawned into delivery bench slots through SaveLoadSystem. A
 * coroutine then waits some frames before loading their cables, and m_wiringDeliveries counts the
 * coroutines still running. Awake registers the singleton and finds the player; Start enters
 * WalkingState and waits for a game mode before hiding freebuild objects or tracking stock
 * changes.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections;
using System;
using ElraTor;


public class WorkshopController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; each new instance's Awake overwrites it.
    /// </summary>
    static WorkshopController s_instance;

    [HideInInspector]
    public SaveLoadSystem slsys;
    [SerializeField] private PlayerController m_playerController;
    /// <summary>
    /// Invoked without a null check in PickUpPostIt and DropPostIt, so at least one subscriber must
    /// be attached before the first pick-up or drop.
    /// </summary>
    public System.Action<PostIt> OnPickUpPostIt;
    public System.Action<PostIt> OnDropPostIt;
    public NotesAppCloud NotesAppCloud { get; private set; }

    public Mesh cubeMesh;

    public PostIt m_postItPrefab;

    /// <summary>
    /// CanPickUp requires both the case and the note fields to be null; m_carryingStatus travels
    /// with the case.
    /// </summary>
    Case m_carryingCase;
    ComputerCareerStatus m_carryingStatus;
    PostIt m_carryingPostIt;

    public Transform whiteboardLocator;
    public Transform cupboardLocator;

    /// <summary>
    /// Incremented at the start of each LoadCablesAfterDelay and decremented at its end.
    /// StillWiringDeliveries reports true while any is running.
    /// </summary>
    int m_wiringDeliveries;

    public GameObject m_pcBayPostIts;

    public GameObject[] m_hideInFreebuild;

    [Header("Player Settings")]
    //reflection probes rebake
    public bool m_rebakeReflectionsInGame = false;

    public DecorationSwitch[] m_decorationSwitches;

    public bool m_showJobStatusInSlot = true;

    private ReflectionProbe[] m_reflectionProbes;
    public float m_playerReach = 1.4f;
    public MonoBehaviour worklist;

    public static WorkshopController Get()
    {
        return s_instance;
    }

    public PlayerController PlayerController
    {
        get { return m_playerController; }
    }

    public int VideoWallWallpaperIndex { get; set; } = -1;

    /// <summary>
    /// The first switch clears the post-process before the loop runs, so entry 0 must be non-null
    /// whenever the array is non-empty. Null entries are skipped in the loop, and each remaining
    /// switch is started with true only if its id matches.
    /// </summary>
    public void SetDecoration(PCBS.DecorationID id)
    {
        // Fix for vanilla PPs sticking around if no post-process effects in DLC  decorations PP
        if (m_decorationSwitches.Length > 0)
        {
            m_decorationSwitches[0].DisablePostProcessPF();
        }

        for (int i = 0; i < m_decorationSwitches.Length; i++)
        {
            if (m_decorationSwitches[i] != null)
            {
                bool isTarget = m_decorationSwitches[i].m_id == id;
                m_decorationSwitches[i].StartDecoration(isTarget);
            }
        }
    }

    void Awake()
    {
        s_instance = this;
        slsys = GetComponent<SaveLoadSystem>();
        NotesAppCloud = GetComponent<NotesAppCloud>();
        m_wiringDeliveries = 0;
        VideoWallWallpaperIndex = -1;

        // If nothing has been set in the Inspector, lets find something for convenience
        if (!m_playerController)
        {
            // Fallback lookup by the "Player" tag; m_playerController stays null if nothing is
            // found.
            GameObject go = GameObject.FindWithTag("Player");
            if (go)
            {
                m_playerController = go.GetComponent<PlayerController>();
            }
        }
    }

    void Start()
    {
        if (PlayerController && !PlayerController.IsMovementLocked)
        {
            GameController.Get().SetCurrentState(new WalkingState());
            StartCoroutine(HideCareerStuff());
        }

        if (m_rebakeReflectionsInGame)
        {
            // Probes are collected once here, so probes created later are not rebaked by
            // RebakeReflections.
            m_reflectionProbes = FindObjectsOfType<ReflectionProbe>();
        }
    }

    void OnDestroy()
    {
        CareerStatus.s_onStockChange -= UpdatePCBayPostItVisibility;
    }

    IEnumerator HideCareerStuff()
    {
        // Polls at each frame end until a game mode is chosen. Freebuild hides m_hideInFreebuild;
        // any other mode subscribes to stock changes (removed in OnDestroy) and applies the
        // visibility once straight away.
        while (GameController.Get().m_gameMode == GameMode.NONE)
        {
            yield return new WaitForEndOfFrame();
        }
        if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
        {
            foreach (GameObject toHide in m_hideInFreebuild)
            {
                toHide.SetActive(false);
            }
        }
        else
        {
            CareerStatus.s_onStockChange += UpdatePCBayPostItVisibility;
            UpdatePCBayPostItVisibility();
        }
        yield break;
    }

    void UpdatePCBayPostItVisibility()
    {
        if (m_pcBayPostIts != null)
        {
            m_pcBayPostIts.SetActive(CareerStatus.Get().UnlockedPCBay());
        }
    }

    public bool StillWiringDeliveries()
    {
        return m_wiringDeliveries != 0;
    }

    public bool AreHandsFree()
    {
        return GetCarriedTransform() == null;
    }

    public Transform GetCarriedTransform()
    {
        if (m_carryingCase)
        {
            return m_carryingCase.transform;
        }
        else if (m_carryingPostIt)
        {
            return m_carryingPostIt.transform;
        }
        return null;
    }

    public Vector3 GetCarryOffset()
    {
        if (m_carryingCase)
        {
            return m_carryingCase.GetCarryOffset();
        }
        //It's a postIt
        return new Vector3(1, -0.3f, 1) * 0.2f;
    }

    public bool CanPickUp()
    {
        return m_carryingCase == null && m_carryingPostIt == null;
    }

    public void PickUpPostIt(PostIt postIt)
    {
        m_carryingPostIt = postIt;
        m_carryingPostIt.transform.SetParent(PlayerController.MainCamera.transform, false);
        // Shrinks the note to 0.2 of its scale while under the camera. DropPostIt(PostItSlot)
        // divides by 0.2 to restore it, for example 1 → 0.2 → 1. A bench drop destroys the note
        // instead.
        m_carryingPostIt.transform.localScale *= 0.2f;
        OnPickUpPostIt.Invoke(postIt);
    }

    public void DropPostIt(BenchSlot slot)
    {
        // If the bench's locator rejects the note, nothing changes and the note stays carried.
        if (slot.m_postItLocator.CanDrop(m_carryingPostIt))
        {
            if (m_carryingPostIt.IsAuction())
            {
                CareerStatus.Get().StartAuction(slot.GetComputer());
            }
            else
            {
                slot.m_status.jobID = m_carryingPostIt.GetJob().GetId();
            }
            slot.UpdatePostIt();
            slot.updateStatus = true;
            // The bench shows its own note via UpdatePostIt, so the carried object is destroyed
            // rather than placed.
            Destroy(m_carryingPostIt.gameObject);
            m_carryingPostIt = null;
            OnDropPostIt.Invoke(m_carryingPostIt);
        }
    }

    public PostIt GetCarriedPostIt()
    {
        return m_carryingPostIt;
    }

    /// <summary>
    /// Only releases the note and restores its scale. The caller must already have reparented it
    /// with AddPostIt or destroyed it; the slot argument is not read.
    /// </summary>
    public void DropPostIt(PostItSlot slot)
    {
        m_carryingPostIt.transform.localScale /= 0.2f;
        m_carryingPostIt = null;
        OnDropPostIt.Invoke(m_carryingPostIt);
    }

    public void PickUpCase(Case caseC, ComputerCareerStatus status)
    {
        m_carryingCase = caseC;
        m_carryingStatus = status;
        m_carryingCase.gameObject.SetActive(true);
        m_carryingCase.OnPickup();
        // Assigning parent keeps the world position, and colliders are off while the case is
        // carried.
        m_carryingCase.transform.parent = PlayerController.MainCamera.transform;
        m_carryingCase.EnableCaseColliders(false);
    }

    public bool CanDropCase(BenchSlot slot)
    {
        bool ret = false;
        if (m_carryingCase != null)
        {
            bool hasAuction = CareerStatus.Get().GetAuction(m_carryingCase.m_computer) != null;
            // Example: with slot jobID 5, a carried status of jobID 0 and no auction, the drop is
            // allowed. With slot jobID 5 and a carried jobID of 3, it is refused. A slot with
            // jobID 0 always accepts.
            ret = slot.m_status.jobID == 0 || (m_carryingStatus.jobID == 0 && !hasAuction);
        }
        return ret;
    }

    public void DropCase(BenchSlot slot)
    {
        Case caseC = slot.GetCaseInSlot();
        ComputerCareerStatus status = slot.m_status;
        // If an empty slot holds a job and the carried case has none, the carried case takes over
        // the slot's status, and with it the job.
        if (slot.m_status.jobID != 0 && m_carryingStatus.jobID == 0 && caseC == null)
        {
            m_carryingStatus = slot.m_status;
        }
        slot.SetCaseInSlot(m_carryingCase, m_carryingStatus);
        m_carryingCase.transform.parent = slot.transform;
        m_carryingCase.transform.localPosition = Vector3.zero;
        m_carryingCase.transform.localRotation = Quaternion.identity;
        m_carryingCase.EnableCaseColliders(true);

        Tutorial.OnDropPC(slot);

        // Cleared before PickUpCase so that a case already in the slot is picked up with its old
        // status, which swaps the two cases.
        m_carryingCase = null;
        if (caseC)
            PickUpCase(caseC, status);

        Get().slsys.FreebuildSave();
    }

    public void StoreCarriedCase()
    {
        slsys.AddComputerToStorage(m_carryingCase, m_carryingStatus);
        Destroy(m_carryingCase.gameObject);
        m_carryingCase = null;
    }

    public Case GetCarriedCase()
    {
        return m_carryingCase;
    }

    public ComputerSave GetCarriedComputer()
    {
        if (m_carryingCase)
        {
            // Returns a freshly serialised snapshot; it returns null when nothing is carried.
            return slsys.SaveComputer(m_carryingCase, m_carryingStatus);
        }
        return null;
    }

    //This function looks at the catalog to find empty post Its;
    public bool AreAnyPostItSlotFree()
    {
        // DLC stand-alone test scene: always report a free slot
        if (GameController.IsEsportsDLC() && EsportsStoryDLC.Instance.IsStandAloneTestScene)
        {
            return true;
        }

        // A slot counts as free when GetJobId is 0, which also includes slots holding an auction
        // note.
        foreach (PostItSlot slot in slsys.postItSlots)
        {
            if (slot.GetJobId() == 0)
            {
                return true;
            }
        }
        return false;
    }

    public void SpawnJobPostItAtAnySlot(Job job)
    {
        foreach (PostItSlot slot in slsys.postItSlots)
        {
            // Uses the first slot with GetJobId 0. If none is found, only an error is logged and
            // the job gets no note.
            if (slot.GetJobId() == 0)
            {
                PostIt pit = m_postItPrefab.Instantiate(job);
                slot.AddPostIt(pit);
                return;
            }
        }
        Debug.LogErrorFormat("No free post it slot for {0}", job.GetSubject());
    }

    public void SpawnJobPostItAtSlot(Job job, PostItSlot slot)
    {
        PostIt pit = m_postItPrefab.Instantiate(job);
        slot.AddPostIt(pit);
    }

    public void SpawnJobPostItCarried(Job job)
    {
        PostIt pit = m_postItPrefab.Instantiate(job);
        PickUpPostIt(pit);
    }

    void PutPCInSlot(ComputerSave pc, BenchSlot slot, int spawnDelay, bool turnOn = false)
    {
        // The case is loaded under the slot at once; cables follow after spawnDelay frames in
        // LoadCablesAfterDelay.
        Case caseC = slsys.LoadComputer(pc, slot.transform, false);
        slot.SetComputer(pc, true);

        StartCoroutine(LoadCablesAfterDelay(pc, caseC, slot, spawnDelay, turnOn));
    }

    void MoveCaseToStorage(BenchSlot _slot)
    {
        Case caseToMove = _slot.GetCaseInSlot();
        ComputerCareerStatus statusToMove = _slot.m_status;

        // The slot is reset with a fresh status before the old case and status are stored.
        _slot.SetCaseInSlot(null, new ComputerCareerStatus());

        slsys.AddComputerToStorage(caseToMove, statusToMove);
    }

    void MoveCaseFromDeliveryToStorage()
    {
        foreach (BenchSlot slot in slsys.benchSlots)
        {
            // Moves at most one occupied delivery slot per call, and only one whose computer is an
            // empty case.
            if (slot.m_type == BenchSlot.Type.DELIVERY && !slot.IsSlotAvailable)
            {
                ComputerSave deliverySave = slot.GetComputerButDontDoAnythingElseWithIt();
                if (deliverySave.IsEmptyCase())
                {
                    MoveCaseToStorage(slot);
                    EsportsStoryDLC.Instance.RequestMoveCaseDialogue();
                    break;
                }
            }
        }
    }

    public void MoveAllDeliverySlotPCsToStorage()
    {
        foreach (BenchSlot slot in slsys.benchSlots)
        {
            // Moves every occupied delivery slot, whatever it contains.
            if (slot.m_type == BenchSlot.Type.DELIVERY && !slot.IsSlotAvailable)
            {
                ComputerSave deliverySave = slot.GetComputerButDontDoAnythingElseWithIt();
                MoveCaseToStorage(slot);
            }
        }
    }

    bool PutPCInEmptyDeliverySlot(ComputerSave pc)
    {

        int i = 1;
        foreach (BenchSlot slot in slsys.benchSlots)
        {
            if (slot.m_type == BenchSlot.Type.DELIVERY && slot.IsSlotAvailable)
            {
                // i counts every bench slot, not only delivery ones. For example, a free delivery
                // slot in third position waits 3 × 3 = 9 frames.
                PutPCInSlot(pc, slot, i * 3);
                return true;
            }
            i++;
        }
        return false;
    }

    public bool SpawnPC(ComputerSave pc, BenchSlot targetSlot = null, bool _showAllErrors = true)
    {
        //TUT: hack for destructive tutorial...
        pc = pc.Clone();
        bool spawned = false;
        if (targetSlot == null)
        {
            spawned = PutPCInEmptyDeliverySlot(pc);
            if (GameController.IsElratorDLC() && !spawned)
            {
                // fix for problem with empty cases in DLC
                MoveCaseFromDeliveryToStorage();
                spawned = PutPCInEmptyDeliverySlot(pc);
            }
        }
        else
        {
            // Random.Range with int arguments excludes the maximum, so the delay is 1 to 3 frames.
            // The PC is also turned on, and true is returned without further checks.
            PutPCInSlot(pc, targetSlot, 1 + UnityEngine.Random.Range(0, 3), true);
            return true;
        }

        if (!spawned)
        {
            if (_showAllErrors)
            {
                Debug.LogWarning("WorkshopController:SpawnPC:Unable to find a free Delivery slot for a PC, it will not appear...");
            }
        }

        return spawned;
    }

    IEnumerator LoadCablesAfterDelay(ComputerSave save, Case caseC, BenchSlot slot, int frames, bool autoTurnOn = false)
    {
        m_wiringDeliveries++;

        for (int i = 0; i < frames; i++)
        {
            yield return new WaitForEndOfFrame();
        }

        if (caseC != null)
        {
            // After the cables load, it waits 15 more frames, then re-checks caseC with Unity's
            // null test before setting the slot again.
            yield return slsys.LoadCables(save, caseC);

            for (int i = 0; i < 15; i++)
            {
                yield return new WaitForEndOfFrame();
            }
            // check again, its possible the case or something connected to it has been destroyed in that time (eg: new job bench going free)
            if (caseC != null)
            {
                slot.SetCaseInSlot(caseC, save.m_status);
            }
        }

        if (autoTurnOn)
        {
            Motherboard mb = caseC ? caseC.GetMotherboard() : null;
            if (mb != null)
            {
                mb.TurnOn();

                // turn off the illumination material for full screen effect to match new stated computer
                RealIllumination.HideComputer();

                // bit of a hack, but skips boot up and enters straight into desktop
                WorkStation workStation = slot.GetComponentInParent<WorkStation>();
                VirtualComputer vc = workStation.GetComponentInChildren<VirtualComputer>();
                vc.JumpStraightToOS(false);
            }
        }

        m_wiringDeliveries--;
    }

    public bool SpawnCase(PartInstance part)
    {
        foreach (BenchSlot slot in slsys.benchSlots)
        {
            // A delivery slot counts as free here only if its transform has no children. The
            // "empty" prebuild is generated and then given the requested case part.
            if (slot.m_type == BenchSlot.Type.DELIVERY && slot.transform.childCount == 0)
            {
                ComputerSave spawnedSave = CareerDesc.GetPreBuild("empty").GenerateComputer();
                spawnedSave.caseID = part;
                slsys.LoadComputerToSlot(spawnedSave, slot, true);
                return true;
            }
        }
        return false;
    }

    public ComputerSave GetComputerForJob(Job job)
    {
        return slsys.GetComputerForJob(job);
    }

    public int GetComputerStorageIDForJob(Job job)
    {
        return slsys.GetComputerStorageIDForJob(job);
    }

    public int GetBenchSlotIDForJob(Job job)
    {
        return slsys.GetBenchSlotIDForJob(job);
    }

    public void ActivateWorkingOnWorkbench(int workbenchSlotID)
    {
        //Freebuild stuff
        this.PlayerController.SetPosition(slsys.benchSlots[workbenchSlotID].PlayerResetPosition.transform, true, false);
    }

    public void ActivateWhiteboard()
    {
        this.PlayerController.SetPosition(whiteboardLocator, true, false);
    }

    public void RebakeReflections()
    {
        // Does nothing unless the flag was set and Start collected the probes.
        if (m_rebakeReflectionsInGame && m_reflectionProbes != null)
        {
            for (int i = 0; i < m_reflectionProbes.Length; i++)
            {
                m_reflectionProbes[i].RenderProbe();
            }
        }
    }

    public void TeleportPlayer(Transform _newTransform)
    {
        this.PlayerController.SetPosition(_newTransform, true, true);
    }
}
