using System;
using System.Collections.Generic;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>
    /// The connection statistics: the record of the running session, the stored records of the
    /// selected kinds (handed to the callback), and a notice when the current connection changes.
    /// </summary>
    public interface IStatisticsDatabase
    {
        event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        /// <summary>Null when no connection is running.</summary>
        ConnectionRecord GetRecordForCurrentSession();

        void DoQuery(bool dsl, bool wlan, bool modem, bool hotSpot, Action<IEnumerable<ConnectionRecord>> result);
    }
}
