namespace FENLENOR.LANDevice.Hosts
{
    /// <summary>
    /// The out-arguments of the action GetHostNumberOfEntries.
    /// </summary>
    public sealed class GetHostNumberOfEntriesResponse
    {
        public ushort NewHostNumberOfEntries { get; set; }
    }
}
