using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>This computer's internet state.</summary>
    public interface ISystemInfo
    {
        /// <summary>null while undetermined.</summary>
        bool? IsInternetAvailable();
        string GetIpAddress();
    }
}
