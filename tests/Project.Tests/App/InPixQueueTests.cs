using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using BELVOLIA;
using BELVOLIA.Main;
using ELBEREN.CoreStorage;
using Project.Tests.MCommonTests;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// Usage reports: queued one per category (the glossary category as often as it comes), kept
    /// across starts in the user's report file. Sending asks the application (ITAHMAppModelMain,
    /// WPF types) whether the internet is there, so it has no test here.
    /// </summary>
    [Collection("ProgramSettings")]
    public class InPixQueueTests
    {
        static string ReportFile
        {
            get { return "InPix" + Environment.UserName + "Reports.xml"; }
        }

        static List<string[]> StoredReports()
        {
            List<string[]> list = new List<string[]>();
            XmlDocument doc = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Resources, ReportFile);
            Assert.NotNull(doc);
            Assert.Equal("Reports", doc.DocumentElement.Name);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Report"))
                list.Add(new[] { e.GetAttribute("Type"), e.GetAttribute("Value"), e.GetAttribute("Option") });
            return list;
        }

        [Fact]
        public void OneReportPerCategoryIsQueuedAndKeptForTheNextStart()
        {
            using (new TempAppData())
            {
                InPixReporting reporting = new InPixReporting();
                reporting.Start(null, null);
                reporting.EnqueueInPix("http://127.0.0.1:9/a.gif", "Started");
                reporting.EnqueueInPixFollowRedirects("http://127.0.0.1:9/b.gif", "Started");
                reporting.EnqueueInPixFollowRedirects("http://127.0.0.1:9/c.gif", "Dialed");
                reporting.EnqueueInPix("not a uri", "Broken");
                reporting.EnqueueInPix("http://127.0.0.1:9/d.gif", "");
                reporting.EnqueueFAQFachglossar(true);
                reporting.EnqueueFAQFachglossar(true);
                reporting.EnqueueFAQFachglossar(false);
                reporting.EnqueueFAQFachglossar(null);
                reporting.Stop();

                List<string[]> stored = StoredReports();
                Assert.Equal(4, stored.Count);
                Assert.Equal(new[] { "Started", "http://127.0.0.1:9/a.gif", Program.OptionNoRedirects }, stored[0]);
                Assert.Equal(new[] { "Dialed", "http://127.0.0.1:9/c.gif", Program.OptionAllowRedirects }, stored[1]);
                Assert.Equal(Program.CategoryFAQFachglossar, stored[2][0]);
                Assert.Equal(Program.CategoryFAQFachglossar, stored[3][0]);

                InPixReporting next = new InPixReporting();
                next.Start(null, null);
                next.EnqueueInPix("http://127.0.0.1:9/e.gif", "Started");
                next.Stop();
                List<string[]> again = StoredReports();
                Assert.Equal(4, again.Count);
                Assert.Equal(stored[0], again[0]);
                Assert.Equal(stored[1], again[1]);
            }
        }

        [Fact]
        public void AClientRedirectInTheReportsPageIsFollowed()
        {
            using (LocalHttpServer server = new LocalHttpServer())
            {
                server.Add("page", "<meta http-equiv=\"refresh\" content=\"0; URL = " + server.BaseUri + "target;\">");
                server.Add("target", "");

                WebResponse response = new InPixReporting().GetClientRedirectResponse(WebRequest.Create(server.BaseUri + "page").GetResponse());
                response.Close();

                Assert.Equal(new Uri(server.BaseUri + "target"), response.ResponseUri);
                Assert.Equal("HEAD", ((HttpWebResponse)response).Method);
            }
        }
    }
}
