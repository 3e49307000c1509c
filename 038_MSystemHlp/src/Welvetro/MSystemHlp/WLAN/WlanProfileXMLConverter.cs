using System.Xml;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Reads a WLAN profile handed over as profile XML (e.g. by a WPS access point).
    /// </summary>
    public static class WlanProfileXMLConverter
    {
        /// <summary>
        /// False (and an empty profile) when the text is no WLAN profile XML.
        /// </summary>
        public static bool XMLToProfile(string xml, out WLanProfile profile)
        {
            profile = new WLanProfile();
            if (string.IsNullOrEmpty(xml))
            {
                return false;
            }
            try
            {
                profile = WLanProfile.FromXml(xml);
                return !string.IsNullOrEmpty(profile.Name) || !string.IsNullOrEmpty(profile.SSID);
            }
            catch (XmlException)
            {
                profile = new WLanProfile();
                return false;
            }
        }
    }
}
