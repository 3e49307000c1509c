using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizAccessErrorNS.PageHotlineCall
{
    /// <summary>
    /// View model of the hotline page (no further solution: call the hotline with the code).
    /// </summary>
    public class VMPageHotlineCall : VMPageBase
    {
        public MViewType<string> ErrorCode { get; set; }
        public MViewType<string> HotlineText { get; set; }

        public VMPageHotlineCall()
        {
            ErrorCode = new MViewType<string>();
            HotlineText = new MViewType<string>();
        }
    }
}
