using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.NMUpdate
{
    /// <summary>
    /// Stand-in: the online-check address and interval are kept encrypted by the maker and are not
    /// decoded here. The reader always reports failure, so callers use their fallback (no online
    /// check parameters).
    /// </summary>
    public static class InpixEncryptionHelper
    {
        public static SystemErrorCodes ReadAndDecryptInpixValues(out string onlineCheckUri, out int onlineCheckInterval)
        {
            onlineCheckUri = null;
            onlineCheckInterval = 0;
            return SystemErrorCodes.ERROR_NOT_SUPPORTED;
        }
    }
}
