/// <summary>
/// Names the cause of an emergency shutdown; NO_SHUTDOWN means none happened.
/// </summary>
public enum EmergencyShutdownReason
{
    NO_SHUTDOWN,
    WATTAGE,
    CPU_HEAT,
    GPU_HEAT,
    CPU_UNDER_VOLTAGE,
    GPU_UNDER_VOLTAGE,
    RAM_UNDER_VOLTAGE
}
