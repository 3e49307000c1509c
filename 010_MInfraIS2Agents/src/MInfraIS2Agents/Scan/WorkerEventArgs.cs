using System;

namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// A pool worker has finished; Index is its scanner's stop code (0 = no error).
    /// </summary>
    public sealed class WorkerEventArgs : EventArgs
    {
        public readonly IExtendedPoolWorker Worker;

        public readonly int Index;

        public WorkerEventArgs(IExtendedPoolWorker worker, int index)
        {
            Worker = worker;
            Index = index;
        }
    }
}
