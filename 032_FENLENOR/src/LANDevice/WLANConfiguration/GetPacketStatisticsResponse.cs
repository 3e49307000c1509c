namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetPacketStatistics.
    /// </summary>
    public sealed class GetPacketStatisticsResponse
    {
        public uint NewTotalPacketSent { get; set; }
        public uint NewTotalPacketReceived { get; set; }
    }
}
