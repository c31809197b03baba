/*
 * Draws an in-game debug panel for editing the computer on the workstation in view, using Unity's
 * immediate-mode GUILayout, so selection and batch progress live in fields between calls. Update
 * re-reads the ComputerSave from the slot under the main camera. DoPCBuilder draws slot buttons
 * through DoSlot and DoSlots, then a part, connection or prebuild list, and when something changed
 * it clones the save and reloads the physical computer into the slot. Two batch runs, over every
 * prebuilt job computer and over a chosen number of random computers, advance one computer per
 * call and count the collision incidences reported through AppendCollisionToOutput into a text
 * file. The iterators at the end flatten a save into tab-separated prebuild columns for the
 * clipboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

public class PCBuilder : MonoBehaviour
{

    /// <summary>
    /// Index of the selected slot button in the flat UI order built by slotCounter, or -1 when no
    /// part list is open.
    /// </summary>
    private int m_selectedSlot = -1;
    /// <summary>
    /// Index of the selected part within its own array (RAM, PCI, storage and so on), passed to
    /// GetPartForSlot and SetPart.
    /// </summary>
    private int m_selectedComputerSlot = -1;
    /// <summary>
    /// Type of the selected slot; it also chooses which connection list DoConnectionSelection shows
    /// for the cable, pipe, connector and coolant types.
    /// </summary>
    private PartDesc.Type m_selectedType;
    private bool m_compatible = true;
    /// <summary>
    /// Part picked in the list but not yet placed; DoSlot moves it into the matching slot on the
    /// next pass and clears it. A part with an empty id marks a removal.
    /// </summary>
    private PartInstance m_newPart;
    /// <summary>
    /// Dirtiness from 0 to 1, given to newly picked parts and to every part of a random computer.
    /// </summary>
    private float m_newFilth;
    private bool m_unlocked;
    private bool m_keepCase;
    /// <summary>
    /// The keep flags are handed to RandomJobComputer.GenerateRandomKeep so random generation can
    /// preserve those parts of the current save.
    /// </summary>
    private bool m_keepMB;
    private bool m_keepPSU;
    /// <summary>
    /// The force flags raise the matching CareerConstants chance to 100 for a single random
    /// generation only.
    /// </summary>
    private bool m_forceAIOWaterCooling;
    private bool m_forceDualGPU;
    private bool m_forceCustomWaterCooling;
    private bool m_forceWaterCooledGPU;
    private bool m_upgradeCooling;

    private Vector2 m_mainViewScroll = Vector2.zero;
    private Vector2 m_subViewScroll = Vector2.zero;

    private bool m_selectPrebuild;

    /// <summary>
    /// Current computer being edited; replaced every frame by Update and also by prebuild or random
    /// generation inside DoPCBuilder.
    /// </summary>
    private ComputerSave save;

    public string m_partSearchString;

    /// <summary>
    /// Counts down during a random batch; with the slider at 3 it reads 3, 2, 1, 0 and then -1,
    /// when the summary is written.
    /// </summary>
    private int m_RandomIterationCount = 0;
    /// <summary>
    /// Batch size shown in the progress label and summary; follows the slider only while no batch
    /// is running.
    /// </summary>
    private int m_TotalRandomIterations = 0;

    private bool m_IsRandomPCIterating = false;

    /// <summary>
    /// Distinct collision texts recorded in the current batch; their count is the total in each
    /// summary line.
    /// </summary>
    private List<string> m_incidences;

    private StreamWriter m_fileWriter;
    public string m_DebugOutputFilePath = "RandomPCTestOutput.txt";

    private bool m_PauseWhenCollision = false;
    private bool m_IsRandomPCPaused = false;

    /// <summary>
    /// Index into CareerDesc.GetComputerIds() of the next prebuild to test; held at 0 while no
    /// prebuild batch runs.
    /// </summary>
    private int m_PrebuildsCount = 0;

    private bool m_IsPrebuildIterating = false;

    private void Start()
    {
        // Created here because AppendCollisionToOutput and the summaries use this list without a
        // null check.
        m_incidences = new List<string>();
    }

    private void Update()
    {
        // Resolves the save through camera, WorkStation and slot, leaving it null whenever any
        // link is missing, so DoPCBuilder skips its body.
        if (Camera.main)
        {
            var station = Camera.main.GetComponentInParent<WorkStation>();
            var slot = station ? station.m_slot : null;
            save = slot ? slot.GetComputer() : null;
        }
    }

    /// <summary>
    /// Draws the whole panel for one GUI pass and applies any change by rebuilding the computer at
    /// the end. The left column holds controls, stats and slot buttons; the middle holds connection
    /// lists; the right holds a prebuild picker or part list.
    /// </summary>
    public void DoPCBuilder()
    {
        var g = GameController.Get();

        var station = Camera.main ? Camera.main.GetComponentInParent<WorkStation>() : null;
        var slot = station ? station.m_slot : null;
        // Without a workstation slot under the camera, the first workbench slot is used and the
        // game state is switched to working on it, opening the debug menu again.
        if (!slot)
        {
            slot = WorkshopController.Get().slsys.benchSlots.FirstOrDefault(x => x.m_type == BenchSlot.Type.WORKBENCH);
            g.GoToPreviousState();
            g.SetCurrentState(new WorkingOnComputerState(null, slot.orbitCamera));
            g.ShowDebugMenu();
        }

        if (save != null && slot)
        {
            g.SetCamera(slot.orbitCamera);

            // slotCounter hands each slot button a UI index in drawing order; the order must stay
            // the same between passes, or a pending part lands in the wrong slot.
            var slotCounter = 0;
            // Remembers whether a part was pending before this pass; if DoSlot consumes it, the
            // computer is rebuilt below even when nothing else changed.
            var oldPart = m_newPart != null;
            var changed = false;

            using (new GUILayout.HorizontalScope())
            {
                using (var scroll = new GUILayout.ScrollViewScope(m_mainViewScroll))
                {
                    m_mainViewScroll = scroll.scrollPosition;

                    if (GUILayout.Button("Clear PC") && slot.transform.childCount > 0)
                    {
                        // The case gets its OnPickup call before the first child of the slot is
                        // destroyed immediately, the same sequence the rebuild below uses.
                        slot.GetComponentInChildren<Case>().OnPickup();
                        DestroyImmediate(slot.transform.GetChild(0).gameObject);
                    }
                    if (GUILayout.Button("Build Prebuild"))
                    {
                        // Opening the prebuild picker clears the slot selection, because the right
                        // column shows either the picker or the part list.
                        m_selectPrebuild = !m_selectPrebuild;
                        m_selectedSlot = -1;
                        m_subViewScroll = Vector2.zero;
                    }

                    m_keepCase = GUILayout.Toggle(m_keepCase, "Keep case");
                    m_keepMB = GUILayout.Toggle(m_keepMB, "Keep motherboard");
                    m_keepPSU = GUILayout.Toggle(m_keepPSU, "Keep PSU");

                    m_forceDualGPU = GUILayout.Toggle(m_forceDualGPU, "Force Dual GPU");
                    m_forceAIOWaterCooling = GUILayout.Toggle(m_forceAIOWaterCooling, "Force AIO water cooling");
                    m_forceCustomWaterCooling = GUILayout.Toggle(m_forceCustomWaterCooling, "Force custom water cooling");
                    m_forceWaterCooledGPU = GUILayout.Toggle(m_forceWaterCooledGPU, "Force water cooled GPU(s)");
                    m_upgradeCooling = GUILayout.Toggle(m_upgradeCooling, "Upgrade cooling");

                    string[] computerIds = CareerDesc.GetComputerIds();

                    // Outside a prebuild batch the index is held at 0, which is how the first pass
                    // of a new batch is recognised.
                    if(!m_IsPrebuildIterating)
                    {
                        m_PrebuildsCount = 0;
                    }

                    // After the button press, m_IsPrebuildIterating keeps this branch running on
                    // later passes, so one prebuild is generated per call. With five ids, passes
                    // test indices 0 to 4 and the sixth pass writes the summary.
                    if (GUILayout.Button("Test All Prebuild PCs") || m_IsPrebuildIterating)
                    {
                        if(m_PrebuildsCount < computerIds.Length)
                        {
                            if(m_PrebuildsCount == 0)
                            {
                                m_IsPrebuildIterating = true;

                                // Empties the incidence file at the start of a batch; later writes
                                // append.
                                File.WriteAllText(m_DebugOutputFilePath, string.Empty);
                            }

                            save = CareerDesc.GetPreBuild(computerIds[m_PrebuildsCount]).GenerateComputer();
                            if (save != null)
                            {
                                Debug.LogFormat("-- {0} computer: {1}", m_PrebuildsCount, computerIds[m_PrebuildsCount]);

                                SaveLoadSystem isLoadedSlsys = FindObjectOfType<SaveLoadSystem>();
                                // The collision check runs on the generated save right away, and
                                // the job id is logged as an error when it reports collisions.
                                if (isLoadedSlsys.PhysicComputerHasCollisions(save))
                                {
                                    Debug.LogErrorFormat("The job {0} has a prebuilt computer with collisions", computerIds[m_PrebuildsCount]);
                                }
                            }

                            // Setting changed loads this prebuild into the slot at the end of the
                            // pass.
                            changed = true;

                            m_PrebuildsCount++;
                        }
                        else
                        {
                            m_IsPrebuildIterating = false;

                            string output = string.Format("TOTAL INCIDENCES: {0} collisions in {1} PCs tested", m_incidences.Count, computerIds.Length);
                            WriteDownToFile(output);
                            // Clears the incidence list so the next batch starts counting from
                            // zero.
                            CleanUp();

                            Debug.LogWarning(output);
                        }
                    }

                    // The slider is greyed out while a random batch runs, so the countdown cannot
                    // be moved mid-batch.
                    GUI.enabled = !m_IsRandomPCIterating;

                    GUILayout.Label("Random PCs to generate:");
                    m_RandomIterationCount = (int)GUILayout.HorizontalSlider(m_RandomIterationCount, 1, 1000);

                    if(!m_IsRandomPCIterating)
                    {
                        m_TotalRandomIterations = m_RandomIterationCount;
                    }

                    // Keeps running on later passes while m_IsRandomPCIterating is set. A pause
                    // only skips generation; the batch stays active until Continue is pressed.
                    if (GUILayout.Button("Generate Random PC") || m_IsRandomPCIterating)
                    {
                        if(!m_IsRandomPCPaused)
                        {
                            if(m_RandomIterationCount >= 0)
                            {
                                // Only the first pass of a batch has the count equal to the total,
                                // so the file is truncated and the batch flag set once.
                                if(m_RandomIterationCount == m_TotalRandomIterations)
                                {
                                    m_IsRandomPCIterating = true;

                                    File.WriteAllText(m_DebugOutputFilePath, string.Empty);
                                }

                                // The global chance values are saved so forced settings can be
                                // restored right after this single generation.
                                int oldWaterCoolChance = CareerConstants.s_waterCoolChance;
                                int oldDoubleGPUChance = CareerConstants.s_doubleGPUChance;
                                int oldCustomWaterCoolingChance = CareerConstants.s_customWaterChance;
                                int oldWaterCooledGPUChance = CareerConstants.s_waterCooledGPUChance;

                                if (m_forceAIOWaterCooling)
                                {
                                    CareerConstants.s_waterCoolChance = 100;
                                }

                                if (m_forceDualGPU)
                                {
                                    CareerConstants.s_doubleGPUChance = 100;
                                }

                                if (m_forceCustomWaterCooling)
                                {
                                    CareerConstants.s_customWaterChance = 100;
                                }

                                if (m_forceWaterCooledGPU)
                                {
                                    CareerConstants.s_waterCooledGPUChance = 100;
                                }

                                // GenerateRandomKeep receives the current save, so parts kept
                                // through the toggles come from the computer that is loaded now.
                                save = RandomJobComputer.GenerateRandomKeep(save, m_keepCase, m_keepMB, m_keepPSU);

                                if (m_upgradeCooling)
                                {
                                    RandomJobComputer.UpgradeCooling(save);
                                }

                                // Every part of the new computer gets the dirtiness slider value.
                                foreach (var p in save.GetAllParts())
                                {
                                    p.SetFilth(m_newFilth);
                                }
                                changed = true;

                                CareerConstants.s_waterCoolChance = oldWaterCoolChance;
                                CareerConstants.s_doubleGPUChance = oldDoubleGPUChance;
                                CareerConstants.s_customWaterChance = oldCustomWaterCoolingChance;
                                CareerConstants.s_waterCooledGPUChance = oldWaterCooledGPUChance;

                                Debug.LogFormat("-- {0} computer: {1}", m_RandomIterationCount, save.GetUIName());

                                m_RandomIterationCount--;
                            }
                            else if (m_RandomIterationCount < 0)
                            {
                                m_IsRandomPCIterating = false;

                                string output = string.Format("TOTAL INCIDENCES: {0} collisions in {1} PCs tested", m_incidences.Count, m_TotalRandomIterations);
                                WriteDownToFile(output);

                                m_incidences.Clear();
                                m_incidences.TrimExcess();

                                m_RandomIterationCount = 0;

                                Debug.LogWarning(output);
                            }
                        }
                    }

                    GUI.enabled = true;

                    GUILayout.Label("Generation count: " + m_RandomIterationCount.ToString() + "/" + m_TotalRandomIterations);

                    // The collision-pause toggle can be changed only while no batch runs or while
                    // one is paused.
                    GUI.enabled = m_IsRandomPCPaused || !m_IsRandomPCIterating;

                    m_PauseWhenCollision = GUILayout.Toggle(m_PauseWhenCollision, "Pause when collision incidence occurs");

                    // The Continue button is usable only while a batch is paused by a collision.
                    GUI.enabled = m_IsRandomPCPaused;

                    if (GUILayout.Button("Continue Random PC Generation"))
                    {
                        m_IsRandomPCPaused = false;
                    }

                    GUI.enabled = !m_IsRandomPCIterating;

                    GUILayout.Label("Collision incidences output path:");
                    GUILayout.TextField(m_DebugOutputFilePath);

                    GUI.enabled = true;

                    if (GUILayout.Button("Copy Prebuild to clipboard"))
                    {
                        CopyPrebuildToClipboard(save);
                    }

                    // These labels read from save, so this part of the panel needs a non-null
                    // save, which the outer check provides.
                    GUILayout.Label("Status: " + save.GetStatusText());
                    GUILayout.Label("Cost: " + save.GetResaleValue().ToCash());
                    GUILayout.Label("3DMarkCPU: " + save.Get3dMarkCPUScore());
                    GUILayout.Label("3DMarkGPU: " + save.Get3dMarkGPUScore());
                    GUILayout.Label("3DMark: " + save.Get3dMarkScore());
                    GUILayout.Label("CPU load temp: " + save.GetCPULoadInternalTemp());
                    GUILayout.Label("GPU 1 load temp: " + save.GetGPULoadInternalTemp(0));
                    GUILayout.Label("GPU 2 load temp: " + save.GetGPULoadInternalTemp(1));
                    GUILayout.Label("Case load temp: " + save.GetCaseLoadTemp());
                    {
                        // A save with no cable id shows the default cables; the button opens the
                        // cable list in the middle column.
                        var cableDesc = save.defaultCableId == null ? PartsDatabase.GetDefaultCables() : PartsDatabase.GetDesc(save.defaultCableId);
                        if (GUILayout.Button(cableDesc.m_uiName)) m_selectedType = PartDesc.Type.CABLE;

                        // DoWaterCooling may fill missing coolant, pipe and connector ids in the
                        // save before the slot buttons are drawn.
                        DoWaterCooling(save);

                        // Single-part slots use computer slot 0; array slots get their array index
                        // through DoSlots.
                        DoSlot(ref save.caseID, PartDesc.Type.CASE, 0, slotCounter++);
                        DoSlot(ref save.motherboardID, PartDesc.Type.MOTHERBOARD, 0, slotCounter++);
                        DoSlot(ref save.cpuID, PartDesc.Type.CPU, 0, slotCounter++);
                        DoSlot(ref save.cpuCoolerID, PartDesc.Type.AIR_COOLER, 0, slotCounter++);
                        DoSlot(ref save.psuID, PartDesc.Type.PSU, 0, slotCounter++);
                        DoSlots(save.ramSlots, PartDesc.Type.RAM, ref slotCounter);
                        DoSlots(save.pciSlots, PartDesc.Type.GPU, ref slotCounter);
                        DoSlots(save.usbSlots, PartDesc.Type.USB_DRIVE, ref slotCounter);
                        DoSlots(save.m2Slots, PartDesc.Type.M2, ref slotCounter);
                        DoSlots(save.caseFanSlots, PartDesc.Type.CASE_FAN, ref slotCounter);
                        DoSlots(save.radiatorSlots, PartDesc.Type.LIQUID_COOLER, ref slotCounter);
                        DoSlots(save.reservoirSlots, PartDesc.Type.RESERVOIR, ref slotCounter);

                        // Storage buttons follow the bays of the loaded case, so they appear only
                        // once a case object exists in the slot.
                        var boardCase = slot.GetComponentInChildren<Case>();

                        if (boardCase)
                        {
                            for (int i = 0; i < boardCase.storageSlots.Length; i++)
                            {
                                // Bays beyond the save's storage array are skipped, so a case with
                                // more bays than the save has entries adds no button for them.
                                if (i >= save.storageSlots.Length) continue;

                                var bay = boardCase.storageSlots[i];
                                var type = PartDesc.Type.HDD;

                                // A bay whose partType is "2.5bay" lists SSDs, "5.25bay" lists DVD
                                // drives, and any other bay lists HDDs.
                                if (bay.partType == "2.5bay")
                                    type = PartDesc.Type.SSD;

                                if (bay.partType == "5.25bay")
                                    type = PartDesc.Type.DVDROM;

                                DoSlot(ref save.storageSlots[i], type, i, slotCounter++);
                            }
                        }

                        GUILayout.Label("Software:");
                        if (save.m_software == null)
                        {
                            // Installing an OS needs a boot drive reported by the BIOS config;
                            // otherwise only a label is shown.
                            if (save.GetBiosConfig().GetBootDrive() != null)
                            {
                                if (GUILayout.Button("Install OS"))
                                {
                                    save.InstallOS();
                                }
                            }
                            else
                            {
                                GUILayout.Label("No boot drive");
                            }
                        }
                        else
                        {
                            // Each program toggle rebuilds the program array. Adding appends one
                            // id, and removing filters out every entry equal to that id.
                            foreach (var prog in PartsDatabase.GetAllPrograms().Select(x => x.m_id))
                            {
                                var oldValue = save.m_software.m_programs.Contains(prog);
                                var newValue = GUILayout.Toggle(oldValue, prog);
                                if (newValue != oldValue)
                                {
                                    if (newValue)
                                    {
                                        save.m_software.m_programs = save.m_software.m_programs.Concat(new[] { prog }).ToArray();
                                    }
                                    else
                                    {
                                        save.m_software.m_programs = save.m_software.m_programs.Where(x => x != prog).ToArray();
                                    }
                                }
                            }
                            if (GUILayout.Button("Uninstall OS"))
                            {
                                save.GetBiosConfig().GetBootDrive().m_software = null;
                            }
                        }
                    }
                }

                // Each connection list is drawn only when its type is selected; a pick writes the
                // new id into the save and marks the computer for rebuilding.
                changed |= DoConnectionSelection(PartDesc.Type.CABLE, ref save.defaultCableId);
                changed |= DoConnectionSelection(PartDesc.Type.PIPES, ref save.defaultPipeId);
                changed |= DoConnectionSelection(PartDesc.Type.PIPE_CONNECTORS, ref save.defaultPipeConnectorId);
                changed |= DoConnectionSelection(PartDesc.Type.PIPE_COOLANT, ref save.defaultCoolantId);

                // The prebuild picker takes priority over the part list; choosing an id replaces
                // the save and closes the picker.
                if (m_selectPrebuild)
                {
                    using (var scroll = new GUILayout.ScrollViewScope(m_subViewScroll))
                    {
                        m_subViewScroll = scroll.scrollPosition;
                        foreach (var id in CareerDesc.GetComputerIds())
                        {
                            if (GUILayout.Button(id))
                            {
                                save = CareerDesc.GetPreBuild(id).GenerateComputer();
                                changed = true;
                                m_selectPrebuild = false;
                            }
                        }
                    }
                }
                else if (m_selectedSlot != -1)
                {
                    string reason = null;

                    using (var scroll = new GUILayout.ScrollViewScope(m_subViewScroll))
                    {
                        m_compatible = GUILayout.Toggle(m_compatible, "Only show compatible parts");
                        m_unlocked = GUILayout.Toggle(m_unlocked, "Only show unlocked parts");

                        GUILayout.Label("Dirtiness:");
                        m_newFilth = GUILayout.HorizontalSlider(m_newFilth, 0, 1);

                        m_subViewScroll = scroll.scrollPosition;

                        // The current part is taken out while the list is built, so compatibility
                        // is judged as if the slot were empty. It is put back at the end of this
                        // block.
                        var removedItem = save.GetPartForSlot(m_selectedType, m_selectedComputerSlot);
                        save.SetPart(m_selectedType, null, m_selectedComputerSlot);

                        m_partSearchString = GUILayout.TextField(m_partSearchString);

                        // Remove queues a part with an empty id, which DoSlot turns into an empty
                        // slot.
                        if (GUILayout.Button("Remove"))
                        {
                            m_newPart = new PartInstance(string.Empty);
                        }

                        // Filters parts by slot type and non-dummy class, then by compatibility
                        // and shop availability when those toggles are on, then by search text.
                        // reason is passed by ref to each compatibility check.
                        bool predicate(PartDesc x) => PartDesc.MatchForSlot(x.m_type, m_selectedType)
                                            && x.m_class != PartDesc.Class.DUMMY
                                            && (!m_compatible || x.GetCompatiblity(save, ref reason) == Compatibility.COMPATIBLE)
                                            && (!m_unlocked || CareerStatus.Get().IsAvailableInShop(x))
                                            && x.MatchSearch(m_partSearchString);

                        foreach (var pd in PartsDatabase.GetAllParts().Where(predicate))
                        {
                            if (GUILayout.Button(pd.m_uiName))
                            {
                                // The pick is only queued; DoSlot places it when the selected slot
                                // is drawn on the next pass.
                                m_newPart = new PartInstance(pd.m_id);
                                m_newPart.SetFilth(m_newFilth);
                            }
                        }

                        // Restores the part taken out above, leaving the save as it was unless a
                        // pending part is applied later.
                        save.SetPart(m_selectedType, removedItem, m_selectedComputerSlot);
                    }
                }
            }

            // Rebuilds when anything changed or a pending part was consumed by DoSlot during this
            // pass.
            if (changed || (oldPart && m_newPart == null))
            {
                // The rebuild works on a clone of the edited save before the old computer object
                // is removed.
                save = save.Clone();

                // Steps the game state back twice before destroying the old computer and then sets
                // a fresh WorkingOnComputerState for the new one.
                g.GoToPreviousState();
                g.GoToPreviousState();

                if (slot.transform.childCount > 0)
                {
                    slot.transform.GetChild(0).GetComponent<Case>().OnPickup();
                    DestroyImmediate(slot.transform.GetChild(0).gameObject);
                }
                // Thermal paste is marked applied, and FinishLoop then Finish run before
                // LoadComputer builds the object under the slot.
                save.thermalPasteApplied = true;
                save.FinishLoop();
                save.Finish();
                var go = WorkshopController.Get().slsys.LoadComputer(save, slot.transform, true);
                slot.SetCaseInSlot(go, slot.m_status);

                var defaultCable = PartsDatabase.GetDefaultCables();
                // Reconnects the station's cables to the new computer with the default cable type,
                // only where both the station connector and the computer's end connector are
                // found.
                if (station)
                {
                    foreach (var cable in station.m_cables)
                    {
                        if (go)
                        {
                            var source = station.m_connectors.Where(x => cable.GetOriginPoints().Contains(x.id)).FirstOrDefault();
                            var dest = go.FindEndConnector(cable);
                            if (source && dest)
                            {
                                go.CreateCable(defaultCable, source, dest);
                            }
                        }
                    }
                }

                g.SetCurrentState(new WorkingOnComputerState(go, slot.orbitCamera));
                g.ShowDebugMenu();
            }
        }
    }

    /// <summary>
    /// Draws one slot button per array entry, giving each the array index as computer slot and the
    /// next UI index from the shared counter.
    /// </summary>
    private void DoSlots(PartInstance[] slots, PartDesc.Type type, ref int uiSlot)
    {
        for (int i = 0; i < slots.Length; ++i)
        {
            DoSlot(ref slots[i], type, i, uiSlot++);
        }
    }

    /// <summary>
    /// Applies a queued part when this button is the selected one, then draws the button. The ref
    /// parameter writes straight into the save's field or array element.
    /// </summary>
    private void DoSlot(ref PartInstance partInstance, PartDesc.Type type, int computerSlot, int uiSlot)
    {
        if (m_selectedSlot == uiSlot && m_newPart != null)
        {
            // An empty part id means removal, so the slot is set to null instead of holding that
            // marker.
            partInstance = m_newPart.GetPartId() != string.Empty ? m_newPart : null;
            m_newPart = null;
            m_selectedSlot = -1;
        }

        string text = string.Empty;
        // Proxy entries belong to a part spanning several slots, so they show a blocked label
        // instead of a part name.
        if (partInstance != null)
        {
            if (partInstance.IsProxy())
            {
                text += "Blocked by multi-slot component";
            }
            else
            {
                if (partInstance.IsBroken())
                {
                    text += "<color=#ff0000>(broken)</color> ";
                }
                text += partInstance.GetPart().m_uiName;
            }
        }
        else
        {
            text = "No " + type;
        }

        // Selecting a slot resets search, scroll and any pending part, and closes the prebuild
        // picker so the part list shows.
        if (GUILayout.Button(text))
        {
            m_selectedSlot = uiSlot;
            m_partSearchString = string.Empty;
            m_selectPrebuild = false;
            m_subViewScroll = Vector2.zero;
            m_selectedType = type;
            m_selectedComputerSlot = computerSlot;
            m_newPart = null;
        }
    }

    /// <summary>
    /// Lists non-dummy parts of the given type, filtered by shop availability when that toggle is
    /// on, while that type is selected. A pick writes its id to outString and returns true.
    /// </summary>
    private bool DoConnectionSelection(PartDesc.Type type, ref string outString)
    {
        if (m_selectedType == type)
        {
            using (new GUILayout.VerticalScope())
            {
                foreach (var pd in PartsDatabase.GetAllParts().Where(x => x.m_type == m_selectedType
                                    && x.m_class != PartDesc.Class.DUMMY
                                    && (!m_unlocked || CareerStatus.Get().IsAvailableInShop(x))))
                {
                    if (GUILayout.Button(pd.m_uiName))
                    {
                        outString = pd.m_id;
                        // Moves the selection to a non-connection type so the list closes after a
                        // pick.
                        m_selectedType = PartDesc.Type.AIR_COOLER;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Fills empty coolant, pipe and connector ids with fixed default ids, then draws a button for
    /// each that opens the matching connection list. These defaults are written into the save
    /// without marking a change.
    /// </summary>
    private void DoWaterCooling(ComputerSave save)
    {
        if (string.IsNullOrEmpty(save.defaultCoolantId))
        {
            save.defaultCoolantId = "WC_COOLANT";
        }

        var coolantDesc = PartsDatabase.GetDesc(save.defaultCoolantId);

        if (GUILayout.Button(coolantDesc.m_uiName))
        {
            m_selectedType = PartDesc.Type.PIPE_COOLANT;
        }

        if (string.IsNullOrEmpty(save.defaultPipeId))
        {
            save.defaultPipeId = "WC_PIPE_FLEXIBLE_CLEAR";
        }

        var pipeDesc = PartsDatabase.GetDesc(save.defaultPipeId);

        if (GUILayout.Button(pipeDesc.m_uiName))
        {
            m_selectedType = PartDesc.Type.PIPES;
        }

        if (string.IsNullOrEmpty(save.defaultPipeConnectorId))
        {
            save.defaultPipeConnectorId = "EKWB_WC_CONNECTOR_1";
        }

        var pipeConnectorDesc = PartsDatabase.GetDesc(save.defaultPipeConnectorId);

        if (GUILayout.Button(pipeConnectorDesc.m_uiName))
        {
            m_selectedType = PartDesc.Type.PIPE_CONNECTORS;
        }
    }

    /// <summary>
    /// Empties the incidence list and releases its capacity.
    /// </summary>
    public void CleanUp()
    {
        m_incidences.Clear();
        m_incidences.TrimExcess();
    }

    /// <summary>
    /// Records a collision report once per batch. It is skipped when either the full or the
    /// distinct text is already listed, but only the full text is stored. The number shown is the
    /// count before adding, so the first is incidence 0.
    /// </summary>
    public void AppendCollisionToOutput(string FinalOutput, string FinalOutputDistinct)
    {
        if (!m_incidences.Contains(FinalOutput) && !m_incidences.Contains(FinalOutputDistinct))
        {
            string line1 = string.Format("-- INCIDENCE {0} --\n", m_incidences.Count);
            string output = line1 + FinalOutput;

            Debug.LogErrorFormat(output);

            m_incidences.Add(FinalOutput);

            WriteDownToFile(output);

            // With the pause toggle on, the random batch stops generating until Continue is
            // pressed.
            if(m_PauseWhenCollision)
            {
                m_IsRandomPCPaused = true;
            }
        }
    }

    /// <summary>
    /// Opens the file in append mode for each line and closes it again, so every line is on disk
    /// before the next pass; an empty path skips writing.
    /// </summary>
    private void WriteDownToFile(string line)
    {
        if (!string.IsNullOrEmpty(m_DebugOutputFilePath))
        {
            m_fileWriter = new StreamWriter(m_DebugOutputFilePath, true);
            if (m_fileWriter != null)
            {
                m_fileWriter.WriteLine(line);

                m_fileWriter.Close();
            }
        }
    }

    /// <summary>
    /// Produces one tab-separated row of prebuild columns and puts it on the system clipboard.
    /// </summary>
    private void CopyPrebuildToClipboard(ComputerSave save)
    {
        List<string> columns = new List<string>();
        BuildColumns(GetPartsInPrebuildOrder(save), ref columns);
        GUIUtility.systemCopyBuffer = string.Join("\t", columns.ToArray());
    }

    /// <summary>
    /// Flattens nested enumerables, except strings, into columns. A part gives its id or an empty
    /// cell for a proxy; a part with an explicit slot gives "id:slot"; a bool gives Yes or No; null
    /// gives an empty cell; anything else uses ToString.
    /// </summary>
    private void BuildColumns(IEnumerable e, ref List<string> columns)
    {
        foreach (object o in e)
        {
            if (o is IEnumerable && o.GetType() != typeof(string))
            {
                BuildColumns(o as IEnumerable, ref columns);
            }
            else if (o is PartInstance)
            {
                PartInstance p = o as PartInstance;
                columns.Add(p.IsProxy() ? string.Empty : p.GetPartId());

            }
            else if (o is ComputerSpec.PartDescWithSlot)
            {
                ComputerSpec.PartDescWithSlot part = o as ComputerSpec.PartDescWithSlot;
                columns.Add(part.m_desc.m_id + ":" + part.m_explicitSlot);

            }
            else if (o != null && o.GetType() == typeof(bool))
            {
                columns.Add((bool)o == false ? "No" : "Yes");
            }
            else
            {
                columns.Add(o == null ? string.Empty : o.ToString());
            }
        }
    }

    /// <summary>
    /// Yields save values in the prebuild column order, with each slot group padded or cut to a
    /// fixed width. Being an iterator, it runs, and logs its warnings, only while BuildColumns
    /// enumerates it.
    /// </summary>
    private IEnumerable GetPartsInPrebuildOrder(ComputerSave save)
    {
        yield return save.caseID;
        yield return save.psuID;
        yield return save.motherboardID;
        yield return save.cpuID;
        yield return save.cpuCoolerID;
        yield return save.gpuSlotsInCase;
        yield return GetSlotsForPrebuild(save.pciSlots, 2);
        yield return GetStorageForPrebuild(save.storageSlots, 4);
        yield return GetSlotsForPrebuild(save.ramSlots, 8);
        yield return GetExplicitSlotsForPrebuild(save.caseFanSlots, 7);
        yield return GetFirstNSlotsForPrebuild(save.radiatorSlots, 1);
        yield return GetSlotsForPrebuild(save.reservoirSlots, 1);
        yield return save.defaultPipeId;
        yield return save.defaultPipeConnectorId;
        yield return save.defaultCoolantId;
        yield return save.defaultCableId;
        // Case dirtiness becomes the filth column, 0 when there is no case.
        yield return save.caseID == null ? 0f : save.caseID.GetFilth();
        yield return save.thermalPasteApplied;
        // The wallpaper column is added only when software is installed, so rows without it are
        // one column shorter.
        if (save.m_software != null)
        {
            yield return save.m_software.m_wallpaper;
        }
    }

    /// <summary>
    /// Yields exactly max entries by position, padding with null when the array is shorter.
    /// Non-proxy parts past max are only logged; with four PCI slots and max 2, slots 2 and 3 are
    /// warned about.
    /// </summary>
    private IEnumerable GetSlotsForPrebuild(PartInstance[] parts, int max)
    {
        for (int i = 0; i < max; ++i)
        {
            if (i >= parts.Length)
            {
                yield return null;
            }
            else
            {
                yield return parts[i];
            }
        }

        for (int i = max; i < parts.Length; ++i)
        {
            if (parts[i] != null && !parts[i].IsProxy())
            {
                Debug.LogWarningFormat("Prebuild format cannot include {0} in slot {1}", parts[i].GetPartId(), i);
            }
        }
    }

    /// <summary>
    /// Yields up to max non-proxy parts with their array index, then pads with null to max. Fans in
    /// slots 0 and 3 with max 7 give two "id:slot" entries and five nulls.
    /// </summary>
    private IEnumerable GetExplicitSlotsForPrebuild(PartInstance[] parts, int max)
    {
        int output = 0;
        for (int i = 0; i < parts.Length; ++i)
        {
            if (parts[i] != null && !parts[i].IsProxy())
            {
                // The counter also rises on overflow, so the padding loop below adds nothing once
                // max has been passed.
                if (output++ >= max)
                {
                    Debug.LogWarningFormat("Prebuild format cannot include {0} in slot {1}", parts[i].GetPartId(), i);
                }
                else
                {
                    ComputerSpec.PartDescWithSlot part = new ComputerSpec.PartDescWithSlot();
                    part.m_desc = parts[i].GetPart();
                    part.m_explicitSlot = i;
                    yield return part;
                }
            }
        }

        for (int i = output; i < max; ++i)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Yields the first max non-proxy parts regardless of position, logs the rest, and pads with
    /// null so exactly max entries come out.
    /// </summary>
    private IEnumerable GetFirstNSlotsForPrebuild(PartInstance[] parts, int max)
    {
        int found = 0;
        for (int i = 0; i < parts.Length; ++i)
        {
            if (parts[i] != null && !parts[i].IsProxy())
            {
                if (found++ < max)
                {
                    yield return parts[i];
                }
                else
                {
                    Debug.LogWarningFormat("Prebuild format cannot include {0} in slot {1}", parts[i].GetPartId(), i);
                }
            }
        }

        for (int i = found; i < max; ++i)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Uses max as a countdown of free columns. Two drives with max 4 leave it at 2, so two nulls
    /// pad the row to four; a fifth drive drives it negative, is logged, and no padding follows.
    /// </summary>
    private IEnumerable GetStorageForPrebuild(PartInstance[] parts, int max)
    {
        for (int i = 0; i < parts.Length; ++i)
        {
            if (parts[i] != null && !parts[i].IsProxy())
            {
                if (--max < 0)
                {
                    Debug.LogWarningFormat("Prebuild format cannot include {0} in slot {1}", parts[i].GetPartId(), i);
                }
                else
                {
                    yield return parts[i];
                }
            }
        }

        for (int i = 0; i < max; ++i)
        {
            yield return null;
        }
    }
}
