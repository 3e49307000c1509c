namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetIPInterfaceSpecificEntry.
    /// </summary>
    public sealed class GetIPInterfaceSpecificEntryResponse
    {
        public bool NewEnable { get; set; }
        public string NewIPAddressingType { get; set; }
    }
}
