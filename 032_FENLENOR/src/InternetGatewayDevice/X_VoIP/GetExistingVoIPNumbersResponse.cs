namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetExistingVoIPNumbers.
    /// </summary>
    public sealed class GetExistingVoIPNumbersResponse
    {
        public ushort NewExistingVoIPNumbers { get; set; }
    }
}
