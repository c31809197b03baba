/*
 * Simulates a running computer frame by frame. TurnOn stores the save and sets each simulated
 * quantity (temperatures, usage, wattage) to its idle value with idle and load targets taken from
 * the parts. Update then moves each quantity toward its load or idle target, depending on the CPU
 * and GPU load counters. Along the way it checks heat, PSU wattage and time under load, and any
 * failure calls EmergencyShutdown, which shows a blue screen and clears the load counters. Case
 * temperature is derived from component heat and fan airflow. A null m_comp means the machine is
 * off and Update does nothing.
 */
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using PCBS;

public class ComputerSim : MonoBehaviour
{
    public ComputerSim()
    {
    }

    public bool IsRunning()
    {
        return this.m_comp != null;
    }

    /// <summary>
    /// The load is a counter, not a flag, so every true call needs a matching false. For example,
    /// two users turning load on and one turning it off leave it at 1, still loaded. The time under
    /// load resets only when the counter returns to zero.
    /// </summary>
    public void SetCPULoad(bool on)
    {
        this.m_cpuLoad += (on ? 1 : -1);
        if (this.m_cpuLoad == 0)
        {
            this.m_timeUnderCPULoad = 0f;
        }
    }

    public void SetGPULoad(bool on)
    {
        this.m_gpuLoad += (on ? 1 : -1);
        if (this.m_gpuLoad == 0)
        {
            this.m_timeUnderGPULoad = 0f;
        }
    }

    public bool IsCpuThrottled()
    {
        return this.m_cpuThrottled;
    }

    /// <summary>
    /// The ±0.5 jitter applies only to the reading; the simulated value itself is unchanged.
    /// </summary>
    public float GetCpuInternalTemp() { return this.m_cpuTemp.m_current + UnityEngine.Random.Range(-0.5f, 0.5f); }
    public float GetGpuInternalTemp(int gpu)
    {
        // The index counts powered GPUs only, so asking past that count gives 0.
        if (gpu >= this.m_gpuTemp.Length)
        {
            return 0f;
        }
        return this.m_gpuTemp[gpu].m_current + UnityEngine.Random.Range(-0.5f, 0.5f);
    }
    public float GetCaseInternalTemp() { return this.m_caseTemp + UnityEngine.Random.Range(-0.5f, 0.5f); }

    public float GetPhysicalUsage()
    {
        return this.m_memoryUsage.m_current;
    }

    public float GetVirtualUsage()
    {
        return this.m_virtualUsage.m_current;
    }

    public float GetWattage()
    {
        return this.m_wattage.m_current;
    }

    public float GetStorageSpeedFactor()
    {
        return this.m_storageSpeedFactor;
    }

    /// <summary>
    /// Physical use is capped at 80% of m_ram, and any excess spills into virtual memory. Freeing
    /// memory drains virtual first. For example, with 16 GB the cap is 12.8: loading 14 leaves 12.8
    /// physical and 1.2 virtual. Freeing 2 then empties virtual and takes the remaining 0.8 from
    /// physical, giving 12.0.
    /// </summary>
    public void AllocateMemory(float gb)
    {
        if (gb < 0)
        {
            if (this.m_virtualUsage.m_load > 0)
            {
                this.m_virtualUsage.m_load += gb;
                if (this.m_virtualUsage.m_load >= 0)
                {
                    return;
                }
                gb = this.m_virtualUsage.m_load;
                this.m_virtualUsage.m_load = 0;
            }
        }
        this.m_memoryUsage.m_load += gb;
        float total = m_ram * 0.8f;
        if (this.m_memoryUsage.m_load > total)
        {
            //virtual ram
            this.m_virtualUsage.m_load += (this.m_memoryUsage.m_load - total);
            this.m_memoryUsage.m_load = total;
        }
    }

    void Awake()
    {
        this.m_comp = null;
    }

    public void UnlockErrors()
    {
        m_lockError = false;
    }

    /// <summary>
    /// Errors start locked, so EmergencyShutdown is ignored until UnlockErrors is called. The load
    /// counters and timers also restart from zero.
    /// </summary>
    public void TurnOn(Case caseC, ComputerSave comp)
    {
        m_comp = comp;
        m_case = caseC; // we need to turn on the case fans

        this.m_cpuLoad = 0;
        this.m_gpuLoad = 0;

        m_timeUnderCPULoad = 0;
        m_timeUnderGPULoad = 0;
        m_lockError = true;

        m_LEDDriver.TurnOn(caseC, comp);

        this.m_cpuUsage.Init(10, 100);
        this.m_cpuTemp.Init(this.m_comp.GetCPUIdleInternalTemp(), this.m_comp.GetCPULoadInternalTemp());
        if ((this.m_comp.cpuID == null) || !this.m_comp.cpuID.IsActive())
        {
            this.m_cpuExternalTemp.Init(0, 0);
        }
        else
        {
            var cpu = this.m_comp.cpuID.GetPart() as PartDescCPU;
            this.m_cpuExternalTemp.Init(cpu.GetIdleTemp(), cpu.GetLoadTemp());
        }
        this.m_memoryUsage.Init(1, 1);

        var psu = this.m_comp.psuID.GetPart() as PartDescPSU;
        this.m_psuTemp.Init(psu.GetIdleTemp(), psu.GetLoadTemp());
        m_ram = this.m_comp.GetRAM();

        // The GPU arrays hold only powered cards, so i is a compact index over powered slots, not
        // the slot position.
        int gpus = this.m_comp.pciSlots.Count(x => x != null && x.IsPowered());
        m_gpuTemp = new Dynamic[gpus];
        m_gpuExternalTemp = new Dynamic[gpus];
        int i = 0;
        foreach (var slot in this.m_comp.pciSlots)
        {
            if (slot != null && slot.IsPowered())
            {
                var gpu = slot.GetPart() as PartDescGPU;
                var oc = this.m_comp.GetGPUOverClockHeatFactor(slot);
                m_gpuTemp[i].Init(gpu.GetIdleInternalTemp() * oc, this.m_comp.GetGPULoadInternalTemp(i));
                m_gpuExternalTemp[i].Init(gpu.GetIdleInternalTemp() * oc, gpu.GetLoadExternalTemp() * oc);
                i++;
            }
        }

        this.m_wattage.Init(HeatConstants.s_systemWattage, HeatConstants.s_systemWattage);

        m_caseTemp = HeatConstants.s_roomTemperature;
        var bootDrive = comp.GetBiosConfig().GetBootDrive();
        if (bootDrive != null)
        {
            // For example, a boot drive at 1000 MB/s against a reference of 500 gives a factor of
            // 2. With no boot drive, the previous factor is kept.
            m_storageSpeedFactor = (bootDrive.GetPart() as PartDescStorage).m_speedMbs / (float)SimConstants.s_referenceStorageSpeed;
        }
        GameController controller = GameController.Get();
        if (controller.GetCurrentGameState() != GameState.WalkingState)
        {
            RealIllumination.OnStartComputer(this);
        }
    }

    public void TurnOff()
    {
        m_LEDDriver.TurnOff();
        this.m_comp = null;
        RealIllumination.OnStopComputer(this);
    }

    /// <summary>
    /// Re-runs TurnOn with the case and save stored by the last TurnOn, which resets every
    /// simulated value.
    /// </summary>
    public void Restart()
    {
        TurnOn(m_case, m_comp);
    }

    /// <summary>
    /// Dropping both load counters to zero lets the values fall back toward idle. m_comp stays set,
    /// so the simulation keeps running after the blue screen.
    /// </summary>
    void EmergencyShutdown(EmergencyShutdownReason reason)
    {
        if (m_lockError)
        {
            return;
        }
        WorkStation workStation = base.GetComponentInParent<WorkStation>();
        if (workStation)
        {
            var virtualComputer = workStation.GetComponentInChildren<VirtualComputer>();
            virtualComputer.BlueScreenOfDeath(reason);
        }

        this.m_cpuLoad = 0;
        this.m_gpuLoad = 0;
    }

    /// <summary>
    /// Because this is a struct, calling Init or Update on a field or array element changes it in
    /// place; a copy held in a local variable would not write back.
    /// </summary>
    struct Dynamic
    {
        public float m_idle;
        public float m_load;

        public float m_current;

        public void Init(float idle, float load)
        {
            this.m_current = idle;
            this.UpdateLimits(idle, load);
        }

        public void UpdateLimits(float idle, float load)
        {
            this.m_idle = idle;
            this.m_load = load;
        }

        public void Update(bool on, float speedUp, float speedDown)
        {
            // The value moves toward the load target when on and the idle target otherwise, by
            // speed times frame time. For example, 40 toward 80 at 2 per second over 0.5 s gives
            // 41.
            this.m_current = Mathf.MoveTowards(this.m_current, on ? this.m_load : this.m_idle, (on ? speedUp : speedDown) * Time.deltaTime);
        }
    }

    public LEDDriver m_LEDDriver = new LEDDriver();

    float m_caseTemp;
    Dynamic m_cpuTemp;
    Dynamic[] m_gpuTemp;
    Dynamic m_cpuExternalTemp;
    Dynamic[] m_gpuExternalTemp;
    Dynamic m_psuTemp;

    Dynamic m_cpuUsage;
    Dynamic m_memoryUsage;
    Dynamic m_virtualUsage;
    Dynamic m_wattage;

    ComputerSave m_comp;
    Case m_case;

    int m_ram;

    int m_cpuLoad;
    int m_gpuLoad;

    float m_timeUnderCPULoad;
    float m_timeUnderGPULoad;

    bool m_cpuThrottled;
    float m_storageSpeedFactor;

    bool m_lockError;


    /// <summary>
    /// The total demand is written into m_idle and updated with on set to false, so the displayed
    /// wattage chases that figure. Unloaded parts count at a quarter of their wattage, for example
    /// a 100 W CPU counts as 25 W. GPU draw includes every occupied slot, powered or not. Reaching
    /// the PSU rating triggers a shutdown.
    /// </summary>
    void UpdateWattage()
    {
        int psuWattage = (this.m_comp.psuID.GetPart() as PartDescPSU).m_wattage;

        float cpu = this.m_comp.cpuID == null ? 0 : (this.m_comp.cpuID.GetPart() as PartDescCPU).m_wattage * (this.m_cpuLoad > 0 ? 1 : 0.25f) * this.m_comp.GetCPUOverClockHeatFactor();
        float gpu = this.m_comp.pciSlots.Sum(x => x == null ? 0 : (x.GetPart() as PartDescGPU).m_wattage * this.m_comp.GetGPUOverClockHeatFactor(x)) * (this.m_gpuLoad > 0 ? 1 : 0.25f);
        this.m_wattage.m_idle = HeatConstants.s_systemWattage + cpu + gpu;

        this.m_wattage.Update(false, SimConstants.s_wattageUpSpeed, SimConstants.s_wattageDownSpeed);
        if (this.m_wattage.m_current >= psuWattage)
        {
            EmergencyShutdown(EmergencyShutdownReason.WATTAGE);
        }
    }

    private void Update()
    {
        if (this.m_comp == null)
        {
            return;
        }

        m_LEDDriver.Update();

        this.m_cpuUsage.Update(this.m_cpuLoad > 0, SimConstants.s_cpuUsageUpSpeed, SimConstants.s_cpuUsageDownSpeed);
        this.m_cpuTemp.Update(this.m_cpuLoad > 0, SimConstants.s_cpuTempUpSpeed, SimConstants.s_cpuTempDownSpeed);

        // At the shutdown temperature the CPU counts as throttled. With thermal paste and an
        // active cooler the temperature is clamped there instead of shutting the machine down.
        this.m_cpuThrottled = this.m_cpuTemp.m_current >= this.m_comp.GetCPUShutdownTemp();
        if (this.m_cpuTemp.m_current >= this.m_comp.GetCPUShutdownTemp())
        {
            if ((!this.m_comp.thermalPasteApplied) || (this.m_comp.GetActiveCPUCooler() == null))
            {
                EmergencyShutdown(EmergencyShutdownReason.CPU_HEAT);
                return;
            }
            this.m_cpuTemp.m_current = this.m_comp.GetCPUShutdownTemp();
        }

        this.m_cpuExternalTemp.Update(this.m_cpuLoad > 0, SimConstants.s_cpuExtTempUpSpeed, SimConstants.s_cpuExtTempDownSpeed);
        this.m_psuTemp.Update((this.m_cpuLoad > 0) || (this.m_gpuLoad > 0), SimConstants.s_psuExtTempUpSpeed, SimConstants.s_psuExtTempDownSpeed);

        this.UpdateWattage();

        int gpu = 0;
        // Limits are refreshed every frame so that overclock changes take effect while running.
        // gpu indexes the compact arrays and i indexes the slots.
        for (int i = 0; i < this.m_comp.pciSlots.Length; i++)
        {
            if ((this.m_comp.pciSlots[i] != null) && this.m_comp.pciSlots[i].IsPowered())
            {
                var gpuPart = this.m_comp.pciSlots[i].GetPart() as PartDescGPU;
                var oc = this.m_comp.GetGPUOverClockHeatFactor(this.m_comp.pciSlots[i]);
                this.m_gpuTemp[gpu].UpdateLimits(gpuPart.GetIdleInternalTemp() * oc, this.m_comp.GetGPULoadInternalTemp(i));
                this.m_gpuExternalTemp[gpu].UpdateLimits(gpuPart.GetIdleInternalTemp() * oc, gpuPart.GetLoadExternalTemp() * oc);

                this.m_gpuTemp[gpu].Update(this.m_gpuLoad > 0, SimConstants.s_gpuTempUpSpeed, SimConstants.s_gpuTempDownSpeed);
                if (this.m_gpuTemp[gpu].m_current >= gpuPart.m_thermalLimit)
                {
                    EmergencyShutdown(EmergencyShutdownReason.GPU_HEAT);
                    return;
                }
                gpu++;
            }
        }


        // Memory always moves toward m_load, which AllocateMemory sets as the target.
        this.m_memoryUsage.Update(true, SimConstants.s_memUsageUpSpeed, SimConstants.s_memUsageDownSpeed);
        this.m_virtualUsage.Update(true, SimConstants.s_memUsageUpSpeed, SimConstants.s_memUsageDownSpeed);

        // Time under load accumulates for as long as the counter stays nonzero. Any early return
        // skips the case temperature update for that frame.
        if (this.m_cpuLoad != 0)
        {
            this.m_timeUnderCPULoad += Time.deltaTime;
            EmergencyShutdownReason reason;
            if (this.m_timeUnderCPULoad > this.m_comp.GetTimeToFailureUnderCPULoad(out reason))
            {
                EmergencyShutdown(reason);
                return;
            }
        }
        if (this.m_gpuLoad != 0)
        {
            this.m_timeUnderGPULoad += Time.deltaTime;
            EmergencyShutdownReason reason;
            if (this.m_timeUnderGPULoad > this.m_comp.GetTimeToFailureUnderGPULoad(out reason))
            {
                EmergencyShutdown(reason);
                return;
            }
        }



        // The case target adds PSU, CPU and GPU external heat, scales it, and reduces it by net
        // airflow before adding room temperature.
        float heatToCase = 0;

        heatToCase += this.m_psuTemp.m_current;
        heatToCase += this.m_cpuExternalTemp.m_current;
        for (int i = 0; i < this.m_gpuExternalTemp.Length; i++)
        {
            this.m_gpuExternalTemp[i].Update(this.m_gpuLoad > 0, SimConstants.s_gpuExtTempUpSpeed, SimConstants.s_gpuExtTempDownSpeed);
            heatToCase += this.m_gpuExternalTemp[i].m_current;
        }

        heatToCase *= HeatConstants.s_componentHeatToCaseHeat;

        float airflow = 0;
        foreach (var fan in this.m_comp.caseFanSlots)
        {
            if (fan != null && fan.IsPowered())
            {
                // Flipped fans count positive and others negative, so opposing fans cancel. For
                // example, two 0.2 fans facing opposite ways give no cooling.
                airflow += (fan.GetPart() as PartDescCooler).GetCaseCoolingFactor() * (fan.IsFlipped() ? 1 : -1);
            }
        }

        heatToCase *= 1 - Mathf.Abs(airflow);

        heatToCase += HeatConstants.s_roomTemperature;

        // When net airflow exceeds 1 in size, the heat term turns negative, and this clamp keeps
        // the target at room temperature or above.
        heatToCase = Mathf.Max(heatToCase, HeatConstants.s_roomTemperature);

        // The case temperature moves toward the target at 0.5 degrees per second.
        m_caseTemp = Mathf.MoveTowards(this.m_caseTemp, heatToCase, 0.5f * Time.deltaTime);

    }
}
