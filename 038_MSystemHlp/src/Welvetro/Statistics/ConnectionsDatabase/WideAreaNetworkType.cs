namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>How a recorded connection reached the internet.</summary>
    public enum WideAreaNetworkType
    {
        LAN,
        WideDSL,
        WideGSM,
        WideHotSpot,
    }
}
