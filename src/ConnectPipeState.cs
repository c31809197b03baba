/*
 * Runs one piping step as a state with two phases, chosen by whether m_pipe is set. Before a pipe
 * is laid, free water connectors are lit and a long press lays a pipe. After that, input edits the
 * corners of a rigid pipe. Before each corner edit the pipe is saved and the snapshot is pushed on
 * m_undo, and Undo pops it back with Load. A drag keeps m_dragNode and m_dragPlane across frames.
 * EndDrag runs before a mode change, an accept or an exit, so the dragged corner always gets
 * FinishEdit. Entering and exiting show or hide the UI of the current phase, so routing can resume
 * after re-entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;
using PCBS;

// Piping at a bench: the water connector picked in WorkingOnComputerState is one end of the pipe. The free
// connectors of the other water-cooling parts are highlighted; holding the action on one lays a pipe (of the
// chosen pipe and fitting types) between the two along a path around the parts. A flexible pipe is then done;
// a rigid pipe can be routed by hand (PipeRouting panel): bend it by dragging corners (the scroll wheel pushes
// or pulls the dragged corner), remove corners, undo, accept. Back cancels before the pipe is laid and accepts
// the route after.
public class ConnectPipeState : WorkingOnComputerStateBase
{
    /// <summary>
    /// What a click on the pipe does: BEND adds or grabs a corner and drags it, while REMOVE_CORNER
    /// deletes the corner that was clicked.
    /// </summary>
    private enum RouteMode
    {
        BEND,
        REMOVE_CORNER
    }

    private const float s_maxRaycastDistance = 2.0f;
    /// <summary>
    /// World distance the drag plane moves along the camera's forward axis on each frame the wheel
    /// turns.
    /// </summary>
    private const float s_pushPullStep = 0.01f;

    private WaterConnector m_from;
    private List<WaterConnector> m_candidates = new List<WaterConnector>();

    private WaterPipe m_pipe;
    private RouteMode m_routeMode = RouteMode.BEND;
    /// <summary>
    /// Snapshots taken before each corner edit. An empty stack means Undo takes the whole pipe out.
    /// </summary>
    private Stack<WaterPipeSave> m_undo = new Stack<WaterPipeSave>();
    private Transform m_dragNode;
    /// <summary>
    /// A plane facing the camera through the dragged corner; the cursor ray is cast onto it to
    /// place the corner.
    /// </summary>
    private Plane m_dragPlane;

    public ConnectPipeState(Case caseC, Camera camera, WaterConnector from) : base(caseC, camera)
    {
        m_from = from;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        if (WorkshopUI.m_workingOnPC)
        {
            WorkshopUI.m_workingOnPC.gameObject.SetActive(false);
        }

        // Re-entering after a pipe was laid goes back to routing instead of choosing an end.
        if (m_pipe)
        {
            ShowRouting(true);
        }
        else
        {
            ShowCandidates(true);
        }
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        // A corner still being dragged is finished before the routing UI is hidden.
        EndDrag();
        ShowCandidates(false);
        ShowRouting(false);
        CommonUI.ShowWorldInteractionInfo(null);
    }

    public override void OnStateDestroy()
    {
        base.OnStateDestroy();

        // The case status is refreshed one last time when the state is thrown away.
        if (m_case)
        {
            m_case.UpdateGameStatus();
        }
    }

    protected override bool AllowCameraRotation()
    {
        // The camera cannot rotate only while a corner is being dragged, because the drag plane
        // was built from the camera's facing when the drag began.
        return m_dragNode == null;
    }

    protected override void HandleInput()
    {
        if (!m_case)
        {
            ctrl.GoToPreviousState();
            return;
        }

        if (m_pipe)
        {
            RoutingInput();
        }
        else
        {
            ChooseEndInput();
        }
    }

    // --- Choosing the other end ---

    private void ShowCandidates(bool show)
    {
        // The old highlights and list are always cleared first. Calling with false just tidies up,
        // and calling with true rebuilds everything from scratch.
        foreach (WaterConnector candidate in m_candidates)
        {
            if (candidate)
            {
                candidate.SetHighlighted(false);
            }
        }
        m_candidates.Clear();
        m_from.SetHighlighted(false);

        if (!show || !m_case)
        {
            return;
        }

        ComponentPC fromComponent = m_from.GetComponentInParent<ComponentPC>();
        // Candidates are the case's other unconnected water connectors on a different part, so a
        // second port on the same block is left out.
        m_candidates = m_case.GetComponentsInChildren<WaterConnector>()
            .Where(x => x != m_from && !x.IsConnected() && x.GetComponentInParent<ComponentPC>() != fromComponent)
            .ToList();
        m_from.SetHighlighted(true);
        foreach (WaterConnector candidate in m_candidates)
        {
            candidate.SetHighlighted(true);
        }

        // The action is empty and this only shows the hold hint; LayPipe runs from the long press.
        SetInteractions(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.CONNECT, GetUIName(m_from)), WorldInteraction.Control.HOLD_DEFAULT, () => { }), false);
    }

    private void ChooseEndInput()
    {
        // Goes back when the start is already piped or no free connector remains.
        if (m_from.IsConnected() || m_candidates.Count == 0)
        {
            ctrl.GoToPreviousState();
            return;
        }

        if (ctrl.CursorOverUI())
        {
            SetSelected(null);
            return;
        }

        WaterConnector target = GetCandidateUnderCursor();
        SetSelected(target);

        if (target && PCBSInput.m_action.IsDown())
        {
            ctrl.DoAfterLongPress(delegate
            {
                LayPipe(target);
            });
        }
    }

    private WaterConnector GetCandidateUnderCursor()
    {
        Ray ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
        RaycastHit[] hits = Physics.RaycastAll(ray, s_maxRaycastDistance);
        // Hits are sorted nearest first, since RaycastAll returns them unordered.
        Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));
        return (from hit in hits
                let connector = hit.collider.GetComponentInParent<WaterConnector>()
                where connector != null && m_candidates.Contains(connector)
                select connector).FirstOrDefault();
    }

    private void LayPipe(WaterConnector to)
    {
        // The long press completes later, so a pipe may already exist or either end may have been
        // taken.
        if (m_pipe || to.IsConnected() || m_from.IsConnected())
        {
            return;
        }

        SetSelected(null);
        ShowCandidates(false);

        // The pathing's blocking is brought up to date from the case before Create lays the path.
        m_case.m_pipePathing.UpdateBlocking(m_case);
        m_pipe = WaterPipe.Create(m_case, m_case.transform, m_from, to, ctrl.GetPipeType(), ctrl.GetPipeConnectorType());
        // A new pipe starts with no history, so undoing past its first edit removes this pipe.
        m_undo.Clear();
        m_case.UpdateGameStatus();

        // Only a rigid pipe enters routing; a flexible pipe ends the state at once.
        if (m_pipe.IsRigid())
        {
            ShowRouting(true);
            ctrl.ShowTutorial(GameTutorial.CWC_RIGID_TUBING);
        }
        else
        {
            ctrl.GoToPreviousState();
        }
    }

    // --- Routing a rigid pipe ---

    private void ShowRouting(bool show)
    {
        PipeRouting ui = WorkshopUI.m_pipeRouting;
        if (ui)
        {
            // Listeners are always removed before any are added, so repeated ShowRouting(true)
            // calls never stack duplicate Accept or Undo handlers, and hiding leaves none behind.
            ui.m_accept.onClick.RemoveListener(Accept);
            ui.m_undo.onClick.RemoveListener(Undo);
            ui.m_bend.m_onClick = null;
            ui.m_removeCorner.m_onClick = null;
            if (show)
            {
                ui.m_accept.onClick.AddListener(Accept);
                ui.m_undo.onClick.AddListener(Undo);
                ui.m_bend.m_onClick = () => SetRouteMode(RouteMode.BEND);
                ui.m_removeCorner.m_onClick = () => SetRouteMode(RouteMode.REMOVE_CORNER);
            }
            ui.gameObject.SetActive(show);
        }

        // The preview is hidden either way; RoutingInput shows it again while the cursor is over
        // the pipe.
        ShowNodePreview(false, Vector3.zero, PipeNodePreview.Mode.SELECT);
        if (show)
        {
            // The remembered mode is applied again, so the toggles and prompt match it on
            // re-entry.
            SetRouteMode(m_routeMode);
        }
    }

    private void SetRouteMode(RouteMode mode)
    {
        // Switching modes mid-drag finishes the drag first.
        EndDrag();
        m_routeMode = mode;

        PipeRouting ui = WorkshopUI.m_pipeRouting;
        if (ui)
        {
            ui.m_bend.SetOn(mode == RouteMode.BEND);
            ui.m_removeCorner.SetOn(mode == RouteMode.REMOVE_CORNER);
        }

        if (mode == RouteMode.BEND)
        {
            SetInteractions(new WorldInteraction(ScriptLocalization.InWorldActions.BEND_PIPE, WorldInteraction.Control.DRAG_DEFAULT, () => { }), true);
        }
        else
        {
            SetInteractions(new WorldInteraction(ScriptLocalization.InWorldActions.REMOVE_BEND, WorldInteraction.Control.DEFAULT, () => { }), true);
        }
    }

    private void RoutingInput()
    {
        // During a drag all input goes to the drag, even when the cursor is over UI.
        if (m_dragNode)
        {
            DragInput();
            return;
        }

        if (ctrl.CursorOverUI())
        {
            ShowNodePreview(false, Vector3.zero, PipeNodePreview.Mode.SELECT);
            return;
        }

        Ray ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
        Vector3 pos;
        if (m_routeMode == RouteMode.BEND)
        {
            bool newNode;
            bool onPipe = m_pipe.PreviewAddNode(m_camera, ray, out pos, out newNode);
            // newNode picks the NEW preview when a click would make a corner and SELECT when it
            // would grab an existing one.
            ShowNodePreview(onPipe, pos, newNode ? PipeNodePreview.Mode.NEW : PipeNodePreview.Mode.SELECT);

            if (onPipe && PCBSInput.m_action.IsDown())
            {
                // The pipe is saved before AddNode changes it. The snapshot is pushed only if a
                // node came back, so a click that misses adds no empty undo step.
                WaterPipeSave before = m_pipe.Save(m_case);
                Transform node = m_pipe.AddNode(m_camera, ray, out newNode);
                if (node)
                {
                    m_undo.Push(before);
                    StartDrag(node);
                }
            }
        }
        else
        {
            bool onCorner = m_pipe.PreviewRemoveNode(m_camera, ray, out pos);
            ShowNodePreview(onCorner, pos, PipeNodePreview.Mode.REMOVE);

            if (onCorner && PCBSInput.m_action.IsDown())
            {
                WaterPipeSave before = m_pipe.Save(m_case);
                bool newNode;
                // In remove mode the corner under the ray is fetched through AddNode, then taken
                // out of the pipe and destroyed.
                Transform node = m_pipe.AddNode(m_camera, ray, out newNode);
                if (node)
                {
                    m_undo.Push(before);
                    m_pipe.RemoveNode(node);
                    UnityEngine.Object.Destroy(node.gameObject);
                    m_case.UpdateGameStatus();
                }
            }
        }
    }

    private void StartDrag(Transform node)
    {
        m_dragNode = node;
        // The plane's normal points back at the camera, so the corner moves parallel to the
        // screen.
        m_dragPlane = new Plane(-m_camera.transform.forward, node.position);
        ShowNodePreview(false, Vector3.zero, PipeNodePreview.Mode.SELECT);

        PipeDepthHint hint = CommonUI.PipeDepthHint;
        if (hint)
        {
            hint.gameObject.SetActive(true);
            hint.transform.rotation = m_camera.transform.rotation;
            hint.transform.position = node.position;
            hint.SetNodes(m_pipe.GetPrevNext(node));
        }

        SetInteractions(new WorldInteraction(ScriptLocalization.InWorldActions.PUSH_PULL_PIPE, WorldInteraction.Control.NONE, () => { }), true);
    }

    private void DragInput()
    {
        // Letting go of the action ends the drag, refreshes the status and restores the mode's
        // prompt.
        if (!PCBSInput.m_action.IsHeld())
        {
            EndDrag();
            m_case.UpdateGameStatus();
            SetRouteMode(m_routeMode);
            return;
        }

        // The scroll wheel pushes the corner away from the camera or pulls it closer; the cursor moves it across.
        float scroll = PCBSInput.m_scroll.Get();
        if (Mathf.Abs(scroll) > 0.01f)
        {
            // Only the sign of the scroll counts. For example, a scroll of 0.5 or 3 both move the
            // plane 0.01 further away on that frame, and -0.5 moves it 0.01 closer; values within
            // 0.01 of zero do nothing.
            m_dragPlane = new Plane(-m_camera.transform.forward, m_dragNode.position + m_camera.transform.forward * Mathf.Sign(scroll) * s_pushPullStep);
        }

        Ray ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
        float enter;
        // If the ray misses the plane, the corner stays where it is for that frame.
        if (m_dragPlane.Raycast(ray, out enter))
        {
            Vector3 pos = ray.origin + ray.direction * enter;
            if (m_case.m_pipePathing)
            {
                // The pathing, when there is one, moves the point to where this pipe type may go.
                pos = m_case.m_pipePathing.Constrain(m_pipe.GetPipeDesc(), pos);
            }
            m_dragNode.position = pos;
        }

        PipeDepthHint hint = CommonUI.PipeDepthHint;
        if (hint)
        {
            hint.transform.rotation = m_camera.transform.rotation;
            hint.transform.position = m_dragNode.position;
            hint.UpdateGuide(m_dragNode);
        }
    }

    private void EndDrag()
    {
        if (m_dragNode && m_pipe)
        {
            Transform node = m_dragNode;
            m_dragNode = null;
            m_pipe.FinishEdit(node);
        }
        // This also clears a dragged node whose pipe no longer exists, so no drag survives
        // EndDrag.
        m_dragNode = null;

        if (CommonUI.PipeDepthHint)
        {
            CommonUI.PipeDepthHint.gameObject.SetActive(false);
        }
    }

    private void ShowNodePreview(bool show, Vector3 pos, PipeNodePreview.Mode mode)
    {
        GameObject preview = CommonUI.PipeNodePreview;
        if (!preview)
        {
            return;
        }
        preview.SetActive(show);
        if (show)
        {
            preview.transform.position = pos;
            preview.GetComponent<PipeNodePreview>().SetMode(mode);
        }
    }

    private void Accept()
    {
        // Any drag is finished before the routing is accepted.
        EndDrag();
        ctrl.GoToPreviousState();
    }

    // Steps back through the corner edits; with none left, takes the pipe out again and lets another end be chosen.
    private void Undo()
    {
        EndDrag();
        if (m_undo.Count > 0)
        {
            m_pipe.Load(m_case, m_undo.Pop());
        }
        else
        {
            ShowRouting(false);
            // DestroyImmediate removes the pipe at once, before ShowCandidates searches the case's
            // children; Destroy would only take effect at the end of the frame.
            UnityEngine.Object.DestroyImmediate(m_pipe.gameObject);
            m_pipe = null;
            ShowCandidates(true);
        }
        // The status is refreshed after either kind of undo.
        m_case.UpdateGameStatus();
    }

    protected override void SetToolTip(ISelectable selectable)
    {
        WaterConnector target = selectable as WaterConnector;
        // A tooltip is shown only for connectors that sit on a part.
        ComponentPC component = target ? target.GetComponentInParent<ComponentPC>() : null;
        if (component)
        {
            PartDesc part = component.GetPartInstance().GetPart();
            ToolTips.Set(string.Format(ScriptLocalization.InWorldActions.CONNECT, GetUIName(m_from)), target, part.m_uiName, part.m_uiTypeFunction);
        }
    }

    // A water connector is named after the part it belongs to.
    private static string GetUIName(WaterConnector connector)
    {
        ComponentPC component = connector.GetComponentInParent<ComponentPC>();
        // A connector that is not on any part gets an empty name.
        return component ? component.GetPartInstance().GetPart().m_uiName : string.Empty;
    }
}
