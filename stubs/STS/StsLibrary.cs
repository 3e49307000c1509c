// Stand-in for the provider's security-token (sign-in) client library, which can't be had. The
// sign-in service itself is not rebuilt: this is a plain client written from the program's
// callers. STSHelper.GetToken sends the user's credentials (HTTP basic authentication) to the
// token service URL that the program's configuration names and takes the response body as the
// token; a rejected login (401/403) raises AuthenticationFailure, an unreachable service the
// WebException of the request.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace com.telekom.idm.sts.library
{
    /// <summary>The login was refused by the token service.</summary>
    public class AuthenticationFailure : Exception
    {
        public AuthenticationFailure(string message) : base(message) { }
    }

    /// <summary>Hands the credentials to a token service.</summary>
    public abstract class AuthCallback
    {
        public abstract string User { get; }
        public abstract string Domain { get; }
        public abstract char[] Password { get; }
    }

    /// <summary>A token issued by the token service.</summary>
    public class SecurityToken
    {
        private readonly string _text;

        public SecurityToken(string text)
        {
            _text = text;
        }

        /// <summary>The token as text, each line prefixed with the given indent.</summary>
        public string SerializeAsText(string indent)
        {
            if (string.IsNullOrEmpty(indent)) return _text;
            return indent + _text.Replace("\n", "\n" + indent);
        }
    }

    /// <summary>Token service bound to a configuration and the user's credentials.</summary>
    public class SecurityTokenService
    {
        private readonly impl.SimpleConfiguration _config;
        private readonly AuthCallback _auth;

        internal SecurityTokenService(impl.SimpleConfiguration config, AuthCallback auth)
        {
            _config = config;
            _auth = auth;
        }

        public SecurityToken GetToken(string serviceId)
        {
            return systemConnection.STSHelper.GetToken(_config.StsEndpointAddress, serviceId, _auth.User, _auth.Domain,
                new string(_auth.Password), true);
        }
    }

    public class SecurityTokenServiceFactory
    {
        public static SecurityTokenServiceFactory CreateFactory()
        {
            return new SecurityTokenServiceFactory();
        }

        public SecurityTokenService NewService(impl.SimpleConfiguration config, AuthCallback auth)
        {
            if (config == null || auth == null) throw new ArgumentNullException(config == null ? "config" : "auth");
            return new SecurityTokenService(config, auth);
        }
    }
}

namespace com.telekom.idm.sts.library.impl
{
    public class DefaultAuthCallback : AuthCallback
    {
        private readonly string _user;
        private readonly string _domain;
        private readonly char[] _password;

        public DefaultAuthCallback(string user, string domain, char[] password)
        {
            _user = user;
            _domain = domain;
            _password = password;
        }

        public override string User { get { return _user; } }
        public override string Domain { get { return _domain; } }
        public override char[] Password { get { return _password; } }
    }

    public class SimpleConfiguration
    {
        public string StsEndpointAddress { get; set; }
        public string SamEndpointAddress { get; set; }
        public string SamAppId { get; set; }
        public string SamAppSecret { get; set; }
    }
}

namespace com.telekom.idm.sts.library.systemConnection
{
    public static class STSHelper
    {
        /// <summary>
        /// Asks the token service at stsUrl for a token of the service serviceId for user@domain.
        /// </summary>
        public static SecurityToken GetToken(string stsUrl, string serviceId, string user, string domain, string password, bool secure)
        {
            var request = (HttpWebRequest)WebRequest.Create(stsUrl);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Timeout = 30000;
            request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                Convert.ToBase64String(Encoding.UTF8.GetBytes(user + "@" + domain + ":" + password));

            var body = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("TokenRequest");
                w.WriteElementString("Service", serviceId);
                w.WriteElementString("User", user + "@" + domain);
                w.WriteEndElement();
            }
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            request.ContentLength = data.Length;

            try
            {
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string text = reader.ReadToEnd();
                    return string.IsNullOrEmpty(text) ? null : new SecurityToken(text);
                }
            }
            catch (WebException e)
            {
                var response = e.Response as HttpWebResponse;
                if (response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden))
                {
                    throw new AuthenticationFailure("login refused by the token service");
                }
                throw;
            }
        }
    }
}

namespace com.telekom.idm.sts.library.util
{
    /// <summary>A token in the XML form of the SOAP security header.</summary>
    public class SamlToken : Microsoft.Web.Services3.Security.Tokens.SecurityToken
    {
        private readonly string _xml;

        public SamlToken(string xml)
        {
            _xml = xml;
        }

        public override XmlElement GetXml(XmlDocument document)
        {
            var holder = document.CreateElement("wsse", "BinarySecurityToken", WsseNamespace);
            try
            {
                var fragment = document.CreateDocumentFragment();
                fragment.InnerXml = _xml;
                holder.AppendChild(fragment);
            }
            catch (XmlException)
            {
                holder.InnerText = _xml;
            }
            return holder;
        }
    }
}
