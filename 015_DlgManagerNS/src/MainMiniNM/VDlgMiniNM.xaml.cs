/*
 * Hosts the mini window as a draggable WPF window whose content frame is served by a VPages page
 * factory. Init registers that factory and caches the app configuration. OnSourceInitialized
 * restores a saved placement from that configuration, or applies a default offset when none
 * exists. OnClosingBase writes the placement back and tells the app model the window was closed,
 * unless the app side started the close itself. Remote command messages are forwarded to the
 * application object.
 */
using System;
using System.Windows;
using System.ComponentModel;
using MVShared.View.BaseClasses;
using MVShared.MView.Helper;
using System.Windows.Input;
using MVShared.Model;
using MVShared.View.Helper;

namespace DlgManagerNS.MainMiniNM
{
    public partial class VDlgMiniNM : VMainBase, IWindowOwnableWithStartupLocation
    {

        #region Construction
        /// <summary>
        /// Page factory for frmContent, created in Init.
        /// </summary>
        VPages _vPages;
        public VDlgMiniNM()
            : base()
        {
            // The handler removes itself once the window has closed.
            this.Closed += new EventHandler(VDlgMiniNM_Closed);

            InitializeComponent();
        }
        #endregion

        #region Events
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Starting a drag on each left press makes the window movable from its body, not only
            // from a title bar.
            DragMove();
        }

        void VDlgMiniNM_Closed(object sender, EventArgs e)
        {
            this.Closed -= new EventHandler(VDlgMiniNM_Closed);
        }

        /// <summary>
        /// Set when the app side closes the window. OnClosingBase then skips the MiniNMCloseClicked
        /// callback, so the app is not told about a close it started.
        /// </summary>
        public bool IsBeingClosedFromAppX { get; set; }
		#endregion

		/// <summary>
		/// Offsets passed to SetInitialPlacementForMiniNM when no placement has been saved yet.
		/// </summary>
		private double _initialPositionXOffset = 30.0;
		private double _initialPositionYOffset = 30.0;

        #region Methods
        public override bool Init()
        {
            bool ret = false;

			_vPages = new VPages();
			// The frame's factory entry is added before base.Init runs, so it is already present
			// during base initialization.
			_framePageFactoryDict.Add(frmContent, _vPages);

			ret = base.Init();

			var appModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
			if (appModelMain != null)
			{
				// Kept for OnClosingBase. Without an app model it stays null, and no placement is
				// saved on close.
				_config = appModelMain.GetIConfiguration();
			}

			return ret;
        }
        #endregion

        #region Window Overrides

		protected override void OnBaseChangeWindowState(object sender, MVShared.MView.CustomEventArgs<MVShared.View.Helper.WindowControlID> e)
		{			
			e.ErrorCode = 1; // change if error

			switch (e.ID)
			{
                case WindowControlID.Close:
					{
						// Close is marked as allowed first. When a close is already under way
						// (_isWindowClosing), Close is not called a second time.
						_allowWindowClose = true;
                        if (!_isWindowClosing)
                        {
                            Close();
                        }
						break;
					}
				// These IDs are accepted but change nothing in this window.
				case WindowControlID.CloseOnly:
				case WindowControlID.CloseOnlyWithApp:
				case WindowControlID.CloseOnlyBecausingOfNoInet:
                case WindowControlID.WindowControlID_INVALID:
                    break;
				default:
					break;
			}
		}

		private MVShared.Model.IConfiguration _config = null;

		protected override void OnClosingBase(object sender, System.ComponentModel.CancelEventArgs e)	
		{
			// get placement
			WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
			if (_config != null)
			{
                bool rc = WindowPlacementHelper.GetWindowPlacement(this, out placement);
				if (rc == true && _config != null)
				{
					// Saved once: clearing _config means a repeated closing pass skips the save.
					_config.MiniNMWndPlacement = new WINDOWPLACEMENTWrapper(placement);
					_config = null;
				}
			}

		    var appModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
		    if (appModelMain != null && !IsBeingClosedFromAppX)
            {
                ((IAppXWindowHandling)appModelMain).MiniNMCloseClicked();
            }

            base.OnClosingBase(sender, e);
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			var appModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
			if (appModelMain != null)
			{
				var config = appModelMain.GetIConfiguration();

				if (config != null)
				{

					// get placement
					WINDOWPLACEMENTWrapper wndPlacement = null;
					if (config != null)
					{
						wndPlacement = config.MiniNMWndPlacement;
					}
					if (wndPlacement == null)
					{
                        // No saved placement exists, so the window goes to its default spot with
                        // the 30/30 offsets.
                        WindowPlacementHelper.SetInitialPlacementForMiniNM(this, _initialPositionXOffset, _initialPositionYOffset);
					}
					else
					{
						// size für fenster merken
						double wndWidthBefore = this.Width;
						double wndHeightBefore = this.Height;

                        WindowPlacementHelper.RestoreWindowPlacementAndAdjustPosition(this, wndPlacement);

						// Workaround: W7 x64 incorrectly sizes the window, use increment/decrement
						this.Width = wndWidthBefore + 1;
						this.Height = wndHeightBefore + 1;

						// Width and Height end on the values captured before the restore, e.g. 400
						// becomes 401 and then 400 again. Any size the restore set through these
						// properties is replaced.
						this.Width = this.Width - 1;
						this.Height = this.Height - 1;
					}
				}
			}

			base.OnSourceInitialized(e);
		}

		#endregion

		#region Action implementation
		protected override int ReceivedNMRemoteCommand(IntPtr wParam, IntPtr lParam)
		{
			var notificationApp = Application.Current as MVShared.Model.INMRemoteCommandWindowMessages;
			if(notificationApp != null)
			{
				return notificationApp.ReceivedRemoteCommand(wParam, lParam);
			}
			else
			{
				// -100 is returned when the application does not implement
				// INMRemoteCommandWindowMessages.
				return -100;
			}
		}
		#endregion

		#region IWindowOwnableWithStartupLocation Members		
		public WindowStartupLocation GetStartupLocation()
		{
			// Always requests centring on the screen.
			return WindowStartupLocation.CenterScreen;
		}
		#endregion
	}
}
