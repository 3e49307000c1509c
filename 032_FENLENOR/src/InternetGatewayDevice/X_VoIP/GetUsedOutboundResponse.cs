namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetUsedOutbound.
    /// </summary>
    public sealed class GetUsedOutboundResponse
    {
        public string NewPrioNumber { get; set; }
        public string NewAlternativeOneNumber { get; set; }
        public string NewAlternativeTwoNumber { get; set; }
    }
}
