using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// Client of the provider's line-information service: with the user's service credentials
    /// and the current WAN address it gets the data of the internet access (name/value pairs,
    /// e.g. access technology and booked rates). The service address is the application setting
    /// Soap2AccessServiceUrl (default: this machine).
    /// </summary>
    public static class Soap2AccessHelper
    {
        public const string DefaultServiceUrl = "http://127.0.0.1:8737/soap2access/accessinformation";

        public static string ServiceUrl
        {
            get { return ConfigurationManager.AppSettings["Soap2AccessServiceUrl"] ?? DefaultServiceUrl; }
        }

        /// <summary>
        /// The information as pairs; null when the service gave none. continueWork is asked before
        /// and after the request; false stops (null).
        /// </summary>
        public static List<KeyValuePair<string, string>> getInternetAccessInformation(Func<bool> continueWork, string user, string password, string wanIpAddress)
        {
            if (continueWork != null && !continueWork()) return null;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(ServiceUrl);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Timeout = 30000;
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes((user ?? "") + ":" + (password ?? "")));
                var body = new StringBuilder();
                using (XmlWriter w = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    w.WriteStartElement("AccessInformationRequest");
                    w.WriteElementString("IPAddress", wanIpAddress ?? string.Empty);
                    w.WriteEndElement();
                }
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);

                var result = new List<KeyValuePair<string, string>>();
                using (WebResponse response = request.GetResponse())
                using (Stream s = response.GetResponseStream())
                {
                    var doc = new XmlDocument();
                    doc.Load(s);
                    foreach (XmlElement item in doc.SelectNodes("//Item"))
                    {
                        result.Add(new KeyValuePair<string, string>(item.GetAttribute("Key"), item.GetAttribute("Value")));
                    }
                }
                if (continueWork != null && !continueWork()) return null;
                return result;
            }
            catch (WebException e)
            {
                OutputHelper.WriteLine("Soap2AccessHelper: {0}", e.Message);
                return null;
            }
            catch (XmlException e)
            {
                OutputHelper.WriteLine("Soap2AccessHelper: {0}", e.Message);
                return null;
            }
        }
    }
}
