namespace Welvetro.BookedBandwidth
{
    /// <summary>What the analysis knows of the router.</summary>
    public enum BandwidthAnalysisRouterState
    {
        RouterProbablyNotDetected,
        RouterNotDetected,
        /// <summary>A TR-064 router reports its line rates.</summary>
        OK,
        Compatible = OK,
    }
}
