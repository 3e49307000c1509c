using System.Configuration;

namespace BELVOLIA.Properties
{
    /// <summary>
    /// Application settings (the program's .config file may override each default): the addresses
    /// of the provider's services (sign-in, single-sign-on session, booked bandwidth, online
    /// storage) and of the usage reports. All default to this machine.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://127.0.0.1:8736/samClient2")]
        public string netzmanager2_samClient2
        {
            get { return (string)this["netzmanager2_samClient2"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8736/inpix/")]
        public string InPixServer
        {
            get { return (string)this["InPixServer"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8736/sts")]
        public string StsServiceUrl
        {
            get { return (string)this["StsServiceUrl"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8736/bandwidth")]
        public string BandwidthServiceUrl
        {
            get { return (string)this["BandwidthServiceUrl"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8736/webdav/")]
        public string WebDAVServerUrl
        {
            get { return (string)this["WebDAVServerUrl"]; }
        }

        /// <summary>
        /// Host names (comma separated) of the provider's own web pages: a page on one of them or
        /// on a sub-domain is opened through the single sign-on when the user's services login is
        /// valid.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("netzmanager.example")]
        public string SsoDomains
        {
            get { return (string)this["SsoDomains"]; }
        }
    }
}
