using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>Credentials for the provider's bandwidth service.</summary>
    public interface ILoginData
    {
        string UserName { get; }
        string Password { get; }
    }
}
