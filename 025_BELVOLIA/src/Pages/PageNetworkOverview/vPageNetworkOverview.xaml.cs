/*
 * Code-behind for the network overview page. It binds to the given view model when that is a
 * VMPageNetworkOverview and adds the view model's command bindings. It forwards left double-clicks
 * on a list item to the view model and suppresses the context menu when it would have no visible
 * entries.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using Welvetro.CommonUtils;
using MVShared.MView.DatabindingHelper;
using BELVOLIA.Shared.MView;
using static BELVOLIA.Shared.MView.TAHMVMStatic;
using BELVOLIA.Shared.Model;
using Welvetro.MInfraIS2.Info;
using MVShared.View.Helper;
using DlgManagerNS;


namespace BELVOLIA.Pages.PageNetworkOverview
{
	/// <summary>
	/// Interaction logic for vPageNetworkOverview.xaml
	/// </summary>
	public partial class VPageNetworkOverview : System.Windows.Controls.Page
	{
		private VMPageNetworkOverview _vm;


		public VPageNetworkOverview(VMPageBase vmBase)
		{
			VMPageNetworkOverview vm = vmBase as VMPageNetworkOverview;
			this._vm = vm;

			InitializeComponent();
			// If vmBase is another type, _vm stays null: no DataContext and no command bindings
			// are set, and the double-click handler does nothing.
			if (null != vm)
			{
				rootElement.DataContext = vm;

				int i;
				i = CommandBindings.Add(vm.BindingCMDChangeViewList);
				i = CommandBindings.Add(vm.BindingCMDClickedOnInternetSymbolTopo);
				i = CommandBindings.Add(vm.BindingCMDClickedNetworkDeviceTopo);
				i = CommandBindings.Add(vm.BindingCMDClickedNetworkDeviceRouterTopo);
				i = CommandBindings.Add(vm.BindingCMDClickedOnMediacenterTopo);
				i = CommandBindings.Add(vm.BindingCMDBtnRefreshList);
			}
		}



		private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Double-clicks with the right or middle button are ignored.
			if (e.ChangedButton != MouseButton.Left ||
				null == this._vm)
			{
				return;
			}

			// Opens the current selection, not the sender item.
			this._vm.OpenClickedElement(_vm.SelectedNetworkDevice);
		}

		private void ListViewList_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			if (false == CustomCommandTargetHelper.IsMinimumOneItemForContextMenuVisible(_vm.CustomCommandTargetsList))
			{
				// Marking the event handled cancels the opening, so an empty context menu never
				// appears.
				e.Handled = true;
			}
		}
	}
}
