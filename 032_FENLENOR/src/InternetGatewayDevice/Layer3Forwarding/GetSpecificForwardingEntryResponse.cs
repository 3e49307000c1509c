namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
    /// <summary>
    /// The out-arguments of the action GetSpecificForwardingEntry.
    /// </summary>
    public sealed class GetSpecificForwardingEntryResponse
    {
        public string NewType { get; set; }
        public string NewGatewayIPAddress { get; set; }
        public string NewInterface { get; set; }
        public int NewForwardMetric { get; set; }
        public string NewStatus { get; set; }
        public bool NewEnable { get; set; }
    }
}
