using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfDialUp
{
    /// <summary>
    /// View model of the dial-up (modem or ISDN) entry page.
    /// </summary>
    public class VMPageCnfDialUp : VMPageBaseEx<VMLPageCnfDialUp, WizConnectionParameter>
    {
        internal const string strTOnlNameConst = "Deutsche Brirenix Einwahlverbindung";
        /// <summary>Keeps each provider's entry name while the other provider is shown.</summary>
        internal string strTOnlNameTemp = strTOnlNameConst;
        private string strOtherNameTemp = "Einwahlverbindung";

        internal string strChangeProviderToTHome = "Deutsche Brirenix als Internetanbieter nutzen";
        internal string strChangeProviderToOther = "Anderen Internetanbieter nutzen";

        public VMDPageCnfDialUp VMDPageCnfDialUp { get; set; }
        public UsernamePwInputDatabinding UsernamePwInputDatabinding { get; set; }
        public MViewType<string> Title { get; set; }
        public ObservableCollection<VMDRasDev> RasDevList { get; set; }
        public MViewType<string> ChangeProviderText { get; set; }

        public static readonly RoutedCommand CMDChangeUsernameInput = new RoutedCommand("CMDChangeUsernameInput", typeof(VMPageCnfDialUp));
        public static readonly RoutedCommand CMDDeviceProperties = new RoutedCommand("CMDDeviceProperties", typeof(VMPageCnfDialUp));

        public CommandBinding BindingCMDChangeUsernameInput { get; private set; }
        public CommandBinding BindingCMDDeviceProperties { get; private set; }

        public VMPageCnfDialUp()
        {
            Title = new MViewType<string>("Placeholder");
            RasDevList = new ObservableCollection<VMDRasDev>();
            ChangeProviderText = new MViewType<string>("");
            BindingCMDChangeUsernameInput = new CommandBinding(CMDChangeUsernameInput, BindingCMDChangeUsernameInput_Executed);
            BindingCMDDeviceProperties = new CommandBinding(CMDDeviceProperties, (s, e) => vml.ShowDevicePropoerties(VMDPageCnfDialUp.RasDevSel.Value));
        }

        /// <summary>
        /// A changed dial number clears the error of the last save.
        /// </summary>
        public void DialNumber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (VMDPageCnfDialUp != null)
            {
                VMDPageCnfDialUp.Error = VMDPageCnfRAS.ErrorCode.undefined;
            }
        }

        /// <summary>
        /// Switches the login fields between the provider's split login and a plain user name,
        /// and the entry name with them.
        /// </summary>
        private void BindingCMDChangeUsernameInput_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (UsernamePwInputDatabinding == null || UsernamePwInputDatabinding.IsBrirenixStyle.Value == null)
            {
                return;
            }
            UsernamePwInputDatabinding.IsBrirenixStyle.Value = !UsernamePwInputDatabinding.IsBrirenixStyle.Value.Value;
            if (UsernamePwInputDatabinding.IsBrirenixStyle.Value.Value)
            {
                strOtherNameTemp = VMDPageCnfDialUp.Name.Value;
                VMDPageCnfDialUp.Name.Value = strTOnlNameTemp;
                ChangeProviderText.Value = strChangeProviderToOther;
            }
            else
            {
                strTOnlNameTemp = VMDPageCnfDialUp.Name.Value;
                VMDPageCnfDialUp.Name.Value = strOtherNameTemp;
                ChangeProviderText.Value = strChangeProviderToTHome;
            }
        }
    }
}
