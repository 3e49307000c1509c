using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASCM_* flags: which members of <see cref="RasCredentials"/> are valid.
    /// </summary>
    [Flags]
    public enum RasCredentialsMask : uint
    {
        User = 0x1,
        Password = 0x2,
        Domain = 0x4,
    }
}
