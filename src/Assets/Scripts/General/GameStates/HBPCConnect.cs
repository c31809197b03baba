/*
 * A state for picking the first end of a cable. With a slot type, it lists connectors under case
 * slots of that type (a null type means all slots). With the workstation constructor, it lists the
 * keyboard, mains, mouse and monitor connectors. Only unconnected connectors with at least one
 * connection candidate are offered, and the list is rebuilt on every entry. Clicking one moves to
 * HBPCConnectCable to pick the other end.
 */
using System.Collections.Generic;
using UnityEngine;

public class HBPCConnect : HBPCStateBase
{
	private string m_slotType;
	private bool m_includeWorkStation;

	public HBPCConnect(Case caseC, Camera camera, string slotType) : base(caseC, camera, HBPCCheckList.ItemType.Connect)
	{
		m_slotType = slotType;
		m_allowClickThrough = true;
		m_includeWorkStation = false;
	}
	public HBPCConnect(Case caseC, Camera camera) : base(caseC, camera, HBPCCheckList.ItemType.Connect)
	{
		m_allowClickThrough = true;
		m_includeWorkStation = true;
	}

	public override PCBS.GameState GetState() { return PCBS.GameState.HBPCConnect; }

	public override void HandleClick(ISelectable selected)
	{
		PowerConnector connectorA = selected as PowerConnector;
		// Passing m_includeWorkStation makes the second end be searched with the same scope as the
		// first.
		GameController.Get().SetCurrentState(new HBPCConnectCable(m_case, m_camera, connectorA, m_includeWorkStation));
	}

	public override string GetInteractionName(ISelectable selected)
	{
		PowerConnector connector = selected as PowerConnector;
		return string.Format(I2.Loc.ScriptLocalization.InWorldActions.CONNECT, connector.GetUIName());
	}

	public override void OnStateEnter()
	{
		m_candidates = new List<ISelectable>();
		if (m_includeWorkStation)
		{
			WorkStation workStation = m_case.GetComponentInParent<WorkStation>();
			// Requires the case to sit under a WorkStation that has all four connectors assigned.
			foreach (PowerConnector connector in new[] { workStation.m_keyboard, workStation.m_mains, workStation.m_mouse, workStation.m_monitor })
			{
				if (!connector.IsConnected() && connector.GetConnectionCandidates(true).Count > 0)
				{
					m_candidates.Add(connector);
				}
			}
		}
		else
		{
			foreach (Slot slot in m_case.GetComponentsInChildren<Slot>())
			{
				if (m_slotType == null || slot.partType == m_slotType)
				{
					foreach (PowerConnector connector in slot.GetComponentsInChildren<PowerConnector>())
					{
						if (!connector.IsConnected() && connector.GetConnectionCandidates(false).Count > 0)
						{
							m_candidates.Add(connector);
						}
					}
				}
			}
		}
		base.OnStateEnter();
	}

	protected override void SetToolTip(ISelectable selectable)
	{
		var partContainer = (selectable as MonoBehaviour).GetComponentInParent<PartInstanceContainer>();
		if (partContainer)
		{
			ToolTips.SetConnector(I2.Loc.ScriptLocalization.WorkingOnPC.Connect, partContainer, selectable as PowerConnector);
		}
	}
}
