namespace Welvetro.BookedBandwidth
{
    /// <summary>What the page shows of the router: its state and detected line rates as text.</summary>
    public class BandwidthAnalysisRouterInformation
    {
        public BandwidthAnalysisRouterState RouterState { get; private set; }
        public string RouterInfoDownStream { get; private set; }
        public string RouterInfoUpStream { get; private set; }

        public BandwidthAnalysisRouterInformation(BandwidthAnalysisRouterState state, string downStream, string upStream)
        {
            RouterState = state;
            RouterInfoDownStream = downStream;
            RouterInfoUpStream = upStream;
        }
    }
}
