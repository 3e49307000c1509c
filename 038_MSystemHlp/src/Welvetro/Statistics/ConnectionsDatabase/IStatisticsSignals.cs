using System;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>What the program tells the statistics: connections coming up and going down, and old records to drop.</summary>
    public interface IStatisticsSignals
    {
        void ClearOldRecords(DateTime olderThan);

        /// <summary>The internet is now reached over this connection (a different one ends the running session first).</summary>
        void SignalConnectionUp(IConnectionObject connection);

        /// <summary>The internet connection is gone; the running session is recorded.</summary>
        void SignalConnectionDown();
    }
}
