namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// A worker of a scan pool as its derived pool sees it.
    /// </summary>
    public interface IScanPoolWorker
    {
        string WorkerId { get; }

        bool IsMasterWorker { get; }
    }
}
