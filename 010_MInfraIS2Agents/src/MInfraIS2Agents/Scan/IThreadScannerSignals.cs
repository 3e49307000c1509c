using System.Threading;

namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// What a thread scanner reads from its scan context: the agent priority and the events for
    /// abort, forced refresh and end of work.
    /// </summary>
    public interface IThreadScannerSignals
    {
        int GetPrio();

        AutoResetEvent AbortMutex();

        AutoResetEvent ForceRefreshMutex();

        AutoResetEvent WorkFinishedMutex();
    }
}
