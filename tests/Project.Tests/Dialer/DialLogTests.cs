using System;
using System.IO;
using System.Xml;
using MCommon.Dialer;
using Xunit;

namespace Project.Tests.Dialer
{
    /// <summary>
    /// The dial log: every dial attempt adds its node to the log file, which keeps the earlier ones.
    /// </summary>
    public class DialLogTests
    {
        [Fact]
        public void EachDialAttemptIsAddedToTheLogFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "dial-log-" + Guid.NewGuid().ToString("N"), "Verbindungsprotokolle.xml");
            try
            {
                foreach (uint referer in new uint[] { 1, 2 })
                {
                    // the hotspot dialer checks its parameters and writes the log before it needs the WLAN
                    Connecting.TalvoZoDialer = null;
                    IDialer dialer = Connecting.TalvoZoDialer;
                    DialParameter param = new DialParameter();
                    param.ProfileName = "HotSpot";
                    param.WLanGuid = Guid.NewGuid();
                    param.EMailUser = "kunde@example.org";
                    param.EMailKennwort = "geheim";
                    param.DialProtocolFileName = file;
                    param.DialRequestReferer = referer;
                    dialer.PreCheckDialParam(param, IntPtr.Zero);
                    dialer.Stop();
                }

                XmlDocument log = new XmlDocument();
                log.Load(file);
                XmlNodeList attempts = log.SelectNodes("/Verbindungsprotokolle/Anwahl");
                Assert.Equal(2, attempts.Count);
                Assert.Contains("-Profil: HotSpot", attempts[0].SelectSingleNode("Titel").InnerText);
                Assert.EndsWith("#1", attempts[0].SelectSingleNode("Start").InnerText);
                Assert.EndsWith("#2", attempts[1].SelectSingleNode("Start").InnerText);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
