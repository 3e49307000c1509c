/*
 * Builds and drives the main window's three page managers: left navigation, top navigation and
 * content pages. Init links each manager back to this object and to the shared view-model factory,
 * registers them, and creates them in that order. Page commands then go to the content manager,
 * except negative back-stack targets and three wizard IDs that open external wizards. On wizard
 * cancel the back stack and active page are saved before cleanup, so GetPageStackPageIDs can still
 * report the navigation path afterwards.
 */
using System.Collections;
using System.Windows;
using BELVOLIA.Shared;
using BELVOLIA.Shared.MView;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Main
{
	/// <summary>
	/// The command methods use the managers without null checks, so Init must have run first.
	/// </summary>
	internal class VMLMain : VMLMainBase
	{
		/// <summary>
		/// Snapshot of the content manager's back stack, taken only on wizard cancel; while null,
		/// GetPageStackPageIDs reads live data.
		/// </summary>
		private Stack _lastPageStack;
		private int? _lastActivePage;

		private VMLPageManagApp _vmlPageManagApp;
		private VMLNavigLeftManagApp _vmlNavigLeftManagApp;
		private VMLNavigTopManagApp _vmlNavigTopManagApp;

		public VMLMain()
		{

		}

		public override bool Init()
		{
			bool ret = false;

			// If the base init fails, no managers are created and false is returned.
			ret = base.Init();
			if (!ret)
			{
				return ret;
			}

			//create and init the PageManager
			_vmlNavigLeftManagApp = new VMLNavigLeftManagApp();
			_vmlNavigTopManagApp = new VMLNavigTopManagApp();
			_vmlPageManagApp = new VMLPageManagApp();

			//set backlink to the vmlmain for pagemanager
			_vmlNavigLeftManagApp.SetVMLMainBase(this);
			_vmlNavigTopManagApp.SetVMLMainBase(this);
			_vmlPageManagApp.SetVMLMainBase(this);

			//NavigLeft
			_vmlNavigLeftManagApp.SetVMFactory(_ivmFactory);

			//NavigTop
			_vmlNavigTopManagApp.SetVMFactory(_ivmFactory);

			//PageManager
			_vmlPageManagApp.SetVMFactory(_ivmFactory);

			//create the pageManager
			ret = AddPageManager(_vmlNavigLeftManagApp);
			// These AddPageManager results are overwritten; only the Create calls below decide the
			// return value.
			ret = AddPageManager(_vmlNavigTopManagApp);
			ret = AddPageManager(_vmlPageManagApp);

			// Creation stops at the first failure, so later managers stay uncreated.
			ret = _vmlNavigLeftManagApp.Create();
			if (!ret)
			{
				return ret;
			}


			ret = _vmlNavigTopManagApp.Create();
			if (!ret)
			{
				return ret;
			}


			ret = _vmlPageManagApp.Create();

			return ret;
		}

		public override void SelectPageCMD(int? sourceID, int? targetID, bool? killstack)
		{
			if (targetID == null)
			{
				return;
			}

			if ((targetID == -1)
				|| (targetID == -2)
				|| (targetID == -3)
				|| (targetID == -4))
			{
				// Maps -1..-4 to back-stack indexes 0..3, e.g. targetID -3 restores the entry at
				// index 2.
				int targetStackIndex = 0;
				if (targetID.HasValue)
				{
					switch (targetID.Value)
					{
						case -1:
							targetStackIndex = 0;
							break;
						case -2:
							targetStackIndex = 1;
							break;
						case -3:
							targetStackIndex = 2;
							break;
						case -4:
							targetStackIndex = 3;
							break;
					}
				}
				else
				{
					targetStackIndex = 0;
				}


				bool ret = _vmlPageManagApp.SetActivePageFromBackStack(targetStackIndex);
				return;
			}

			//check if its the initial wizard with external accessability support
			if (targetID == (int)PageIDApp.WizConnectionWelcome)
			{
				BELVOLIA.Shared.CallWizConn.CallCnfInitialWelcome();
				return;
			}

			//check if its the new wizard for connection search
			if (targetID == (int)PageIDApp.WizConnectionNew)
			{
				BELVOLIA.Shared.CallWizConn.CallCnfNew();
				return;
			}

			//check if its the wizrad   WizAccessErrorPageID + for access handling
			if (targetID == (int)PageIDApp.WizAccessError)
			{
				WizAccessErrorNS.Shared.MView.WizAccessErrorResult ret = BELVOLIA.Shared.CallWizAccErr.CallWizAccessError();
				return;
			}

			//hopefully you can set the page

			bool ret2 = _vmlPageManagApp.SetActivePage(targetID != null ? targetID.GetValueOrDefault((int)PageIDApp.PageConnOverview) : (int)PageIDApp.PageConnOverview, !(killstack != null && killstack.GetValueOrDefault()), killstack != null && killstack.GetValueOrDefault());
			return;

		}

		public override void NotifyPageCMD(int? targetPage, object payload)
		{
			if (targetPage == null)
			{
				return;
			}
			// The payload is handed to the content manager unchanged, with no type check here.
			_vmlPageManagApp.NotifyPage(targetPage, payload);
		}

		public override void WizBtnCMD(NavigBottomBtnID? btnID)
		{
			if (btnID == NavigBottomBtnID.WizBtnCancel)
			{
				//storage the current pagestack and activepage
				_lastPageStack = _vmlPageManagApp.GetActPageBackStack();
				_lastActivePage = _vmlPageManagApp.GetActivePageID();

				//start the cleanup for the pagemanagers
				if (_vmlPageManagApp.Cleanup(false))
				{
					//do the last application cleanup
					_vmMain.Cleanup(MVShared.MView.Helper.WizCloseState.WizCloseStateCancel);
				}
				return;
			}

			if (btnID == NavigBottomBtnID.WizBtnGoToCompactView)
			{
				var lorravexAppModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
				// Nothing happens if the current application is not the expected app model.
				if (lorravexAppModelMain != null) ((MVShared.Model.IAppXWindowHandling)lorravexAppModelMain).TryToSwitchToKompaktansicht(true);
			}
		}

		public override void OverlayHelpCMD(VMOverlayHelpCMDParameter cmdPara)
		{
			var lorravexAppModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
			if (lorravexAppModelMain == null)
			{
				return;
			}

			HelperOverlayHelp helper = new HelperOverlayHelp(this, lorravexAppModelMain);
			// Shows localized help for the current page using the PageIDApp ids and the factory's
			// language resources.
			helper.ShowLocalizedOverlayHelp<PageIDApp>(cmdPara, TAHMVMStatic.ViewModelFactory.LanguageResourceManager);

			//call from base check ovlaylaymanager, and not from here because the shared controls must be available before
			base.OverlayHelpCMD(cmdPara);
		}

		/// <summary>
		/// Returns page IDs from oldest to newest, ending with the active page, or null if there
		/// are none. Uses the cancel snapshot if either saved field is set, otherwise the live
		/// manager state.
		/// </summary>
		internal PageIDApp[] GetPageStackPageIDs()
		{
			if (_vmlPageManagApp == null)
			{
				//fehlerfall
				return null;
			}

			System.Collections.Generic.List<PageIDApp> pageStack = new System.Collections.Generic.List<PageIDApp>();
			// Live data is read only when no cancel snapshot exists.
			if ((_lastPageStack == null) && (_lastActivePage == null))
			{
				//liefere die aktuellen daten
				if ((_vmlPageManagApp.GetActPageBackStack() != null) && (_vmlPageManagApp.GetActPageBackStack().Count > 0))
				{
					foreach (VMLPageBase p in _vmlPageManagApp.GetActPageBackStack())
					{
						if (p.ID != null)
						{
							// A Stack enumerates from the top, so inserting at index 0 reverses
							// it. For pushes A then B, the loop sees B, A and builds [A, B];
							// appending active page C gives [A, B, C].
							pageStack.Insert(0, (PageIDApp)p.ID.Value);
						}
					}
				}
				if (_vmlPageManagApp.GetActivePageID() != null)
				{
					pageStack.Add((PageIDApp)_vmlPageManagApp.GetActivePageID().Value);
				}

				if (pageStack.Count > 0)
				{
					return pageStack.ToArray();
				}
				return null;
			}

			//stack dann einfach drauflegen
			if ((_lastPageStack != null) && (_lastPageStack.Count > 0))
			{
				// Same oldest-first ordering as above, applied to the saved snapshot.
				foreach (VMLPageBase p in _lastPageStack)
				{
					if (p.ID != null)
					{
						pageStack.Insert(0, (PageIDApp)p.ID.Value);
					}
				}
			}

			if (_lastActivePage != null)
			{
				pageStack.Add((PageIDApp)_lastActivePage.Value);
			}

			if (pageStack.Count > 0)
			{
				return pageStack.ToArray();
			}
			return null;
		}
	}
}
