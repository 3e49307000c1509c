using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared;

namespace WizConnectionNS.Pages.PageCnfDSL
{
    /// <summary>
    /// VM used by PageCnfDSL
    /// </summary>
    public class VMPageCnfDSL : VMPageBaseEx<VMLPageCnfDSL, WizConnectionParameter>
    {
        internal const string strTOnlNameConst = "Deutsche Brirenix DSL";
        /// <summary>
        /// Keeps the provider connection name while the other provider is shown, so switching back
        /// restores it.
        /// </summary>
        internal string strTOnlNameTemp = strTOnlNameConst;

        /// <summary>
        /// Default name for the other provider until the user has edited it and switched away.
        /// </summary>
        private string strOtherNameTemp = "DSL Verbindung";

        /// <summary>
        /// Dataset for the ViewModel.
        /// </summary>
        public VMDPageCnfDSL VMDPageCnfDSL { get; set; }

        /// <summary>
        /// Class that holds the databinding of the UsernamePw input.
        /// </summary>
        public UsernamePwInputDatabinding UsernamePwInputDatabinding { get; set; }

        /// <summary>
        /// The Title (heading of the dialog)
        /// </summary>
        public MViewType<string> Title { get; set; }

        /// <summary>
        /// List of available (RAS/DSL/PPPoE) devices.
        /// </summary>
        public ObservableCollection<VMDRasDev> RasDevList { get; set; }
        internal string strChangeProviderToTHome = "Deutsche Brirenix als Internetanbieter nutzen";
        internal string strChangeProviderToOther = "Anderen Internetanbieter nutzen";
        /// <summary>
        /// Button for switching login data columns.
        /// </summary>
        public MViewType<string> ChangeProviderText { get; set; }

        /// <summary>
        /// The ViewModel for the DSL Page.
        /// </summary>
        public VMPageCnfDSL()
        {
            // Replaced once the page loads its data.
            Title = new MViewType<string>("Placeholder");
            RasDevList = new ObservableCollection<VMDRasDev>();
            ChangeProviderText = new MViewType<string>("");

            // adding the command binding to the command.
            BindingCMDChangeUsernameInput = new CommandBinding(CMDChangeUsernameInput);
            // These bindings still have to be added to a UI element's CommandBindings to take
            // effect.
            BindingCMDChangeUsernameInput.Executed += new ExecutedRoutedEventHandler(BindingCMDChangeUsernameInput_Executed);

            BindingCMDDeviceProperties = new CommandBinding(CMDDeviceProperties);
            BindingCMDDeviceProperties.Executed += new ExecutedRoutedEventHandler(BindingCMDDeviceProperties_Executed);

            // placing here so that the values are only loaded when in the page's DesignTime (this code is for development).
            if (HelperDesignTime.IsInDesignTime)
            {
                VMDRasDev tempDev;
                // Sample data only for the designer; at run time the list and dataset are filled
                // elsewhere.
                tempDev = new VMDRasDev(); tempDev.DeviceType.Value = "pppoe"; tempDev.DeviceName.Value = "RasDev1"; RasDevList.Add(tempDev);
                tempDev = new VMDRasDev(); tempDev.DeviceType.Value = "pppoe"; tempDev.DeviceName.Value = "RasDev2"; RasDevList.Add(tempDev);

                // Dataset
                VMDPageCnfDSL = new VMDPageCnfDSL();
                VMDPageCnfDSL.Name.Value = strTOnlNameTemp;

                UsernamePwInputDatabinding = VMDPageCnfDSL.InOutCredentials;
                UsernamePwInputDatabinding.IsBrirenixStyle.Value = true;
                UsernamePwInputDatabinding.Kennung.Value = "081508185";
                UsernamePwInputDatabinding.TOnlNr.Value = "123456789012";
                UsernamePwInputDatabinding.Suffix.Value = "0001";
                UsernamePwInputDatabinding.Kennwort.Value = "123456789012";
                UsernamePwInputDatabinding.Passwd.Value = "44444444";
                UsernamePwInputDatabinding.PasswordExists.Value = true;
                // Provider-style user name: the three credential parts joined by "#" plus a
                // domain.
                UsernamePwInputDatabinding.UserName.Value = "000333444555" + "#" + "999444888333" + "#" + "0001@provider.example";
            }
        }

        #region command CMDChangeUsernameInput
        /// <summary>
        /// Command for switching the Username-Input between DSL-Zugang and other.
        /// At the moment the CommondParameter is not needed.
        /// </summary>
        public static readonly RoutedCommand CMDChangeUsernameInput = new RoutedCommand("CMDChangeUsernameInput", typeof(VMPageCnfDSL));

        /// <summary>
        /// The CommandBinding to the ChangeUsernameInput Command.
        /// </summary>
        public CommandBinding BindingCMDChangeUsernameInput { get; private set; }

        // hier wird letztlich entschieden wie die Login Felder dargestellt werden (Brirenix oder freies Feld).
        private void BindingCMDChangeUsernameInput_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //+++ Change Button +++ 
            UsernamePwInputDatabinding.IsBrirenixStyle.Value = UsernamePwInputDatabinding.IsBrirenixStyle.Value == null ? (bool?)null : !UsernamePwInputDatabinding.IsBrirenixStyle.Value.Value;
            
            // A null style means the mode is undecided; the toggle leaves it null and nothing is
            // swapped.
            if (UsernamePwInputDatabinding.IsBrirenixStyle.Value != null)
            {
                if (UsernamePwInputDatabinding.IsBrirenixStyle.Value.Value)
                {
                    // The current name is stored for the side being left before the other side's
                    // name is shown, so edits on either side survive toggling.
                    strOtherNameTemp = VMDPageCnfDSL.Name.Value;
                    VMDPageCnfDSL.Name.Value = strTOnlNameTemp;
                    ChangeProviderText.Value = strChangeProviderToOther;
                }
                else
                {
                    strTOnlNameTemp = VMDPageCnfDSL.Name.Value;
                    VMDPageCnfDSL.Name.Value = strOtherNameTemp;
                    ChangeProviderText.Value = strChangeProviderToTHome;
                }
            }
        }
        #endregion // command CMDChangeUsernameInput

        #region command CMDDeviceProperties
        /// <summary>
        /// Command for changing the motem device properties.
        /// </summary>
        public static readonly RoutedCommand CMDDeviceProperties = new RoutedCommand("CMDDeviceProperties", typeof(VMPageCnfDSL));

        /// <summary>
        /// The CommandBinding to the DeviceProperties Command.
        /// </summary>
        public CommandBinding BindingCMDDeviceProperties { get; private set; }

        // hier wird der Eigenschaftsdialog für die Geräte gestartet
        private void BindingCMDDeviceProperties_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the current selection, which can be null when no device is selected.
            base.vml.ShowDevicePropoerties(VMDPageCnfDSL.RasDevSel.Value);
        }
        #endregion // command CMDDeviceProperties

    }
}
