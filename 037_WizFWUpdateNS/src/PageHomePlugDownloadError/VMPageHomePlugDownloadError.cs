using MVShared.MView.DatabindingHelper;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.PageHomePlugDownloadError
{
	/// <summary>
	/// VModel of <see cref="VPageHomePlugDownloadError"/>
	/// </summary>
	public class VMPageHomePlugDownloadError : MVShared.MView.BaseClasses.VMPageBase
	{
		/// <summary>
		/// Gets the VML of this page
		/// </summary>
		public VMLPageHomePlugDownloadError vml
		{
			get
			{
				// Gets the VML of this page from the shared base.
				return this.GetVML<VMLPageHomePlugDownloadError>();
			}
		}

		/// <summary>
		/// Gets or sets the FW download error message
		/// </summary>
		public MViewType<string> FWDownloadError { get; set; }
        /// <summary>
        /// Gets or sets the FW download error solution
        /// </summary>
        public MViewType<string> FWDownloadErrorSolution { get; set; }
		/// <summary>
		/// initializes a new instance of the <see cref="VMPageHomePlugDownloadError"/> class
		/// </summary>
		public VMPageHomePlugDownloadError()
        {
            // "ERROR" and "SOLUTION" are shown until SetErrorMessageAndSolution replaces them.
            FWDownloadError = new MViewType<string>("ERROR");

            FWDownloadErrorSolution = new MViewType<string>("SOLUTION");

            bool isDesignTime = MVShared.MView.Helper.HelperDesignTime.IsInDesignTime;

        }
        #region private

        /// <summary>
        /// Sets both texts at once so the error and its solution always match.
        /// </summary>
        internal void SetErrorMessageAndSolution(string error, string solution)
        {
            FWDownloadError.Value = error;
            FWDownloadErrorSolution.Value = solution;
        }
		#endregion
	}
}
