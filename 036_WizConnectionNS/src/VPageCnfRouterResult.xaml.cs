/*
 * Builds the WPF page for the router result step. It binds the root element to the page's view
 * model, registers that view model's three commands on the page and merges the language resources
 * into the page's dictionaries.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;

using WizConnectionNS.Pages.PageCnfRouterResult;

namespace WizConnectionNS
{
	/// <summary>
	/// Interaction logic for VPageCnfRouterResult.xaml
	/// </summary>
	public partial class VPageCnfRouterResult : Page 
	{
		#region Construction, Destruction & Initialization
		/// <summary>
		/// View class no. 2 of the PageCnfRouterResult class.
		/// </summary>
		/// <param name="vmBase"></param>
		public VPageCnfRouterResult(VMPageBase vmBase)
		{
			// vmBase must be a VMPageCnfRouterResult; otherwise the as-cast yields null and the
			// command registrations below throw.
			VMPageCnfRouterResult vModel = vmBase as VMPageCnfRouterResult;
			this.InitializeComponent();

	  	  	this.rootElement.DataContext = vModel;

			this.CommandBindings.Add(vModel.BindingCMDCnfWLANExport);
			this.CommandBindings.Add(vModel.BindingCMDCnfWLANPrint);
			this.CommandBindings.Add(vModel.BindingCMD_TryAgainRouterTransfer);

			WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
		}

		#endregion
	} 
}
