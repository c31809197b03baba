/*
 * Drives the in-game monitor of a simulated PC, showing one screen object at a time: BIOS splash,
 * BIOS setup, OS installer, OS loading, the OS itself or a blue screen. Each frame, Update works
 * out the power state from the workstation's motherboard and graphics slots and calls SetOn. When
 * that state changes, SetOn either finds the ComputerSave and ComputerSim and starts the
 * StartupSequence coroutine, or shuts down. Startup waits for any shutdown sound and shows the
 * splash for four seconds. It then enters BIOS setup if the enter-BIOS input is held; otherwise,
 * if CheckBiosError passes, it installs the OS when none is present and boots it. Without a
 * WorkStation parent the screen stays on and boots a generated office computer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class VirtualComputer : MonoBehaviour
{
	public GameObject m_biosStartUp;
	public GameObject m_osInstalling;
	public GameObject m_osLoading;
	public GameObject m_blueScreenOfDeath;
	public OS m_os;
	public Image m_biosImage;

	bool m_on;
	Coroutine m_startUpSequence;
	WorkStation m_workStation;
	Canvas m_canvas;
	public Text m_biosError;
	AudioSource m_shutdownSound;
	public Text m_installMessage;
	public Image m_installProgress;
	public Text m_bsodMessage;

	Bios[] m_bioses;
	ComputerSave m_computer;
	ComputerSim m_sim;

	void Awake()
	{
		// The true argument includes inactive children, so every BIOS variant is found even though
		// SetObjectActive hides them all on the next line.
		m_bioses = GetComponentsInChildren<Bios>(true);
		SetObjectActive(null);
		m_workStation = GetComponentInParent<WorkStation>();
		m_canvas = GetComponentInParent<Canvas>();
	}

	void Update()
	{
		if (m_workStation)
		{
			var mobo = m_workStation.GetMotherboard();
			IEnumerable<Slot> slots = Enumerable.Empty<Slot>();
			if (mobo)
			{
				Case c = m_workStation.m_slot.GetCaseInSlot();
				slots = mobo.gpuSlots.Concat(c.gpuSlots);
			}
			// The PC counts as on only when the motherboard is powered and at least one
			// motherboard or case graphics slot holds a powered component. With no motherboard the
			// slot list stays empty, so Any is false and the PC is off.
			SetOn(mobo && mobo.GetComponent<ComponentPC>().IsPowered() && slots.Any(x => x.GetComponent() && x.GetComponent().IsPowered()));
			// With a monitor assigned, the canvas shows only when the monitor is connected and
			// some powered graphics component is connected externally. With no monitor the canvas
			// is simply left enabled.
			m_canvas.enabled = m_workStation.m_monitor ? m_workStation.m_monitor.IsConnected() &&
				slots.Any(x => x.GetComponent() && x.GetComponent().IsPowered() && x.GetComponent().IsConnectedExternal()) : true;
		}
		else
		{
			// Off a workstation the computer is treated as permanently powered; after the first
			// frame SetOn sees no change and returns at once.
			SetOn(true);
		}
	}

	/// <summary>
	/// Setting m_on directly means a later Update computing true makes SetOn see no change, so the
	/// four-second startup sequence is not run as well.
	/// </summary>
	public void JumpStraightToOS(bool _playStartUpSounds = true)
	{
		m_on = true;
		FindSim();
		if (CheckBiosError())
		{
			SetObjectActive(m_biosStartUp);
		}
		else
		{
			m_sim.UnlockErrors();
			SetObjectActive(m_os.gameObject);
			m_os.OnStartup(GetComputer(), _playStartUpSounds);
		}
	}

	/// <summary>
	/// On a workstation without a motherboard, m_sim keeps whatever value it already had.
	/// </summary>
	void FindSim()
	{
		if (m_workStation)
		{
			m_computer = m_workStation.m_slot.GetComputer();
			if (m_workStation.GetMotherboard())
				m_sim = m_workStation.GetMotherboard().m_sim;
		}
		else
		{
			// Builds a computer from the "office" pre-build, gives it every program id in the
			// database plus random user files, and adds a ComputerSim to this object that is
			// turned on with it.
			m_computer = CareerDesc.GetPreBuild("office").GenerateComputer();
			m_computer.m_software.m_programs = PartsDatabase.GetAllPrograms().Select(x => x.m_id).ToArray();
			m_computer.InstallRandomUserFiles();
			m_sim = gameObject.AddComponent<ComputerSim>();
			m_sim.TurnOn(null, GetComputer());
		}
	}

	/// <summary>
	/// Acts only on transitions, which is what lets Update call this every frame.
	/// </summary>
	void SetOn(bool on)
	{
		if (on == m_on)
			return;

		m_on = on;
		if (on)
		{
			FindSim();
			m_startUpSequence = StartCoroutine(StartupSequence());
		}
		else
		{
			Shutdown(false);
		}
	}

	public void Shutdown(bool playShutdownSound)
	{
		// Stopping the startup or restart coroutine first keeps it from activating a screen after
		// the shutdown.
		if (m_startUpSequence != null)
			StopCoroutine(m_startUpSequence);

		if (m_os.gameObject.activeSelf)
		{
			m_os.OnShutdown();
			if (playShutdownSound)
				m_shutdownSound = SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_osShutdownSound, transform);
		}
		SetObjectActive(null);
	}

	public void OnGainFocus()
	{
		FindSim();
		if (m_os.gameObject.activeSelf)
		{
			m_os.OnGainFocus();
		}
	}

	/// <summary>
	/// Activates only obj among the screens and BIOS variants; null, or any object outside this
	/// set, hides them all.
	/// </summary>
	void SetObjectActive(GameObject obj)
	{
		m_biosStartUp.SetActive(obj == m_biosStartUp);
		m_osLoading.SetActive(obj == m_osLoading);
		m_osInstalling.SetActive(obj == m_osInstalling);
		m_os.gameObject.SetActive(obj == m_os.gameObject);
		m_blueScreenOfDeath.SetActive(obj == m_blueScreenOfDeath);
		foreach (var bios in m_bioses)
		{
			bios.gameObject.SetActive(obj == bios.gameObject);
		}
	}

	public bool InOS()
	{
		// activeInHierarchy, so this is also false when a parent object is inactive.
		return m_os.gameObject.activeInHierarchy;
	}

	public void BlueScreenOfDeath(EmergencyShutdownReason reason)
	{
		if (m_startUpSequence != null)
			StopCoroutine(m_startUpSequence);

		if (m_os.gameObject.activeSelf)
		{
			m_os.OnShutdown();
		}

		// Returns early if a blue screen is already up, so the crash count and the dump text
		// change only once; the OS shutdown above still runs.
		if (m_blueScreenOfDeath.gameObject.activeSelf)
			return;

		SetObjectActive(m_blueScreenOfDeath);

		Achievements.OnBSOD(++m_computer.m_bsodCount);

		StringBuilder sb = new StringBuilder();
		// The fake dump starts at a random multiple of 4 between 400000 and 799999996, printed as
		// 8 hex digits; for example 400000 prints as 00061A80.
		int address = UnityEngine.Random.Range(100000, 200000000) * 4;
		for (int i = 0; i < 10; i++)
		{
			sb.AppendFormat("{0}: ", address.ToString("X8"));
			// Thirty-three steps give 32 random hex digits, with step 16 replaced by a three-space
			// gap. The address then advances 16 per row, for example 00061A80 then 00061A90.
			for (int j = 0; j < 33; ++j)
			{
				if (j == 16)
				{
					sb.Append("   ");
				}
				else
				{
					sb.Append(s_hexDigits.ChooseRandom());
				}
			}
			sb.Append('\n');
			address += 16;
		}
		// The reason is localized through the key "Bios/" plus its enum name, and the dump fills
		// the second slot of the BLUE_SCREEN format.
		m_bsodMessage.text = string.Format(I2.Loc.ScriptLocalization.Bios.BLUE_SCREEN, ("Bios/" + reason).Localized(true), sb);
	}

	/// <summary>
	/// Falls back to the first BIOS when no manufacturer matches, so at least one Bios child must
	/// exist.
	/// </summary>
	GameObject GetBiosForManufacturer(string manufacturer)
	{
		foreach (var bios in m_bioses)
		{
			if (bios.m_manufacturer == manufacturer)
				return bios.gameObject;
		}
		return m_bioses[0].gameObject;
	}

	IEnumerator StartupSequence()
	{
		// lets finish the shutdown sound before we show the bios or whatever
		while (m_shutdownSound)
		{
			yield return new WaitForEndOfFrame();
		}

		// Clears the previous splash sprite and destroys the previous prompt icon before building
		// a new prompt with both enter-BIOS input icons.
		m_biosImage.sprite = null;
		if (m_currentBiosIcon)
		{
			Destroy(m_currentBiosIcon);
		}
		m_currentBiosIcon = TextGraphicInsert.Set(m_biosError, I2.Loc.ScriptLocalization.Bios.HoldXToEnterBios_New,
			new GameObject[] {
				CommonUI.inputIcon.CreateForCurrent(PCBSInput.m_enterBiosAlt, m_biosError.transform, 0.5f),
				CommonUI.inputIcon.CreateForCurrent(PCBSInput.m_enterBios, m_biosError.transform, 0.5f)
			}
		);

		// The splash sprite is loaded from Resources by the motherboard's manufacturer name; if
		// nothing loads, the image is disabled.
		if (GetComputer().motherboardID != null)
			m_biosImage.sprite = Resources.Load<Sprite>("BiosSplashImages/" + GetComputer().motherboardID.GetPart().m_manufacturer);
		m_biosImage.enabled = (m_biosImage.sprite != null);

		SetObjectActive(m_biosStartUp);
		yield return new WaitForSeconds(4);
		// The input is sampled only once, at the end of the four-second splash.
		if (PCBSInput.m_enterBios.IsHeld() || PCBSInput.m_enterBiosAlt.IsHeld())
		{
			// BIOS setup is entered before CheckBiosError runs, so it opens even when hardware is
			// missing.
			SetObjectActive(GetBiosForManufacturer(m_computer.motherboardID.GetPart().m_manufacturer));
		}
		else if (!CheckBiosError())
		{
			// With no software, the installer coroutine runs to completion, ending with InstallOS,
			// before the loading screen.
			if (GetComputer().m_software == null)
				yield return StartCoroutine(OSInstallProcess());
			m_sim.UnlockErrors();
			SetObjectActive(m_osLoading);
			// Loading lasts 1 divided by the storage speed factor; for example, a factor of 2
			// gives half a second.
			yield return new WaitForSeconds(1 / GetComputerSim().GetStorageSpeedFactor());
			SetObjectActive(m_os.gameObject);
			m_os.OnStartup(GetComputer(), true);
		}
	}

	IEnumerator OSInstallProcess()
	{
		SetObjectActive(m_osInstalling);
		float time = 0;
		float duration = 60;
		while (time < duration)
		{
			// Each frame adds frame time times a random 0–10 multiplier times the storage factor.
			// At factor 1 the multiplier averages 5, so the 60-unit duration takes about 12
			// seconds.
			time += Time.deltaTime * UnityEngine.Random.Range(0f, 10f) * GetComputerSim().GetStorageSpeedFactor();
			// The message index rises by one each seventh of the duration (about 8.57 units),
			// starting at 1; for example, time 30 gives 3 plus 1, which is INSTALL_4.
			int message = (int)(time / (duration / 7)) + 1;
			m_installMessage.text = ("OSInstall/INSTALL_" + message).Localized(true);
			m_installProgress.fillAmount = time / duration;
			yield return new WaitForEndOfFrame();
		}
		GetComputer().InstallOS();
	}

	public void Restart()
	{
		// The shutdown sound started here is what the restarted StartupSequence waits on.
		Shutdown(true);
		m_startUpSequence = StartCoroutine(RestartUpSequence());
	}

	public IEnumerator RestartUpSequence()
	{
		// Resets the sim, waits one second, then runs StartupSequence inline within this
		// coroutine.
		m_sim.Restart();
		yield return new WaitForSeconds(1);
		yield return StartupSequence();
	}

	public ComputerSave GetComputer()
	{
		return m_computer;
	}

	public ComputerSim GetComputerSim()
	{
		return m_sim;
	}

	/// <summary>
	/// Checks the CPU, non-RAID storage, RAM, keyboard and then OS or USB, in that order. The first
	/// failure writes its message to m_biosError and returns true. BrickOverVoltageParts runs
	/// before the checks.
	/// </summary>
	bool CheckBiosError()
	{
		// The prompt icon is destroyed so an error message is not shown with the enter-BIOS icons.
		if (m_currentBiosIcon)
		{
			Destroy(m_currentBiosIcon);
		}
		var comp = GetComputer();
		comp.BrickOverVoltageParts();
		if (comp.cpuID == null || !comp.cpuID.IsPowered())
		{	// no power or broken cpu
			m_biosError.text = I2.Loc.ScriptLocalization.Bios.NO_CPU;
			return true;
		}
		int storageSlotCountFilled = comp.allStorageSlots.Count(x => x != null && x.GetPart().m_subPart == null && x.IsPowered());	// non-raid hard-drives
		if (storageSlotCountFilled == 0)
		{
			m_biosError.text = I2.Loc.ScriptLocalization.Bios.NO_HARD_DISK;
			return true;
		}
		int ramCount = comp.ramSlots.Count(x => x != null && x.IsPowered());
		if (ramCount == 0)
		{
			m_biosError.text = I2.Loc.ScriptLocalization.Bios.NO_RAM;
			return true;
		}
		// The keyboard is checked only on a workstation that has a keyboard object.
		if (m_workStation && m_workStation.m_keyboard && !m_workStation.m_keyboard.IsConnected())
		{
			m_biosError.text = I2.Loc.ScriptLocalization.Bios.NO_KEYBOARD;
			return true;
		}
		// A missing OS passes when a USB drive is inserted; StartupSequence then runs the
		// installer.
		if (comp.m_software == null && !comp.IsUSBDriveInserted())
		{
			m_biosError.text = I2.Loc.ScriptLocalization.Bios.NO_OS;
			return true;
		}
		return false;
	}

	static char[] s_hexDigits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
	private GameObject m_currentBiosIcon;
}
