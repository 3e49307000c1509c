using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>The booked values of the internet line as the provider's service reports them.</summary>
    public interface IAnalysisResultVector
    {
        bool WasAnalysisSuccessful();
        BandwidthAnalysisError GetAnalysisError();
        string AccessTechnology { get; }
        bool FastPath { get; }
        /// <summary>kbit/s</summary>
        long Downstream { get; }
        /// <summary>kbit/s</summary>
        long Upstream { get; }
        DateTime Time { get; }
    }
}
