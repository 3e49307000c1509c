/*
 * View model of the hot-spot settings page. It holds the bindable values for the header, the
 * automatic-update option, roaming partners, and the update-check button and its status text. A
 * press of the update-check button becomes a call on the page logic. The constructor gives each
 * value its start state, and UpdateBtnAutoUpdateCheckText switches the button between its ready
 * and started states. The page logic and the parameter are looked up again through vml and param
 * on every access.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View;

namespace DlgManagerNS.Pages.PageDlgHotSpotSettings
{
    /// <summary>
    /// Viewmodel of Page
    /// </summary>
    public class VMPageDlgHotSpotSettings : VMPageBase
    {
        /// <summary>
        /// Returns the current page viewmodel         
        /// </summary>
        public VMLPageDlgHotSpotSettings vml { get { return GetVML<VMLPageDlgHotSpotSettings>(); } }

        /// <summary>
        /// Returns the current Page Parameter
        /// </summary>
        public DlgHotSpotSettingsParameter param { get { return vml.GetParam<DlgHotSpotSettingsParameter>(); } }


        #region ViewControl Bindings

        /// <Remark>noDatabinding</Remark>
        public MViewType<string> Header { get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<string>AutoUpdateCheckStatusText{ get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<bool> AutoUpdate { get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<bool>WantRoamingpartners{ get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<bool> BtnAutoUpdateCheckIsEnabled{ get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<string>BtnAutoUpdateCheckText { get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<System.Windows.Visibility> BtnAutoUpdateCheckVisibility { get; set; }

        /// <Remark>noDatabinding</Remark>
        public MViewType<System.Windows.Visibility> AutoUpdateCheckStatusTextVisibility { get; set; }

        /// <summary>
        /// Not assigned by the constructor, so it stays null until code outside this class sets it.
        /// </summary>
        public List<TreeViewModel> CountrySelectionList { get; set; }

        /// <summary>
        /// Pairs CMDAutoUpdateCheck with the handler below; it is created once in the constructor
        /// and can only be read from outside this class.
        /// </summary>
        public CommandBinding BindingCMDAutoUpdateCheck { get; private set; }

        /// <summary>
        /// this routine is called when the user presses the
        /// CMDAutoUpdateCheck button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingCMDAutoUpdateCheck_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A press while no page logic is attached is ignored.
            if (vml != null)
                vml.OnCMDAutoUpdateCheck();
        }

        /// <summary>
        /// this command is necessary for the hard binding to
        /// the CMdAutoUpdateCheck button
        /// </summary>
        public static readonly RoutedCommand CMDAutoUpdateCheck = new RoutedCommand(
                                    "CMDAutoUpdateCheck", typeof(VMPageDlgHotSpotSettings));

        #endregion


        #region Construction
        /// <summary>
        /// constructor
        /// </summary>
        public VMPageDlgHotSpotSettings()
            : base()
        {
            // init databinding
            Header = new MViewType<string>("Placeholder");
            AutoUpdateCheckStatusText = new MViewType<string>("");
            AutoUpdate = new MViewType<bool>(false);
            WantRoamingpartners = new MViewType<bool>(false);
            // The button values must exist before UpdateBtnAutoUpdateCheckText runs below, because
            // it writes to them. That call then replaces the empty text and false enabled state
            // with the ready text and true.
            BtnAutoUpdateCheckIsEnabled = new MViewType<bool>(false);
            BtnAutoUpdateCheckText = new MViewType<string>("");
            BtnAutoUpdateCheckVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);

            // init binding
            UpdateBtnAutoUpdateCheckText(true);
            // The status text starts collapsed, like the button itself.
            AutoUpdateCheckStatusTextVisibility = new MViewType<Visibility>(System.Windows.Visibility.Collapsed);

            // binding commands
            BindingCMDAutoUpdateCheck = new CommandBinding(CMDAutoUpdateCheck, BindingCMDAutoUpdateCheck_Executed);
        }
        #endregion

        /// <summary>
        /// Passing true enables the button and shows its ready label. Passing false disables it and
        /// shows the label saying a check was started.
        /// </summary>
        internal void UpdateBtnAutoUpdateCheckText(bool bEnable)
        {
            if (bEnable == true)
            {
                BtnAutoUpdateCheckText.Value = "Jetzt aktualisieren";
                BtnAutoUpdateCheckIsEnabled.Value = true;
            }
            else
            {
                BtnAutoUpdateCheckText.Value = "Prüfung gestartet...";
                BtnAutoUpdateCheckIsEnabled.Value = false;
            }
        }
    }
}
