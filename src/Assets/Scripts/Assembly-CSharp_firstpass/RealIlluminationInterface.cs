using UnityEngine;

// This simply serves as dummy so everything can compile in case the RealIllumination SDK is missing
public class RealIlluminationImplStub : IRealIlluminationImpl
{
	/// <summary>
	/// This stub reports no ID, and is never available or active; every other call does nothing.
	/// </summary>
	public RealIllumination.ID GetID()
	{
		return RealIllumination.ID.None;
	}

	public void OnAwake()
	{
	}

	public void OnChangeConfig(ComputerSim sim)
	{
	}

	public void OnDestroy()
	{
	}

	public void OnUpdate()
	{
	}

	public void OnStartComputer(ComputerSim sim)
	{
	}

	public void OnStopComputer(ComputerSim sim)
	{
	}

	public void ShowComputer(ComputerSim sim)
	{
	}

	public void ShowKeyCategories(params string[] categories)
	{
	}

	public bool IsAvailable()
	{
		return false;
	}

	public bool IsActive()
	{
		return false;
	}
	public void SetActive(bool active)
	{
	}
}
