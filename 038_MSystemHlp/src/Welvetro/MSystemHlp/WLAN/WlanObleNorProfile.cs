using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// The WLAN settings of a router (network name, its visibility, encryption and keys) as
    /// exported to and imported from a router WLAN profile file. The file is a small XML document
    /// (<see cref="Save"/>, <see cref="Load"/>). The WEP keys are kept as hex digits.
    /// </summary>
    public class WlanObleNorProfile
    {
        private const string RootElement = "WlanRouterProfile";

        public string SSID { get; set; }
        public bool SSIDHide { get; set; }
        public WLanObleNorEncryption Encryption { get; set; }

        /// <summary>Index of the active one of the four WEP keys.</summary>
        public int KeyIndex { get; set; }
        public WlanObleNorWepKeyMode WepKeyMode { get; set; }
        public string[] WepKeyMaterial { get; set; }

        public string WpaPskKeyMaterial { get; set; }
        public string Wpa2PskKeyMaterial { get; set; }
        public string WpaMixPskKeyMaterial { get; set; }

        public WlanObleNorProfile()
        {
            SSID = string.Empty;
            WepKeyMaterial = new string[4];
            WpaPskKeyMaterial = string.Empty;
            Wpa2PskKeyMaterial = string.Empty;
            WpaMixPskKeyMaterial = string.Empty;
        }

        /// <summary>
        /// The active WEP key as the user types it: the ASCII text for a key entered as ASCII, else
        /// the hex digits.
        /// </summary>
        public string ActiveWepKeyAscii
        {
            get
            {
                string key = (KeyIndex >= 0 && KeyIndex < WepKeyMaterial.Length) ? WepKeyMaterial[KeyIndex] : null;
                if (string.IsNullOrEmpty(key))
                {
                    return string.Empty;
                }
                return WepKeyMode == WlanObleNorWepKeyMode.ASCII ? WlanKeyConverterValidator.HexToAscii(key) : key;
            }
        }

        public void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartElement(RootElement);
                w.WriteElementString("SSID", SSID ?? string.Empty);
                w.WriteElementString("SSIDHide", XmlConvert.ToString(SSIDHide));
                w.WriteElementString("Encryption", Encryption.ToString());
                w.WriteElementString("KeyIndex", XmlConvert.ToString(KeyIndex));
                w.WriteElementString("WepKeyMode", WepKeyMode.ToString());
                for (int i = 0; i < WepKeyMaterial.Length; i++)
                {
                    w.WriteStartElement("WepKey");
                    w.WriteAttributeString("index", XmlConvert.ToString(i));
                    w.WriteString(WepKeyMaterial[i] ?? string.Empty);
                    w.WriteEndElement();
                }
                w.WriteElementString("WpaPskKey", WpaPskKeyMaterial ?? string.Empty);
                w.WriteElementString("Wpa2PskKey", Wpa2PskKeyMaterial ?? string.Empty);
                w.WriteElementString("WpaMixPskKey", WpaMixPskKeyMaterial ?? string.Empty);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads a profile file written by <see cref="Save"/>; a file of another kind throws
        /// FormatException.
        /// </summary>
        public static WlanObleNorProfile Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != RootElement)
            {
                throw new FormatException("No router WLAN profile: " + fileName);
            }
            WlanObleNorProfile profile = new WlanObleNorProfile();
            profile.SSID = Text(root, "SSID");
            profile.SSIDHide = XmlConvert.ToBoolean(Text(root, "SSIDHide"));
            profile.Encryption = (WLanObleNorEncryption)Enum.Parse(typeof(WLanObleNorEncryption), Text(root, "Encryption"));
            profile.KeyIndex = XmlConvert.ToInt32(Text(root, "KeyIndex"));
            profile.WepKeyMode = (WlanObleNorWepKeyMode)Enum.Parse(typeof(WlanObleNorWepKeyMode), Text(root, "WepKeyMode"));
            foreach (XmlElement key in root.SelectNodes("WepKey"))
            {
                int index = XmlConvert.ToInt32(key.GetAttribute("index"));
                if (index >= 0 && index < profile.WepKeyMaterial.Length)
                {
                    profile.WepKeyMaterial[index] = key.InnerText;
                }
            }
            profile.WpaPskKeyMaterial = Text(root, "WpaPskKey");
            profile.Wpa2PskKeyMaterial = Text(root, "Wpa2PskKey");
            profile.WpaMixPskKeyMaterial = Text(root, "WpaMixPskKey");
            return profile;
        }

        private static string Text(XmlElement root, string name)
        {
            XmlNode node = root.SelectSingleNode(name);
            if (node == null)
            {
                throw new FormatException("Router WLAN profile without " + name);
            }
            return node.InnerText;
        }
    }
}
