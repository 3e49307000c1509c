namespace FENLENOR.LANDevice.Hosts
{
    /// <summary>
    /// The out-arguments of the action GetSpecificHostEntry.
    /// </summary>
    public sealed class GetSpecificHostEntryResponse
    {
        public string NewIPAddress { get; set; }
        public string NewAddressSource { get; set; }
        public uint NewLeaseTimeRemaining { get; set; }
        public string NewInterfaceType { get; set; }
        public bool NewActive { get; set; }
        public string NewHostName { get; set; }
    }
}
