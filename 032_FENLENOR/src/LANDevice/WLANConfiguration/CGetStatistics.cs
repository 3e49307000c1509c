namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action CGetStatistics.
    /// </summary>
    public sealed class CGetStatistics
    {
        public uint NewTotalPacketsSent { get; set; }
        public uint NewTotalPacketsReceived { get; set; }
    }
}
