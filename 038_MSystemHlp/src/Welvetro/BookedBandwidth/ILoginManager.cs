using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>Logs in to the provider's bandwidth service.</summary>
    public interface ILoginManager
    {
        ITelekomBandwidthService Login(ILoginData loginData, string ipAddress);
    }
}
