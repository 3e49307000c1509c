namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetTelephoneNetworkMode.
    /// </summary>
    public sealed class GetTelephoneNetworkModeResponse
    {
        public string NewTelephoneNetworkMode { get; set; }
    }
}
