using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizAccessErrorNS.PageFault
{
    /// <summary>
    /// View model of the fault page (the error could not be solved).
    /// </summary>
    public class VMPageFault : VMPageBase
    {
        public MViewType<string> ErrorNotSolvedText { get; set; }

        public VMPageFault()
        {
            ErrorNotSolvedText = new MViewType<string>();
        }
    }
}
