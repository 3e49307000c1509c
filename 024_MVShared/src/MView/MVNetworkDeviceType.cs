namespace MVShared.MView
{
    /// <summary>
    /// Kinds of device that can appear in the network view.
    /// </summary>
    public enum MVNetworkDeviceType
    {
        Computer,
        ComputerExtended,
        DNSName,
        Router,
        TR064Router,
        Unknown,
        GWNotKnown,
        HomePlug,
        WLanBridge
    }
}
