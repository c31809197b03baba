/*
 * A build state for applying thermal paste: the candidates are the ComponentPC of each CPU in the
 * case, a short press is used, and clicking one marks that CPU's paste as applied.
 */
using System.Linq;
using UnityEngine;

public class HBPCApplyThermalPaste : HBPCStateBase
{
	public HBPCApplyThermalPaste(Case caseC, Camera camera)
		: base(caseC, camera, HBPCCheckList.ItemType.ThermalPaste)
	{
		m_candidates = caseC.GetComponentsInChildren<CPU>().Select(x => x.GetComponent<ComponentPC>()).ToList<ISelectable>();
		m_shortPress = true;
		m_showBlocking = false;
	}

	public override PCBS.GameState GetState() { return PCBS.GameState.HBPCApplyThermalPaste; }

	public override void HandleClick(ISelectable selected)
	{
		ComponentPC comp = selected as ComponentPC;
		// The selection must be one of the candidates, each of which carries a CPU component.
		comp.GetComponent<CPU>().SetThermalPasteState(true);
	}

	public override string GetInteractionName(ISelectable selected)
	{
		return I2.Loc.ScriptLocalization.InWorldActions.APPLY_THERMAL_PASTE;
	}

	protected override void SetToolTip(ISelectable selectable)
	{
		ComponentPC component = selectable as ComponentPC;
		ToolTips.Set(I2.Loc.ScriptLocalization.WorkingOnPC.APPLY_PASTE + "\n" + component.GetPartInstance().GetPart().m_uiName, component, ctrl.selectedItem.GetPart().m_uiTypeFunction, null);
	}
}
