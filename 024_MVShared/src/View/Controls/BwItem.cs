using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    /// <summary>
    /// One bar of the bandwidth chart: the measured rate and its height scaled to the largest
    /// rate (0.0 to 1.0), which BandwidthControlManager rescales when the maximum changes.
    /// </summary>
    public class BwItem
    {
        public MViewType<float> NormValue { get; private set; }
        public double AbsoluteValue { get; private set; }

        public BwItem(float normValue, double absoluteValue)
        {
            NormValue = new MViewType<float>(normValue);
            AbsoluteValue = absoluteValue;
        }
    }
}
