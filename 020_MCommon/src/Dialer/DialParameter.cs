/*
 * Carries the inputs for one dial request as plain settable properties with no checks: profile or
 * WLAN identity, device, a referer number, mail credentials, hotspot authentication and
 * protocol-output settings.
 */
using System;
using System.Xml;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.WLAN;

namespace MCommon.Dialer
{
    public class DialParameter
    {
        public string ProfileName { get; set; }
        public Guid? WLanGuid { get; set; }

        public string DeviceName { get; set; }

        public uint DialRequestReferer { get; set; }

        public string EMailUser { get; set; }
        public string EMailKennwort { get; set; }
        public bool VPNClientafterDial { get; set; }

        public WlanHotspotAuthentication HotspotAuth { set; get; }

        
        public string DialProtocolFileName { get; set; }
        public XmlDocument Document { get; set; }
    }
}
