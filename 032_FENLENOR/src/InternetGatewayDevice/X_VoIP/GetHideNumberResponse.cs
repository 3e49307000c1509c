namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetHideNumber.
    /// </summary>
    public sealed class GetHideNumberResponse
    {
        public bool NewHideNumber { get; set; }
    }
}
