/*
 * Drives the colours of a computer's case, part, pipe and peripheral LEDs from per-LED configs.
 * TurnOn rebuilds lists in pairs, where the LED at index i in m_LEDs or m_perifLEDs is coloured by
 * the config at index i in m_effects or m_perifEffects. Update then advances m_time and applies
 * each config's colour for that time to its LED. RegisterLEDs fills both pairs of lists and also
 * groups configs by group ID. TurnOn attaches a handler to the workstation's config-change event,
 * which re-runs peripheral registration, and TurnOff detaches it.
 */
using PCBS;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;


public class LEDDriver
{
	public LEDDriver()
	{
	}

	public float m_time { get; private set; }

	public void TurnOn(Case caseC, ComputerSave save)
	{
		var driverConfig = LEDDriverConfig.CreateForComputer(save);
		// The lists are rebuilt only when the save has software; otherwise they keep whatever an
		// earlier TurnOn registered, and only m_lastLedConfig and m_time are reset.
		bool hasCustomSettingsOrUsesRGBSync = save.m_software != null;

		if (hasCustomSettingsOrUsesRGBSync)
		{
			save.m_software.m_LEDConfig.Update(driverConfig);

			if (caseC)
			{
				// Clearing all six collections together keeps LEDs index-aligned with their
				// configs and restarts the per-part counters at 0, so a part gets the same
				// "partId:n" key on every TurnOn.
				m_LEDs.Clear();
				m_perifLEDs.Clear();
				m_perifEffects.Clear();
				m_effects.Clear();
				m_partIndex.Clear();
				m_LEDsPerGroup.Clear();

				// Register case LEDs
				RegisterLEDs(m_LEDs, m_effects, save.caseID.GetPartId(), save.caseID.GetPart().m_uiName, caseC.m_leds, save.m_software.m_LEDConfig);

				// Include part LED's in computer 
				foreach (var component in caseC.GetComponentsInChildren<ComponentPC>())
				{
					if (component.GetPartInstance() != null && !component.m_isProxy 
						&& component.UIName == CasePartName.Generic)
					{
						RegisterLEDs(m_LEDs, m_effects, component.GetPartInstance().GetPartId(), component.GetPartDesc().m_uiName, component.GetLEDs(), save.m_software.m_LEDConfig);
					}
				}

				// find pipe LED'S
				foreach (var p in caseC.GetComponentsInChildren<PipeConnectorDesc>().Where(x => x && x.GetComponent<LED>() != null).ToArray())
				{
					// Every pipe connector registers under the one pipe connector type id, so
					// m_partIndex gives each connector its own key, "id:0", "id:1" and so on, in
					// the order found.
					RegisterLEDs(m_LEDs, m_effects, GameController.Get().GetPipeConnectorType().m_id, GameController.Get().GetPipeConnectorType().m_uiName, p.GetComponents<LED>(), save.m_software.m_LEDConfig);
				}

				// WS for Peripherals
				m_workStation = caseC.GetComponentInParent<WorkStation>();
				RegisterPerifLEDs(m_workStation);
				if (m_workStation != null)
				{
					m_workStation.m_configChange += OnConfigChange;
				}
			}
		}

		// Defaults to the first case or part config, else the first peripheral config; if both
		// lists are empty, the previous value is kept.
		if (m_effects.Count > 0)
		{
			m_lastLedConfig = m_effects[0];
		}
		else if (m_perifEffects.Count > 0)
		{
			m_lastLedConfig = m_perifEffects[0];
		}
		m_time = 0f;
	}

	LEDConfig m_lastLedConfig = null;

	public void TurnOff()
	{
		if (m_workStation != null)
		{
			m_workStation.m_configChange -= OnConfigChange;
			m_workStation = null;
		}
	}

	public void RegisterPerifLEDs(WorkStation ws)
	{
		if (ws != null)
		{
			var slots = ws.m_peripheralSlots;
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i])
				{
					var per = slots[i].GetPeripheral();
					if (per != null && per.GetDesc() != null)
					{
						RegisterLEDs(m_perifLEDs, m_perifEffects, per.GetDesc().m_id, per.GetDesc().m_uiName, per.GetLEDs(), per.m_LEDConfig);
					}
				}
			}
		}
		// Walks backwards so RemoveAt does not shift entries not yet visited, and removes the same
		// index from both lists to keep each destroyed LED paired with its config.
		for (int i = m_perifLEDs.Count - 1; i >= 0; i--)
		{
			if (m_perifLEDs[i] == null)
			{
				m_perifLEDs.RemoveAt(i);
				m_perifEffects.RemoveAt(i);
			}
		}
		m_perifEffects.TrimExcess();
		m_perifLEDs.TrimExcess();
	}

	private readonly List<LED> m_LEDs = new List<LED>();
	private readonly List<LED> m_perifLEDs = new List<LED>();
	private readonly List<LEDConfig> m_effects = new List<LEDConfig>();
	private readonly List<LEDConfig> m_perifEffects = new List<LEDConfig>();
	/// <summary>
	/// Next instance number per part ID, used to build the "partId:n" config key.
	/// </summary>
	private readonly Dictionary<string, int> m_partIndex = new Dictionary<string, int>();
	private readonly Dictionary<string, List<LEDConfig>> m_LEDsPerGroup = new Dictionary<string, List<LEDConfig>>();
	private WorkStation m_workStation;

	/// <summary>
	/// Skips destroyed LEDs and those not included in the config; if none remain, it returns before
	/// taking an instance number. Two parts with the same id get keys "id:0" and "id:1". An LED
	/// already in the list is skipped without advancing led_index, so configs are matched only to
	/// newly added LEDs.
	/// </summary>
	private void RegisterLEDs(List<LED> LEDs, List<LEDConfig> effects, string partId, string uiName, LED[] leds, LEDDriverConfig config)
	{
		var realLeds = leds
			.Where(x => x && x.IncludeInConfig())
			.ToArray();

		if (!realLeds.Any())
		{
			return;
		}

		var index = m_partIndex.ContainsKey(partId) ? m_partIndex[partId] : 0;
		m_partIndex[partId] = index + 1;

		var key = $"{partId}:{index}";
		var partConfig = config.GetConfig(key);
		if (partConfig == null)
		{
			partConfig = config.RegisterComponent(partId, index, new List<LEDConfig>());
		}

		var led_index = 0;
		foreach (var led in realLeds)
		{
			if (LEDs.Contains(led))
			{
				continue;
			}

			var desc = string.Empty;
			if (led.GetBridge() != null)
			{
				desc = led.GetBridge().m_type + " ";
			}

			desc += uiName;
			led.ComponentID = desc;
			LEDs.Add(led);

			// If the stored list holds 2 configs and the part has 3 LEDs, the third gets a new
			// LEDConfig built from that LED.
			if (led_index >= partConfig.Count)
			{
				partConfig.Add(new LEDConfig(led));
			}

			var ledConfig = partConfig[led_index++];
			effects.Add(ledConfig);
			if (led.IsValidGroupLED())
			{
				if (!m_LEDsPerGroup.ContainsKey(led.GlobalGroupID))
				{
					m_LEDsPerGroup.Add(led.GlobalGroupID, new List<LEDConfig>());
				}
				m_LEDsPerGroup[led.GlobalGroupID].Add(ledConfig);
			}
		}
	}

	public void SetLastLedConfig(LEDConfig cfg) {
		this.m_lastLedConfig = cfg;
	}

	/// <summary>
	/// Relies on index alignment, returning the LED at the index of the first matching config. Case
	/// and part configs are searched before peripheral configs.
	/// </summary>
	public LED GetLEDForConfig(LEDConfig cfg)
	{
		for (var i = 0; i < m_effects.Count; ++i)
		{
			if (m_effects[i] == cfg)
			{
				return m_LEDs[i];
			}
		}

		for (var i = 0; i < m_perifEffects.Count; ++i)
		{
			if (m_perifEffects[i] == cfg)
			{
				return m_perifLEDs[i];
			}
		}

		return null;
	}

	public LEDConfig GetLEDForRealIllumination() {
		return m_lastLedConfig;
	}

	/// <summary>
	/// Matches on a substring of the LED object's name, so the first LED whose name contains the ID
	/// wins.
	/// </summary>
	public LEDConfig GetPeriferalLEDForRealIllumination(string peripheralID) {
		if (m_perifLEDs != null && m_perifEffects != null) {
			for (var i = 0; i < m_perifLEDs.Count; ++i) {
				if (m_perifLEDs[i].name.Contains(peripheralID)) {
					return m_perifEffects[i];
				}
			}
		}
		return null;
	}

	public LEDConfig GetPartLEDForRealIllumination(string partID) {
		if (m_LEDs != null && m_effects != null) {
			for (var i = 0; i < m_LEDs.Count; ++i) {
				if (m_LEDs[i].name.Contains(partID)) {
					return m_effects[i];
				}
			}
		}
		return null;
	}

	public void Update()
	{
		// Time runs from the last TurnOn; after three frames of 0.02 s each, every config is
		// sampled at 0.06 s.
		m_time += Time.deltaTime;
		for (var i = 0; i < m_LEDs.Count; ++i)
		{
			m_LEDs[i].SetColour(m_effects[i].GetColorAtTime(m_time));
		}

		for (int j = 0; j < m_perifLEDs.Count; j++)
		{
			m_perifLEDs[j].SetColour(m_perifEffects[j].GetColorAtTime(m_time));
		}
	}

	/// <summary>
	/// Returns the stored list itself, or null for a group with no LEDs.
	/// </summary>
	public List<LEDConfig> GetLEDsInGroup(string ID) {
		if (m_LEDsPerGroup.ContainsKey(ID)) {
			return m_LEDsPerGroup[ID];
		}
		return null;
	}
	private void OnConfigChange() {
		RegisterPerifLEDs(m_workStation);
	}
}
