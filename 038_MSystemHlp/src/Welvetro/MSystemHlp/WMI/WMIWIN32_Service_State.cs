namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>State of a Windows service (Win32_Service.State).</summary>
    public enum WMIWIN32_Service_State
    {
        UNKNOWN,
        STOPPED,
        START_PENDING,
        STOP_PENDING,
        RUNNING,
        CONTINUE_PENDING,
        PAUSE_PENDING,
        PAUSED,
    }
}
