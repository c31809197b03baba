/*
 * Power-on tutorial step: the only candidate is the case's power button, and a short press turns
 * on the case's motherboard if one is installed. The constructor resets the checklist to the
 * connect and power items. Clicking empties the candidate list, so the base then marks Power done
 * and returns.
 */
using System.Collections.Generic;
using UnityEngine;

using I2.Loc;

public class HBPCTurnOn : HBPCStateBase
{
    public HBPCTurnOn(Case caseC, Camera camera) : base (caseC, camera, HBPCCheckList.ItemType.Power)
    {
        m_candidates = new List<ISelectable>();
        PowerButton pb = caseC.GetComponentInChildren<PowerButton>();
        m_candidates.Add(pb);
        m_shortPress = true;

        HBPCUI.checkListUI.SetTitleAndClear(StringExt.Localized("HBPC/Power", true));
        HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Connect, string.Empty);
        HBPCUI.checkListUI.AddItem(HBPCCheckList.ItemType.Power, string.Empty);
    }

	public override PCBS.GameState GetState()
	{
		return PCBS.GameState.HBPCInventory;
	}

    protected override void SetToolTip(ISelectable selectable)
    {
        ToolTips.Set(ScriptLocalization.WorkingOnPC.POWER_ON_COMPUTER, m_case, m_case.GetComponent<PartInstanceContainer>().GetInstance().GetPart().m_uiName);
    }

    public override void HandleClick(ISelectable selected)
    {
        // Turn ON motherboard
        var mobo = m_case.GetMotherboard();
        // With no motherboard the click still empties the candidates, so the state still exits.
        if (mobo)
        {
            mobo.TurnOn();
        }
    }

    public override string GetInteractionName(ISelectable selected)
    {
        return ScriptLocalization.InWorldActions.PRESS;
    }
}
