namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>How the computer was attached locally for a recorded connection.</summary>
    public enum LocalAreaNetworkType
    {
        LAN,
        WLAN,
    }
}
