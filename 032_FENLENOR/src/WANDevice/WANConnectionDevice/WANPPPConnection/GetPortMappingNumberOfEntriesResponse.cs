namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetPortMappingNumberOfEntries.
    /// </summary>
    public sealed class GetPortMappingNumberOfEntriesResponse
    {
        public uint NewPortMappingNumberOfEntries { get; set; }
    }
}
