using MVShared.MView.Helper;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;

namespace WizFWUpdateNS.PageHomePlugSuccess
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
    public class VMPageHomePlugSuccess : VMPageBase
    {
        /// <summary>
        /// Gives access to the page's logic object, which is looked up through the base class.
        /// </summary>
        public VMLPageHomePlugSuccess vml { get { return GetVML<VMLPageHomePlugSuccess>(); } }

        #region Commands

        /// <summary>
        /// This command is associated with a user control command.
        /// </summary>
        public CustomCommandTarget CCTUpdateOtherHomeplugs { get; private set; }

        /// <summary>
        /// The command behavior is determined by the code associated with this handler.
        /// </summary>
        private void CCTUpdateOtherHomeplugs_Executed(object sender, object parameter)
        {
            // Jumps back to the HomePlug info page, which updates the next adapter.
            vml._PM.SetActivePage((int)WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate.PageHomePlugInfo, false, true);
        }
        #endregion

        /// <summary>
        /// The button text is fixed in German here and does not come from the language resources.
        /// </summary>
        public VMPageHomePlugSuccess() : base()
        {
            this.CCTUpdateOtherHomeplugs = new CustomCommandTarget(
                "Weiteren Speedport Powerline Adapter updaten",             // Text of the command
                null,                                                       // Command icon
                null                                                        // Key gesture as string
                );
            // Without this handler the command would render but do nothing when clicked.
            this.CCTUpdateOtherHomeplugs.Executed +=
                new CustomMenuItemEventHandler(this.CCTUpdateOtherHomeplugs_Executed);


            bool isDesignTime = HelperDesignTime.IsInDesignTime; 
        }
    }
}
