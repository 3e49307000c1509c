/*
 * Holds per-page WPF resource dictionaries and a table that maps enum values, cast to int, to the
 * names of resource properties. The constructor fills the table from three enums: network-share
 * errors, navigation buttons and application pages. The dictionary properties can only be assigned
 * from inside this partial class.
 */
namespace BELVOLIA.Shared.View.Helper
{
	/// <summary>
	/// Language resource container holding the resource dictionaries
	/// and the translation of enum values to resource property names.
	/// </summary>
	public partial class LORRAVEXLanguageResourceContainer : MVShared.MView.Helper.BaseLanguageResourceContainer
	{
        /// <summary>
        /// Keyed by int, so values of different enums share one table; Dictionary.Add throws
        /// ArgumentException on a repeated key, so no two listed members may cast to the same int,
        /// or construction fails.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> Enum2PropNameTranslation;

        public LORRAVEXLanguageResourceContainer() : base()
        {
            this.Enum2PropNameTranslation = new System.Collections.Generic.Dictionary<int, string>();

            // Share-error names are "NetworkShareAccessError" followed by the member name, for
            // example ErrorUnknown maps to "NetworkShareAccessErrorErrorUnknown".
            Enum2PropNameTranslation.Add((int)(global::LORRAVEX.Model.NetworkShareAccessError.ErrorUnknown), "NetworkShareAccessErrorErrorUnknown");
            Enum2PropNameTranslation.Add((int)(global::LORRAVEX.Model.NetworkShareAccessError.ErrorUserNotLoggedIn), "NetworkShareAccessErrorErrorUserNotLoggedIn");
            Enum2PropNameTranslation.Add((int)(global::LORRAVEX.Model.NetworkShareAccessError.ErrorLoginToNetworkShareFailed), "NetworkShareAccessErrorErrorLoginToNetworkShareFailed");
            Enum2PropNameTranslation.Add((int)(global::LORRAVEX.Model.NetworkShareAccessError.ErrorLoginToNetworkShareFailedPasswordInvalid), "NetworkShareAccessErrorErrorLoginToNetworkShareFailedPasswordInvalid");

            // Navigation buttons use the same "EnumValuePageID" prefix as page IDs, for example
            // PageConnTest maps to "EnumValuePageIDPageConnTest".
            Enum2PropNameTranslation.Add((int)(NaviButtonPageId.PageConnTest), "EnumValuePageIDPageConnTest");
            Enum2PropNameTranslation.Add((int)(NaviButtonPageId.PageBandwidthTest), "EnumValuePageIDPageBandwidthTest");
            Enum2PropNameTranslation.Add((int)(NaviButtonPageId.PageStatusCheck), "EnumValuePageIDPageStatusCheck");

            // Page IDs map to "EnumValuePageID" plus the member name, for example
            // PageIDApp.PageFAQ maps to "EnumValuePageIDPageFAQ"; a value not listed here has no
            // entry, and looking it up with the indexer throws KeyNotFoundException.
            Enum2PropNameTranslation.Add((int)( PageIDApp.ResultPageBandwidthTestStart),"EnumValuePageIDResultPageBandwidthTestStart");
            Enum2PropNameTranslation.Add((int)(PageIDApp.ResultPageBandwidthTestMedium), "EnumValuePageIDResultPageBandwidthTestMedium");
            Enum2PropNameTranslation.Add((int)(PageIDApp.ResultPageBandwidthTestStop), "EnumValuePageIDResultPageBandwidthTestStop");

            Enum2PropNameTranslation.Add((int)( PageIDApp.PageNetworkOverview), "EnumValuePageIDPageNetworkOverview");
            Enum2PropNameTranslation.Add((int)(PageIDApp.ResultPageConnOvrview), "EnumValuePageIDResultPageConnOvrview");
            
            Enum2PropNameTranslation.Add((int)( PageIDApp.PageSecure), "EnumValuePageIDPageSecure");
            Enum2PropNameTranslation.Add((int)( PageIDApp.PageSettings), "EnumValuePageIDPageSettings");
            Enum2PropNameTranslation.Add((int)(PageIDApp.PageFAQ), "EnumValuePageIDPageFAQ");
            Enum2PropNameTranslation.Add((int)(PageIDApp.PageInetLinks), "EnumValuePageIDPageInetLinks");
            Enum2PropNameTranslation.Add((int)(PageIDApp.PageShares), "EnumValuePageIDPageShares");
            Enum2PropNameTranslation.Add((int)(PageIDApp.PageSystemDiag), "EnumValuePageIDPageSystemDiag");
        }

        /// <summary>
        /// The setters are private, so only code of this partial class can assign these
        /// dictionaries; until then each property reads null.
        /// </summary>
        public System.Windows.ResourceDictionary NavigLeft
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageConnCnfNetw2
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageShares
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageConnOverview
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageCnfConnHomeLAN
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageConnTest
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageHotspotSearchConn
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageNetworkOverview
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageRouterCnfOverview
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageSystemDiag
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageInetLinks
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageFAQ
        {
            get;
            private set;
        }
        public System.Windows.ResourceDictionary PageSecure
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageHelpErrorDiag
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageStatusCheck
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageBandwidthTest
        {
            get;
            private set;
        }

        public System.Windows.ResourceDictionary PageSettings
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary for the main window, as opposed to the page dictionaries above.
        /// </summary>
        public System.Windows.ResourceDictionary WindowMain
        {
            get;
            private set;
        }
    }
}
