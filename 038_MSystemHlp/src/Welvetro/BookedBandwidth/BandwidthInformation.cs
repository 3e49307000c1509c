namespace Welvetro.BookedBandwidth
{
    /// <summary>
    /// What the page shows of the booked bandwidth: the state and the booked values as text. With
    /// a result vector the values come from it; a final report (NoAnalysis) takes its state from
    /// the vector too.
    /// </summary>
    public class BandwidthInformation
    {
        public BandwidthAnalysisResult BandwidthState { get; private set; }
        public string AccTec { get; private set; }
        public string FastPath { get; private set; }
        public string DownStream { get; private set; }
        public string UpStream { get; private set; }

        public BandwidthInformation(BandwidthAnalysisResult state)
            : this(state, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        public BandwidthInformation(BandwidthAnalysisResult state, string accTec, string fastPath, string downStream, string upStream)
        {
            BandwidthState = state;
            AccTec = accTec;
            FastPath = fastPath;
            DownStream = downStream;
            UpStream = upStream;
        }

        public BandwidthInformation(BandwidthAnalysisResult state, IAnalysisResultVector vector)
            : this(state)
        {
            if (vector == null) return;
            if (state == BandwidthAnalysisResult.NoAnalysis)
            {
                BandwidthState = StateOf(vector);
            }
            if (vector.WasAnalysisSuccessful())
            {
                AccTec = vector.AccessTechnology ?? string.Empty;
                FastPath = vector.FastPath ? "ja" : "nein";
                DownStream = vector.Downstream + " kbit/s";
                UpStream = vector.Upstream + " kbit/s";
            }
        }

        /// <summary>State shown for a finished analysis.</summary>
        public static BandwidthAnalysisResult StateOf(IAnalysisResultVector vector)
        {
            if (vector.WasAnalysisSuccessful()) return BandwidthAnalysisResult.ValuesAvailable;
            switch (vector.GetAnalysisError())
            {
                case BandwidthAnalysisError.InvalidLoginDataError: return BandwidthAnalysisResult.TongueTagsLoginDataIncorrect;
                case BandwidthAnalysisError.CommunicationProblems: return BandwidthAnalysisResult.TotNotAvailable;
                default: return BandwidthAnalysisResult.BOOKEDBANDWIDTH_ERROR;
            }
        }
    }
}
