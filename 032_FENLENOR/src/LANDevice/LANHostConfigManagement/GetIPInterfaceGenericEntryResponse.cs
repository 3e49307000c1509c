namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetIPInterfaceGenericEntry.
    /// </summary>
    public sealed class GetIPInterfaceGenericEntryResponse
    {
        public bool NewEnable { get; set; }
        public string NewIPAddress { get; set; }
        public string NewSubnetMask { get; set; }
        public string NewIPAddressingType { get; set; }
        public ushort NewIPInterfaceNumberOfEntries { get; set; }
    }
}
