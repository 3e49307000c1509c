using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;

using FENLENOR.AsynHttpWebResponse;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Fetches the router's web pages for the status readers. Pages are kept by URL until
    /// ClearPageTable, so a reader asking again for a probed page gets it without a new request. The
    /// break event cancels a request that is waiting for its answer.
    /// </summary>
    public sealed class WebUIHost
    {
        private readonly ManualResetEvent m_breakEvent;
        private readonly Hashtable m_PageTable = new Hashtable();

        public WebUIHost(ManualResetEvent breakEvent)
        {
            m_breakEvent = breakEvent;
        }

        /// <summary>
        /// Requests each URL of the table (URL to router types) and returns the router types of every
        /// URL that answered.
        /// </summary>
        public ArrayList TryToGetWebPages(Hashtable urlTable)
        {
            ArrayList routerTypes = new ArrayList();
            foreach (DictionaryEntry entry in urlTable)
            {
                try
                {
                    getWebPage((string)entry.Key);
                    routerTypes.AddRange((ICollection)entry.Value);
                }
                catch (Exception e)
                {
                    Ouput.WriteLine(String.Format("TRtrW: {0} not available: {1}", entry.Key, e.Message));
                }
            }
            return routerTypes;
        }

        /// <summary>
        /// Returns the page as text; an address without a scheme is taken as http. Throws a
        /// WebException when the page cannot be had or the request was broken off.
        /// </summary>
        public TextReader getWebPage(string url)
        {
            if (url.IndexOf("://", StringComparison.Ordinal) < 0)
            {
                url = "http://" + url;
            }
            string page = m_PageTable[url] as string;
            if (null == page)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
                request.Proxy = new WebProxy();
                request.KeepAlive = false;
                request.Method = "GET";
                int lErrorRequest = 10000;
                TextReader reader = new CAsynHttpWebResponse(m_breakEvent).MakeAsyncResponse(request, ref lErrorRequest);
                if (0 != lErrorRequest)
                {
                    throw new WebException(url, (258 == lErrorRequest) ? WebExceptionStatus.Timeout : WebExceptionStatus.RequestCanceled);
                }
                page = (null != reader) ? reader.ReadToEnd() : String.Empty;
                m_PageTable[url] = page;
            }
            return new StringReader(page);
        }

        public void ClearPageTable()
        {
            m_PageTable.Clear();
        }
    }
}
