/*
 * Tutorial step in which the player removes parts from the case, one click each. A click marks an
 * Uninstall checklist entry and pushes the part-removal state for that component. Candidates come
 * either from every slot of a given part type that holds a component, or from an explicit list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using I2.Loc;

public class HBPCUninstall : HBPCStateBase
{
    public HBPCUninstall(Case caseC, Camera camera, string slotType) : base (caseC, camera, HBPCCheckList.ItemType.None)
    {
        m_candidates = (from x in caseC.GetComponentsInChildren<Slot>() 
                        where x.partType == slotType select 
                        x.GetComponent() as ISelectable).Where<ISelectable>(x => x != null).ToList<ISelectable>();

        // Requires at least one filled slot of the type; the first one's part names the checklist
        // entry.
        PartDesc part = (m_candidates[0] as ComponentPC).GetPartInstance().GetPart();

        HBPCUI.checkListUI.AddComponent(HBPCCheckList.ItemType.Uninstall, part);
    }

    public HBPCUninstall(Case caseC, Camera camera, List<ComponentPC> remove) : base(caseC, camera, HBPCCheckList.ItemType.None)
    {
        // Adds no checklist entry, unlike the slot-type constructor.
        m_candidates = (from x in remove select x as ISelectable).ToList<ISelectable>();
    }

	public override PCBS.GameState GetState()
	{
		return PCBS.GameState.HBPCUninstall;
	}

    protected override void SetToolTip(ISelectable selectable)
    {
        var part = (selectable as MonoBehaviour).GetComponent<PartInstanceContainer>();
        ToolTips.SetComponent(ScriptLocalization.WorkingOnPC.Remove, part);
    }

    public override string GetInteractionName(ISelectable selected)
    {
        var part = (selected as MonoBehaviour).GetComponent<PartInstanceContainer>();
        return string.Format(ScriptLocalization.InWorldActions.REMOVE, HBPCCheckList.GetPartName(part.GetInstance().GetPart()));
    }

    public override void HandleClick(ISelectable selected)
    {
        HBPCCheckList.MarkDone(HBPCCheckList.ItemType.Uninstall);
        GameController.Get().SetCurrentState(InstallingPartState.UninstallState(m_case, m_camera, selected as ComponentPC));
    }
}
