using System.Threading;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// A worker of a scan pool as the pool drives it: start its thread, signal it to stop (the
    /// returned event is set when it has finished), queue a command, abort it hard and wait for it.
    /// </summary>
    public interface IExtendedPoolWorker : IScanPoolWorker
    {
        bool IsRunning { get; }

        bool PrepareWorker();

        AutoResetEvent WorkerSignal();

        bool TryProcess(object command);

        void Execute();

        bool WaitForExit(int iTimeout);

        event GenericEventHandler<WorkerEventArgs> WorkerEvent;
    }
}
