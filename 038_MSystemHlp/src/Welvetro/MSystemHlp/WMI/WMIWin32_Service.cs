namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>One Windows service as WMI reports it.</summary>
    public class WMIWin32_Service
    {
        public string Name;
        public string DisplayName;
        public WMIWIN32_Service_State State;
        public WMIWIN32_Service_StartMode StartMode;
    }
}
