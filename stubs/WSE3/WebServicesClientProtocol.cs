// Stand-in for Web Services Enhancements 3.0: the SOAP client base class of a wsdl proxy, with the
// security tokens of the next request (RequestSoapContext.Security.Tokens). Written from the
// program's callers. The tokens are kept with the client; each request carries them as
// WS-Security header elements (the token's own XML).
using System.Collections.ObjectModel;
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private readonly SoapContext _requestSoapContext = new SoapContext();

        public SoapContext RequestSoapContext
        {
            get { return _requestSoapContext; }
        }

        protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
        {
            foreach (Security.Tokens.SecurityToken token in _requestSoapContext.Security.Tokens)
            {
                var doc = new XmlDocument();
                XmlElement security = doc.CreateElement("wsse", "Security", Security.Tokens.SecurityToken.WsseNamespace);
                security.AppendChild(token.GetXml(doc));
                message.Headers.Add(new SoapUnknownHeader { Element = security });
            }
            return base.GetWriterForMessage(message, bufferSize);
        }
    }

    public class SoapContext
    {
        private readonly Security.Security _security = new Security.Security();

        public Security.Security Security
        {
            get { return _security; }
        }
    }
}

namespace Microsoft.Web.Services3.Security
{
    public class Security
    {
        private readonly Tokens.SecurityTokenCollection _tokens = new Tokens.SecurityTokenCollection();

        public Tokens.SecurityTokenCollection Tokens
        {
            get { return _tokens; }
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    public abstract class SecurityToken
    {
        public const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        /// <summary>The token as an XML element of the given document.</summary>
        public abstract XmlElement GetXml(XmlDocument document);
    }

    public class SecurityTokenCollection : Collection<SecurityToken>
    {
        /// <summary>Adds the token and returns its index.</summary>
        public new int Add(SecurityToken token)
        {
            base.Add(token);
            return Count - 1;
        }
    }
}
