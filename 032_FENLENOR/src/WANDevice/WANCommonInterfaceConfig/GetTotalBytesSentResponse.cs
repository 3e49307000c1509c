namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// The out-arguments of the action GetTotalBytesSent.
    /// </summary>
    public sealed class GetTotalBytesSentResponse
    {
        public uint NewTotalBytesSent { get; set; }
    }
}
