namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Kind of a device found on the network.
    /// </summary>
    public enum IPMacType
    {
        Unknown = 0,
        GATEWAY = 1,
        HomePlug = 2,
        homeplug = HomePlug,
        TheHapHnrMpr = 3,
        hasTransferRate = 4,
    }
}
