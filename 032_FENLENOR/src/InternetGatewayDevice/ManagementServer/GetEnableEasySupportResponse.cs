namespace FENLENOR.InternetGatewayDevice.ManagementServer
{
    /// <summary>
    /// The out-arguments of the action GetEnableEasySupport.
    /// </summary>
    public sealed class GetEnableEasySupportResponse
    {
        public bool NewEasySupportState { get; set; }
    }
}
