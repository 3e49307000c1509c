/*
 * Visibility states of a network device, NotInit = 0 through MountedButUnavailable = 5. The later
 * names are aliases, so Visible, DetailList and Shared all equal Detected (2).
 */
namespace MVShared.MView
{
    public enum MVNetworkDeviceVisibility
    {
        NotInit,
        Error,
        Detected,
        NotDetected,
        Mounted,
        MountedButUnavailable,

        Visible = Detected, visible = Detected, DetailList = Detected, Shared = Detected,
        Disabled = NotDetected,
        Enabled = Mounted,
    }

}
