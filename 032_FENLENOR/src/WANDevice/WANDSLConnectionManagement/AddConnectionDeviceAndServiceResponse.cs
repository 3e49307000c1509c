namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
    /// <summary>
    /// The out-arguments of the action AddConnectionDeviceAndService.
    /// </summary>
    public sealed class AddConnectionDeviceAndServiceResponse
    {
        public string NewWANConnectionDevice { get; set; }
        public string NewWANConnectionService { get; set; }
    }
}
