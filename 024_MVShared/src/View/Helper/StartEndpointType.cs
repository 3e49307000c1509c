namespace MVShared.View.Helper
{
    /// <summary>End points of the main line of the connection diagram.</summary>
    public enum StartEndpointType
    {
        LocalHost,
        Internet
    }
}
