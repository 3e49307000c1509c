using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>What is known of the router (TR-064).</summary>
    public interface ITR64Info
    {
        BandwidthAnalysisRouterState GetRouterState();
        /// <summary>null when the router reports none.</summary>
        DetectedBandWidth GetDetectedBandwidth();
    }
}
