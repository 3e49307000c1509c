namespace MCommon.Dialer.HSSession
{
    /// <summary>
    /// NavigateCode values under the WinInet names the WISPr provider compares with (a NavigateCode
    /// is a WLANERRES).
    /// </summary>
    internal static class WinInet
    {
        internal static class WININETERR
        {
            internal const WLANERRES ERROR_SUCCESS = WLANERRES.NONE;
        }
    }
}
