using System.Windows;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MCommon;
using MVShared.View;
using MVShared.MView;
using MVShared.View.Controls;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2;
using System.Windows.Controls.Primitives;
using WizConnectionNS.Pages;
using WizConnectionNS.Pages.PageCnfWLANWPS;
using WizConnectionNS.Shared;
using WizConnectionNS.Shared.MView;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;
using System.Windows.Input;





namespace WizConnectionNS
{
    /// <summary>
    /// Interaktionslogik für PageCnfBandbreitenAnalyseLogin.xaml
    /// </summary>
    public partial class VPageCnfBandbreitenAnalyseLogin : Page
    {
        private VMPageCnfBandbreitenAnalyseLogin vm = null;



        /// <summary>
        /// The cast must yield a VMPageCnfBandbreitenAnalyseLogin, because the command binding and
        /// all input handlers dereference vm.
        /// </summary>
        public VPageCnfBandbreitenAnalyseLogin(VMPageBase vmBase)
        {
            vm = vmBase as VMPageCnfBandbreitenAnalyseLogin;

            InitializeComponent();

            this.rootElement.DataContext = vm;

            // set local resources - must be inserted after InitializeComponent()
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict( this.Resources.MergedDictionaries);

            // X-CommandBindings moved to local page to be sure it will be removed meanwhile
            this.CommandBindings.Add( vm.BindingCMDOpenNewEMailHomepage);

            // Focus is set on Loaded rather than in the constructor, since the text box cannot
            // take keyboard focus before it is in the visual tree.
            Loaded += new RoutedEventHandler(Page_Loaded);
        }


        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(this.usernameBox);
            // The box raises IsMatchedChanged only when its match state changes, so the state it
            // starts with is passed on here.
            vm.vml.set_matched_terminally(this.usernameBox.IsMatched);
        }


        #region Controls' Events
        /// <summary>
        /// Wrong and matching input are only forwarded; the view model decides how to react.
        /// </summary>
        private void usernameBox_WrongInput()
        {
            vm.WrongTextInputEventHandler();
        }

        private void usernameBox_MatchingInput()
        {
            vm.MatchingTextInputEventHandler();
        }

        /// <summary>
        /// The terminal match state is written straight into the logic layer, so it reflects the
        /// box's last reported value.
        /// </summary>
        private void usernameBox_IsMatchedTerminallyChanged(object sender, BooleanPropertyChangedRoutedEventArgs e)
        {
            vm.vml.set_matched_terminally(e.NewValue);
        }
        #endregion
    }
}
