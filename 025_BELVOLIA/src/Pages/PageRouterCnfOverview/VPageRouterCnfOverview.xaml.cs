/*
 * Code-behind for the router overview page. The constructor sets the given view model as the data
 * context of the root element and registers its three command bindings. This lets the open,
 * configure and connect/disconnect commands raised in the page reach the view model's handlers.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView;
using MVShared.View.Controls;

using BELVOLIA;
using BELVOLIA.Pages;



#endregion //Using directives

namespace BELVOLIA.Pages.PageRouterCnfOverview
{
	/// <summary>
	/// Interaktionslogik für VPageRouterCnfOverview.xaml
	/// </summary>
	public partial class VPageRouterCnfOverview : Page
	{
        /// <summary>
        /// erzeuge die UI
        /// </summary>
        public VPageRouterCnfOverview(VMPageBase vmBase)
            : base()
		{
            // Another view model type gives null here, and the page then stays without a data
            // context and command bindings; unlike the connection page, the view model is not kept
            // in a field.
            VMPageRouterCnfOverview vm = vmBase as VMPageRouterCnfOverview;

			this.InitializeComponent();
			
            //datacontext einmal im Konstruktor gesetzt :-)
            if (vm != null)
			{
                this.rootElement.DataContext = vm;
				
                //CommandBinding hinzufügen
                this.CommandBindings.Add(vm.BindingCMDOpnSelectedRouter);
                this.CommandBindings.Add(vm.BindingCMDConfSelectedRouter);
                this.CommandBindings.Add(vm.BtnBindingCMD_Connect_Disconnect);
            }
		}
	}
}
