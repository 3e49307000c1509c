namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
    /// <summary>
    /// The out-arguments of the action GetGenericForwardingEntry.
    /// </summary>
    public sealed class GetGenericForwardingEntryResponse
    {
        public string NewType { get; set; }
        public string NewGatewayIPAddress { get; set; }
        public string NewInterface { get; set; }
        public int NewForwardingMetric { get; set; }
        public string NewStatus { get; set; }
        public bool NewEnable { get; set; }
        public string NewDestIPAddress { get; set; }
        public string NewDestSubnetMask { get; set; }
        public string NewSourceIPAddress { get; set; }
        public string NewSourceSubnetMask { get; set; }
    }
}
