/// <summary>
/// Contract for something with a UI name that toggles, animates and pops open.
/// </summary>
public interface IPin
{
	string GetUIName();
	void TogglePin();
	bool IsOpen();
	bool IsAnimating();
	void PopOpen();
}
