/// <summary>
/// One lighting SDK's hooks, called by RealIllumination; GetID links each to its saved on/off
/// setting.
/// </summary>
public interface IRealIlluminationImpl
{
	RealIllumination.ID GetID();
	void OnAwake();
	bool IsAvailable();
	bool IsActive();
	void SetActive(bool active);
	void OnStartComputer(ComputerSim sim);
	void OnStopComputer(ComputerSim sim);
	void ShowComputer(ComputerSim sim);
	void ShowKeyCategories(params string[] categories);
}
