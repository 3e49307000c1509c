namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetVoIPDTMF.
    /// </summary>
    public sealed class GetVoIPDTMFResponse
    {
        public string NewVoIPDTMF { get; set; }
    }
}
