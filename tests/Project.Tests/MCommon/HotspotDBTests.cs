using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Xunit;

namespace Project.Tests.MCommonTests
{
    /// <summary>
    /// Searches on the hotspot database that ships with the program (HotspotDB.xml).
    /// </summary>
    public class HotspotDBTests
    {
        static List<string> Names(DataTable table)
        {
            List<string> names = new List<string>();
            foreach (DataRow row in table.Rows)
                names.Add((string)row["Name"]);
            names.Sort();
            return names;
        }

        [Fact]
        public void TextSearchFindsTheSelectedCountriesHotspots()
        {
            using (new TempAppData())
            {
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.Init());
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.Open(new[] { "DE" }, false));
                DataTable result = null;
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.SearchHotspot("Köln", ref result));
                Assert.Equal(new[] { "Hauptbahnhof Köln" }, Names(result));

                HotspotDB.Close();
                HotspotDB.Open(new[] { "DE" }, true);
                HotspotDB.SearchHotspot("köln", ref result);
                Assert.Equal(new[] { "Hauptbahnhof Köln", "Stadtcafé Köln" }, Names(result));
                HotspotDB.Close();
            }
        }

        [Fact]
        public void DistanceSearchKeepsHotspotsWithinTheRadius()
        {
            using (new TempAppData())
            {
                HotspotDB.Init();
                HotspotDB.Open(null, false);
                DataTable result = null;
                LocationCoord bonn = new LocationCoord(50, 43, 55, 7, 5, 49);
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.SearchHotspot(bonn, 10.0, ref result));
                Assert.Equal(new[] { "Hauptbahnhof Bonn", "Marktplatz Café" }, Names(result));
                foreach (DataRow row in result.Rows)
                    Assert.True((double)row["Distance"] < 1.0);
                HotspotDB.Close();
            }
        }

        [Fact]
        public void SelectionWithoutHotspotsAsksForAnotherSelection()
        {
            using (new TempAppData())
            {
                HotspotDB.Init();
                HotspotDB.Open(new[] { "NL" }, false);
                DataTable result = null;
                Assert.Equal(HotspotDB.HSDBState.COUNTRY_SELECTION_NEEDS_UPDATE, HotspotDB.CurrentState);
                Assert.Equal((SystemErrorCodes)HotspotDBSearchErrors.EXTERNAL_DATABASE_NEEDS_UPDATE, HotspotDB.SearchHotspot("", ref result));
                Assert.Equal(SystemErrorCodes.ERROR_INVALID_PARAMETER, HotspotDB.ValidateCountrySelection(new[] { "NL" }, false));
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.ValidateCountrySelection(new[] { "NL" }, true));
                HotspotDB.Close();
            }
        }

        [Fact]
        public void SsidListsComeFromTheProvidersOfAProtocol()
        {
            using (new TempAppData())
            {
                Dictionary<string, List<string>> ssids;
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.SSIDList.Search(HotspotDB.HotspotAuthenticationProtocol.RawUsernamePassword, out ssids));
                Assert.Equal(new[] { "Roaming-Partner" }, new List<string>(ssids.Keys));
                Assert.Equal(new[] { "Partner-Hotspot", "Partner-Hotspot-5G" }, ssids["Roaming-Partner"]);
            }
        }

        [Fact]
        public void UpdateLoadsANewerDatabaseFromTheUpdateServer()
        {
            using (new TempAppData())
            using (LocalHttpServer server = new LocalHttpServer())
            {
                string newer = File.ReadAllText(HotspotDBShippedFile())
                    .Replace("version=\"1.0.0\" nextLoad=\"7\"", "version=\"1.1.0\" nextLoad=\"10\"")
                    .Replace("</HotspotDB>", "<Hotspot provider=\"Telekom\" name=\"Rathaus Bonn\" street=\"Markt 2\" zip=\"53111\" city=\"Bonn\" country=\"DE\" lat=\"50.7356\" lon=\"7.1025\" /></HotspotDB>");
                server.Add("HotspotDB.xml", newer);
                Manager.Locations.UpdateServerUri = server.BaseUri;
                HotspotDB.UpdateResultEventArgs args = null;
                ManualResetEvent done = new ManualResetEvent(false);
                HotspotDB.UpdateResultEventHandler handler = (s, e) => { args = e; done.Set(); };
                HotspotDB.UpdateResult += handler;
                try
                {
                    HotspotDB.Init();
                    Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, HotspotDB.StartUpdate());
                    Assert.True(done.WaitOne(10000));
                    Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, args.ErrorCode);
                    Assert.True(args.UpdateAvailable);
                    Assert.Equal(10u, args.NextLoad);

                    HotspotDB.Init();
                    HotspotDB.Open(new[] { "DE" }, false);
                    DataTable result = null;
                    HotspotDB.SearchHotspot("Rathaus", ref result);
                    Assert.Equal(new[] { "Rathaus Bonn" }, Names(result));
                    HotspotDB.Close();
                }
                finally
                {
                    HotspotDB.UpdateResult -= handler;
                    Manager.Locations.UpdateServerUri = null;
                }
            }
        }

        static string HotspotDBShippedFile()
        {
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "HotspotDB.xml");
        }
    }
}
