/*
 * Sets up the build-screen toolbar for a work mode. It hides the no-space warning and busy
 * indicator and lights only the matching mode button. It shows item buttons for what that mode
 * uses: the cable type for cabling, the pipe and pipe connector for piping, and the selected item
 * for assembly when there is one. The power-on button is left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkingOnPC : MonoBehaviour
{
	public WorkingOnPCButton assemblyModeButton;
	public WorkingOnPCButton disassemblyModeButton;
	public WorkingOnPCButton cablingModeButton;
	public WorkingOnPCButton pipingModeButton;
	public WorkingOnPCButton powerOnButton;
	
	public Button currentItemButton;
	public Image currentItemImage;
	public Button secondaryItemButton;
	public Image secondaryItemImage;
	
	public GameObject noSpaceWarning;
	public GameObject busyWait;
	public HourglassUI busyProgress;

	public void SetMode( WorkingOnComputerState.Mode mode )
	{
		noSpaceWarning.SetActive( false );
		busyWait.SetActive( false );

		assemblyModeButton.SetOn( mode ==  WorkingOnComputerState.Mode.ASSEMBLY );
		disassemblyModeButton.SetOn( mode ==  WorkingOnComputerState.Mode.DISASSEMBLY );
		cablingModeButton.SetOn( mode ==  WorkingOnComputerState.Mode.CABLING );
		pipingModeButton.SetOn( mode ==  WorkingOnComputerState.Mode.PIPING );

		// Both item buttons start hidden, so a mode that shows nothing, or assembly with no
		// selected item, ends with none visible.
		currentItemButton.gameObject.SetActive( false );
		secondaryItemButton.gameObject.SetActive( false );

		if( mode == WorkingOnComputerState.Mode.CABLING )
		{
			currentItemButton.gameObject.SetActive( true );
			currentItemImage.sprite = PartsDatabase.GetProductIcon( GameController.Get().GetCableType() );
		}

		// This if/else is separate from the cabling check above, so cabling matches neither branch
		// and keeps the single button it already set.
		if( mode == WorkingOnComputerState.Mode.PIPING )
		{
			currentItemButton.gameObject.SetActive( true );
			currentItemImage.sprite = PartsDatabase.GetProductIcon( GameController.Get().GetPipeType() );
			secondaryItemButton.gameObject.SetActive( true );
			secondaryItemImage.sprite = PartsDatabase.GetProductIcon( GameController.Get().GetPipeConnectorType() );
		}
		else if( mode == WorkingOnComputerState.Mode.ASSEMBLY )
		{
			var item = GameController.Get().selectedItem;
			if( item != null )
			{
				currentItemButton.gameObject.SetActive( true );
				currentItemImage.sprite = PartsDatabase.GetProductIcon( item.GetPart() );
			}
		}
	}
}
