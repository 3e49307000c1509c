namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetSSID.
    /// </summary>
    public sealed class GetSSIDResponse
    {
        public string NewSSID { get; set; }
    }
}
