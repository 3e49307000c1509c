namespace FENLENOR.WANDevice.WANConnectionDevice.WANEthernetLinkConfig
{
    /// <summary>
    /// The out-arguments of the action GetEthernetLinkStatus.
    /// </summary>
    public sealed class GetEthernetLinkStatusResponse
    {
        public string NewEthernetLinkStatus { get; set; }
    }
}
