namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>What the statistics need from the program: the folder of their files.</summary>
    public interface IStatisticsSystem
    {
        string GetDatabaseFolder();
    }
}
