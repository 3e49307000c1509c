/*
 * Sets up and runs the connection wizard's main view-model layer. Init builds a top navigation
 * manager, a bottom navigation manager and a page manager, gives each a back reference to this
 * object and the base class factory, registers them, and then creates them in order. The command
 * handlers turn navigation requests into calls on the page manager, so Init must succeed before
 * any handler runs. The help handler shows localized overlay help only when the running
 * application implements the app model interface.
 */
using Welvetro.MSystemHlp;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;




namespace WizConnectionNS.Main
{
	internal class VMLWizConnectionMain : VMLMainBase{

		#region Page managers
			private VMLPageManagWizConnection _vmlPageManag = null;
			#endregion

		#region Nav mangers
		private VMLNavigBottomManagWizConnection _vmlNavigbottomManag = null;
		private VMLNavigTopManagWizConnection _vmlNavigTopManag = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Typical Constructer:
		/// New up objects not to be initialized here.
		/// Most other work goes to Init()
		/// </summary>
		public VMLWizConnectionMain() : base() { }
		#endregion

		#region Command Button Handling

		/// <summary>
		/// A target of -5 means "go back". Any other id is activated directly: killstack true
		/// clears the page stack and does not push the current page. Null or false keeps the stack
		/// and pushes the current page, so killstack null gives SetActivePage(id, true, false).
		/// </summary>
		public override void SelectPageCMD(int? sourceID, int? targetID, bool? killstack) {
			if (targetID == null) { return; }
			
			if (targetID == -5 && targetID != null) { 
				_vmlPageManag.ImformCmdReqBack(); 
				return; 
			}

			_vmlPageManag.SetActivePage(targetID.Value, !(killstack ?? false), killstack ?? false);
		}

		/// <summary>
		/// Each bottom-bar button maps to one request on the page manager: Next, Cancel, Apply,
		/// Finish, or NavPrev (which acts as Back). A null id, or any other button, does nothing.
		/// </summary>
		public override void WizBtnCMD(NavigBottomBtnID? btnID) {
			if (btnID == null) { return; }
			if (btnID == NavigBottomBtnID.Next && btnID != null)  {
				//so decide here
				_vmlPageManag.ImformCmdReqNext(); 
				return; 
			}

			if (btnID == NavigBottomBtnID.Cancel && btnID != null) {
				if (_vmlPageManag.ImformCmdReqCancel() == true) 
					return; 
			} else if (btnID == NavigBottomBtnID.Apply && btnID != null ) {
				if (_vmlPageManag.ImformCmdReqApplyOK() == true) 
					return; 
			} else if (btnID == NavigBottomBtnID.Finish && btnID != null ) {
				_vmlPageManag.ImformCmdReqFinish();
			} else if (btnID == NavigBottomBtnID.NavPrev) {
				// the pages' Back flag shows the bottom bar's back button: same as the top bar's back link
				_vmlPageManag.ImformCmdReqBack();
			}

		}
		#endregion


        public override void OverlayHelpCMD(VMOverlayHelpCMDParameter cmdPara) 
        {
            // When the application object does not implement the app model interface, the method
            // returns early and the base handler is never called.
            var lorravexAppModelMain = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (lorravexAppModelMain == null) { return; } 

            //Help handler
			HelperOverlayHelp overlayHelp = new HelperOverlayHelp(this, lorravexAppModelMain);
			overlayHelp.ShowLocalizedOverlayHelp<PageIDWizConnection>(
                cmdPara: cmdPara, 
                languageResourceManager: WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager);

            base.OverlayHelpCMD(cmdPara);
        }

		#region Initialize MView levels

		/// <summary>
		/// The base Init runs first, and a false result stops the method before any manager exists.
		/// </summary>
		public override bool Init() {
			bool retflag = false;

			retflag = base.Init();
			if (!retflag) return retflag;


			_vmlNavigbottomManag = new VMLNavigBottomManagWizConnection();
			_vmlNavigTopManag = new VMLNavigTopManagWizConnection();

			_vmlPageManag = new VMLPageManagWizConnection();

			#region Back reference pointer
			_vmlNavigbottomManag.SetVMLMainBase(this); 
			_vmlNavigTopManag.SetVMLMainBase(this);
			
			_vmlPageManag.SetVMLMainBase(this);
			#endregion

			#region Factory Plugins
			_vmlNavigTopManag.SetVMFactory(_ivmFactory);
			_vmlNavigbottomManag.SetVMFactory(_ivmFactory);
			
			_vmlPageManag.SetVMFactory(_ivmFactory);
			#endregion

			// The managers are registered with the base class before Create is called on any of
			// them.
			AddPageManager(_vmlNavigTopManag);
			AddPageManager(_vmlNavigbottomManag);
			AddPageManager(_vmlPageManag);

			#region Initialize all managers
			// The managers are created in the order top, bottom, page. The first failure returns
			// false, and the managers after it are never created.
			retflag = _vmlNavigTopManag.Create();
			if (!retflag) return retflag;

			retflag = _vmlNavigbottomManag.Create();
			if (!retflag) return retflag;

			
			retflag = _vmlPageManag.Create();
			#endregion

			return retflag;

		}

		#endregion

	}
}
