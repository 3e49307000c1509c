namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetVoIPAreaCode.
    /// </summary>
    public sealed class GetVoIPAreaCodeResponse
    {
        public string NewVoIPAreaCode { get; set; }
    }
}
