namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>An internet connection as the statistics and the transfer rate see it: its kinds and its byte counters.</summary>
    public interface IConnectionObject
    {
        /// <summary>Identity of the connection (same connection, same key).</summary>
        string Key { get; }
        WideAreaNetworkType WideType { get; }
        LocalAreaNetworkType LocalType { get; }

        /// <summary>Bytes received and sent so far on the connection's network interface; false when they can't be read.</summary>
        bool GetTransferredBytes(out long received, out long sent);
    }
}
