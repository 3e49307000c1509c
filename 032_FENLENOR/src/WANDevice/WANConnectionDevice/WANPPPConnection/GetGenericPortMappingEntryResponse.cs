namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetGenericPortMappingEntry.
    /// </summary>
    public sealed class GetGenericPortMappingEntryResponse
    {
        public string NewRemoteHost { get; set; }
        public ushort NewExternalPort { get; set; }
        public string NewProtocol { get; set; }
        public ushort NewInternalPort { get; set; }
        public string NewInternalClient { get; set; }
        public bool NewEnabled { get; set; }
        public string NewPortMappingDescription { get; set; }
        public uint NewLeaseDuration { get; set; }
    }
}
