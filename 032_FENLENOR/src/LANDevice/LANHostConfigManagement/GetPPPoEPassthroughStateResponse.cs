namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// The out-arguments of the action GetPPPoEPassthroughState.
    /// </summary>
    public sealed class GetPPPoEPassthroughStateResponse
    {
        public bool NewPPPoEPassthroughState { get; set; }
    }
}
