using System;
using System.IO;
using Xunit;

namespace Project.Tests.Service
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsFileRoundTrips()
        {
            string file = Path.Combine(Path.GetTempPath(), "srvsettings-" + Guid.NewGuid().ToString("N"), "SrvManag.xml");
            try
            {
                SrvManager.Config.Config config = new SrvManager.Config.Config(new FileInfo(file));
                Assert.Equal(0, config.ReadStartScan());
                config.WriteStartScan(1);
                config.WriteStartScan(0);
                config.WriteStartScan(1);

                File.WriteAllText(file, File.ReadAllText(file).Replace("</USSlib>", "<Trace>1</Trace></USSlib>"));
                SrvManager.Config.Config reread = new SrvManager.Config.Config(new FileInfo(file));
                Assert.Equal(1, reread.ReadStartScan());
                Assert.Equal(1, reread.ReadTraceOn());
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), "<StartScan>"));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
