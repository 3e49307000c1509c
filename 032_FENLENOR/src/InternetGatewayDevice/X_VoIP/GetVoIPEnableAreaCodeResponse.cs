namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetVoIPEnableAreaCode.
    /// </summary>
    public sealed class GetVoIPEnableAreaCodeResponse
    {
        public bool NewVoIPEnableAreaCode { get; set; }
    }
}
