namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
    /// <summary>
    /// The out-arguments of the action GetForwardNumberOfEntries.
    /// </summary>
    public sealed class GetForwardNumberOfEntriesResponse
    {
        public ushort NewForwardNumberOfEntries { get; set; }
    }
}
