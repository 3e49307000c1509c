namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetVoIPBandwOptiCompress.
    /// </summary>
    public sealed class GetVoIPBandwOptiCompressResponse
    {
        public bool NewVoIPBandwOptiCompress { get; set; }
    }
}
