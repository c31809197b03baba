/*
 * GPU overclocking window: Start reads the current core clock, memory clock and voltage settings
 * from the BIOS config and builds a slider for each. Each slider's callback updates a local field.
 * Nothing reaches the BIOS config until OnApply copies the fields back; OnReset moves the sliders
 * to stock values and then applies.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GPUTuner : MonoBehaviour
{
	public GPUTunerParam m_tunerParamPrefab;	
	
	/// <summary>
	/// Stock voltage percent, and the multiple that clock slider limits are rounded to.
	/// </summary>
	private const int ROUND = 100;

	public Transform m_sliderWindow;
	public Text m_clockSpeedText;
	public Text m_memSpeedText;
	public Text m_voltageText;

	private int m_gpuMemClock;
	private int m_gpuClock;
	private int m_gpuVoltagePercent;
	
	private GPUTunerParam m_clockParam;
	private GPUTunerParam m_memParam;
	private GPUTunerParam m_voltsParam;


	void Start()
	{
		ComputerSave pc = GetComponentInParent<VirtualComputer>().GetComputer();
		BiosConfig conf = pc.GetBiosConfig();
		PartInstance gpu = pc.GetGPU();
		PartDescGPU gpuDesc = gpu.GetPart() as PartDescGPU;		
		m_gpuClock = conf.m_gpuClock;
		m_gpuMemClock = conf.m_gpuMemClock;		
		m_gpuVoltagePercent = conf.m_gpuVoltagePercent;

		//	voltage slider
		m_voltsParam = m_tunerParamPrefab.Instantiate(m_sliderWindow,
			m_voltageText, ScriptLocalization.GPUTuner.CoreVoltage,
			ROUND, m_gpuVoltagePercent, 
			ROUND - gpuDesc.m_maxVoltageIncrease, ROUND + gpuDesc.m_maxVoltageIncrease,
			x => m_gpuVoltagePercent = x, ToPercentage);

		// The minimum passed here mirrors the maximum around stock, so the range is centred on the
		// stock frequency.
		m_clockParam = AddQuantisedRange(ScriptLocalization.GPUTuner.CoreClock, m_clockSpeedText, m_gpuClock, 
			gpuDesc.m_coreClockFreq - (gpuDesc.m_maxCoreClockFreq - gpuDesc.m_coreClockFreq), gpuDesc.m_maxCoreClockFreq, 
			x => m_gpuClock = x, ToHZ);		
		m_memParam = AddQuantisedRange(ScriptLocalization.GPUTuner.MemClock, m_memSpeedText, m_gpuMemClock, 
			gpuDesc.m_memClockFreq - (gpuDesc.m_maxMemClockFreq - gpuDesc.m_memClockFreq), gpuDesc.m_maxMemClockFreq,
			x => m_gpuMemClock = x, ToHZ);		
	}

	static string ToHZ(int x)
	{
		return x.ToString() + "<size=20>\u00A0" + ScriptLocalization.ShopProp.Frequency_Unit + "</size>";
	}

	static string ToPercentage(int x)
	{
		return x.ToString() + "<size=10>\u00A0</size>%";
	}

	GPUTunerParam AddQuantisedRange(string name, Text text, int value, int min, int max, System.Action<int> applyFn, System.Func<int, string> stringifyFn)
	{
		// The midpoint of the symmetric range is the stock value, used as the slider's base.
		// Example: stock 1500 and max 1800 give min 1200; count 600 adds 150 to reach 1950, which
		// rounds down to 1900, and adding 100 gives 2000, so min drops by 200 to 1000.
		int quantised = (max + min) / 2;
		int startVal = max;
		int count = max - min;
		max += (int)(count * 0.25f);
		max -= max % ROUND;
		max += ROUND;
		min -= max - startVal;

    return m_tunerParamPrefab.Instantiate(m_sliderWindow, text, name, quantised, value, min, max, applyFn, stringifyFn);
	}

	public void OnApply()
	{
		ComputerSave pc = GetComponentInParent<VirtualComputer>().GetComputer();
		BiosConfig conf = pc.GetBiosConfig();
		conf.m_gpuClock = m_gpuClock;
		conf.m_gpuMemClock = m_gpuMemClock;
		conf.m_gpuVoltagePercent = m_gpuVoltagePercent;
	}

	public void OnReset()
	{
		ComputerSave pc = GetComponentInParent<VirtualComputer>().GetComputer();
		PartDescGPU partDesc = pc.GetGPU().GetPart() as PartDescGPU;
		m_clockParam.m_slider.value = partDesc.m_coreClockFreq;
		m_memParam.m_slider.value = partDesc.m_memClockFreq;
		// Moving the sliders fires their callbacks, which update the fields before OnApply saves
		// them.
		m_voltsParam.m_slider.value = 100;

		OnApply();
	}
}
