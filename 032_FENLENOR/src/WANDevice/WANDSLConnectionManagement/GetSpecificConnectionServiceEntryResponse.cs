namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
    /// <summary>
    /// The out-arguments of the action GetSpecificConnectionServiceEntry.
    /// </summary>
    public sealed class GetSpecificConnectionServiceEntryResponse
    {
        public string NewWANConnectionDevice { get; set; }
        public string NewName { get; set; }
    }
}
