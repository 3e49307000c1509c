using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>A result vector with its values.</summary>
    public class AnalysisResultVector : IAnalysisResultVector
    {
        private readonly BandwidthAnalysisError _error;

        public AnalysisResultVector(BandwidthAnalysisError error)
        {
            _error = error;
            Time = DateTime.Now;
        }

        public AnalysisResultVector(string accessTechnology, bool fastPath, long downstream, long upstream, DateTime time)
        {
            _error = BandwidthAnalysisError.None;
            AccessTechnology = accessTechnology;
            FastPath = fastPath;
            Downstream = downstream;
            Upstream = upstream;
            Time = time;
        }

        public bool WasAnalysisSuccessful() { return _error == BandwidthAnalysisError.None; }
        public BandwidthAnalysisError GetAnalysisError() { return _error; }
        public string AccessTechnology { get; private set; }
        public bool FastPath { get; private set; }
        public long Downstream { get; private set; }
        public long Upstream { get; private set; }
        public DateTime Time { get; private set; }
    }
}
