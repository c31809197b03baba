/*
 * Names the kind of state the game is in. Each State subclass reports one from GetState, and
 * several screens (plain menus, the inventory, the peripheral swap, the VR glasses) all report UI.
 */
namespace PCBS
{
    public enum GameState
    {
        None,
        UI,
        WalkingState,
        WorkingOnComputerStateBase,
        WorkingOnComputerState,
        InstallingPartState,
        LookingAtMonitorState,
        WebBrowsingState,
        PartInspection,
        HBPCState,
        HBPCCameraTransition,
        HBPCInventory,
        HBPCUninstall,
        HBPCConnect,
        HBPCConnectCable,
        HBPCApplyThermalPaste,
        HBPCTogglePins,
        DLC_ArenaState,
        DLC_UsingPhoneState,
        DLC_UI_Onboarding
    }
}
