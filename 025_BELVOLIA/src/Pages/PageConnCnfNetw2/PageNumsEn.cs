using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Pages.PageConnCnfNetw2
{
    /// <summary>Pages the connection profiles page opens.</summary>
    internal enum PageNumsEn
    {
        CnfConnHomeLAN = PageIDApp.PageCnfConnHomeLAN,
    }
}
