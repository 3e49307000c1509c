using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// A WLAN profile of the Native WiFi API, read from and written to its XML form
    /// (namespace http://www.microsoft.com/networking/WLAN/profile/v1).
    /// </summary>
    public class WLanProfile
    {
        private const string Ns = "http://www.microsoft.com/networking/WLAN/profile/v1";

        // profile XML text of the authentication and encryption values
        private static readonly Dictionary<string, int> AuthNames = new Dictionary<string, int>
        {
            { "open", 1 }, { "shared", 2 }, { "WPA", 3 }, { "WPAPSK", 4 }, { "WPA2", 6 }, { "WPA2PSK", 7 },
        };
        private static readonly Dictionary<string, int> CipherNames = new Dictionary<string, int>
        {
            { "none", 0 }, { "TKIP", 2 }, { "AES", 4 }, { "WEP", 0x101 },
        };

        public string Name { get; set; }
        public string SSID { get; set; }
        public bool NonBroadcast { get; set; }
        public Dot11BssType ConnectionType { get; set; }
        public WLanProfileConnectionMode ConnectionMode { get; set; }
        public Dot11AuthAlgorithm Authentication { get; set; }
        public Dot11CipherAlgorithm Encryption { get; set; }
        public string KeyMaterial { get; set; }
        public int KeyIndex { get; set; }
        public bool SharedKeyProtected { get; set; }
        public WlanProfileFlags ProfileFlags { get; set; }
        public WlanAccessFlags AccessFlags { get; set; }

        public WLanProfile()
        {
            this.ConnectionType = Dot11BssType.Infrastructure;
        }

        /// <summary>
        /// Reads a profile from its XML text.
        /// </summary>
        public static WLanProfile FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNamespaceManager nm = new XmlNamespaceManager(doc.NameTable);
            nm.AddNamespace("p", Ns);
            Func<string, string> text = path =>
            {
                XmlNode n = doc.SelectSingleNode(path, nm);
                return n == null ? null : n.InnerText;
            };
            WLanProfile p = new WLanProfile();
            p.Name = text("/p:WLANProfile/p:name");
            p.SSID = text("/p:WLANProfile/p:SSIDConfig/p:SSID/p:name");
            p.NonBroadcast = text("/p:WLANProfile/p:SSIDConfig/p:nonBroadcast") == "true";
            p.ConnectionType = text("/p:WLANProfile/p:connectionType") == "IBSS" ? (Dot11BssType)2 : Dot11BssType.Infrastructure;
            p.ConnectionMode = text("/p:WLANProfile/p:connectionMode") == "manual"
                ? WLanProfileConnectionMode.WLAN_CONNECTION_MODE_MANUAL : WLanProfileConnectionMode.WLAN_CONNECTION_MODE_AUTO;
            int v;
            string auth = text("/p:WLANProfile/p:MSM/p:security/p:authEncryption/p:authentication");
            p.Authentication = auth != null && AuthNames.TryGetValue(auth, out v) ? (Dot11AuthAlgorithm)v : Dot11AuthAlgorithm.OPEN;
            string enc = text("/p:WLANProfile/p:MSM/p:security/p:authEncryption/p:encryption");
            p.Encryption = enc != null && CipherNames.TryGetValue(enc, out v) ? (Dot11CipherAlgorithm)v : Dot11CipherAlgorithm.None;
            p.KeyMaterial = text("/p:WLANProfile/p:MSM/p:security/p:sharedKey/p:keyMaterial");
            p.SharedKeyProtected = text("/p:WLANProfile/p:MSM/p:security/p:sharedKey/p:protected") == "true";
            int.TryParse(text("/p:WLANProfile/p:MSM/p:security/p:keyIndex"), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
            p.KeyIndex = v;
            return p;
        }

        /// <summary>
        /// The XML text of the profile. A key is written for every encryption but none; a WEP key or a
        /// 64 digit hex key is a network key, any other a pass phrase.
        /// </summary>
        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            Func<XmlNode, string, string, XmlElement> add = (parent, name, value) =>
            {
                XmlElement e = doc.CreateElement(name, Ns);
                if (value != null)
                {
                    e.InnerText = value;
                }
                parent.AppendChild(e);
                return e;
            };
            XmlElement root = add(doc, "WLANProfile", null);
            add(root, "name", this.Name);
            XmlElement ssidConfig = add(root, "SSIDConfig", null);
            add(add(ssidConfig, "SSID", null), "name", this.SSID);
            add(ssidConfig, "nonBroadcast", this.NonBroadcast ? "true" : "false");
            add(root, "connectionType", (int)this.ConnectionType == 2 ? "IBSS" : "ESS");
            add(root, "connectionMode", this.ConnectionMode == WLanProfileConnectionMode.WLAN_CONNECTION_MODE_MANUAL ? "manual" : "auto");
            XmlElement security = add(add(root, "MSM", null), "security", null);
            XmlElement authEncryption = add(security, "authEncryption", null);
            add(authEncryption, "authentication", NameOf(AuthNames, (int)this.Authentication, "open"));
            bool wep = this.Encryption == Dot11CipherAlgorithm.WEP || this.Encryption == Dot11CipherAlgorithm.WEP40
                       || this.Encryption == Dot11CipherAlgorithm.WEP104;
            add(authEncryption, "encryption", wep ? "WEP" : NameOf(CipherNames, (int)this.Encryption, "none"));
            add(authEncryption, "useOneX", "false");
            if (this.Encryption != Dot11CipherAlgorithm.None && this.KeyMaterial != null)
            {
                XmlElement sharedKey = add(security, "sharedKey", null);
                bool networkKey = wep || (this.KeyMaterial.Length == 64 && IsHex(this.KeyMaterial));
                add(sharedKey, "keyType", networkKey ? "networkKey" : "passPhrase");
                add(sharedKey, "protected", this.SharedKeyProtected ? "true" : "false");
                add(sharedKey, "keyMaterial", this.KeyMaterial);
                if (wep)
                {
                    add(security, "keyIndex", this.KeyIndex.ToString(CultureInfo.InvariantCulture));
                }
            }
            return doc.OuterXml;
        }

        private static string NameOf(Dictionary<string, int> names, int value, string fallback)
        {
            foreach (KeyValuePair<string, int> kv in names)
            {
                if (kv.Value == value)
                {
                    return kv.Key;
                }
            }
            return fallback;
        }

        private static bool IsHex(string s)
        {
            foreach (char c in s)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
