namespace MInfraIS2Agents.Scan
{
    public partial class ScanPoolBase<C>
    {
        private sealed partial class WorkerRunner
        {
            /// <summary>
            /// Starts one worker; a master that cannot start fails the whole start and ends the loop.
            /// </summary>
            public bool RunWorker(IExtendedPoolWorker worker)
            {
                pool.OnWorkerStart(worker);
                if (!worker.PrepareWorker() && worker.IsMasterWorker)
                {
                    bScanStart = false;
                    return false;
                }
                return true;
            }
        }
    }
}
