namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
    /// <summary>
    /// The out-arguments of the action GetGenericConnectionServiceEntry.
    /// </summary>
    public sealed class GetGenericConnectionServiceEntryResponse
    {
        public string NewWANConnectionDevice { get; set; }
        public string NewWANConnectionService { get; set; }
        public string NewName { get; set; }
    }
}
