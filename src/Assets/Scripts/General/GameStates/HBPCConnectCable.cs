/*
 * The second step of cabling: the candidates are the connection candidates of the connector chosen
 * earlier. Clicking one creates a cable of the controller's current cable type between the two,
 * then returns to the previous state.
 */
using System.Linq;
using UnityEngine;

public class HBPCConnectCable : HBPCStateBase
{
	PowerConnector m_from;

	public HBPCConnectCable(Case caseC, Camera camera, PowerConnector from, bool includeWorkStation)
		: base(caseC, camera, HBPCCheckList.ItemType.None)
	{
		m_from = from;
		m_allowClickThrough = true;
		m_candidates = from.GetConnectionCandidates(includeWorkStation).Select(x => x as ISelectable).ToList();
	}

	public override PCBS.GameState GetState() { return PCBS.GameState.HBPCConnectCable; }

	public override void HandleClick(ISelectable selected)
	{
		PowerConnector connector = (selected as PowerConnector);
		m_case.CreateCable(GameController.Get().GetCableType(), m_from, connector);
		GameController.Get().GoToPreviousState();
	}

	public override string GetInteractionName(ISelectable selected)
	{
		// The action text names the starting connector, not the hovered one.
		return string.Format(I2.Loc.ScriptLocalization.InWorldActions.CONNECT, m_from.GetUIName());
	}

	protected override void SetToolTip(ISelectable selectable)
	{
		var partContainer = (selectable as MonoBehaviour).GetComponentInParent<PartInstanceContainer>();
		if (partContainer)
		{
			ToolTips.SetConnector(I2.Loc.ScriptLocalization.WorkingOnPC.Connect, partContainer, m_from);
		}
	}
}
