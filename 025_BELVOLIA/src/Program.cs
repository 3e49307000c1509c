namespace BELVOLIA
{
    /// <summary>
    /// Program-wide constants: the usage-report (InPix) categories and addresses, the redirect
    /// option stored with a queued report, the command-line token the autostart link carries
    /// and thread names.
    /// </summary>
    internal static class Program
    {
        /// <summary>Argument of the autostart link; the start-up check looks for the same token.</summary>
        public const string SINGLE_INSTANCE_MUTEX_NAME = BELVOLIA.Pages.PageSettings.SettingsRegistry2.TOKEN_COMLINE_SWITCH_NM_AUTOSTART;

        public const string ThreadInstanceInPixReporting = "InPixReporting";

        /// <summary>Content type a usage report answers with (a tracking pixel).</summary>
        public const string NetzmanagerInPixAnswerType = "image/gif";

        public const string OptionAllowRedirects = "AllowRedirects";
        public const string OptionNoRedirects = "NoRedirects";

        public const string CategoryFAQFachglossar = "FAQFachglossar";
        public const string CategoryCnfWLANChannelCalled = "CnfWLANChannelCalled";
        public const string CategoryCnfWLANChannelSuccess = "CnfWLANChannelSuccess";
        public const string CategoryBandwidthTestCalled = "BandwidthTestCalled";
        /// <summary>A hotspot connection the program made (reported at once).</summary>
        public const string CategoryTalvoZoAutomaticOffers = "TalvoZo_AutomaticOffers";
        /// <summary>{0}: seconds of the day, so each success is reported once.</summary>
        public const string CategoryRepeaterW100FirmwareupgradeSuccess = "RepeaterW100FirmwareupgradeSuccess{0}";

        /// <summary>Base address of the usage reports (setting InPixServer).</summary>
        private static string InPixBase
        {
            get { return BELVOLIA.Properties.Settings.Default.InPixServer.TrimEnd('/') + "/"; }
        }

        public static string InPixUriFaqFachglossar { get { return InPixBase + "faq_fachglossar.gif"; } }
        public static string InPixUriCnfWLANChannelCalled { get { return InPixBase + "cnf_wlanchannel_called.gif"; } }
        public static string InPixUriCnfWLANChannelSuccess { get { return InPixBase + "cnf_wlanchannel_success.gif"; } }
        public static string InPixUriBandwidthTestCalled { get { return InPixBase + "bandwidthtest_called.gif"; } }
        public static string InPixUriTalvoZoAutomaticOffers { get { return InPixBase + "hotspot_automatic_offers.gif"; } }
        public static string InPixUriRepeaterW100FirmwareupgradeSuccess { get { return InPixBase + "repeater_w100_fwupgrade_success.gif"; } }
    }
}
