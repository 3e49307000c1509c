namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
    /// <summary>
    /// The out-arguments of the action AddConnectionService.
    /// </summary>
    public sealed class AddConnectionServiceResponse
    {
        public string NewWANConnectionService { get; set; }
    }
}
