/*
 * Registers the UI root with the game controller on Awake, publishes its child panels through
 * static fields, and starts each panel hidden.
 */
using UnityEngine;

public class HBPCUI : MonoBehaviour
{
	public static HBPCInstallUI	 installUI;
	public static HBPCInspectionUI	 inspectionUI;
	public static HBPCCheckList	 checkListUI;
	public static TutorialUI	tutorialUI;

	void Awake()
	{
		GameController.Get().AddUI( gameObject);
		// Each of the four panels must exist among the children, since each is deactivated right
		// after lookup.
		installUI = GetComponentInChildren<HBPCInstallUI>();
		installUI.gameObject.SetActive( false);
		inspectionUI = GetComponentInChildren<HBPCInspectionUI>();
		inspectionUI.gameObject.SetActive( false);
		checkListUI = GetComponentInChildren<HBPCCheckList>();
		checkListUI.gameObject.SetActive( false);
		tutorialUI = GetComponentInChildren<TutorialUI>();
		tutorialUI.gameObject.SetActive( false);
	}
}
