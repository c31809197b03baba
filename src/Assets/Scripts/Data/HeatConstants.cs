/// <summary>
/// Shared heat-model settings kept as public static fields, grouped into room and system values,
/// wattage-to-temperature factors, fan and cooling factors, and case-temperature feedback. None has
/// an initializer, so each reads 0 until other code assigns it.
/// </summary>
public static class HeatConstants
{
    public static float s_roomTemperature;
    public static int s_systemWattage;

    public static float s_cpuWattStartCelsius;
    public static float s_cpuWattStartScale;
    public static float s_cpuWattToCelsius;
    public static float s_cpuWattToIdleCelsius;
    public static float s_gpuWattToCelsius;
    public static float s_gpuWattToIdleCelsius;
    public static float s_psuIdleTemp;
    public static float s_psuLoadTemp;

    public static float s_fanBaseCooling;
    public static float s_fanAirFlowToCPUCoolingFactor;
    public static float s_fanAirFlowToCaseCoolingFactor;
    public static float s_waterCoolingBonus;
    public static float s_noThermalPasteFactor;
    public static float s_maxCPUCoolingFactorToIdle;

    public static float s_componentHeatToCaseHeat;
    public static float s_caseTempFeedbackThreshold;
    public static float s_caseTempFeedbackFactor;
}
