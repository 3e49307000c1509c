using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Shared.MView
{
    /// <summary>
    /// Language dictionaries read outside a page: General is the bottom bar's dictionary, so its
    /// value is the NavigBottom key of DlgManagerResourceContainer.Enum2PropNameTranslation.
    /// </summary>
    public enum LanguageLibs
    {
        General = PageIDDlgManager.NavigBottom,
    }
}
