namespace BELVOLIA.Shared.View.Helper
{
    /// <summary>
    /// The dictionaries Enum2PropNameTranslation names (one per page id or share error): the
    /// language DLL (LORRAVEXLocGer.dll) carries a LORRAVEXLoc&lt;name&gt; dictionary for each.
    /// </summary>
    public partial class LORRAVEXLanguageResourceContainer
    {
        public System.Windows.ResourceDictionary EnumValuePageIDPageConnTest { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageBandwidthTest { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageStatusCheck { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDResultPageBandwidthTestStart { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDResultPageBandwidthTestMedium { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDResultPageBandwidthTestStop { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageNetworkOverview { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDResultPageConnOvrview { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageSecure { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageSettings { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageFAQ { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageInetLinks { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageShares { get; private set; }
        public System.Windows.ResourceDictionary EnumValuePageIDPageSystemDiag { get; private set; }
        public System.Windows.ResourceDictionary NetworkShareAccessErrorErrorUnknown { get; private set; }
        public System.Windows.ResourceDictionary NetworkShareAccessErrorErrorUserNotLoggedIn { get; private set; }
        public System.Windows.ResourceDictionary NetworkShareAccessErrorErrorLoginToNetworkShareFailed { get; private set; }
        public System.Windows.ResourceDictionary NetworkShareAccessErrorErrorLoginToNetworkShareFailedPasswordInvalid { get; private set; }
    }
}
