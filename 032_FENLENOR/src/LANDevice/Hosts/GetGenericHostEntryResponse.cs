namespace FENLENOR.LANDevice.Hosts
{
    /// <summary>
    /// The out-arguments of the action GetGenericHostEntry.
    /// </summary>
    public sealed class GetGenericHostEntryResponse
    {
        public string NewIPAddress { get; set; }
        public string NewAddressSource { get; set; }
        public int NewLeaseTimeRemaining { get; set; }
        public string NewMACAddress { get; set; }
        public string NewInterfaceType { get; set; }
        public bool NewActive { get; set; }
        public string NewHostName { get; set; }
    }
}
