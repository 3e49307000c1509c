using System;

namespace Welvetro.MSystemHlp.Encryption
{
    /// <summary>
    /// Stand-in: the encrypted update.ini values are the maker's hidden strings and are not
    /// decoded here. Every call reports failure with NotSupportedException; callers fall back to
    /// their defaults.
    /// </summary>
    public static class EncryptionHelper
    {
        public static string UnescapeUnicodeInASCIIAndDecrypt(string value)
        {
            throw new NotSupportedException("encrypted value not decoded");
        }
    }
}
