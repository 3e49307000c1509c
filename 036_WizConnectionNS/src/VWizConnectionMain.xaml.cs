/*
 * Hosts the connection wizard's main window. It keeps the top border's original brush, and Init
 * registers three page factories, one each for the content, bottom navigation and top frames,
 * before base initialization. Each factory turns a numeric page id into a Page and caches every
 * page it creates, so later requests for that id reuse the same instance. Window-state requests
 * close the window for one id and leave the rest unhandled. The top area's background can be
 * switched between transparent and its saved brush.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;


using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.BaseClasses;
using MVShared.View.Interfaces;


namespace WizConnectionNS
{
	/// <summary>
	/// Interaction logic for VWizConnectionMain.xaml
	/// </summary>
	public partial class VWizConnectionMain : VMainBase
	{

		#region Attributes
		/// <summary>
		/// Factories for the content, bottom and top frames; they stay null until Init runs.
		/// </summary>
		private VPages			_vPages;
		private VNavigBottomFact	_vNavigBottom;
		private VNavigTopFact		_vNaviTop;

		/// <summary>
		/// Brush the top border had after InitializeComponent, reapplied by
		/// RestoreNormalBackground.
		/// </summary>
		private Brush			_backgroundFrmTop;
		#endregion

		#region Construction, Destruction & Initialization
		/// <summary>
		/// C'tor
		/// </summary>
		public VWizConnectionMain()
		{
			this.InitializeComponent();

			// Must run after InitializeComponent, since borderFrmTop only exists once the XAML is
			// loaded.
			_backgroundFrmTop = borderFrmTop.Background;
		}


		/// <summary>
		/// This method is called to execute generic post-construction initialization code
		/// from a consumer. It will be best to call this method either from the View's C'Tor
		/// or - for a kind of deferred initialization - from the Window_Loaded eventhandler.
		/// </summary>
		/// <returns>bool</returns>
		public override bool Init()
		{
			bool result = false;

			this._vPages     	= new VPages();
			this._vNavigBottom 	= new VNavigBottomFact();
			this._vNaviTop	= new VNavigTopFact();

			// Keys each frame to the factory for its pages; all three entries are in place before
			// base.Init() is called.
			this._framePageFactoryDict.Add(this.frmContent, this._vPages);
			this._framePageFactoryDict.Add(this.frmNaviBottom, this._vNavigBottom);
			this._framePageFactoryDict.Add(this.frmTop, this._vNaviTop);

			result = base.Init();

			// The top border is handed to SetGlasControl after base initialization, and the result
			// of base.Init() is returned unchanged.
			base.SetGlasControl(borderFrmTop);
			return result;
		}


		#endregion

		#region Public Methods & Eventhandlers


		/// <summary>
		/// Adds nothing before delegating; the base call stays last.
		/// </summary>
		protected override void OnBaseChangeViewContent(object sender, ChangeContentEventArgs e)
		{
			// Call basic functionality last to leave its livecycle management control
			base.OnBaseChangeViewContent(sender, e);
		}

		/// <summary>
		/// Reports the outcome through e.ErrorCode rather than a return value.
		/// </summary>
		protected override void OnBaseChangeWindowState(object sender, CustomEventArgs<MVShared.View.Helper.WindowControlID> e)
		{
			// Every branch below leaves this as NOT_HANDLED, including the one that closes the
			// window.
			e.ErrorCode = (int)MVShared.View.Helper.WindowControlIDError.NOT_HANDLED;

			switch(e.ID)
			{
				case MVShared.View.Helper.WindowControlID.GetConfigurationOwnOverview:
					// The flag is set before Close is called; Close itself is skipped when
					// _isWindowClosing shows a close is already under way.
					_allowWindowClose = true;
					if (!_isWindowClosing)
					{
						this.Close();
					}
					break;
				// These four ids, and any id not listed, are acknowledged with no action.
				case MVShared.View.Helper.WindowControlID.GetConfigurationOwnRouter:
				case MVShared.View.Helper.WindowControlID.GetRemoteDesktopLocations:
				case MVShared.View.Helper.WindowControlID.GetConfigurationFiShTV:
				case MVShared.View.Helper.WindowControlID.GetConfigurationPrivateTelephony:
					break;
			}
		}


		/// <summary>
		/// Adds nothing to the base closing logic.
		/// </summary>
		protected override void OnClosingBase(Object sender, CancelEventArgs e)
		{
			base.OnClosingBase(sender, e);
		}

		public override float	 GetDpiX()
		{
		 	// A Graphics object is created from the window handle on each call, so _hwnd must
		 	// already hold a valid handle; the value is in dots per inch, for example 96 at 100%
		 	// scaling.
		 	System.Drawing.Graphics	OGraphics	= System.Drawing.Graphics.FromHwnd(_hwnd.Handle);
		  	return OGraphics.DpiX;
		}

		public override float	 GetDpiY()
		{
		 	// Same as GetDpiX, but returns the vertical resolution.
		 	System.Drawing.Graphics	OGraphics	= System.Drawing.Graphics.FromHwnd(_hwnd.Handle);
		  	return OGraphics.DpiY;
		}

		public override void RestoreNormalBackground()
		{
			borderFrmTop.Background = _backgroundFrmTop;
		  	// Besides the brush, the Win32 composition target's clear colour is set to the system
		  	// active border colour; RestoreTransparentBackground does not touch that colour.
		  	HwndSource OHwndSource = HwndSource.FromHwnd(_hwnd.Handle);
		  	OHwndSource.CompositionTarget.BackgroundColor = SystemColors.ActiveBorderColor;
		}

		public override void RestoreTransparentBackground()
		{
			borderFrmTop.Background = Brushes.Transparent;
		}

		#endregion

	} // class VWizConnectionMain

	/// <summary>
	/// Creates the content frame's wizard pages by id and caches each one.
	/// </summary>
	internal class VPages	: VPageFactoryBase, IPageFactory
	{
		public Page GetPageInstance(int id, VMPageBase vm)
		{
			Page page = null;

			// A cached page is returned as is and vm is ignored: asking twice for PageWelcome
			// yields the first VPageWelcome, still holding the view model it was built with.
			if (_cache.TryGetValue(id, out page))
			{
				if (null != page)
				{
					return page;
				}
			}

			// The int id is cast to PageIDWizConnection without a range check; an id with no case
			// gives null.
			return GetPageInstance((Shared.View.Helper.PageIDWizConnection)id, vm);
		}


		public Page GetPageInstance(Shared.View.Helper.PageIDWizConnection id, VMPageBase vm)
		{
		 	Page page = null;
			switch(id)
			{
				case Shared.View.Helper.PageIDWizConnection.PageWelcome:
			   		page = new VPageWelcome(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageINetAvailable:
			   		page = new VPageINetAvailable(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageWelcome2:
			   		page = new VPageWelcome2(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageINetAvailability:
			   		page = new VPageINetAvailability(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageConnNew:
				   	page = new VPageConnNew(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageConnNewManual:
				   	page = new VPageConnNewManual(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageWLANHSList:
			   		page = new VPageWLANHSList(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfWLANProfileHS:
			   		page = new VPageCnfWLANProfileHS(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfWLANProfileManual:
			   		page = new VPageCnfWLANProfileManual(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCheckWLANConnection:
			   		page = new VPageCheckWLANConnection(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfTalvoZoHS:
			   		page = new VPageCnfTalvoZoHS(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfDialUp:
			   		page = new VPageCnfDialUp(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfDSL:
			   		page = new VPageCnfDSL(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfRouterMode:
			   		page = new VPageCnfRouterMode(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfRouterWLAN:
			   		page = new VPageCnfRouterWLAN(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfRouterAAKBrowser:
			   		page = new VPageCnfRouterAAKBrowser(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfEMail:
			   		page = new VPageCnfEMail(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfSELROLIAServicesOverview:
			   		page = new VPageCnfSELROLIAServicesOverview(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin:
			   		page = new VPageCnfSELROLIAServiceMedienCenterLogin(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin:
			   		page = new VPageCnfSELROLIAServiceMeineDiensteLogin(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfBandbreitenAnalyseLogin:
			   		page = new VPageCnfBandbreitenAnalyseLogin(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageIDCnfRouterWLANSwitch:
			   		page = new VPageCnfRouterWLANSwitch(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageIDCnfRouterPwd:
			   		page = new VPageCnfRouterPwd(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageIDCnfRouterHint:
			   		page = new VPageCnfRouterHint(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageIDCnfRouterResult:
			   		page = new VPageCnfRouterResult(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfRouterWLAN2:
			   		page = new VPageCnfRouterWLAN2(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfWLANWPS:
			   		page = new VPageCnfWLANWPS(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfWLANWPSResult:
			   		page = new VPageCnfWLANWPSResult(vm);
					break;
				case Shared.View.Helper.PageIDWizConnection.PageCnfWLANChannel:
			   		page = new VPageCnfWLANChannel(vm);
					break;
			}

			// Only created pages are cached, so an unknown id yields null every time and is looked
			// up again on each request.
			if(page != null)
			{
				_cache.Add((int)id, page);
			}
			return(page);
		}

		/// <summary>
		///
		/// </summary>
		/// <returns>false</returns>
		public bool SetFocus()
		{
		 	// Always false; this factory does not move focus.
		 	return false;
		}
	}


	/// <summary>
	/// Supplies the top navigation page; only the NavigTop id produces one.
	/// </summary>
	internal class VNavigTopFact	: VPageFactoryBase, IPageFactory
	{
		public Page	GetPageInstance(int id, VMPageBase vm)
		{
			Page page = null;

			if  (_cache.TryGetValue(id, out page))
			{
				if (null != page)
				{
					return page;
				}
			}

			return GetPageInstance((Shared.View.Helper.PageIDWizConnection)id, vm);
		}


		/// <summary>
		/// Get view state for the NaviTop view instance.
		/// </summary>
		/// <param name="id">NavigationTop ID</param>
		/// <param name="vm">the viewmodel for the view</param>
		/// <returns></returns>
		public Page	GetPageInstance(Shared.View.Helper.PageIDWizConnection id, VMPageBase vm)
		{
			Page	page = null;
			switch (id)
			{
				case Shared.View.Helper.PageIDWizConnection.NavigTop:
					// Unlike the content pages, this shared control gets vm directly as its
					// DataContext instead of through a constructor.
					page = new MVShared.View.Controls.VNavigTop();
					page.DataContext = vm;
					break;

			}
			if(page != null)
			{
				_cache.Add((int)id, page);
			}
			return(page);
		}


		/// <summary>
		///
		/// </summary>
		/// <returns>false</returns>
		public bool SetFocus()
		{
		 	return false;
		}
	}


	/// <summary>
	/// Supplies the bottom navigation page; only the NavigBottom id produces one, which is bound to
	/// vm and cached like the others.
	/// </summary>
	internal class VNavigBottomFact	: VPageFactoryBase, IPageFactory
	{
		public Page	GetPageInstance(int id, VMPageBase vm)
		{
			Page page = null;

			if  (_cache.TryGetValue(id, out page))
			{
				if (null != page)
				{
					return page;
				}
			}

			return GetPageInstance((Shared.View.Helper.PageIDWizConnection)id, vm);
		}


		public Page	GetPageInstance(Shared.View.Helper.PageIDWizConnection id, VMPageBase vm)
		{
			Page	page = null;
			switch (id)
			{
				case Shared.View.Helper.PageIDWizConnection.NavigBottom:
					page = new MVShared.View.Controls.VNavigBottom();
					page.DataContext = vm;
		   			break;
			}
			if(page != null)
			{
				_cache.Add((int)id, page);
			}
			return(page);
		}


		/// <summary>
		/// Returns false, as the other factories do.
		/// </summary>
		public bool SetFocus()
		{
		 	return false;
		}
	}
} // namespace WizConnectionNS
