namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetRadioMode.
    /// </summary>
    public sealed class GetRadioModeResponse
    {
        public bool NewRadioEnabled { get; set; }
    }
}
