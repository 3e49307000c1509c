namespace MCommon.Dialer.HSSession
{
    public partial class HttpFile
    {
        /// <summary>
        /// NavigateCode values under the name the ticker uses (a NavigateCode is a WLANERRES).
        /// </summary>
        internal static class NavigateCodes
        {
            internal const WLANERRES NONE = WLANERRES.NONE;
        }
    }
}
