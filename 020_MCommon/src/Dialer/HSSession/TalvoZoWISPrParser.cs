using System;
using System.Xml;

namespace MCommon.Dialer.HSSession
{
    /// <summary>
    /// Reads the WISPr 1.0 message a hotspot's access gateway puts into its pages (the XML of
    /// WISPAccessGatewayParam, usually inside an HTML comment): message type, response code, the
    /// login and logoff URLs, the location and the reply text.
    /// </summary>
    internal class TalvoZoWISPrParser
    {
        public enum EMESSAGETYPE
        {
            NONE = 0,
            INITIAL_REDIRECTION = 100,
            AUTHENTICATION_NOTIFICATION = 120,
            LOGOFF_NOTIFICATION = 130,
        }

        public enum ERESPONSECODE
        {
            INIT_SUCCESS = 0,
            LOGINSUCCESS = 50,
            LOGINFAILED = 100,
            LOGOFF_SUCCESS = 150,
            UNKNOWN = -1,
        }

        /// <summary>The URL the credentials are posted to.</summary>
        protected string m_strAction;
        /// <summary>The URL fetched after the login and polled by the keep-alive ticker.</summary>
        protected string m_strLoginResRedirect;
        protected string m_strLogoutURL;

        private EMESSAGETYPE _messageType;
        private ERESPONSECODE _responseCode;
        private string _loginUrl;
        private string _logoffUrl;
        private string _accessLocation;
        private string _locationName;
        private string _replyMessage;

        /// <summary>
        /// Reads the WISPr message of a page; false when the page holds none or it is not XML.
        /// </summary>
        public bool ParseXMLContent(string strContent)
        {
            this._messageType = EMESSAGETYPE.NONE;
            this._responseCode = ERESPONSECODE.UNKNOWN;
            this._loginUrl = this._logoffUrl = this._accessLocation = this._locationName = this._replyMessage = null;
            const string endTag = "</WISPAccessGatewayParam>";
            int start = strContent == null ? -1 : strContent.IndexOf("<WISPAccessGatewayParam", StringComparison.Ordinal);
            int end = start < 0 ? -1 : strContent.IndexOf(endTag, start, StringComparison.Ordinal);
            if (end < 0)
            {
                return false;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(strContent.Substring(start, end + endTag.Length - start));
            }
            catch (XmlException)
            {
                return false;
            }
            // the one child element (Redirect, AuthenticationReply, LogoffReply ...) holds the values
            XmlElement message = doc.DocumentElement.FirstChild as XmlElement;
            int value;
            if (message == null || !int.TryParse(Text(message, "MessageType"), out value))
            {
                return false;
            }
            this._messageType = (EMESSAGETYPE)value;
            this._responseCode = int.TryParse(Text(message, "ResponseCode"), out value) ? (ERESPONSECODE)value : ERESPONSECODE.UNKNOWN;
            this._loginUrl = Text(message, "LoginURL");
            this._logoffUrl = Text(message, "LogoffURL");
            this._accessLocation = Text(message, "AccessLocation");
            this._locationName = Text(message, "LocationName");
            this._replyMessage = Text(message, "ReplyMessage");
            return true;
        }

        private static string Text(XmlElement message, string name)
        {
            XmlNode node = message[name];
            return node == null ? null : node.InnerText.Trim();
        }

        public EMESSAGETYPE GetMessageType()
        {
            return this._messageType;
        }

        public ERESPONSECODE GetResponseCode()
        {
            return this._responseCode;
        }

        public string GetLoginURL()
        {
            return this._loginUrl;
        }

        public string GetLogoffURL()
        {
            return this._logoffUrl;
        }

        public string GetAccessLocation()
        {
            return this._accessLocation;
        }

        public string GetLocationName()
        {
            return this._locationName;
        }

        public string GetReplyMessage()
        {
            return this._replyMessage;
        }

        public string GetLoginResRedirect()
        {
            return this.m_strLoginResRedirect;
        }
    }
}
