using System;
using System.Text;
using MVShared.MView.BaseClasses;
using MCommon;
using BELVOLIA.Shared.MView;
using System.Diagnostics;
using MCommon.Container;
using System.Windows.Threading;
using System.Windows;
using MVShared.Model;
using MVShared.View.Helper;
using Welvetro.MInfraIS2.Info;
using MInfraIS2 = Welvetro.MInfraIS2;
using MSystemHlp = Welvetro.MSystemHlp;
using Visibility = System.Windows.Visibility;

namespace BELVOLIA.Pages.PageConnOverview
{
    /// <summary>
    /// There is a string in the file, that must NOT be translated:
    /// <see cref="BELVOLIA.Pages.PageConnOverview.VMLPageConnOverview._nameForLocalComputer"/> 
    /// is a helper string, that is used in this class to indentify this computer.
    /// </summary>
    class VMLPageConnOverview 
        : VMLPageBase
    {
        #region private members
        #region semaphores
        private static volatile bool semaphoreRAS   = false;
        private static volatile bool semaphoreWLAN  = false;
        #endregion
        #endregion // private members

        #region public members
        #region Data connections
        #region Disconnect

        /// <summary>
        /// Searches the established RAS connection and disconnects it.
        /// </summary>
        /// <returns></returns>
        internal bool DisconnectRAS()
        {
            // return value.
            bool isPageChanged = false;

            // semaphore used here
            if (semaphoreRAS)
                return false;
            // The static flag makes a second call return false at once while a disconnect is still
            // running, and it is shared by all instances of this page. It is only cleared at the
            // end of the method, so an exception thrown in between would leave it set and block
            // every later RAS disconnect.
            semaphoreRAS = true;

            if (_connCtrlLogic.GetLastAnalysisRasConnectionsContainer() != null &&
                _connCtrlLogic.GetLastAnalysisRasConnectionsContainer().Connections != null &&
                _connCtrlLogic.GetLastAnalysisRasConnectionsContainer().Connections.Count > 0
                )
            {
                // The container comes from the last analysis, so it can be stale relative to the
                // system. Only the first connection that is both RAS and connected is dropped, by
                // its entry name, and the rest are left alone.
                foreach (CMIOB_Connection conn in _connCtrlLogic.GetLastAnalysisRasConnectionsContainer().Connections)
                {
                    if (conn.eConnectionType != MInfraIS2.Info.ConnectionType.RAS)
                        continue;
                    if (!conn.RASConnected)
                        continue;

                    _connhlp.DisconnectRAS(conn.RASEntryName);
                    // working for first container
                    break;
                }

            }

            // release semaphore
            semaphoreRAS = false;

            // Always returns false, because the result of the helper disconnect is not taken.
            return isPageChanged;
        }// DisconnectRAS


        /// <summary>
        /// Searches the first active WLAN connection and disconnects it.
        /// In the case of a hotspot profile the disconnect is done as hotspot.
        /// </summary>
        /// <returns>the result of the profile disconnect, else false</returns>
        internal bool DisconnectWLAN()
        {
            // return code
            bool isPageChanged = false; 

            // semaphore used here
            if (semaphoreWLAN)
                return false;
            // The static flag blocks re-entry while a WLAN disconnect runs, and it is shared
            // across page instances. It is only reset at the end of the method, so an exception on
            // the way would keep every later WLAN disconnect returning false.
            semaphoreWLAN = true;

            if (this._connCtrlLogic.GetLastAnalysisWLANConnectionsContainer() != null &&
                this._connCtrlLogic.GetLastAnalysisWLANConnectionsContainer().Connections != null &&
                this._connCtrlLogic.GetLastAnalysisWLANConnectionsContainer().Connections.Count > 0
                )
            {
                foreach (CMIOB_Connection conn in _connCtrlLogic.GetLastAnalysisWLANConnectionsContainer().Connections)
                {
                    if (conn.eConnectionType != MInfraIS2.Info.ConnectionType.WLAN)
                        continue;
                    // Connecting, connected and ihvnotstarted all count as active. Any other state
                    // is skipped so that an idle adapter is not disconnected.
                    if (conn.WLANConnectedState != MInfraIS2.Info.WlanConnectionState.wlan_connecting &&
                        conn.WLANConnectedState != MInfraIS2.Info.WlanConnectionState.wlan_connected &&
                        conn.WLANConnectedState != MInfraIS2.Info.WlanConnectionState.wlan_ihvnotstarted
                        )
                        continue;
                        

                    MCommon.MInfraISClientInfoMain mainClient = GetClientMain();

                    if (mainClient == null)
                        continue;

                    // The profile lookup lets a hotspot profile be disconnected with the hotspot
                    // BSSID type. When no profile matches the SSID, the plain overload runs and
                    // its result is not taken, so the method returns false.
                    Welvetro.MInfraIS2.Info.CMIOB_WLanProfile wlanProfile = mainClient.GetWLanProfile4Ssid(conn.AdapterGUID, conn.LastWLANSSID, true);
                    if (wlanProfile != null)
                    {
                        if (wlanProfile.IsHotspot)
                            isPageChanged = _connhlp.DisconnectWLan(wlanProfile.DeviceGUID, wlanProfile.Name, true, MVShared.MView.VMWLanBssidType.Hotspot);
                        else
                            isPageChanged = _connhlp.DisconnectWLan(wlanProfile.DeviceGUID, wlanProfile.Name, true, MVShared.MView.VMWLanBssidType.Normal);
                    }
                    else
                    {
                        // no profile found for the SSID
                        // call original DisconnectWLan
                        _connhlp.DisconnectWLan(conn.AdapterGUID, conn.WLANSSID);
                    }

                    // working for first wlan container
                    break;
                }

            }

            // release semaphore
            semaphoreWLAN = false;

            return isPageChanged;
        }// DisconnectWLAN

        #endregion
        #region Internet

        /// <summary>
        /// Starts the browser with dialing.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <threadsafty>
        /// UI-Thread
        /// </threadsafty>
        /// </remarks>
        internal bool OnCMDStartBrowser()
        {
            bool flag = false;
            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;
            if (betAppMain != null)
            {
                // The start code is ignored, and flag is never set, so this always reports false.
                // The browser is started through the app model, which handles dialing first.
                BrowserStartCodes code = betAppMain.BrowserStarterWithDialing("about:blank", SafeOwner());
            }
            return flag;
        }
        #endregion
        #endregion

      


       
       
        #region Volume Control

        private void SELROLIAMobileVolume_OnVolumeChange(BELVOLIA.Shared.VolumeEventArgs e)
        {
            if(e==null)
                return;

           
        
            if (_guiDispatcher != null)
            {
                // The volume event may arrive off the UI thread, so the view-model update is
                // queued on the GUI dispatcher. If no dispatcher is set, the event is dropped
                // silently.
                _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
                {
                    bool b = ShowApolloMessage(e);

                    return null;
                }), null);
            }

            
        }

        internal bool ShowApolloMessage(BELVOLIA.Shared.VolumeEventArgs e)
        {
            this.vm.VisiApollo_VolumeText.Value = System.Windows.Visibility.Visible;
            if (e.IsMobileConn)
            {
                 // Reduced speed takes precedence over the remaining-volume text. The percentage
                 // is not read at all in that case, and the warning is collapsed so that only the
                 // reduced-speed notice is visible.
                 if (e.ReducedSpeed)
                 {
                    this.vm.Apollo_VolumeText.Value = "Sie sind außerhalb Deutschland, nicht HSDPA fähig oder das Volumen ist aufgebraucht.";
                    this.vm.VisiReducedSpeed.Value = System.Windows.Visibility.Visible;
                    this.vm.VisiSpeedWarning.Value = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    // UsedPerc is treated as a share of 100, so the remainder is 100 minus it and
                    // is shown as a percentage. For example, UsedPerc 65 gives "Sie haben noch 35
                    // % Volumen." and keeps the speed warning collapsed, while UsedPerc 85 gives
                    // 15 and shows the warning.
                    int remaining = 100 - e.UsedPerc;
                    this.vm.Apollo_VolumeText.Value = "Sie haben noch " + remaining + " % Volumen.";
                    this.vm.VisiReducedSpeed.Value = System.Windows.Visibility.Collapsed;
                    // The speed warning appears from 80 upward, so 79 hides it and 80 shows it.
                    // The reduced-speed notice is always collapsed in this branch, so the two
                    // notices never show at the same time.
                    this.vm.VisiSpeedWarning.Value = e.UsedPerc < 80 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                }
                
            }
            else
            {
                // For a non-mobile connection both speed notices are hidden, but the volume text
                // stays visible with whatever value it last had.
                this.vm.VisiReducedSpeed.Value = System.Windows.Visibility.Collapsed;
                this.vm.VisiSpeedWarning.Value = System.Windows.Visibility.Collapsed;
            }
            return (true);
        }

      

        
        internal bool startBuyVolume()
        {
            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;
            if (betAppMain != null)
            {
                // The start code is ignored and true is always returned, even when the app is not
                // an ITAHMAppModelMain and no browser was started.
                BrowserStartCodes code = betAppMain.BrowserStarterWithDialing("http://netalert.t-mobile.de/webapp/portal_data_booster_offer/createOffer.do", SafeOwner());
            }

            return true;
        }



        #endregion


        internal bool ClickedInternet()
        {
            bool isPageChanged = OnCMDStartBrowser();
            return isPageChanged;
        }

        internal bool ClickedLocalhost()
        {
            bool isPageChanged = false;
            // Opens the local web server in the default shell handler. No page change is reported.
            Process.Start("http://localhost", "");
            return isPageChanged;
        }

        /// <summary>
        /// Called from view by clicking the switch image
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        internal bool ClickedConnectionTypeDisconnect(int line)
        {
            bool isPageChanged = false; // return value
            // Any line other than 0, 1 or 2 yields null, and the click is then ignored.
            ConnectionsContainer lineContainer = GetConnectionsContainerForLine(line);
            if (lineContainer == null)
                return isPageChanged;

            if (lineContainer.ConnectionType == MInfraIS2.Info.ConnectionType.WLAN)
            {
                // Reports a page change even when the disconnect returned early because another
                // disconnect was already running.
                DisconnectWLAN();
                isPageChanged = true;
            }
            else if (lineContainer.ConnectionType == MInfraIS2.Info.ConnectionType.RAS)
            {
                DisconnectRAS();
                isPageChanged = true;
            }
            return isPageChanged;
        }// ClickedConnectionTypeDisconnect-Method

        /// <summary>
        /// If an ROUTER is available the detailed page is displayed with a navigation button for connecting, if needed.
        /// If no router available and exactly one WIFI HotSpot is available a special page for handling the WIFI HotSpot is displayed.
        /// If no specific page is available the Windows Shell will start the browser with the gateway address.
        /// </summary>
        /// <param name="line">The line that was clicked 0,1 or 2.</param>
        /// <returns>always false.</returns>
        internal bool ClickedNetworkDevice(int line)
        {
            // return value
            bool isPageChanged = false;
         
            ConnectionsContainer lineContainer = GetConnectionsContainerForLine(line);

            // An unknown or empty line shows the network error page.
            if (lineContainer == null)
            {
                _PM.SetActivePage((int)ConnectionOverviewPageEnum.NETWORK_ERROR);
                return isPageChanged;
            }
            
            // there is a router. start the page
            if (_PM != null &&
                lineContainer.ExternIsConnectedToRouter &&
                lineContainer.ExternCMIOBRouter != null &&
                lineContainer.ExternCMIOBRouter.Serialnumber.Length>0
                )
            {
                _PM.SetActivePage((int)ConnectionOverviewPageEnum.NETWORK_DEVICE_OFR_920);
            }
            else if(lineContainer.Connections != null && 
                    lineContainer.Connections.Count == 1 &&
                    lineContainer.Connections[0].eConnectionType == MInfraIS2.Info.ConnectionType.WLAN &&
                    lineContainer.ExternContainsHotSpot
                    )
            {
                _PM.SetActivePage((int)ConnectionOverviewPageEnum.VOLUME_CONNECTED);
            }
            else if(lineContainer.ExternDefaultGWIPMac!=null)
            {
                MInfraIS2.Info.CMIOB_IPMac defaultGW = lineContainer.ExternDefaultGWIPMac;
                // The gateway page is opened directly by its IP address in the default browser. An
                // empty address text opens nothing and shows no error page.
                string http = defaultGW.IPAddress.ToString();
                if (http.Length > 0)
                {
                    // Passing true asks for a plain http start rather than the SDM redirect.
                    bool internetRedirectType = true; // http, no SDM protocol
                    bool isSDMRedirectStart = MSystemHlp.OS.Browser.StartDefaultBrowser(http, internetRedirectType);
                }
            }
            else
            {
                //  if no router and no default gateway available.
                _PM.SetActivePage((int)ConnectionOverviewPageEnum.NETWORK_ERROR);
            }
                
            // Always false, because every branch either changes the page itself through _PM or
            // opens an external browser.
            return isPageChanged;
        }

        public bool ClickedSearchComboBoxStart(string searchString, SearchProvider searchProvider)
        {
            bool isPageChanged = false;

            // For any provider other than the two handled here, the builder stays empty and an
            // empty address is handed to the browser starter.
            StringBuilder sb = new StringBuilder();

            if (searchProvider == SearchProvider.Google)
            {
                if (!string.IsNullOrEmpty(searchString))
                {
                    // Encodes a URL. http://msdn.microsoft.com/de-de/library/zttxte6w.aspx
                    string searchArg = System.Web.HttpUtility.UrlEncode(searchString);
                    // The query sits after '#', in the fragment.
                    sb.AppendFormat("https://www.google.com/#q={0}", searchArg);
                }
                else
                {
                    sb.Append(
                        "http://www.google.com");
                }
            }
            else if (searchProvider == SearchProvider.Brirenix)
            {
                if (!string.IsNullOrEmpty(searchString))
                {
                    // The marker in this address is kept exactly as it stands, and the encoded
                    // term is appended directly after "url=".
                    sb.Append(
                        "http://suche.brirenix.de/de/@@STARTX@@page=1&skin=reg&url=");
                    // Encodes a URL. http://msdn.microsoft.com/de-de/library/zttxte6w.aspx
                    string searchArg = System.Web.HttpUtility.UrlEncode(searchString);
                    sb.Append(searchArg);
                }
                else
                {
                    sb.Append("http://www.brirenix.de/start");
                }
            }


            // start browser
            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;
            if (betAppMain != null)
            {
                // the response code.
                BrowserStartCodes code = betAppMain.BrowserStarterWithDialing(sb.ToString(), SafeOwner());
            }

            return isPageChanged;
        }

       

        public VMPageConnOverview vm
        {
            get { return this.GetVM<VMPageConnOverview>(); }
        }


        #endregion // public members

        #region overrides
        /// <summary>
        /// May be overriden by derived classe to trigger onetime code.
        /// This is called by the PageManager when the page is added to PageManager.
        /// This is earlier than before the page is activated. (used for initializing the page.)
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            // Forwards to the base so that the view model gets its OnInitViewModel call.
            base.PageCalledOnInitPage(this); // call OnInitViewModel of VMPageBase
        }

        /// <summary>
        /// Called when the Page is displayed.
        /// </summary>
        public override bool OnSetActive()
        {
            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;

            if (betAppMain != null)
            {
                // Event Handling.
                var mis = betAppMain.GetMInfraISClientInfoCBImpl();
                if (mis != null)
                {
                    // Subscribed on every activation and removed again in OnKillActive with an
                    // equivalent delegate. Both steps must stay paired, or the handlers will pile
                    // up and each connection change will refresh the page several times.
                    mis.InfoCMIOB_Connection_Changed +=
                        new EventHandler<MCommon.MISCBCustomEventArgs<MInfraIS2.Info.CMIOB_Connection>>(misCB_InfoCMIOB_Connection_Changed);
                }
                // Immediately call of the view update (misCB_InfoCMIOB_Connection_Changed) code
                // //////////////////////////////////////////////////////////////////////////////
                MCommon.MInfraISClientInfoMain mainClient = betAppMain.GetMInfraISClientInfoMain();
                if (mainClient != null)
                {
                    MInfraIS2.Info.CMIOB_Connection[] cmiobConn = mainClient.GetConnectionObjects();
                    if (cmiobConn != null)
                    {
                        // Refreshes once right away, so the page shows the current state without
                        // waiting for the first change event.
                        AnalyzeConnectionsAndDisplayResult(cmiobConn, mainClient, betAppMain.GetModelMain(), this.vm.ConnCtrlApi);
                    }
                }

                IConfiguration iConfiguration = betAppMain.GetIConfiguration();

                if (iConfiguration != null)
                {
                    // The volume-configuration texts are used only when both the e-mail user and
                    // the password are set.
                    if (!string.IsNullOrEmpty(iConfiguration.EMailKennwort) && !string.IsNullOrEmpty(iConfiguration.EMailUser))
                        vm.UpdateHotSpotCommandLinkTexts(volumeConfiguration: true);
                    else
                        vm.UpdateHotSpotCommandLinkTexts(volumeConfiguration: false);
                }
            }

            // Do initialization for displaying the instance here.
            BELVOLIA.Shared.SELROLIAMobileVolume.OnVolumeChange += new BELVOLIA.Shared.SELROLIAMobileVolume.VolumeChangeHandler(SELROLIAMobileVolume_OnVolumeChange);

            // Returns whatever the base activation returns; the subscriptions above are made
            // regardless of that result.
            return base.PageCalledOnSetActive(this); // will call VMLPageBase.OnSetActive()
        }// OnSetActive-Method
        
        /// <summary>
        /// This method is called after OnSetActive() returned. The returnvalue of OnSetActive() was successfull in this case. (The  page could be activated, no error occoured.)
        /// </summary>
        public override void OnShowPage()
        {
            // Do initialization for displaying the instance here.
            base.PageCalledOnShowPage(this); // will trigger VMLPageBase.OnShowPage() method.
        }

        /// <summary>
        /// Is called when the next page is set to be displayed. (Before old page is hidden and new page is displayed). 
        /// Be quick in returning here. Return false if there is a reason to keep this page displayed.
        /// </summary>
        public override bool OnKillActive()
        {
            // Removed first, so that no volume update is queued for a page that is being left.
            BELVOLIA.Shared.SELROLIAMobileVolume.OnVolumeChange -= new BELVOLIA.Shared.SELROLIAMobileVolume.VolumeChangeHandler(SELROLIAMobileVolume_OnVolumeChange);

            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;

            if (betAppMain != null)
            {
                // Event Handling.
                var mis = betAppMain.GetMInfraISClientInfoCBImpl();
                if (mis != null)
                {
                    mis.InfoCMIOB_Connection_Changed -=
                        new EventHandler<MCommon.MISCBCustomEventArgs<MInfraIS2.Info.CMIOB_Connection>>(misCB_InfoCMIOB_Connection_Changed);
                }
            }
            return base.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Called when the display of this pages changed, after the OnKillActive() of the current page has changed.
        /// </summary>
        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Is called when the pagemanager discards all instances of a page. This method ensures the page instance that the page is no longer needed.
        /// </summary>
        public override void OnCleanupPage()
        {
            // Do cleanup of the instance here.
            base.PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Is called when the pagemanager gives the change to prevent the current page from displaying another page. In this case this page is connection management. When false is returned, 
        /// the current page remains active(on foreground), the already excuted OnSetActive() is not undone and there are no other OnXXX methods completed. 
        /// </summary>
        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Enhances OnQueryIsModified. This method is called from the PageManager to find out if the active page can be exited. 
        /// </summary>
        public override bool OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Give the page the change to persist data used by this page. When this method is called the before mentioned query methods ( \link OnQueryXXX), were all successfull.
        /// </summary>
        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }
        #endregion

        #region Events

        private void misCB_InfoCMIOB_Connection_Changed(object sender, MCommon.MISCBCustomEventArgs<MInfraIS2.Info.CMIOB_Connection> e)
        {
            // Do not change arguments of this method.
            // These events are not thrown by the UI-Processused thread.
            try
	        {
                // Do not change arguments of this method.
                ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;
                if (betAppMain != null)
                {
                    MCommon.MInfraISClientInfoMain mainClient = betAppMain.GetMInfraISClientInfoMain();
                    if (mainClient != null)
                    {
                        MInfraIS2.Info.CMIOB_Connection[] cmiobConn = mainClient.GetConnectionObjects();
                        if (cmiobConn != null)
                        {
                            AnalyzeConnectionsAndDisplayResult(cmiobConn, mainClient, betAppMain.GetModelMain(), this.vm.ConnCtrlApi);
                        }
                    }
                }
	        }
	        catch (Exception)
	        {
	     
	        }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Used to get the MInfraISClientInfoMain for proper WLAN profile naming
        /// </summary>
        /// <returns>The MInfraISClientInfoMain or null if not accessible</returns>
        private MCommon.MInfraISClientInfoMain GetClientMain()
        {
            // Returns null if the application is not an ITAHMAppModelMain; callers have to check
            // for that.
            MCommon.MInfraISClientInfoMain mainClient = null;
            ITAHMAppModelMain betAppMain = Application.Current as ITAHMAppModelMain;
            if (betAppMain != null)
            {
                mainClient = betAppMain.GetMInfraISClientInfoMain();  
            }
            return mainClient;
        }

        /// <summary>
        /// Returns the connections container of the last analysis for the given line 0, 1 or 2.
        /// </summary>
        /// <param name="line">The line number.</param>
        /// <returns>The container or null for an unknown line.</returns>
        private ConnectionsContainer GetConnectionsContainerForLine(int line)
        {
            ConnectionsContainer lineContainer = null;
            if (line == 0)
                lineContainer = _connCtrlLogic.GetLastAnalysisLine0ConnectionsContainer();
            else if (line == 1)
                lineContainer = _connCtrlLogic.GetLastAnalysisLine1ConnectionsContainer();
            else if (line == 2)
                lineContainer = _connCtrlLogic.GetLastAnalysisLine2ConnectionsContainer();
            return lineContainer;
        }

        private VMLConnectionHelper _connhlp = new VMLConnectionHelper();
        private ConnectionsCtrlLogic _connCtrlLogic = new ConnectionsCtrlLogic();
        /// <summary>
        /// This helper string identifies this computer. It must not be translated, because the
        /// connection analysis receives it as the local-computer name.
        /// </summary>
        public static string _nameForLocalComputer = "LOCAL COMPUTER";
        

        /// <summary>
        /// Calling this method invokes the analysis about all existing conections in the System.
        /// That result is put in the private member connectionsContainers.
        /// </summary>
        /// <param name="connections">All connections listed by MInfraIS Client.</param>
        /// <param name="misMain">The MisClientInfoMain reference that is needed in the method AnalyzeConnectionsAndDisplayLines.</param>
        /// <param name="modelMain"></param>
        /// <param name="connCtrlApi">The API, that is used in the view to display the Connection Overview page.</param>
        public void AnalyzeConnectionsAndDisplayResult(
            Welvetro.MInfraIS2.Info.CMIOB_Connection[] connections,
            MCommon.MInfraISClientInfoMain misMain,
            MCommon.ModelMain modelMain,
            MVShared.View.Helper.ConnectionsCtrlAPI connCtrlApi)
        {

            // Get all established connections from NetMon in modelMain
            MCommon.Container.MConnection[] ncmConnections = modelMain.GetEstablishedConnectionsFromNM();
            
            // The analysis is run with vm.ConnCtrlApi rather than the connCtrlApi parameter. The
            // overlay updates below then use the parameter, so callers should pass the same API
            // object.
            _connCtrlLogic.AnalyzeConnectionsAndDisplay(
                connections, misMain, ncmConnections,
                vm.ConnCtrlApi,
                _nameForLocalComputer, null); ;

            // All the values below are read after the analysis, so they describe the same
            // snapshot.
            bool isOnline = _connCtrlLogic.GetLastAnalysisIsOnline();
            bool isLimitedConnectivity = _connCtrlLogic.GetLastAnalysisIsLimitedConnectivity();
            int connectionCount = _connCtrlLogic.GetLastAnalysisConnectionCount();
            int wlanConnectionCount = _connCtrlLogic.GetLastAnalysisWLANConnectionCount();
            int rasConnectionCount = _connCtrlLogic.GetLastAnalysisRASConnectionCount();
            MVShared.View.Helper.ConnectionsContainer line0 = _connCtrlLogic.GetLastAnalysisLine0ConnectionsContainer();
            MVShared.View.Helper.ConnectionsContainer line1 = _connCtrlLogic.GetLastAnalysisLine1ConnectionsContainer();
            MVShared.View.Helper.ConnectionsContainer line2 = _connCtrlLogic.GetLastAnalysisLine2ConnectionsContainer();

            // The disconnect overlay is enabled only on lines that hold RAS or WLAN. A null or
            // other line disables it.
            ChangeDisconnectOverlaysEnabledStates(line0, 0, connCtrlApi);
            ChangeDisconnectOverlaysEnabledStates(line1, 1, connCtrlApi);
            ChangeDisconnectOverlaysEnabledStates(line2, 2, connCtrlApi);

            ChangePageTitle(isOnline, connectionCount);
            ChangeDisconnectButtonsVisibility(rasConnectionCount, wlanConnectionCount);
            // The error assistant is hidden only when the system is online without limited
            // connectivity.
            ChangeStartErrorAssiVisibility(isOnline && !isLimitedConnectivity);
        }

        private void ChangeDisconnectOverlaysEnabledStates(
            MVShared.View.Helper.ConnectionsContainer lineContainer, 
            int lineNumber, 
            MVShared.View.Helper.ConnectionsCtrlAPI connCtrlApi)
        {
            bool isOverlayEnabled = false;
            if (lineContainer != null)
            {
                if (lineContainer.ConnectionType == MInfraIS2.Info.ConnectionType.RAS ||
                    lineContainer.ConnectionType == MInfraIS2.Info.ConnectionType.WLAN)
                {
                    isOverlayEnabled = true;
                }
            }
            if (lineNumber == 0)
                connCtrlApi.IsLine0DisconnectOverlayEnabled = isOverlayEnabled;
            else if(lineNumber == 1)
                connCtrlApi.IsLine1DisconnectOverlayEnabled = isOverlayEnabled;
            else if(lineNumber == 2)
                connCtrlApi.IsLine2DisconnectOverlayEnabled = isOverlayEnabled;
        }

        private void ChangeDisconnectButtonsVisibility(int rasConnectionCount, int wlanConnectionCount)
        {
            if (rasConnectionCount > 0)
                vm.DisconnectRASVisibility.Value = Visibility.Visible;
            else
                vm.DisconnectRASVisibility.Value = Visibility.Collapsed;

            if (wlanConnectionCount > 0)
                vm.DisconnectWLANVisibility.Value = Visibility.Visible;
            else
                vm.DisconnectWLANVisibility.Value = Visibility.Collapsed;
        }

        private void ChangePageTitle(bool isOnline, int connectionCount)
        {
            string title = "";
            // For example, 0 connections while online gives "NICHT VERBUNDEN - NETZMANAGER
            // ONLINE", and 3 connections while offline gives "MEHRERE VERBINDUNGEN AKTIV -
            // NETZMANAGER OFFLINE". A negative count leaves only the online/offline part.
            if (connectionCount == 0)
                title = "NICHT VERBUNDEN - ";
            else if (connectionCount == 1)
                title = "VERBUNDEN - ";
            else if (connectionCount > 1)
                title = "MEHRERE VERBINDUNGEN AKTIV - ";

            if (isOnline)
                title += "NETZMANAGER ONLINE";
            else
                title += "NETZMANAGER OFFLINE";

            // The title is written and rebound only when its text has actually changed, to avoid a
            // WPF refresh on every analysis.
            if (string.Compare(vm.Title.Value, title) != 0)
            {
                vm.Title.Value = title;
                vm.Title.ForcePropertyUpdate(); // zeigt an, dass sich das string im Text geändert hat. (wird ReBinden) in der WPF
            }
        }

        private void ChangeStartErrorAssiVisibility(bool hide)
        {
            // The vm check matters because the view model may not be available yet.
            if (vm != null)
            {
                if (hide)
                    vm.StartErrorAssiVisibility.Value = Visibility.Collapsed;
                else
                    vm.StartErrorAssiVisibility.Value = Visibility.Visible;
            }
        }
                
        #endregion 
    }
}
