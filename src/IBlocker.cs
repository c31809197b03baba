/// <summary>
/// Lets an object report whether it blocks a given slot and show that state.
/// </summary>
public interface IBlocker
{
    bool IsBlocking(Slot checkingFor);
    void ShowBlocking(bool state);
}
