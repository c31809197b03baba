/// <summary>
/// Overclocking settings kept as public static fields: base-clock and multiplier limits, CPU and
/// RAM voltage limits with grace margins, overclock and underclock power factors, and 3DMark
/// minimums. Without initializers every field starts at 0, so each min and max pair reads 0 until
/// other code assigns them.
/// </summary>
public static class OverclockConstants
{
    public static int s_defaultBaseClock;
    public static int s_minBaseClock;
    public static int s_maxBaseClock;
    public static float s_minCPUMultiplier;
    public static int s_maxCPUMultiplierPercentage;

    public static float s_cpuMinVoltage;
    public static float s_cpuvmax;
    public static float s_ramMinVoltage;
    public static float s_memoryvmax;
    public static float s_CPUVoltageGrace;
    public static float s_RAMVoltageGrace;
    public static int s_brickVoltagePercentage;
    public static int s_RAMOverclockVsRatePercentage;

    public static float s_cpuOverclockPowerIncrease;
    public static float s_cpuUnderclockPowerDecrease;
    public static float s_gpuOverclockPowerIncrease;
    public static float s_gpuUnderclockPowerDecrease;
    public static float s_refCpuCoolingAF;

    public static int s_min3DMarkCPU;
    public static int s_min3DMarkGPU;
    public static float s_min3DMarkFPS;
}
