/*
 * Holds the two bindable texts of the repeater download-error page: an error description and a
 * suggested solution. Both start with fixed text and are replaced together through
 * SetErrorMessageAndSolution.
 */
using System.Windows;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;

namespace WizFWUpdateNS.PageRepeaterDownloadError
{
    public class VMPageRepeaterDownloadError : VMPageBase
    {
        public VMLPageRepeaterDownloadError vml
        {
            get
            {
                return this.GetVML<VMLPageRepeaterDownloadError>();
            }
        }

        #region Databinding Properties

        public MViewType<string> FWDownloadError { get; set; }

        public MViewType<string> FWDownloadErrorSolution { get; set; }

        #endregion

        #region Constructors and Destructors

        public VMPageRepeaterDownloadError()
        {
            this.FWDownloadError = new MViewType<string>("ERROR");
            this.FWDownloadErrorSolution = new MViewType<string>("SOLUTION");

            bool inDesignTime = HelperDesignTime.IsInDesignTime;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Replaces both bound texts in one call. A caller that wants to change only one of them
        /// must pass the current value of the other.
        /// </summary>
        internal void SetErrorMessageAndSolution(string error, string solution)
        {
            this.FWDownloadError.Value = error;
            this.FWDownloadErrorSolution.Value = solution;
        }

        #endregion
    }
}
