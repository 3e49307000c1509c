namespace Welvetro.BookedBandwidth
{
    /// <summary>Why the provider's bandwidth service gave no values.</summary>
    public enum BandwidthAnalysisError
    {
        None,
        CommunicationProblems,
        InvalidLoginDataError,
        NoDataError,
    }
}
