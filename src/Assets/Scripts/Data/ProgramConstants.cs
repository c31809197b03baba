/// <summary>
/// Two static program settings; both read 0 until other code assigns them.
/// </summary>
public static class ProgramConstants
{
    public static float s_max3DMarkTestDuration;
    public static int s_numberProgramsToVirusScan;
}
