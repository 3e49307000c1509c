namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetSubnetMask.
    /// </summary>
    public sealed class GetSubnetMaskResponse
    {
        public string NewSubnetMask { get; set; }
    }
}
