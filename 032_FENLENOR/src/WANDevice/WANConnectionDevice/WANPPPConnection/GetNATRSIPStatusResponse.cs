namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetNATRSIPStatus.
    /// </summary>
    public sealed class GetNATRSIPStatusResponse
    {
        public bool NewRSIPAvailavle { get; set; }
        public bool NewNATEnabled { get; set; }
    }
}
