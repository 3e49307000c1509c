namespace WizConnectionNS.Shared.MView
{
    /// <summary>What is done to the router's WLAN over TR-064.</summary>
    public enum PageCnfTR64RouterConfigMode
    {
        Edit = 0,
        SwitchON,
        SwitchOFF,
    }
}
