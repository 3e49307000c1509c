using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// Quota of a WebDAV store (RFC 4331): a PROPFIND for the display name and the quota
    /// properties of the store's root, run in a worker thread; the result goes to the callback.
    /// </summary>
    public static class WebDAVRequest
    {
        public delegate void WebDAVRequestAbortCall();

        /// <summary>Gets the info; an unsuccessful info (wasSuccessful false) comes with the exception that ended the request.</summary>
        public delegate void WebDAVDriveInfoCallback(WebDAVDriveInfo info, Exception ex);

        private const string PropfindBody =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\"><D:prop>" +
            "<D:displayname/><D:quota-available-bytes/><D:quota-used-bytes/></D:prop></D:propfind>";

        /// <summary>Starts the request; the returned call aborts it.</summary>
        public static WebDAVRequestAbortCall getWebDAVDriveInfo(string user, string password, string domain, string serverUrl,
            int timeoutMs, WebDAVDriveInfoCallback callback)
        {
            var request = (HttpWebRequest)WebRequest.Create(serverUrl);
            request.Method = "PROPFIND";
            request.Headers["Depth"] = "0";
            request.ContentType = "text/xml; charset=utf-8";
            request.Credentials = new NetworkCredential(user, password, domain);
            request.Timeout = timeoutMs;

            var thread = new Thread(() =>
            {
                var info = new WebDAVDriveInfo();
                Exception error = null;
                try
                {
                    byte[] body = Encoding.UTF8.GetBytes(PropfindBody);
                    request.ContentLength = body.Length;
                    using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (Stream s = response.GetResponseStream())
                    {
                        var doc = new XmlDocument();
                        doc.Load(s);
                        var ns = new XmlNamespaceManager(doc.NameTable);
                        ns.AddNamespace("D", "DAV:");
                        info.DisplayName = Text(doc, ns, "displayname");
                        ulong value;
                        if (ulong.TryParse(Text(doc, ns, "quota-available-bytes"), out value)) info.QuotaAvailable = value;
                        if (ulong.TryParse(Text(doc, ns, "quota-used-bytes"), out value)) info.QuotaUsed = value;
                        info.wasSuccessful = true;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                    info.wasSuccessful = false;
                }
                callback(info, error);
            });
            thread.IsBackground = true;
            thread.Name = "WebDAVRequest";
            thread.Start();
            return () => request.Abort();
        }

        private static string Text(XmlDocument doc, XmlNamespaceManager ns, string property)
        {
            XmlNode node = doc.SelectSingleNode("//D:prop/D:" + property, ns);
            return node == null ? null : node.InnerText;
        }
    }
}
