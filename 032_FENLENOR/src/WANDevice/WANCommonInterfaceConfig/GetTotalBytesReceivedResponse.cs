namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// The out-arguments of the action GetTotalBytesReceived.
    /// </summary>
    public sealed class GetTotalBytesReceivedResponse
    {
        public uint NewTotalBytesreceived { get; set; }
    }
}
