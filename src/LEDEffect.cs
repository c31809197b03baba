/// <summary>
/// LED lighting modes; COUNT follows the real modes, so its value gives their number.
/// </summary>
public enum LEDEffect
{
    STATIC,
    BREATHE,
    RAINBOW,
    FLASH,
    RAMP,
    OFF,
    COUNT
}
