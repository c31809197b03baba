/*
 * Drives a simulated stress-test screen for the computer this object sits under. Start wires live
 * sensor rows and graphs to the ComputerSim and fills the system-info panel, and the on and off
 * buttons start or cancel the TestLoop coroutine. A run idles for WAIT_TIME, turns CPU and GPU
 * load on for TEST_TIME (or until cancelled in infinite mode), then keeps monitoring for
 * MONITOR_TIME with the load off. Update turns the elapsed time that the coroutine accumulates
 * into the clock text, and calls OnFinish to set the save's ranOCCT flag once enough time has
 * passed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OCCTApp : MonoBehaviour
{
	public UnityEngine.UI.Text m_status;
	public UnityEngine.UI.Text m_duration;
	public UnityEngine.UI.Button m_on;
	public UnityEngine.UI.Button m_off;
	public UnityEngine.Transform m_sensorValues;
	public OCCTSensorRow m_sensorRowPrefab;
	public UnityEngine.Transform m_sensorGraph;
	public OCCTSensorGraph m_sensorGraphPrefab;
	public UnityEngine.Transform m_systemInfo;
	public UnityEngine.UI.Button m_cpuTab;
	public UnityEngine.UI.Button m_gpuTab;
	public OCCTInfoRow m_infoRowPrefab;
	public UnityEngine.UI.Button m_infinite;
	public UnityEngine.UI.Button m_automatic;
	/// <summary>
	/// Phase lengths in seconds. An automatic run lasts 5 + 20 + 5 = 30 seconds, which is the span
	/// Update counts down from.
	/// </summary>
	private const float WAIT_TIME = 5f;
	private const float TEST_TIME = 20f;
	private const float MONITOR_TIME = 5f;
	private ComputerSave m_comp;
	private ComputerSim m_sim;
	/// <summary>
	/// Sensor colours are handed out in creation order through m_sensorID. CPU temperature takes
	/// blue and the throttled row takes cyan; each active GPU and then power draw take the entries
	/// after that.
	/// </summary>
	private UnityEngine.Color[] m_colours = new UnityEngine.Color[]
	{
		UnityEngine.Color.blue,
		UnityEngine.Color.cyan,
		UnityEngine.Color.green,
		UnityEngine.Color.grey,
		UnityEngine.Color.magenta,
		UnityEngine.Color.white
	};
	/// <summary>
	/// Non-null while a run is in progress. Update and OnOff use it as the running flag.
	/// </summary>
	private UnityEngine.Coroutine m_testLoop;
	/// <summary>
	/// The last load state pushed to the simulation, so SetLoad forwards only changes.
	/// </summary>
	private bool m_load;
	private int m_sensorID;
	/// <summary>
	/// True means a fixed 20-second test phase with a countdown clock; false means an unbounded
	/// test phase with a count-up clock.
	/// </summary>
	private bool m_automaticValue;
	private DateTime m_testStart;
	/// <summary>
	/// Seconds of run time, summed from frame deltas by TestLoop and reset to zero in OnOn.
	/// </summary>
	private double m_testElapsedTime;

	private void Start()
	{
		this.m_comp = base.GetComponentInParent<VirtualComputer>().GetComputer();
		this.m_sim = base.GetComponentInParent<VirtualComputer>().GetComputerSim();
		this.m_status.text = string.Empty;
		this.m_duration.text = string.Empty;
		this.SetOn(false);
		// The CPU temperature graph spans 0 to 110, the same ceiling used for each GPU.
		this.AddSensor(I2.Loc.ScriptLocalization.OCCT.CPUTemp, 110f, delegate()
		{
			return this.m_sim.GetCpuInternalTemp();
		}, delegate(float temp)
		{
			return temp.ToCelsius();
		});
		// The throttle state gets a text row but no graph, so it takes its colour and advances
		// m_sensorID itself instead of going through AddSensor. It reports 1 while throttled and 0
		// otherwise, so its min and max columns read No or Yes.
		this.m_sensorRowPrefab.Instantiate(this.m_sensorValues, I2.Loc.ScriptLocalization.OCCT.CPUThrottled, this.m_colours[this.m_sensorID++], delegate()
		{
			return (!this.m_sim.IsCpuThrottled()) ? 0f : 1f;
		}, delegate(float throttled)
		{
			return (throttled <= 0f) ? I2.Loc.ScriptLocalization.AddPrograms.NO : I2.Loc.ScriptLocalization.AddPrograms.YES;
		});
		int gpuIndex = 0;
		foreach (PartInstance partInstance in this.m_comp.pciSlots)
		{
			// Only active PCI parts are counted, so GPU numbers run consecutively among active
			// cards rather than following slot positions.
			if (partInstance != null && partInstance.IsActive())
			{
				// Copied into a per-iteration local so each closure keeps its own GPU number;
				// capturing gpuIndex directly would make every GPU sensor read the final count.
				int gpu = gpuIndex;
				this.AddSensor(string.Format(I2.Loc.ScriptLocalization.OCCT.GPUTemp, gpu), 110f, delegate()
				{
					return this.m_sim.GetGpuInternalTemp(gpu);
				}, delegate(float temp)
				{
					return temp.ToCelsius();
				});
				gpuIndex++;
			}
		}
		// The power graph ceiling is 10% above the PSU rating, e.g. a 650 W unit gives 715. The
		// row shows the draw truncated to whole watts.
		this.AddSensor(I2.Loc.ScriptLocalization.OCCT.PowerDraw, (this.m_comp.psuID.GetPart() as PartDescPSU).m_wattage * 1.1f, delegate()
		{
			return this.m_sim.GetWattage();
		}, (float watts) => ((int)watts).ToWattage());
		this.ShowCPUInfo();
		// Infinite switches to the unbounded mode and Automatic switches back to the 20-second
		// run. Each switch goes through SetAutomatic, which cancels any running test.
		this.m_infinite.onClick.AddListener(delegate()
		{
			this.SetAutomatic(false);
		});
		this.m_automatic.onClick.AddListener(delegate()
		{
			this.SetAutomatic(true);
		});
		this.SetAutomatic(true);
	}
	/// <summary>
	/// Creates a matching value row and graph in the current colour, with a graph x scale of 10 and
	/// a y range from 0 to maxValue, then moves on to the next colour.
	/// </summary>
	private void AddSensor(string name, float maxValue, Func<float> valueFn, Func<float, string> stringifyFn)
	{
		this.m_sensorRowPrefab.Instantiate(this.m_sensorValues, name, this.m_colours[this.m_sensorID], valueFn, stringifyFn);
		this.m_sensorGraphPrefab.Instantiate(this.m_sensorGraph, 10f, maxValue, this.m_colours[this.m_sensorID], valueFn);
		this.m_sensorID++;
	}

	private void Update()
	{
		if (this.m_testLoop != null)
		{
			// Elapsed time is truncated to whole seconds before the clock is built, e.g. 12.8 s
			// counts as 12 s.
			DateTime currentTime = this.m_testStart + new TimeSpan(0, 0, (int)this.m_testElapsedTime);
			// Automatic mode counts down from 30 s, the three phases together, and infinite mode
			// counts up. For example, 12 s elapsed shows 00:18 in automatic mode and 00:12 in
			// infinite mode.
			TimeSpan ts = (!this.m_automaticValue) ? (currentTime - this.m_testStart) : (new TimeSpan(0, 0, 30) - (currentTime - this.m_testStart));
			this.m_duration.text = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
			// Reads the Seconds component of the elapsed span, e.g. 26 s elapsed gives 26 - 5 = 21
			// > 20 and calls OnFinish. Once ranOCCT is set, the check no longer fires.
			if (!this.m_comp.m_status.ranOCCT && (currentTime - this.m_testStart).Seconds - WAIT_TIME > TEST_TIME)
			{
				this.OnFinish();
			}
		}
	}

	/// <summary>
	/// Runs the three phases. Each frame's deltaTime is added to both the phase timer and
	/// m_testElapsedTime, so Update's clock follows the coroutine; yield return null waits one
	/// frame.
	/// </summary>
	private IEnumerator TestLoop()
	{
		this.m_testStart = DateTime.Now;
		this.m_status.text = I2.Loc.ScriptLocalization.OCCT.Started;
		float waitTimeTimer = 0f;
		while (waitTimeTimer < WAIT_TIME)
		{
			this.m_testElapsedTime += (double)UnityEngine.Time.deltaTime;
			waitTimeTimer += UnityEngine.Time.deltaTime;
			yield return null;
		}
		this.m_status.text = I2.Loc.ScriptLocalization.OCCT.Testing;
		this.SetLoad(true);
		float testTimeTimer = 0f;
		// In infinite mode the limit is float.MaxValue, so the load phase lasts until OnOff stops
		// the coroutine.
		while (testTimeTimer < ((!this.m_automaticValue) ? float.MaxValue : TEST_TIME))
		{
			this.m_testElapsedTime += (double)UnityEngine.Time.deltaTime;
			testTimeTimer += UnityEngine.Time.deltaTime;
			yield return null;
		}
		this.m_status.text = I2.Loc.ScriptLocalization.OCCT.Done;
		// Load goes off before the monitor phase, while the sensor rows and graphs keep sampling.
		this.SetLoad(false);
		float monitorTimeTimer = 0f;
		while (monitorTimeTimer < MONITOR_TIME)
		{
			this.m_testElapsedTime += (double)UnityEngine.Time.deltaTime;
			monitorTimeTimer += UnityEngine.Time.deltaTime;
			yield return null;
		}
		this.m_status.text = I2.Loc.ScriptLocalization.OCCT.Finished;
		this.SetOn(false);
		// Clearing the handle stops Update's clock and keeps a later OnOff from reporting
		// Cancelled.
		this.m_testLoop = null;
		yield break;
	}

	private void SetLoad(bool on)
	{
		if (on != this.m_load)
		{
			this.m_sim.SetCPULoad(on);
			this.m_sim.SetGPULoad(on);
			this.m_load = on;
		}
	}

	/// <summary>
	/// Changing mode always cancels a run in progress through OnOff. The button for the mode now in
	/// use is disabled.
	/// </summary>
	private void SetAutomatic(bool auto)
	{
		this.m_automaticValue = auto;
		this.m_automatic.interactable = !auto;
		this.m_infinite.interactable = auto;
		this.OnOff();
	}

	/// <summary>
	/// Clears the panel, then adds the CPU and motherboard names, a column header, and live rows
	/// that compare current clocks with their base values. The bus row's base is fixed at 100.
	/// </summary>
	public void ShowCPUInfo()
	{
		this.SetInfoTab(true);
		this.m_infoRowPrefab.InstantiateInfo(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.CPUName, this.m_comp.cpuID.GetPart().m_uiName);
		this.m_infoRowPrefab.InstantiateInfo(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.Motherboard, this.m_comp.motherboardID.GetPart().m_uiName);
		this.m_infoRowPrefab.InstantiateHeader(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.Current, I2.Loc.ScriptLocalization.OCCT.Original, I2.Loc.ScriptLocalization.OCCT.Overclock);
		BiosConfig bc = this.m_comp.GetBiosConfig();
		// The row reads the current CPU speed from the BIOS config every frame; its base is the
		// part's rated frequency.
		this.m_infoRowPrefab.InstantiateValues(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.CPU, () => bc.GetCPUSpeed(), (this.m_comp.cpuID.GetPart() as PartDescCPU).m_freqMhz, (int freq) => freq.ToHZ());
		this.m_infoRowPrefab.InstantiateValues(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.Bus, () => bc.m_baseClock, 100, (int freq) => freq.ToHZ());
	}

	/// <summary>
	/// Makes two passes over the powered PCI parts: first the names, then the header, then clock
	/// and memory clock rows for each GPU. Both passes number the GPUs in the same order, so names
	/// and clocks line up.
	/// </summary>
	public void ShowGPUInfo()
	{
		this.SetInfoTab(false);
		int gpuIndex = 0;
		foreach (PartInstance partInstance in this.m_comp.pciSlots)
		{
			if (partInstance != null && partInstance.IsPowered())
			{
				this.m_infoRowPrefab.InstantiateInfo(this.m_systemInfo, string.Format(I2.Loc.ScriptLocalization.OCCT.GPUName, gpuIndex), partInstance.GetPart().m_uiName);
				gpuIndex++;
			}
		}
		this.m_infoRowPrefab.InstantiateHeader(this.m_systemInfo, I2.Loc.ScriptLocalization.OCCT.Current, I2.Loc.ScriptLocalization.OCCT.Original, I2.Loc.ScriptLocalization.OCCT.Overclock);
		BiosConfig bc = this.m_comp.GetBiosConfig();
		gpuIndex = 0;
		foreach (PartInstance partInstance2 in this.m_comp.pciSlots)
		{
			if (partInstance2 != null && partInstance2.IsPowered())
			{
				// The as cast gives null for a part whose description is not a PartDescGPU.
				PartDescGPU gpu = partInstance2.GetPart() as PartDescGPU;
				this.m_infoRowPrefab.InstantiateValues(this.m_systemInfo, string.Format(I2.Loc.ScriptLocalization.OCCT.GPUClock, gpuIndex), () => bc.m_gpuClock, gpu.m_coreClockFreq, (int freq) => freq.ToHZ());
				this.m_infoRowPrefab.InstantiateValues(this.m_systemInfo, string.Format(I2.Loc.ScriptLocalization.OCCT.GPUMemClock, gpuIndex), () => bc.m_gpuMemClock, gpu.m_memClockFreq, (int freq) => freq.ToHZ());
				gpuIndex++;
			}
		}
	}

	private void SetInfoTab(bool cpu)
	{
		this.m_cpuTab.interactable = !cpu;
		this.m_gpuTab.interactable = cpu;
		// Unity's Destroy takes effect at the end of the frame, so the child list is not altered
		// while it is being walked.
		foreach (object child in this.m_systemInfo)
		{
			UnityEngine.Object.Destroy(((UnityEngine.Transform)child).gameObject);
		}
	}

	private void OnDestroy()
	{
		// Turns the simulated load off when the app is destroyed, because TestLoop stops together
		// with this object.
		this.SetLoad(false);
	}

	public void OnOn()
	{
		this.SetOn(true);
		// Debug shortcut: marks the test as run at once and resets the buttons without starting a
		// coroutine.
		if (DebugVars.s_instantOCCT)
		{
			this.OnFinish();
			this.SetOn(false);
		}
		else
		{
			// Elapsed time must be reset before starting, because Update adds it to the fresh
			// m_testStart.
			this.m_testElapsedTime = 0.0;
			this.m_testLoop = base.StartCoroutine(this.TestLoop());
		}
	}

	/// <summary>
	/// Cancels the run if there is one, and turns the load off even when no run is active.
	/// </summary>
	public void OnOff()
	{
		this.SetOn(false);
		this.SetLoad(false);
		if (this.m_testLoop != null)
		{
			base.StopCoroutine(this.m_testLoop);
			this.m_testLoop = null;
			this.m_status.text = I2.Loc.ScriptLocalization.OCCT.Cancelled;
		}
	}

	private void SetOn(bool on)
	{
		// The On button is usable only while the test is off, and Off only while it is on.
		this.m_on.interactable = !on;
		this.m_off.interactable = on;
	}

	/// <summary>
	/// Records in the save that the test has run. When the computer sits on a workstation, the Case
	/// under it re-evaluates the game status.
	/// </summary>
	private void OnFinish()
	{
		this.m_comp.m_status.ranOCCT = true;
		if (base.GetComponentInParent<WorkStation>())
		{
			base.GetComponentInParent<WorkStation>().GetComponentInChildren<Case>().UpdateGameStatus();
		}
	}
}
