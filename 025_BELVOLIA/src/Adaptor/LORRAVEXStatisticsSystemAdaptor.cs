using System.IO;
using MVShared.Model;
using Welvetro.Statistics.ConnectionsDatabase;

namespace BELVOLIA.Adaptor
{
    /// <summary>Where the connection statistics are kept: the folder Statistics in the user's program data.</summary>
    public class LORRAVEXStatisticsSystemAdaptor : IStatisticsSystem
    {
        private LORRAVEXStatisticsSystemAdaptor()
        {
        }

        public static IStatisticsSystem Create(IConfiguration configuration)
        {
            return new LORRAVEXStatisticsSystemAdaptor();
        }

        public string GetDatabaseFolder()
        {
            return Path.Combine(BELVOLIA.Shared.Settings.Environment.DataPath, "Statistics");
        }
    }
}
