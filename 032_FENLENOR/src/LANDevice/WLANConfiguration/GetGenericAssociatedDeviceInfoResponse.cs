namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetGenericAssociatedDeviceInfo.
    /// </summary>
    public sealed class GetGenericAssociatedDeviceInfoResponse
    {
        public string NewAssociatedDeviceMACAddress { get; set; }
        public string NewAssociatedDeviceIPAddress { get; set; }
        public bool NewAssociatedDeviceAuthState { get; set; }
    }
}
