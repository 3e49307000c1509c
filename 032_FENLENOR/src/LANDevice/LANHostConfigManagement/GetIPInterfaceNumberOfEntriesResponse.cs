namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetIPInterfaceNumberOfEntries.
    /// </summary>
    public sealed class GetIPInterfaceNumberOfEntriesResponse
    {
        public ushort NewIPInterfaceNumberOfEntries { get; set; }
    }
}
