using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;

using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Editors;

using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.View.Controls;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfSELROLIAServiceMedienCenterLogin;

namespace WizConnectionNS
{
	/// <summary>
	/// VPageCnfSELROLIAServiceMedienCenterLogin.xaml 
	/// View für die Seite Router (UI): Konfiguration des Routers: UI-Router Dienst Medien-Center Login
	/// </summary>
	public partial class VPageCnfSELROLIAServiceMedienCenterLogin : Page
	{
        /// <summary>
        /// Entgegennahme des VMPage
        /// </summary>
        private VMPageCnfSELROLIAServiceMedienCenterLogin vm;

		#region Constructors (1) 

		/// <summary>
		/// Contract-Constructor: Legt die View zum ViewModel, die Page, fest<br/>
		/// - Festlegung der View 
		/// </summary>
		/// <param name="vmBase">ViewModels hinter der View</param>
		public VPageCnfSELROLIAServiceMedienCenterLogin(VMPageBase vmBase)
		{
            // vm can be null if another page model is passed; the command binding below would then
            // throw.
            this.vm = vmBase as VMPageCnfSELROLIAServiceMedienCenterLogin;
			InitializeComponent();

			// The resource dictionaries are switched after InitializeComponent, when the merged
			// dictionaries have been created.
			this.rootElement.DataContext = vm;

            // - nach InitializeComponent(-)
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            //
            // Command Bindings
            //
            this.CommandBindings.Add(vm.BindingCMDOpenNewEMailHomepage);

            //
            // Event-Handler
            //
            this.Loaded += new RoutedEventHandler(Page_Loaded);

            // OK
		}
		#endregion Constructors 

		#region Methods (4) 

		// Private Methods (4) 
        /// <summary>
        /// Fokus auf das Eingabefeld des Benutzernamens
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(this.usernameBox);
            // The box raises IsMatchedChanged only when its match state changes, so the state it
            // starts with is passed on here.
            vm.vml.set_matched_terminally(this.usernameBox.IsMatched);
        }

        private void usernameBox_WrongInput()
        {
            vm.WrongTextInputEventHandler();
        }

        private void usernameBox_MatchingInput()
        {
            vm.MatchingTextInputEventHandler();
        }

		private void usernameBox_IsMatchedTerminallyChanged(object sender, BooleanPropertyChangedRoutedEventArgs e)
		{
			// The masked input reports whether the entry is fully matched; the view model keeps
			// that state for its own checks.
			vm.vml.set_matched_terminally(e.NewValue);
		}

		private void HyperLinkClicked(string tag)
		{
			vm.HyperLinkClicked(tag);
		}
		#endregion Methods 
	}
}
