using System;
using System.ComponentModel;
using System.Windows;
using MVShared.MView;
using MVShared.Model;
using MVShared.View.BaseClasses;
using MVShared.View.Helper;
using BELVOLIA.Shared.Model;
using TAHMVMStatic = BELVOLIA.Shared.MView.TAHMVMStatic;

namespace BELVOLIA.Main
{
  /// <summary>
  /// Viewmodel (VM) for the Main Window
  /// </summary>
  public partial class VMain : VMainBase, IWindowOwnableWithStartupLocation
  {
    #region Fields
    private VPages _vPages;
    private VNavigTopFact _vNavigTop;
    private VNavigLeftFact _vNavigLeft;

    /// <summary>
    /// Kept so RestoreNormalBackground can put back the brush from the XAML after a transparent
    /// phase.
    /// </summary>
    private System.Windows.Media.Brush _backgroundFrmTop = null;    
    #endregion

    #region Constructor
    public VMain()
    {
      this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

      InitializeComponent();

      //Remember the standard background
      _backgroundFrmTop = borderFrmTop.Background;

      // Swaps the language dictionaries into this window before any page loads, so text resources
      // resolve in the chosen language.
      TAHMVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
      TAHMVMStatic.ViewModelFactory.MainWnd = this;

      //necessary to restrain the journals of the frames frmLeft, frmRight and frmTop
      this.frmLeft.JournalOwnership = System.Windows.Navigation.JournalOwnership.UsesParentJournal;
      this.frmRight.JournalOwnership = System.Windows.Navigation.JournalOwnership.UsesParentJournal;
      this.frmTop.JournalOwnership = System.Windows.Navigation.JournalOwnership.UsesParentJournal;

      // Placement needs a window handle, which exists only from SourceInitialized; the handler
      // removes itself so it runs once.
      this.SourceInitialized += new EventHandler(VMain_SourceInitialized);
    } //end Constructor
    #endregion

    #region Methods
    private void VMain_SourceInitialized(object sender, EventArgs e)
    {
      //Restore window placement
      this.SourceInitialized -= new EventHandler(VMain_SourceInitialized);

      var config = (Configuration)BELVOLIA.Shared.Model.Factory.Configuration;

      WINDOWPLACEMENTWrapper _MainWndPlacement = null;
      if (config != null)
      {
        _MainWndPlacement = config.GuiWndPlacement;
      }

      // A null placement is passed on when no configuration is present.
      MVShared.View.Helper.WindowPlacementHelper.RestoreWindowPlacementAndAdjustPosition(this, _MainWndPlacement);
    } //end VMain_SourceInitialized
    #endregion

    #region Initiation of the ViewModel
    /// <summary>
    /// Initiation of the VMain containing the initiation of "Pages"
    /// </summary>
    /// <returns>Return value must be "true" when the initialization of the Window was successful; 
    /// otherwise, the return value must be "false"</returns>
    public override bool Init()
    {
      bool returnValue = false;

      // Create the Pages
      this._vPages = new VPages();
      _vNavigTop = new VNavigTopFact();
      _vNavigLeft = new VNavigLeftFact();

      // Create the Pages for the layout frames
      this._framePageFactoryDict.Add(this.frmRight, this._vPages);
      this._framePageFactoryDict.Add(this.frmLeft, _vNavigLeft);
      this._framePageFactoryDict.Add(this.frmTop, _vNavigTop);

      // Initializes all Pages
      returnValue = base.Init();


      base.SetGlasControl(borderFrmTop);
      

      return returnValue;

    } //end Init
    #endregion


    #region IViewLayer Methods

    /// <summary>
    /// This event is called from VMBase  whenever a new page should be loaded.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Behold some informations</param>
    protected override void OnBaseChangeViewContent(object sender, ChangeContentEventArgs e)
    {
      base.OnBaseChangeViewContent(sender, e);
    }


    /// <summary>
    /// This event is called from VMBase when the window should do something, e.g. be closed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnBaseChangeWindowState(object sender, CustomEventArgs<WindowControlID> e)
    {
      // the default return value is an error
      e.ErrorCode = 1;

      // test if an to our window accordant ControlID has called the method
      switch (e.ID)
      {
        case WindowControlID.CloseWindow:
          // Set before Close so the closing path knows this close was asked for by the view model.
          _allowWindowClose = true;                // the window is now allowed to close

          // close the window only if it is not already closing
          if (!_isWindowClosing)
          {
            if (_allowWindowClose)
            {
              this.Close();
            }
          }
          break;
      } //end switch
    } //end OnBaseChangeWindowState
    #endregion

    protected override void OnClosingBase(object sender, CancelEventArgs e)
    {           
      ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;

      //if we close the main window (by Alt+F4, Strg+W, System menu close, clicking X)
      //we want by default to minimize to the deskband
      var config = (Configuration)Factory.Configuration;
      // Minimise-on-close applies only when the running application implements ITAHMAppModelMain;
      // otherwise a normal close follows.
      if (config.MinimizeOnClose && app != null)
      {
        bool bRealShutdown = false;

        ITAHMAppModelMain app2 = Application.Current as ITAHMAppModelMain;
        //if shutdown was initiated by tray icon context menu, do real shutdown
        if (app2 != null && app.ApplicationIsShuttingDown)
        {
          bRealShutdown = true;

          //we also need to close the main window here
          base.OnClosingBase(sender, e);
        }

        //if shutdown was initiated by close button, minimize to deskband
        if (!bRealShutdown)
        {
          //we do not want to close -> Hide window and cancel closing
          Dispatcher.BeginInvoke(
          System.Windows.Threading.DispatcherPriority.Normal,
          new System.Windows.Threading.DispatcherOperationCallback(delegate(object op)
            {
              if (this.IsVisible)
              {
                Hide();

                //Just to be safe we set the state save variable here again
                config.StartAppState = MVShared.Model.StartAppState.Deskband;
              }
              return null;
            }),
          null
          );
          // Cancelling keeps the window and application alive; only the deferred hide runs.
          e.Cancel = true;
        } //end if(!bRealShutdown)

        //Save the WindowPlacement
        SaveWindowPlacement(config);

        return;        
      }
      else
      {
        //if user wants to disconnect on shutdown, do so
        var appModelMain = Application.Current as ITAHMAppModelMain;
        if (appModelMain != null)
        {
          // If disconnecting or finishing the hotspot database update reports false, shutdown is
          // refused and the window stays open.
          if (appModelMain.DisconnectEstablishedConnectionsOnShutdown() == false ||
            appModelMain.FinishHSDBUdpateOnShutdown() == false)
          {
            e.Cancel = true;
            return;
          }
        }

        base.OnClosingBase(sender, e);

        //if everything is still ok, close viewmodels and quit app
        if (!e.Cancel)
        {
          //close all - call shutdown explicitly that VMs will be closed                
          var app1 = Application.Current as ITAHMAppModelMain;
          if (app1 != null)
          {
            //Save the WindowPlacement when application is shutted down 
            SaveWindowPlacement(config);

            // Shutdown is called explicitly so all view models get closed, not just this window.
            app1.ShutdownApp(0);            
          }
        }
      }      
    } //end OnClosingBase

    /// <summary>
    /// Store the Windowplacement. 
    /// </summary>
    /// <param name="config"></param>
    private void SaveWindowPlacement(Configuration config)
    {
      //Get the WINDOWPLACEMENT of the HiddenWindow              
      WINDOWPLACEMENT placement;

      // The placement is saved only when the read succeeds, so a failed read keeps the last stored
      // value.
      bool getPlacementOk = WindowPlacementHelper.GetWindowPlacement(this, out placement);

      if (getPlacementOk)
      {     
        //Save WindowPlacement
        if (config != null)
        {
          config.GuiWndPlacement = new WINDOWPLACEMENTWrapper(placement);          
        }
      }
    }//end SaveWindowPlacement


    /// <summary>
    /// Restores the display from transparent to normal background.
    /// </summary>
    public override void RestoreNormalBackground()
    {
      borderFrmTop.Background = _backgroundFrmTop;
      // restore the original backgroundcolor
      System.Windows.Interop.HwndSource.FromHwnd(_hwnd.Handle).CompositionTarget.BackgroundColor = System.Windows.SystemColors.ActiveBorderColor;
    } //end RestoreNormalBackground


    /// <summary>
    /// Sets the background of the top frame to transparent.
    /// </summary>
    public override void RestoreTransparentBackground()
    {
      borderFrmTop.Background = System.Windows.Media.Brushes.Transparent;
    } //end RestoreTransparentBackground


    protected override int ReceivedNMRemoteCommand(IntPtr wParam, IntPtr lParam)
    {
      var vmmEx = Application.Current as INMRemoteCommandWindowMessages;
      if (vmmEx != null)
      {
        return vmmEx.ReceivedRemoteCommand(wParam, lParam);
      }

      // -100 is returned when the application cannot handle remote commands.
      return -100;
    }


    //Needed for the Delta-Deskband
    internal BELVOLIA.Shared.View.Helper.PageIDApp[] GetPageStackPageIDs()
    { 
      var vmEx = _vmMain as VMMain;
      if (vmEx != null)
      {
        return vmEx.GetPageStackPageIDs();
      }
      // Null when the main view model is not a VMMain; callers must check for it.
      return null;
    }



    protected override void ReceivedWMTaskbarButtonCreated()
    {
      base.ReceivedWMTaskbarButtonCreated();
    }

    

    #region IWindowOwnableWithStartupLocation Members

    public WindowStartupLocation GetStartupLocation()
    {
      // Owned windows are centred over their owner, while the main window itself starts centred on
      // screen.
      return WindowStartupLocation.CenterOwner;
    }

    #endregion
 
  } //end Class VMain
}
