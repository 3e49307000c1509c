namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// The out-arguments of the action GetTotalPacketsReceived.
    /// </summary>
    public sealed class GetTotalPacketsReceivedResponse
    {
        public uint NewTotalPacketsReceived { get; set; }
    }
}
