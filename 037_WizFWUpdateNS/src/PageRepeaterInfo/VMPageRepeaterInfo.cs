/*
 * Holds the bindable state of the repeater information page: the MAC address of the repeater to
 * update, and a cleanup-delete flag with its own visibility value.
 */
using System.Windows;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;

namespace WizFWUpdateNS.PageRepeaterInfo
{
    public class VMPageRepeaterInfo : VMPageBase
    {
        public VMLPageRepeaterInfo vml
        {
            get { return this.GetVML<VMLPageRepeaterInfo>(); }
        }

        #region Databinding Properties

        public MViewType<string> Repeater2UpdateMacAddress { get; set; }

        public MViewType<bool> EnableFWDeleteOnCleanup { get; set; }

        public MViewType<Visibility> EnableFWDeleteOnCleanupVisibility { get; set; }

        #endregion

        #region Constructors

        public VMPageRepeaterInfo()
        {
            this.Repeater2UpdateMacAddress = new MViewType<string>();

            // The cleanup-delete option starts unchecked and Collapsed, so it takes no layout
            // space. Nothing in this class changes either value, so both must be set from outside
            // to offer the option.
            this.EnableFWDeleteOnCleanup = new MViewType<bool>(false);
            this.EnableFWDeleteOnCleanupVisibility = new MViewType<Visibility>(Visibility.Collapsed);


            bool inDesignTime = HelperDesignTime.IsInDesignTime;
        }

        #endregion
    }
}
