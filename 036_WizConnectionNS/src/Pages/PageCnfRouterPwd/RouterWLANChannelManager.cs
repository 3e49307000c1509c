using System;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Threading;
using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using Welvetro.RtrAgent;
using DlgMisc;
using DlgManagerNS;
using MCommon.Router;
using MVShared.MView.Helper;
using MVShared.Model;
using System.Windows.Threading;

namespace WizConnectionNS.Pages.PageCnfRouterPwd
{ 
	/// <summary>
	/// Manages the router channel change.
	/// The proper channel change including the notifications nesseceray
	/// to inform and take care of the actions needed. First the channel t
	/// has to be changed in the router, then the wlan connection to the 
	/// router has to be reconnected.
	/// </summary>
	public class RouterWLANChannelManager
	{
    /// <summary>
    /// Timeout from setting the channel before a new reconnection to the wlan has to be done.
    /// </summary>
    private const int TIMEOUTBEFORERECONNECT = 25;
    /// <summary>
    /// Number of tries to reconnect to the wlan before giving up finally.
    /// </summary>
    private const uint WLANREDIALTRIES = 3;


    //private data members
    private CMIOB_TR64Router _router;
    /// <summary>
    /// Profile name and adapter GUID are read from this after the wait to redial the same WLAN.
    /// </summary>
    private CMIOB_WLanBssid _wlanConnectionToRouter;
    /// <summary>
    /// Tranports the information about a  succeeding or failing channel change operation
    /// including the db parameter sets updates etc. 
    /// In the failure case this parameter is null.
    /// </summary>
    private TRtrAgentDoXXXEventArgs _routerActionResult;
    /// <summary>
    /// Set only while SetWlanChannel runs; the worker uses it to show the abort question on the
    /// dialog's thread.
    /// </summary>
    private DlgTProgress _dlg;
    /// <summary>
    /// Written by the worker thread and read by SetWlanChannel only after RunWorkerThread has
    /// returned.
    /// </summary>
    private WLANChannelSetError _wlanChannelSetError;

    //This members handle the user input from the calling form.
    //Therefore they don't have to be queried at the UI in every step of the process.
    private UInt32 _channel;
    /// <summary>
    /// The inputs are copied into fields so the worker thread does not have to query the UI.
    /// </summary>
    private string _routerPwd;


    /// <summary>
    /// Sets the wifi channel in the body of the router and takes care about
    /// the reconnection to the router via wlan.
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="channel">The channel to be set here.</param>
    /// <param name="router">Router parameters.</param>
    /// <param name="wlanConnectionToRouter">Connection settings to the router via wlan.</param>
    /// <param name="routerPwd">Router password of the user.</param>
    /// <param name="routerActionResult">Result to be returned</param>
    /// <returns>Error code enumeration if an error occurs.</returns>
    public WLANChannelSetError SetWlanChannel( Window owner, UInt32 channel,
      CMIOB_TR64Router router, CMIOB_WLanBssid wlanConnectionToRouter,
      string routerPwd, out TRtrAgentDoXXXEventArgs routerActionResult )
    {
      // All four references are checked before any state is stored or the dialog is created.
      ParameterTester.TestObjectArgumentsOnNull(
        owner, router, wlanConnectionToRouter, routerPwd );

      _channel = channel;
      _routerPwd = routerPwd;

      // The out value stays null unless the worker stores a router result.
      routerActionResult = null;
      _router = router;
      _wlanConnectionToRouter = wlanConnectionToRouter;

      _dlg = new DlgTProgress();
      HelperWindow.SetWndOwnerSafe( _dlg, owner );

      _dlg.DialogText = "WLAN-Kanal wird geändert ...";
      _dlg.CancelAllowed = true;
      DlgProgressSettings settings = new DlgProgressSettings();
      settings.StartIncValue = 0;
      settings.EndIncValue = 100;

      // The return value is read on the next lines, after the worker has finished; the fields
      // below carry its result.
      _dlg.RunWorkerThread( settings, new DoWorkEventHandler( DlgProgressWorkerThread ) );

      // The owner is cleared so that the message boxes shown later by the caller are not tied to
      // the finished progress dialog.
      _dlg.Owner = null;  // Reset, because we will show individual message boxes here now.
      _dlg = null;

      routerActionResult = _routerActionResult;
      return _wlanChannelSetError;
    }


    /// <summary>
    /// May return WLANChannelSetError.Success as well as
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DlgProgressWorkerThread( object sender, DoWorkEventArgs e )
    {
      // The settings object is only read out here; the worker does not use it further.
      var dlgProgressSettings = (DlgProgressSettings)e.Argument;
      var backgroundWorker = (BackgroundWorker)sender;

      //let the user wait for a while.
      int percentComplete = 0;
      backgroundWorker.ReportProgress( percentComplete, "Die Änderung erfordert einen Neustart Ihres Speedport-Routers und erneuten Verbindungsaufbau zu Ihrem WLAN. Dies kann insgesamt mehrere Minuten in Anspruch nehmen!" );

      // Set default error condition.
      _wlanChannelSetError = WLANChannelSetError.TRtrAgentError;

      //Now we can start to change the network parameter in the router.
      _routerActionResult = SetWlanChannel( _channel, _routerPwd, _router );

      // A null result, a result other than success, or a config that is not ready all count as a
      // router failure, and no reconnect is tried.
      if ( CheckRouterActionResult4Error( _routerActionResult ) )
      {
        _wlanChannelSetError = WLANChannelSetError.TRtrAgentError;
        return;
      }
      

      //starting time
      var timerStart = DateTime.Now;
      // The user is asked about a cancel only once; after answering No, further cancel requests
      // during the wait are ignored.
      var checkCancelQuestion = false;//on the first hit ask the user at the UI for a cancellation.
      //Wait some time before trying to reconnect to the WLAN
      while ( timerStart.AddSeconds( TIMEOUTBEFORERECONNECT ) > DateTime.Now )
      {
        // The wait lasts TIMEOUTBEFORERECONNECT seconds, about 25 one-second sleeps, so the router
        // can restart before the redial.
        Thread.Sleep( 1000 );

        // Check for cancelation
        if ( backgroundWorker.CancellationPending && checkCancelQuestion == false )
        {
          // The channel has already been changed at this point, so a cancel needs the user to
          // confirm it on the dialog thread.
          bool messageBoxResult = ShowMessageBoxAbortAfterChannelSet();

          if ( messageBoxResult == true )
          {
            _wlanChannelSetError = WLANChannelSetError.AbortedBeforeReconnect;
            return; //just drop out of the thread and let the gui make the proper message.
          }
          checkCancelQuestion = true;
        }
      }

      // Up to WLANREDIALTRIES (3) dial attempts; this runs even when the user declined to abort.
      bool wlanReconnectOk = DialWLANFromWorkerThread( _wlanConnectionToRouter.ProfileName,
        _wlanConnectionToRouter.AdapterGuid,
        WLANREDIALTRIES );

      if ( wlanReconnectOk == false )
      {
        _wlanChannelSetError = WLANChannelSetError.CouldNotReconnectToWlan;
        return;
      }

      _wlanChannelSetError = WLANChannelSetError.Success;
    }

    /// <summary>
    /// Wraps the call to the router from TRtrProxy.
    /// </summary>
    /// <param name="channel"></param>
    /// <returns></returns>
    private TRtrAgentDoXXXEventArgs SetWlanChannel( uint channel,
      string routerpwd, CMIOB_TR64Router router )
    {
      // Now we can call router service:
      var rtrProxy = new TRtrProxy();
      // The proxy is created and set up for each call and disposed after it; an exception from
      // SetWLANChannelData skips the Dispose.
      rtrProxy.Init();

      // Call lib of router interface
      var setWLANChannelData = new TSetWLANChannelData
        {
          m_strRouterpwd = routerpwd, 
          m_uiChannel = channel
        };

      TRtrAgentDoXXXEventArgs result = rtrProxy.SetWLANChannelData( router.MacAddressRtr, router.LocalIPAddr, setWLANChannelData );

      rtrProxy.Dispose();

      return result;
    }
    
    /// <summary>
    /// Tries to redial the given WLAN connection for the given parameters.
    /// </summary>
    /// <param name="profileName">The name of the WLAN profile to connect to.</param>
    /// <param name="wlanDeviceGuid">The GUID of the device to connect to.</param>
    /// <param name="redialTries">Number of tries to re-dial before refusing to connect.</param>
    /// <returns>True if the dialing was successful at least once. False if all trials were not succeeding.</returns>
    private bool DialWLANFromWorkerThread( string profileName, Guid? wlanDeviceGuid, uint redialTries )
    {
      // Without the main application model there is no way to dial, so the reconnect is reported
      // as failed.
      var app = Application.Current as ITAHMAppModelMain;
      if ( app == null )
        return false;

      var succeeded = false;
      for ( uint i = 0; i < redialTries; i++ )
      {
        // The attempt index is passed on with each try, counting 0, 1, 2 for three tries.
        var success = app.DialWLANWithoutGui( profileName, wlanDeviceGuid, i );
        if ( success )
        {
          succeeded = true;
          break;
        }
      }
      return succeeded;
    }

    /// <summary>
    /// Checks the data parameter object for returned value from handovered event arguments.
    /// </summary>
    /// <param name="routerActionResult">Result of the router action. May reflect an error or success condition.</param>
    /// <returns>True if an error occurred and the parameter object does not have a valid value.</returns>
    private bool CheckRouterActionResult4Error( TRtrAgentDoXXXEventArgs routerActionResult )
    {
      // Treats a missing result, a failed action and a configuration that is not ready all as
      // errors.
      if ( ( routerActionResult == null ) ||
          ( routerActionResult.m_eResult != E_ACTIONRESULT.ACTIONRESULT_SUCCESS ) ||
          ( !routerActionResult.m_configready ) )
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Shows a warning box that the router channel has already been changed.
    /// Here the users may decide if they want to abort or continue.
    /// </summary>
    /// <returns>True if the user wants to abort the reconnection or 
    /// false if the user wants to continue.</returns>
    private bool ShowMessageBoxAbortAfterChannelSet()
    {
      var res = MessageBoxResult.None;
      // The worker thread cannot show UI, so the message box runs through the dialog's dispatcher;
      // the result is captured in res before Invoke returns.
      _dlg.Invoke(
        new ThreadStart(
          () =>
            {
              var sb = new StringBuilder();
              sb.Append( "Warnhinweis" );
              sb.Append( "\n\nAchtung: Die Änderung des Funknetzwerk-(WLAN-)Kanals wurde in Ihrem Router bereits vorgenommen!" );
            sb.Append( "\n\nWenn Sie jetzt den Vorgang abbrechen, müssen Sie entweder den Funknetzwerk-(WLAN-)Kanal im Router manuell zurücksetzen oder sich über den Menüpunkt Verbindungen erneut manuell zu Ihrem Funknetzwerk (WLAN) verbinden.");
              sb.Append( "\n\nWollen Sie den Vorgang abbrechen?" );
            res = DlgManagerNS.MessageBox.Show(
              _dlg, "Netzmanager", sb.ToString(),
              MessageBoxButton.YesNo, MessageBoxImage.Warning );
            } ),
        DispatcherPriority.Normal );
      // Closing the box without a choice leaves res at None and counts as continue.
      return res == MessageBoxResult.Yes;
    }

    /// <summary>
    /// Shows an error box that the channel could not be set
    /// </summary>
    public void ShowErrorMessageCouldNotSetChannel( Window owner )
    {
      DlgManagerNS.MessageBox.Show(
        owner, "Netzmanager", "Der Funknetzwerk-(WLAN-)Kanal konnte nicht geändert werden."
          + "\n\nBitte versuchen Sie es später noch einmal.",
        MessageBoxButton.OK, MessageBoxImage.Hand );
    }

    /// <summary>
    /// Shows an error box that the channel could not reconnect.
    /// </summary>
    public void ShowErrorMessageCouldNotReconnect( Window owner )
    {
      var sb = new StringBuilder();
      sb.Append( "Die Verbindung zu Ihrem Funknetzwerk (WLAN) konnte nicht wieder hergestellt werden." );
      sb.Append( "\n\nBitte Versuchen Sie Ihr Funknetzwerk (WLAN) manuell über den Menüpunkt Verbindungen zu verbinden." );
      sb.Append( "Wählen Sie dafür Ihr Funknetzwerk (WLAN) in der Liste der eingerichteten Verbindungen aus und klicken Sie auf den Link Verbinden." );
      DlgManagerNS.MessageBox.Show(
        owner, "Netzmanager", sb.ToString(),
        MessageBoxButton.OK, MessageBoxImage.Hand );
    }

    /// <summary>
    /// Shows the success message. 
    /// </summary>
    public void ShowSuccessMessageBox( Window owner, uint channel )
    {
      string msgBoxStr = null;
      
      // Channel 0 means the router's default setting, so it gets its own text instead of "channel
      // 0".
      if ( channel == 0 )//default setting
      {
        msgBoxStr = string.Format( "Ihr WLAN-Kanal wurde auf die Standardeinstellung Ihres Routers zurückgesetzt.");
      }
      else
      {
        msgBoxStr = string.Format( "Ihr WLAN-Kanal wurde auf Kanal {0} geändert.", channel );
      }

      DlgManagerNS.MessageBox.Show(
        owner, "Netzmanager", msgBoxStr,
        MessageBoxButton.OK, MessageBoxImage.Information );
    }
  }
}
