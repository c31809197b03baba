/// <summary>
/// Up and down speeds, in matching pairs, for CPU and memory usage, wattage, and the CPU, GPU and
/// PSU temperatures, plus an integer reference storage speed. Each field reads 0 until other code
/// assigns it.
/// </summary>
public static class SimConstants
{
    public static float s_cpuUsageUpSpeed;
    public static float s_cpuUsageDownSpeed;
    public static float s_memUsageUpSpeed;
    public static float s_memUsageDownSpeed;
    public static float s_wattageUpSpeed;
    public static float s_wattageDownSpeed;

    public static float s_cpuTempUpSpeed;
    public static float s_cpuTempDownSpeed;
    public static float s_cpuExtTempUpSpeed;
    public static float s_cpuExtTempDownSpeed;
    public static float s_gpuTempUpSpeed;
    public static float s_gpuTempDownSpeed;
    public static float s_gpuExtTempUpSpeed;
    public static float s_gpuExtTempDownSpeed;
    public static float s_psuExtTempUpSpeed;
    public static float s_psuExtTempDownSpeed;

    public static int s_referenceStorageSpeed;
}
