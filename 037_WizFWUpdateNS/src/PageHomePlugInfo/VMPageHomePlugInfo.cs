using MVShared.MView.Helper;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizFWUpdateNS.PageHomePlugInfo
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
    public class VMPageHomePlugInfo : VMPageBase
    {
        /// <summary>
        /// Gives access to the page's logic object, which is looked up through the base class.
        /// </summary>
        public VMLPageHomePlugInfo vml { get { return GetVML<VMLPageHomePlugInfo>(); } }

        public MViewType<string> HomePlug2UpdateMacAddress { get; set; }

        /// <summary>
        /// The MAC address stays null until the page logic fills it in.
        /// </summary>
        public VMPageHomePlugInfo() : base()
        {
            this.HomePlug2UpdateMacAddress = new MViewType<string>(null);

            // The design-time flag is read but never used.
            bool isDesignTime = HelperDesignTime.IsInDesignTime;
        }
    }
}
