using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    /// <summary>
    /// The application's one internet-availability state that every INetAvailabilityIndicator
    /// binds to (ITAHMAppModelMain.GetINetAvailabilityIndicatorState): null while unknown.
    /// </summary>
    public class INetAvailabilityIndicatorStateBindingTarget
    {
        public MViewType<bool?> INetAvailable { get; set; }
        public MViewType<string> ToolTipText { get; set; }

        public INetAvailabilityIndicatorStateBindingTarget()
        {
            INetAvailable = new MViewType<bool?>(null);
            ToolTipText = new MViewType<string>(null);
        }
    }
}
