using System;
using System.Windows;
using System.Windows.Threading;
using MCommon;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using MInfraIS2IF;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using BELVOLIA.Shared.View.Helper;
using Visibility = System.Windows.Visibility;

namespace BELVOLIA.Pages.PageCnfConnHomeLAN
{
	/// <summary>
	/// Page model for the home LAN adapter page; it needs DeviceID set before activation and keeps
	/// the adapter and router display in step with adapter change events.
	/// </summary>
	internal class VMLPageCnfConnHomeLAN : VMLPageBase
	{
		private ITAHMAppModelMain lorravexAppModelMain;
		private MInfraISClientInfoMain misMain;
		private MInfraISClientInfoCBImpl misCB;

		public VMLPageCnfConnHomeLAN()
		{

		}

		// private new region for addingattributes and properties to view model
		#region private

		// needed interface for the vm for this page wich follows the rule name of the pageclass with VM + the VMLPageBase namespace
		public VMPageCnfConnHomeLAN vm { get { return GetVM<VMPageCnfConnHomeLAN>(); } }

		#endregion
		#region properties
		public string DeviceID { get; set; }
		#endregion

		// the following functions will get called in this order from the core
		// property initialize for this page, this will get called before the onsetactive
		public override void OnInitPage()
		{
			base.OnInitPage();

			// this are special things this page needs to do its work in OnInitPage
			lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
			if (lorravexAppModelMain != null)
			{
				// get the USAM Info Service Object which is in the model to get network change events
				misMain = lorravexAppModelMain.GetMInfraISClientInfoMain();
			}
			PageCalledOnInitPage(this);
		}

		// before this page will set active
		// only for initializing stuff for this page - you should initialize everything in Oninitpage
		// (this method will call twice on first set active there is no dispatcher then, or on every set
		// active wit a dispatcher )
		public override bool OnSetActive()
		{
			// Without a device id there is nothing to show, so activation is refused and the base
			// OnSetActive handling is skipped.
			if (DeviceID == null || DeviceID.Length == 0)
			{
				return false;
			}
			//we register for changed adapters
			if (lorravexAppModelMain != null)
			{
				// The handler is added on every activation and only removed in OnKillActive, so
				// activations and kill calls must stay paired or the handler fires more than once
				// per change.
				misCB = lorravexAppModelMain.GetMInfraISClientInfoCBImpl();
				if (misCB != null)
					misCB.InfoCMIOB_Adapter_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);

				if (misMain != null)
				{
					var adapter = misMain.GetAdapter4ID(DeviceID, true);
					if (adapter != null)
					{
						if (vm.Adapter != null)
						{
							vm.Adapter.Value.FillFromCMIOB_Adapter(adapter);
							vm.Adapter.ForcePropertyUpdate(); // tell the binding system that properties have changed
							vm.Title.Value = Properties.Resources.PageConnCNfLANSearch_Title + adapter.NetConnectionID + Properties.Resources.PageConnCNfLANSearch_Title_After;
							// Collapsed first, so the router block only becomes visible when a
							// router is found below.
							vm.IsRouterAvailableVisibility.Value = Visibility.Collapsed;
							var router = misMain.GetTR64Router4Adapter(adapter);
							if (router != null)
							{
								if (vm.Router != null)
								{
									vm.IsRouterAvailableVisibility.Value = Visibility.Visible;
									vm.Router.Value.FillFromCMIOB_TR64Router(router);
									vm.Router.Value.FillFromCMIOB_Adapter(adapter);
									vm.Router.ForcePropertyUpdate(); // tell the binding system that properties have changed
								}
							}
							else
							{
								// With no router, a fresh VMDRouter replaces the old one so data
								// from an earlier router is not shown.
								vm.Router.Value = new VMDRouter();
							}
						}
					}
				}
			}

			return PageCalledOnSetActive(this);
		}

		public override void OnShowPage()
		{
			PageCalledOnShowPage(this);
		}


		// the following functions will get called directly from the LORRAVEX core
		// this is the method that gets called when a page is hidden
		// here you can decide if you want  to leave the page (return true ) or not (return false)
		public override bool OnKillActive()
		{
			// misCB is only set in OnSetActive when the app model exists, so it may still be null
			// here.
			if (misCB != null)
				misCB.InfoCMIOB_Adapter_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);

			return PageCalledOnKillActive(this);
		}


		// the base virtual method, this is called when the onhide() method has been called for the page
		public override void OnHidePage()
		{
			PageCalledOnHidePage(this);
		}


		// this function is for cleaning up things
		public override void OnCleanupPage()
		{
			// misCB is not cleared here, unlike the other references.
			lorravexAppModelMain = null;
			misMain = null;

			PageCalledOnCleanupPage(this);
		}


		// this method is called from the view in this time
		// used for deciding if we change anything in the dialog - and so enabling the ok button
		public override bool OnQueryIsModified()
		{
			// only this base method will call the event, if not you will allways be unable to click the OK Btn if the Screen gets active
			return PageCalledOnQueryIsModified(this);
		}


		// this is the callback where things will be collected back together in the vm
		public override bool OnQueryCancel()
		{
			// this base method will call the event, this is necessary to reset the IsModified Value to false
			return PageCalledOnQueryCancel(this);
		}


		// this methos is executed when OOnQueryCancel returns true
		public override void OnCancel()
		{
			PageCalledOnCancel(this);
		}

		internal void OnCMDRouterSettings()
		{

			if (_PM != null)
			{
				// The router overview is opened with the same two flags the main model uses for a
				// normal, stacked navigation.
				_PM.SetActivePage((int)PageIDApp.PageRouterCnfOverview, true, false);
			}
		}

		internal void OnCMDOpenConnectionSettings()
		{
			if (misMain != null)
			{
				var adapter = misMain.GetAdapter4ID(DeviceID, true);
				if (adapter != null)
				{
					// Opens the system properties dialog for the adapter, looked up fresh so the
					// current wmiGUID is used.
					SystemControlPanel.OpenDevicePropertiesDlg(adapter.wmiGUID.ToString());
				}
			}
		}


		/// <summary>
		/// Raised by the info service, possibly off the UI thread, so all view model work is
		/// marshalled to the GUI dispatcher; with no dispatcher the change is dropped.
		/// </summary>
		private void misCB_InfoCMIOB_Adaper_Changed(object sender, MISCBCustomEventArgs<CMIOB_Adapter> e)
		{
			if (_guiDispatcher != null)
			{
				_guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate(object arg)
				{
					if (vm.Adapter != null)
					{
						// Only changes for the adapter this page shows are applied; other adapters
						// raise the same event.
						if (vm.Adapter.Value.DeviceID == e.Data.DeviceID)
						{

							//update our vm with the recent adapter data
							if (vm.Adapter != null)
							{
								vm.Adapter.Value.FillFromCMIOB_Adapter(e.Data);
								vm.Adapter.ForcePropertyUpdate(); // tell the binding system that properties have changed
								vm.Title.Value = Properties.Resources.PageConnCNfLANSearch_Title + e.Data.NetConnectionID + Properties.Resources.PageConnCNfLANSearch_Title_After;
								vm.IsRouterAvailableVisibility.Value = Visibility.Collapsed;
								var main = misMain;
								var router = main != null ? main.GetTR64Router4Adapter(e.Data) : null;
								if (router != null)
								{
									if (vm.Router != null)
									{
										vm.IsRouterAvailableVisibility.Value = Visibility.Visible;
										vm.Router.Value.FillFromCMIOB_TR64Router(router);
										vm.Router.Value.FillFromCMIOB_Adapter(e.Data);
										vm.Router.ForcePropertyUpdate(); // tell the binding system that properties have changed
									}
								}
								else
								{
									vm.Router.Value = new VMDRouter();
								}
							}
						}
					}
					return null;
				}), null);
			}
		}
	}
}
