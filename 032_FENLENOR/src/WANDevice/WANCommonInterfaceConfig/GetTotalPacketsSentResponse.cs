namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// The out-arguments of the action GetTotalPacketsSent.
    /// </summary>
    public sealed class GetTotalPacketsSentResponse
    {
        public uint NewTotalPacketsSent { get; set; }
    }
}
