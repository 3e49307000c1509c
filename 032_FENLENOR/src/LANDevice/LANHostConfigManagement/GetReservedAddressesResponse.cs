namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetReservedAddresses.
    /// </summary>
    public sealed class GetReservedAddressesResponse
    {
        public string NewReservedAddresses { get; set; }
    }
}
