namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// The out-arguments of the action GetUserName.
    /// </summary>
    public sealed class GetUserNameResponse
    {
        public string NewUserName { get; set; }
    }
}
