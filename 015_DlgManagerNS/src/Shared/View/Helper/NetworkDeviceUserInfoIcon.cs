namespace DlgManagerNS.Shared.View.Helper
{
    /// <summary>
    /// The user's icon choice of a network device (VMDNetworkDevice.UserInfoIconIndex); the values
    /// are the icon indices of the edit dialog's list (1 Mein Rechner, 2 Netzwerkrechner,
    /// 3 Router, 9 unbekanntes Gerät). Undefined: no choice, the device type decides.
    /// </summary>
    public enum NetworkDeviceUserInfoIcon
    {
        Undefined = 0,
        PCDial = 1,
        PCCable = 2,
        FritzBox = 3,
        Question = 9,
    }
}
