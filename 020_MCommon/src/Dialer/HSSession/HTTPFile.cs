/*
 * Holds the response of one HTTP request made during a hotspot session: headers, server
 * certificate, address, status codes and page content. IsFinished starts false and must be set
 * once the response is complete. Until then the content, redirect, refresh and certificate getters
 * return an empty string or null, whatever the properties hold.
 */
using System;
using System.Net;

using MCommon.Dialer;

namespace MCommon.Dialer.HSSession
{
    public partial class HttpFile
    {
        public HttpFile() { IsFinished = false; }

        public WebHeaderCollection Headers { get; set; }

        public System.Security.Cryptography.X509Certificates.X509Certificate ServicePoint_Certificate { get; set; }
        public Uri Address { get; set; }
        public System.Net.HttpStatusCode StatusCode { get; set; }
        internal WLANERRES NavigateCode { get; set; }
        public WebExceptionStatus WebStatus { get; set; }
        public string WebExceptionStatusMessage { get; set; }
        public string Content { get; set; }              // Content of web page
        public bool IsFinished { get; set; }

        public string GetContent()
        {
            if (IsFinished)
            {
                return Content;
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike the other getters, this returns StatusCode without checking IsFinished.
        /// </summary>
        public HttpStatusCode QueryInfoStatusCode()
        {
            return this.StatusCode;
        }

        /// <summary>
        /// This reads the Location header. WebHeaderCollection.Get yields null when the header is
        /// absent, so callers may get null as well as an empty string.
        /// </summary>
        public string GetNewLocationOnRedirect()
        {
            string sLocation = string.Empty;
            if (IsFinished)
            {
                sLocation = this.Headers.Get("Location");
            }
            return sLocation;
        }

        public string GetRefresh()
        {
            string sRefresh = string.Empty;
            if (IsFinished)
            {
                sRefresh = this.Headers.Get("Refresh");
            }
            return sRefresh;
        }

        /// <summary>
        /// Returns null rather than the stored certificate while IsFinished is false.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate Getsecurity_Certificate()
        {
            System.Security.Cryptography.X509Certificates.X509Certificate x509;
            x509 = null;
            if (IsFinished)
            {
                x509 = ServicePoint_Certificate;
            }
            return x509;
        }

        public void Save2File(string FileName)
        {
        }

    }
}
