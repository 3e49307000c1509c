using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>The user's credentials for the analysis; null when none are stored.</summary>
    public interface IBandwidthLoginData
    {
        ILoginData GetLoginData();
    }
}
