/*
 * Builds its implementation list lazily on first use. It wakes each implementation, and for each
 * available one it restores the saved on/off setting, which defaults to on. Computer events reach
 * only implementations that are both available and active. SetActive stores the new choice in
 * player prefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Mirrors the game's lighting on the player's own RGB hardware through one implementation per lighting SDK.
// Its only implementation is RealIlluminationImplStub, which is never available.
public static class RealIllumination
{
	public enum ID
	{
		None,
		RazerChroma,
		AsusAura
	}

	private static List<IRealIlluminationImpl> s_impls;

	/// <summary>
	/// Every public member goes through this getter, so setup runs once, on whichever call comes
	/// first.
	/// </summary>
	private static IEnumerable<IRealIlluminationImpl> Impls
	{
		get
		{
			if (s_impls == null)
			{
				s_impls = new List<IRealIlluminationImpl> { new RealIlluminationImplStub() };
				foreach (IRealIlluminationImpl impl in s_impls)
				{
					impl.OnAwake();
					if (impl.IsAvailable())
					{
						impl.SetActive(PlayerPrefs.GetInt(GetPrefsKey(impl.GetID()), 1) != 0);
					}
				}
			}
			return s_impls;
		}
	}

	private static IEnumerable<IRealIlluminationImpl> ActiveImpls
	{
		get
		{
			foreach (IRealIlluminationImpl impl in Impls)
			{
				if (impl.IsAvailable() && impl.IsActive())
				{
					yield return impl;
				}
			}
		}
	}

	private static string GetPrefsKey(ID id)
	{
		// The key holds the enum name, e.g. "RealIllumination_AsusAura".
		return "RealIllumination_" + id;
	}

	public static bool IsAvailable(ID id)
	{
		foreach (IRealIlluminationImpl impl in Impls)
		{
			if (impl.GetID() == id && impl.IsAvailable())
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsActive()
	{
		return ActiveImpls.Any();
	}

	public static void SetActive(ID id, bool active)
	{
		foreach (IRealIlluminationImpl impl in Impls)
		{
			if (impl.GetID() == id && impl.IsAvailable())
			{
				impl.SetActive(active);
				// The choice is saved only when a matching implementation is available, so
				// settings for absent SDKs are never written.
				PlayerPrefs.SetInt(GetPrefsKey(id), active ? 1 : 0);
			}
		}
	}

	public static void OnStartComputer(ComputerSim sim)
	{
		foreach (IRealIlluminationImpl impl in ActiveImpls)
		{
			impl.OnStartComputer(sim);
		}
	}

	public static void OnStopComputer(ComputerSim sim)
	{
		foreach (IRealIlluminationImpl impl in ActiveImpls)
		{
			impl.OnStopComputer(sim);
		}
	}

	public static void ShowComputer(ComputerSim sim)
	{
		foreach (IRealIlluminationImpl impl in ActiveImpls)
		{
			impl.ShowComputer(sim);
		}
	}

	public static void HideComputer()
	{
		// Passing a null sim is how implementations are told to show no computer.
		ShowComputer(null);
	}

	public static void ShowKeyCategories(params string[] categories)
	{
		foreach (IRealIlluminationImpl impl in ActiveImpls)
		{
			impl.ShowKeyCategories(categories);
		}
	}
}
