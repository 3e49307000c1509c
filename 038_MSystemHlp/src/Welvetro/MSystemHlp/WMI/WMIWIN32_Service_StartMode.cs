namespace Welvetro.MSystemHlp.WMI
{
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
}
