namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetExternalIPAddress.
    /// </summary>
    public sealed class GetExternalIPAddressResponse
    {
        public string NewExternalIPAddress { get; set; }
    }
}
