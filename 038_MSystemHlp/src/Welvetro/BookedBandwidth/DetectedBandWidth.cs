using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>Line rates reported by the router.</summary>
    public class DetectedBandWidth
    {
        public long Downstream { get; set; }
        public long Upstream { get; set; }
    }
}
