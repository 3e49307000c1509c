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

    /// <summary>Start mode of a Windows service (Win32_Service.StartMode).</summary>
    public enum WMIWIN32_Service_StartMode
    {
        UNKNOWN,
        BOOT,
        SYSTEM,
        AUTO,
        MANUAL,
        DISABLED,
    }

    /// <summary>One Windows service as WMI reports it.</summary>
    public class WMIWin32_Service
    {
        public string Name;
        public string DisplayName;
        public WMIWIN32_Service_State State;
        public WMIWIN32_Service_StartMode StartMode;
    }
}
