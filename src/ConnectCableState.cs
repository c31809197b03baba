/*
 * Runs one cabling step as a state of the bench controller. Entering lights up the start connector
 * and the candidates it reports. Each input frame picks the nearest lit candidate under the
 * cursor, and a long press asks the case to create a cable. Leaving turns the lights off again,
 * using the same candidate list that was filled on entering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;

// Cabling at a bench: the connector picked in WorkingOnComputerState is the start of the cable; the connectors it
// can be cabled to are highlighted, and holding the action on one of them lays the cable (of the chosen cable
// type) between the two. Back cancels.
public class ConnectCableState : WorkingOnComputerStateBase
{
    private const float s_maxRaycastDistance = 2.0f;

    private PowerConnector m_from;
    private List<PowerConnector> m_candidates = new List<PowerConnector>();

    public ConnectCableState(Case caseC, Camera camera, PowerConnector from) : base(caseC, camera)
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

        m_candidates = m_from.GetConnectionCandidates(true);
        m_from.SetHighlighted(true);
        foreach (PowerConnector candidate in m_candidates)
        {
            candidate.SetHighlighted(true);
        }

        // The prompt's action is empty because the cable is laid by the long press in HandleInput;
        // the interaction only shows the hold hint.
        SetInteractions(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.CONNECT, m_from.GetUIName()), WorldInteraction.Control.HOLD_DEFAULT, () => { }), false);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        m_from.SetHighlighted(false);
        foreach (PowerConnector candidate in m_candidates)
        {
            if (candidate)
            {
                candidate.SetHighlighted(false);
            }
        }
        CommonUI.ShowWorldInteractionInfo(null);
    }

    protected override void HandleInput()
    {
        // Leaves when the case is gone, the start already has a cable, or nothing could be
        // connected to it.
        if (!m_case || m_from.IsConnected() || m_candidates.Count == 0)
        {
            ctrl.GoToPreviousState();
            return;
        }

        if (ctrl.CursorOverUI())
        {
            SetSelected(null);
            return;
        }

        PowerConnector target = GetCandidateUnderCursor();
        SetSelected(target);

        if (target && PCBSInput.m_action.IsDown())
        {
            ctrl.DoAfterLongPress(delegate
            {
                Connect(target);
            });
        }
    }

    // The nearest candidate along the cursor ray; other things in the way (cables, parts) don't stop it.
    private PowerConnector GetCandidateUnderCursor()
    {
        Ray ray = m_camera.ScreenPointToRay(InputModule.GetLocalCursorPos());
        RaycastHit[] hits = Physics.RaycastAll(ray, s_maxRaycastDistance);
        // RaycastAll returns its hits in no set order, so they are sorted nearest first so that
        // FirstOrDefault picks the closest candidate.
        Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));
        return (from hit in hits
                let connector = hit.collider.GetComponentInParent<PowerConnector>()
                where connector != null && m_candidates.Contains(connector)
                select connector).FirstOrDefault();
    }

    private void Connect(PowerConnector target)
    {
        // The long press finishes later than the press began, so either end may have been
        // connected in the meantime.
        if (target.IsConnected() || m_from.IsConnected())
        {
            return;
        }

        SetSelected(null);
        // Only a successful cable leaves the state; after a failure the candidates stay lit for
        // another try.
        if (m_case.CreateCable(ctrl.GetCableType(), m_from, target))
        {
            ctrl.GoToPreviousState();
        }
    }

    protected override void SetToolTip(ISelectable selectable)
    {
        PowerConnector target = selectable as PowerConnector;
        if (target)
        {
            ToolTips.Set(string.Format(ScriptLocalization.InWorldActions.CONNECT, m_from.GetUIName()), target, target.GetUIName(), target.GetUIFunction());
        }
    }
}
