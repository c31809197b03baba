/// <summary>
/// Lets a caller switch an implementer's installing state on or off.
/// </summary>
public interface IInstallingState
{
	void SetInstalling(bool installing);
}
