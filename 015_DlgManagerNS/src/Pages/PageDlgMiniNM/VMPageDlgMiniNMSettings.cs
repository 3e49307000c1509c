/*
 * Holds the settings page state for two check boxes and an OK command. Each check box value is a
 * MViewType<bool?> whose change event forwards the new value to the page's view model layer. The
 * OK command asks the page manager to switch to the online state page.
 */
#region Using
using System.Windows;
using System.Windows.Input;

using System.ComponentModel;
using MVShared.MView.DatabindingHelper;
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
#endregion //Using

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    /// <summary>
    /// Diese Page erlaubt die Einstellung des NetManM-Looks.
    /// </summary>
    public class VMPageDlgMiniNMSettings : VMPageBase
    {

        #region public fields

        #region Constructor
        public VMPageDlgMiniNMSettings()
            : base()
        {
            // The value is set to false before the handler is attached, so the initial value is
            // not forwarded to the view model layer.
            IsShowTaskbarRepresentationChecked = new MViewType<bool?>(false);
            IsShowTaskbarRepresentationChecked.PropertyChanged += new PropertyChangedEventHandler(IsShowTaskbarRepresentationChecked_PropertyChanged);

            IsTopmostChecked = new MViewType<bool?>(false);
            IsTopmostChecked.PropertyChanged += new PropertyChangedEventHandler(IsTopmostChecked_PropertyChanged);

            this.BindingCMDOK = new CommandBinding(VMPageDlgMiniNMSettings.CMDOK);
            this.BindingCMDOK.Executed += new ExecutedRoutedEventHandler(BindingCMDOK_Executed);

            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
            }
        }
        #endregion // Constructor

        #region Command-Prototyp
        public static readonly RoutedCommand CMDOK = new RoutedCommand("CMDOK", typeof(VMPageDlgMiniNMSettings));
        public CommandBinding BindingCMDOK { get; private set; }
        private void BindingCMDOK_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The direct cast throws if the page manager is any other type, and a missing vml
            // throws as well.
            VMLPageDlgMiniNMManag vmlManag = (VMLPageDlgMiniNMManag)vml._PM;
            vmlManag.SetOnlineStatePage(true);
        }
        #endregion // Command-Prototyp

        #region MVVM
        #region ViewModel-Access
        public VMLPageDlgMiniNMSettings vml { get { return base.GetVML<VMLPageDlgMiniNMSettings>(); } }
        /// <summary>
        /// Resolved through vml on each read, so it fails the same way when vml is null.
        /// </summary>
        public DlgMiniNMParameter param { get { return vml.GetParam<DlgMiniNMParameter>(); } }
        #endregion // ViewModel-Access

        #region Übergabe an die View

        public MViewType<bool?> IsShowTaskbarRepresentationChecked { get; set; }
        void IsShowTaskbarRepresentationChecked_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reads the current Value rather than the event arguments, and it may pass null
            // because the type allows it.
            this.vml.ChangeShowInTaskbar(this.IsShowTaskbarRepresentationChecked.Value);
        }

        public MViewType<bool?> IsTopmostChecked { get; set; }
        void IsTopmostChecked_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.vml.ChangeTopmost(this.IsTopmostChecked.Value);
        }

        #endregion // Übergabe an die View
        #endregion // MVVM
        #endregion // public fields
    }
}
