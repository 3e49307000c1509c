using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>What DoAnalysis can tell at once; the final result follows through the result callback.</summary>
    public class DoAnalysisIntermediateResult
    {
        public BandwidthAnalysisResult IntermediateAnalysis { get; set; }
        public IAnalysisResultVector OldResultVector { get; set; }
        public BandwidthAnalysisRouterState RouterState { get; set; }
        public DetectedBandWidth DetectedBandWidth { get; set; }
    }
}
