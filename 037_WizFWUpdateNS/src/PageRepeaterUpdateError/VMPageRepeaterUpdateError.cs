using MVShared.MView.Helper;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizFWUpdateNS.PageRepeaterUpdateError
{
    /// <summary>
    /// Class mirroring the ViewModel.
    /// All attributes of this instance shadow a binding instance of the viewmodel. 
    /// Direct changes of the attributes of this type will thus be automatically written to the corresponding binding.
    /// Changes to a corresponding binding in the viewmodel will automatically be read and update the attributes here.
    /// 
    /// To use this class add an instance to the view model class you want to use this instance with. It will there, 
    /// automatically be initialized in the constructor. But in the view model class constructor it is not accessible.
    /// There you have to use GetMViewByPropertyName(nameof(your instance property name) ) and cast 
    /// the result to this instance (VMPage1 for example).
    /// </summary>
    public class VMPageRepeaterUpdateError : VMPageBase
    {
        public VMLPageRepeaterUpdateError vml { get { return GetVML<VMLPageRepeaterUpdateError>(); } }

        public MViewType<string> FWFlashError { get; set; }
        public MViewType<string> FWFlashSolution { get; set; }

        /// <summary>
        /// The placeholders "ERROR" and "SOLUTION" remain visible if activation reports OK, because
        /// OK writes no text.
        /// </summary>
        public VMPageRepeaterUpdateError() : base()
        {
            this.FWFlashError = new MViewType<string>("ERROR");
            this.FWFlashSolution = new MViewType<string>("SOLUTION");

            bool isDesignTime = HelperDesignTime.IsInDesignTime; 
        }

        /// <summary>
        /// Sets both the error and the solution text together so they always describe the same
        /// failure.
        /// </summary>
        internal void SetErrorMessageAndSolution(string error, string solution)
        {
            this.FWFlashError.Value = error;
            this.FWFlashSolution.Value = solution;
        }
    }
}
