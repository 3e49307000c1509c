/*
 * Code-behind for the hotspot page. It binds the root element to the view model it is given,
 * merges the language resources, registers the device-properties command binding, and relays the
 * user-name box's events to the view model and its page logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;

using WizConnectionNS.Pages.PageCnfTalvoZoHS;

using MVShared.View.Controls;
using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using ActiproSoftware.Windows.Controls.Editors;
using ActiproSoftware.Windows;

namespace WizConnectionNS 
{
	/// <summary>
	/// Interaction logic for VPageCnfTalvoZoHS.xaml
	/// </summary>
	public partial class VPageCnfTalvoZoHS : Page
    {		
        VMPageCnfTalvoZoHS vm;

		/// <summary>
		/// If vmBase is not a VMPageCnfTalvoZoHS, vm is null, the DataContext is set to null and
		/// the command binding is not added.
		/// </summary>
		public VPageCnfTalvoZoHS(VMPageBase vmBase)
		{
			// Required to initialize variables
			vm = vmBase as VMPageCnfTalvoZoHS;

			InitializeComponent();
			rootElement.DataContext = vm;
            
			WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(Resources.MergedDictionaries);
            if( vm != null ){
                            this.CommandBindings.Add( vm.BindingCMDDeviceProperties );
            }
            this.Loaded += Page_Loaded;
        }

        private void Page_Loaded( object sender, RoutedEventArgs e ){
                // The box raises IsMatchedChanged only on changes, so its state at load time is
                // passed on after focusing it.
                Keyboard.Focus(this.usernameBox);
                // The box raises IsMatchedChanged only when its match state changes, so the state it
                // starts with is passed on here.
                if (vm != null)
                    vm.vml.set_matched_terminally(this.usernameBox.IsMatched);
        }

        private void HyperLinkClicked( String tag ){

        }

        private void usernameBox_WrongInput(){
            vm.WrongTextInputEventHandler();
        }

        private void usernameBox_MatchingInput()
        {
            vm.MatchingTextInputEventHandler();
        }

        /// <summary>
        /// Keeps the page logic's match flag current, which ApplyChanges checks before accepting
        /// the user name.
        /// </summary>
        private void usernameBox_IsMatchedChanged(object sender, BooleanPropertyChangedRoutedEventArgs e)
        {
            vm.vml.set_matched_terminally( e.NewValue );
        }

    }
}
