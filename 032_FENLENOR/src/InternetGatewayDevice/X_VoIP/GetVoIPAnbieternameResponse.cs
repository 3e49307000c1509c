namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetVoIPAnbietername.
    /// </summary>
    public sealed class GetVoIPAnbieternameResponse
    {
        public string NewVoIPAnbietername { get; set; }
    }
}
