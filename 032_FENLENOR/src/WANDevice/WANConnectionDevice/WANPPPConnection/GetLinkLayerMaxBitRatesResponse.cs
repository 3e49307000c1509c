namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetLinkLayerMaxBitRates.
    /// </summary>
    public sealed class GetLinkLayerMaxBitRatesResponse
    {
        public uint NewUpstreamMaxBitRate { get; set; }
        public uint NewDownstreamMaxBitRate { get; set; }
    }
}
