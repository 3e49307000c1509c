/*
 * View model for the Homeplug update-error page. Two bindable texts start as the placeholders
 * ERROR and SOLUTION until SetErrorMessageAndSolution replaces both; vml resolves the paired page
 * logic object.
 */
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizFWUpdateNS.PageHomePlugUpdateError
{
    public class VMPageHomePlugUpdateError : VMPageBase
    {
        public VMLPageHomePlugUpdateError vml => GetVML<VMLPageHomePlugUpdateError>();

        public MViewType<string> FWFlashError { get; set; }

        public MViewType<string> FWFlashSolution { get; set; }

        public VMPageHomePlugUpdateError()
        {
            FWFlashError = new MViewType<string>("ERROR");
            FWFlashSolution = new MViewType<string>("SOLUTION");
        }

        internal void SetErrorMessageAndSolution(string error, string solution)
        {
            FWFlashError.Value = error;
            FWFlashSolution.Value = solution;
        }
    }
}
