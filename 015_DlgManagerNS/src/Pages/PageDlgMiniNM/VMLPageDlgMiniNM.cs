/*
 * Page logic for the compact network-manager page. While the page is active it shows the current
 * default internet connection's name and icon, a live online-duration counter, and upload and
 * download rates. OnSetActive subscribes to connection-change callbacks, fills the display once
 * and registers the transfer-rate handler. OnKillActive undoes each of these, disposes the
 * duration timer and resets the rate charts. Connection changes are re-posted to the GUI
 * dispatcher before they touch the view model, and _isPageActive stops new posts once the page is
 * deactivated.
 */
#define DEBUG_OUT

using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using MCommon;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using MVShared.Model;
using MView = MVShared.MView;
using ValueConverter = MVShared.View.ValueConverter;
using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.Transferrate;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    /// <summary>
    /// Verwaltet die Dlg-Page fuer DlgVerbindungMini
    /// </summary>
    // ++=======================================================================================
    public class VMLPageDlgMiniNM : VMLPageBase
    {
        /// <summary>
        /// Volatile because the connection callback reads it on whatever thread raises the event.
        /// It is set in OnSetActive and cleared in OnKillActive.
        /// </summary>
        private volatile bool _isPageActive; //Wird bei Bedarf gesetzt. Ist fuehrt dazu, dass _GUIDispatcher keine Aktionen mehr ausfuehrt, damit die Shutdownphase gewaehrleistet ist
        private ModelMain _modelMain;
        private ITAHMAppModelMain _lorravexAppModelMain;
        private IRegisterForTransferRate _transferRateSource;
        private ITraceFactory _tFactory;
        /// <summary>
        /// The connection last drawn. SetInetConnInfos compares against it to skip redrawing an
        /// unchanged connection.
        /// </summary>
        private CMIOB_Connection _currentDefaultInetConnection;
        /// <summary>
        /// Used together with _currentDefaultInetConnection for the early return. Resetting it to
        /// offline forces the next call to redraw, even for an unchanged connection.
        /// </summary>
        private MiniNMOnlineStatus _onlineStatus;
        /// <summary>
        /// A System.Threading timer, so its ticks run on pool threads, not the GUI thread. Each
        /// newly drawn connection gets a fresh timer.
        /// </summary>
        private Timer _ctTimer;
        /// <summary>
        /// Created lazily on the first call to UpdateWlanRssi and reused after that.
        /// </summary>
        private ValueConverter.ConverterWLanBssidRssi2Image _converterWLanBssidRssi2Image;
        /// <summary>
        /// Tick period of the online-duration timer, in milliseconds: one refresh per second.
        /// </summary>
        static private int ConnectionTimeTimerInterval = 1000; //ms

        enum MiniNMOnlineStatus
        {
            MiniNMOffline,
            MiniNMOnline
        }

        public DlgMiniNMParameter param
        {
            get { return GetParam<DlgMiniNMParameter>(); }
        }

    	public VMPageDlgMiniNM vm
    	{
    		get { return GetVM<VMPageDlgMiniNM>(); }
    	}

        private void InitTransferRateInformationSource()
        {
            _transferRateSource = _lorravexAppModelMain.GetTransferRateInformationSource();
            // Both raw rates pass through NormTokBitperSecond before they reach BwInfoHandler. The
            // exception callback does nothing. _tFactory must already exist, which OnSetActive
            // ensures by creating it first.
            _transferRateSource.RegisterWithSource(BwInfoHandler, _tFactory.GetDebugTracer(), NormTokBitperSecond, NormTokBitperSecond, (Exception e) => { }, "TransferRate handler");
        }

        /// <summary>
        /// Multiplies by 8 and divides by 1024; for example, 2048 becomes 2048 * 8 / 1024 = 16,
        /// shown as kBit/s.
        /// </summary>
        private double NormTokBitperSecond(double value)
        {
            return value * 8 / 1024;
        }

        /// <summary>
        /// Feeds both charts, then formats with one decimal place using the current culture, so 16
        /// becomes "16.0 kBit/s" or "16,0 kBit/s".
        /// </summary>
        private void BwInfoHandler(double upload, double download)
        {
            vm.BwCtrlManagerDownload.AddEntry(download);
            vm.BwCtrlManagerUpload.AddEntry(upload);
            vm.CurrentInetConnUploadBitValue.Value = string.Format("{0:0.0} kBit/s", upload);
            vm.CurrentInetConnDownloadBitValue.Value = string.Format("{0:0.0} kBit/s", download);
        }

        private void UninitTransferRateInformationSource()
        {
            // Called from OnKillActive so the source stops calling BwInfoHandler after the page
            // leaves.
            _transferRateSource.UnregisterFromSource(BwInfoHandler);
        }

        // ++=======================================================================================
        #region MVML base class
        public override void OnInitPage()
        {

            // The running Application must implement ITAHMAppModelMain; the as-cast yields null
            // otherwise. The model is cached for later calls.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            _modelMain = _lorravexAppModelMain.GetModelMain();
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _isPageActive = true;
            // Added here and removed in OnKillActive, so each activation holds one subscription.
            _modelMain.MISClientCBImpl.InfoCMIOB_Connection_Changed += MISClientCBImpl_InfoCMIOB_Connection_Changed;
            _tFactory = TraceFactory.Create((str, args) => Debugout(str, args));

            // Fills the display right away instead of waiting for the first change event.
            SetInetConnInfos();

            InitTransferRateInformationSource();
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            // Cleared before teardown so callbacks arriving meanwhile stop queuing refreshes.
            _isPageActive = false;
            _modelMain.MISClientCBImpl.InfoCMIOB_Connection_Changed -= MISClientCBImpl_InfoCMIOB_Connection_Changed;

            if (_ctTimer != null)
            {
                _ctTimer.Dispose();
            }

            // Forcing offline makes the next activation redraw the connection, even if it did not
            // change.
            _onlineStatus = MiniNMOnlineStatus.MiniNMOffline;

            // Removes BwInfoHandler from the source, then clears the charts so a later activation
            // starts empty.
            UninitTransferRateInformationSource();
            vm.BwCtrlManagerDownload.Reset();
            vm.BwCtrlManagerUpload.Reset();
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
        #endregion

        private void MISClientCBImpl_InfoCMIOB_Connection_Changed(object sender, MCommon.MISCBCustomEventArgs<CMIOB_Connection> e)
        {
            // Inactive pages drop the event. The event arguments are ignored, and the current
            // default connection is read again instead.
            if (_isPageActive == false) return;
            // Queued asynchronously at Normal priority, so the raising thread does not wait, and
            // the view model is touched only on the GUI thread.
            _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(SetInetConnInfosOnDispatcher),null);
        }

        private object SetInetConnInfosOnDispatcher(object o)
        {
            SetInetConnInfos();
            return null;
        }

        private void SetInetConnInfos()
        {
            // Flow: with no connection it shows the detecting text, stops the timer and goes
            // offline. Otherwise it refreshes the WLAN signal icon and returns early if the same
            // connection is already online. For a new connection it records it, restarts the
            // duration timer and sets the icon and name by type.
            CMIOB_Connection defaultInetConn = _lorravexAppModelMain.GetDefaultInetConnection();
            Debugout("SetInetConnInfos defaultInetConn: " + defaultInetConn);
            if (defaultInetConn == null)
            {
                //Connection is not connected
                vm.CurrentInetConnName.Value = "Verbindung in Erkennung...";

                if (_ctTimer != null)
                {
                    Debugout("No internet connection: disposing timer");
                    _ctTimer.Dispose();
                }
                // Offline here means any later connection, even an equal one, is fully redrawn.
                _onlineStatus = MiniNMOnlineStatus.MiniNMOffline;

                return;
            }


            // Runs before the early return below, so signal-strength changes still show for an
            // unchanged WLAN connection. Hotspots are excluded because they keep their own fixed
            // icon.
            if (defaultInetConn.eConnectionType == ConnectionType.WLAN)
                if (!IsConnectedToWLANHotSpot(defaultInetConn))
                {
                    UpdateWlanRssi((uint)defaultInetConn.WLANRssi);
                }


            if (_currentDefaultInetConnection == null)
            {
                _currentDefaultInetConnection = defaultInetConn;
            }
            else
            {
                // Equals decides what counts as unchanged; both conditions must hold to skip the
                // redraw.
                if (defaultInetConn.Equals(_currentDefaultInetConnection) && _onlineStatus == MiniNMOnlineStatus.MiniNMOnline)
                    return; //No update if equal and Online
            }
            _currentDefaultInetConnection = defaultInetConn;
            _onlineStatus = MiniNMOnlineStatus.MiniNMOnline;

            // The old timer is disposed before it is replaced, so only one timer writes the
            // duration.
            if (_ctTimer != null)
                _ctTimer.Dispose();

            // Due time 0 fires the first tick immediately, then every 1000 ms. Each tick passes
            // _modelMain.OnlineSince to the view model from a pool thread.
            _ctTimer = new Timer(
                s => vm.UpdateOnlineDuration(_modelMain.OnlineSince),
                null, 0, ConnectionTimeTimerInterval);

            //Set Icon and name according to the connection type
            if (defaultInetConn.eConnectionType == ConnectionType.LAN)
            {
                vm.CurrentInetConnImage.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ImgMainVerbLan1A);
                vm.CurrentInetConnName.Value = defaultInetConn.WLANSSID;
            }
            else if (defaultInetConn.eConnectionType == ConnectionType.RAS)
            {
                vm.CurrentInetConnImage.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ImgMainVerbRas1A);
                vm.CurrentInetConnName.Value = defaultInetConn.RASEntryName;
            }
            else if (defaultInetConn.eConnectionType == ConnectionType.WLAN)
            {
                // Hotspots get a fixed name and icon. Other WLANs prefer the profile name and fall
                // back to the SSID when the profile is null or empty; both branches refresh the
                // signal icon.
                if (IsConnectedToWLANHotSpot(defaultInetConn))
                {
                    vm.CurrentInetConnName.Value = "HotSpot";
                    vm.CurrentInetConnImage.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ImgMainVerbHotspot1A);
                }
                else
                {
                    if (!string.IsNullOrEmpty(defaultInetConn.WLANProfile))
                    {
                        vm.CurrentInetConnName.Value = defaultInetConn.WLANProfile;
                        UpdateWlanRssi((uint)defaultInetConn.WLANRssi);
                    }
                    else
                    {
                        vm.CurrentInetConnName.Value = defaultInetConn.WLANSSID;
                        UpdateWlanRssi((uint)defaultInetConn.WLANRssi);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a WLAN connection whose BSSID key the info service resolves and
        /// marks as a hotspot. A null model, null connection, other connection type, missing
        /// service or unknown BSSID all give false.
        /// </summary>
        private bool IsConnectedToWLANHotSpot(CMIOB_Connection defaultInetConn)
        {
            if (_lorravexAppModelMain == null || defaultInetConn == null)
                return false;
            if (defaultInetConn.eConnectionType != ConnectionType.WLAN)
                return false;

            var mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            if (mis == null)
                return false;

            var bssid = mis.GetWLanBssid4Bssid(defaultInetConn.WLANBSSID_Key);
            if (bssid == null)
                return false;

            return bssid.IsHotspot;
        }

        /// <summary>
        /// Callers cast WLANRssi to uint. If the converter returns anything other than an
        /// ImageSource, the as-cast puts null into the icon.
        /// </summary>
        private void UpdateWlanRssi(uint wlanrssi)
        {
            if (_converterWLanBssidRssi2Image == null)
                _converterWLanBssidRssi2Image = new ValueConverter.ConverterWLanBssidRssi2Image();
            vm.CurrentInetConnImage.Value = _converterWLanBssidRssi2Image.Convert(wlanrssi, null, null, null) as ImageSource;
        }

        internal void StartInet()
        {
            // Hands a fixed page address to the application's browser starter, with null as the
            // second argument.
            _lorravexAppModelMain.BrowserStarterWithDialing(@"http://www.portal.example/service/redir/netzmanager_internet_button_1_201.htm", null);
        }

        internal void DisconnectInet()
        {
        }

        internal void OpenNM()
        {
            // Posted to the application's dispatcher instead of being called directly, so the view
            // switch runs later on that dispatcher's thread. The application must implement
            // IAppXWindowHandling, or the cast throws.
            _lorravexAppModelMain.GetLorravexAppDispatcher().BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate { ((IAppXWindowHandling)_lorravexAppModelMain).TryToSwitchToMainView(true); return null; }), null);
        }

        internal void OpenSettings()
        {
            // Navigates within this dialog to the settings page through the page manager.
            _PM.SetActivePage((int)PageIDDlgManager.PageDlgMiniNMSettings, false, true);
        }

        /// <summary>
        /// Forwards the close click to the application; the cast throws if it does not implement
        /// IAppXWindowHandling.
        /// </summary>
        internal void CloseMiniNM()
        {
            ((IAppXWindowHandling)_lorravexAppModelMain).MiniNMCloseClicked();
        }

        /// <summary>
        /// Unlike OpenNM, this switches synchronously on the calling thread.
        /// </summary>
        internal void CMDSwitchToMainView()
        {
            ((IAppXWindowHandling)_lorravexAppModelMain).TryToSwitchToMainView(true);
        }

        /// <summary>
        /// Kept only because DEBUG_OUT is defined at the top of this file. Without the symbol, the
        /// calls and the evaluation of their arguments are removed.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine("Kompaktmodus:: \t" + str);
        }

        [Conditional("DEBUG_OUT")]
        private void Debugout(string str, params object[] args)
        {
            OutputHelper.WriteLine("Kompaktmodus:: \t" + string.Format(str, args));
        }

        /// <summary>
        /// EXCESSIVE_DEBUG_OUT is not defined in this file, so these calls compile to nothing
        /// unless the build defines it.
        /// </summary>
        [Conditional("EXCESSIVE_DEBUG_OUT")]
        private void DebugoutEx(string str)
        {
            OutputHelper.WriteLine("Kompaktmodus:: \t" + str);
        }

        [Conditional("EXCESSIVE_DEBUG_OUT")]
        private void DebugoutEx(string str, params object[] args)
        {
            OutputHelper.WriteLine("Kompaktmodus:: \t" + string.Format(str, args));
        }

        internal void ShowStatistics()
        {
            // Opens the statistics dialog with the page manager's window as owner.
            DlgConnectionStatistics.Show(_PM.wndOwnable);
        }
    } // class VMLPageDlgMiniNM
}
