using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
    /// across starts in the user's report file, sent one at a time while the internet is there.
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
                reporting.Start(null, (Func<bool?>)null);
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
                next.Start(null, (Func<bool?>)null);
                next.EnqueueInPix("http://127.0.0.1:9/e.gif", "Started");
                next.Stop();
                List<string[]> again = StoredReports();
                Assert.Equal(4, again.Count);
                Assert.Equal(stored[0], again[0]);
                Assert.Equal(stored[1], again[1]);
            }
        }

        [Fact]
        public void QueuedReportsAreSentWhileTheInternetIsAvailable()
        {
            using (new TempAppData())
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string prefix = "http://127.0.0.1:" + port + "/";
                List<string> received = new List<string>();
                using (HttpListener listener = new HttpListener())
                {
                    listener.Prefixes.Add(prefix);
                    listener.Start();
                    Thread server = new Thread(() =>
                    {
                        while (listener.IsListening)
                        {
                            HttpListenerContext ctx;
                            try { ctx = listener.GetContext(); } catch (Exception) { return; }
                            lock (received) received.Add(ctx.Request.Url.AbsolutePath);
                            ctx.Response.ContentType = "image/gif";
                            ctx.Response.Close();
                        }
                    }) { IsBackground = true };
                    server.Start();

                    bool online = false;
                    InPixReporting reporting = new InPixReporting();
                    reporting.Start(null, () => online);
                    reporting.EnqueueInPix(prefix + "first.gif", "First");
                    reporting.EnqueueInPix(prefix + "second.gif", "Second");

                    Thread.Sleep(6000);
                    lock (received) Assert.Empty(received);

                    online = true;
                    DateTime until = DateTime.Now.AddSeconds(20);
                    while (DateTime.Now < until)
                    {
                        lock (received) if (received.Count >= 2) break;
                        Thread.Sleep(200);
                    }
                    reporting.Stop();
                    lock (received) Assert.Equal(new[] { "/first.gif", "/second.gif" }, received);
                    Assert.Empty(StoredReports());
                    listener.Stop();
                }
            }
        }
    }
}
