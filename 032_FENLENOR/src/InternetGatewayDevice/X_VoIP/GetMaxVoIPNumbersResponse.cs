namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetMaxVoIPNumbers.
    /// </summary>
    public sealed class GetMaxVoIPNumbersResponse
    {
        public ushort NewMaxVoIPNumbers { get; set; }
    }
}
