namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetUsableOutbound.
    /// </summary>
    public sealed class GetUsableOutboundResponse
    {
        public string NewUsableNumber { get; set; }
    }
}
