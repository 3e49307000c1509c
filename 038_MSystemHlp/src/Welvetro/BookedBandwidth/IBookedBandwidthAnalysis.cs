using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>An analysis run.</summary>
    public interface IBookedBandwidthAnalysis
    {
        DoAnalysisIntermediateResult DoAnalysis();
    }
}
