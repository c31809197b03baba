using System.Collections.Generic;
using PCBS;

/// <summary>
/// Base for the game's states. Every hook is a no-op unless overridden.
/// </summary>
public abstract class State
{
    /// <summary>
    /// The controller is looked up on every access, not cached.
    /// </summary>
    protected GameController ctrl
    {
        get { return GameController.Get(); }
    }

    public abstract GameState GetState();

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }

    // Called once the state is popped off the stack for good (OnStateExit runs on every push as well).
    public virtual void OnStateDestroy()
    {
    }

    public virtual void Tick()
    {
    }

    public virtual void LateTick()
    {
    }

    // Returns true when the state dealt with the back input itself, false to go back to the previous state.
    public virtual bool HandleExit()
    {
        return false;
    }

    public virtual void BlockInput(bool block)
    {
    }

    public virtual void HideUI(bool hide)
    {
    }

    public virtual bool ShowExitButton()
    {
        return true;
    }

    /// <summary>
    /// A null action shows only the camera controls. Camera controls always come after the action.
    /// </summary>
    protected static void SetInteractions(WorldInteraction action, bool shortPress)
    {
        var interactions = new List<WorldInteraction>();
        if (action != null)
        {
            interactions.Add(action);
        }

        WorldInteraction.AddCameraControls(interactions);

        CommonUI.ShowWorldInteractionInfo(interactions);
    }
}
