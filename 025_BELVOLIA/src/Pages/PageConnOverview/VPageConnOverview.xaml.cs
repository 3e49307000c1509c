/*
 * Code-behind for the connection overview page. The constructor takes the page's view model and
 * sets it as the data context of the root element. It then adds the view model's command bindings
 * to the page, so commands raised inside the page run the view model's handlers.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.MView;
using MVShared.View.Controls;

using BELVOLIA;

#endregion //Using directives

namespace BELVOLIA.Pages.PageConnOverview
{
	/// <summary>
	/// Interaktionslogik für VPageConnOverview.xaml
	/// </summary>
	public partial class VPageConnOverview : Page
	{
        /// <summary>
        /// Holds the view model after the cast, or null when a different view model type was passed
        /// in.
        /// </summary>
        VMPageConnOverview _vm;

        /// <summary>
        /// erzeuge die UI
        /// </summary>
        public VPageConnOverview(VMPageBase vmBase)
            : base()
		{
            // The as-cast yields null for any other view model type, and then the page is built
            // without a data context or command bindings.
            VMPageConnOverview vm = vmBase as VMPageConnOverview;
            this._vm = vm;
			// Must run before rootElement is used, because that named element is only assigned
			// while the XAML is loaded.
			this.InitializeComponent();
			
            //datacontext einmal im Konstruktor gesetzt :-)
            if (vm != null)
			{
                this.rootElement.DataContext = vm;
				
                //CommandBinding hinzufügen
                this.CommandBindings.Add(vm.BindingCMDStartBrowser);
                this.CommandBindings.Add(vm.BindingCMDDisconnectRAS);
                this.CommandBindings.Add(vm.BindingCMDDisconnectWLAN);

                this.CommandBindings.Add(vm.BindingCMDInternetClicked);

                this.CommandBindings.Add(vm.BindingCMDLocalhostClicked);

                this.CommandBindings.Add(vm.BindingCMDNetworkDeviceClicked);

                this.CommandBindings.Add(vm.BindingCMDConnectionTypeDisconnectClicked);
                this.CommandBindings.Add(vm.BindingCMDSearchComboBoxStart);

                this.CommandBindings.Add(vm.BindingCMDInternetConnectionRedXClicked);
                this.CommandBindings.Add(vm.BindingCMDStartErrorAssi);
                //6.0 (2013-2)
                this.CommandBindings.Add(vm.BindingCMDOpenVolumeLink);
            }
		}
	}
}
