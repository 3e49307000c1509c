using System.Collections.Generic;
using System.Threading;

namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// The events of one pool worker thread (abort, commands queued, work finished) and its queued
    /// commands.
    /// </summary>
    public interface IThreadSyncHandles
    {
        AutoResetEvent AbortMutex();

        AutoResetEvent ForceRefreshMutex();

        AutoResetEvent WorkFinishedMutex();

        List<object> PendingItems();
    }
}
