/*
 * Code-behind for the service login page: binds the view model, registers its command binding,
 * focuses the username box on load and forwards the box's input events to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS
{
    public partial class VPageCnfSELROLIAServiceMeineDiensteLogin : Page
    {
        private WizConnectionNS.Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMPageCnfSELROLIAServiceMeineDiensteLogin vm;
        
        public VPageCnfSELROLIAServiceMeineDiensteLogin(VMPageBase vmBase)
            : base()
        {
            // as gives null for any other type, and the CommandBindings line would then throw a
            // NullReferenceException.
            vm = vmBase as WizConnectionNS.Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMPageCnfSELROLIAServiceMeineDiensteLogin;
            // InitializeComponent creates rootElement and usernameBox, so it must run before
            // either is used.
            InitializeComponent();
            this.rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            this.CommandBindings.Add(vm.BindingCMDOpenNewEMailHomepage);

            this.Loaded += new RoutedEventHandler(Page_Loaded);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Keyboard.Focus(usernameBox);
            // The box raises IsMatchedChanged only when its match state changes, so the state it
            // starts with is passed on here.
            vm.vml.set_matched_terminally(usernameBox.IsMatched);
        }

        /// <summary>
        /// Wrong and matching input go straight to the view model, while the match state itself
        /// goes to vm.vml.
        /// </summary>
        private void usernameBox_WrongInput()
            => vm.WrongTextInputEventHandler();

        private void usernameBox_MatchingInput()
            => vm.MatchingTextInputEventHandler();

        private void usernameBox_IsMatchedTerminallyChanged(object sender, ActiproSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
                    => vm.vml.set_matched_terminally(e.NewValue);
    }
}
