namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// What a pool scanner reads from its pool: the agent priority.
    /// </summary>
    public interface IPoolScannerSignals
    {
        int GetPrio();
    }
}
