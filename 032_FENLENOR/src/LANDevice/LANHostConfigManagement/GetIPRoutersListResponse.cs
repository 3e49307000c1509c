namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetIPRoutersList.
    /// </summary>
    public sealed class GetIPRoutersListResponse
    {
        public string NewIPRouters { get; set; }
    }
}
