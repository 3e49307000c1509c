using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    /// <summary>One bar of the WLAN channel chart: a channel and how many networks use it.</summary>
    public class VMDChannelCoverageItem
    {
        public int Channel { get; private set; }

        public MViewType<int> WLANCountValue { get; private set; }

        /// <summary>Number of networks seen on the channel.</summary>
        public int WLANCount
        {
            get { return WLANCountValue.Value; }
            set { WLANCountValue.Value = value; }
        }

        public VMDChannelCoverageItem(int channel, int wlanCount)
        {
            Channel = channel;
            WLANCountValue = new MViewType<int>(wlanCount);
        }
    }
}
