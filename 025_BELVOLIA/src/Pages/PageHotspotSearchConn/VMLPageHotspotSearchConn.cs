/*
 * Drives a page that searches a local hotspot database and manages the hotspot Wi-Fi connection.
 * It searches by text or by distance around a selected hotspot, and shows the results and the
 * connection state through the view model. OnSetActive loads the app model, subscribes to database
 * and infrastructure events, opens the database on a background thread and computes the connect,
 * disconnect and login-data state; OnKillActive undoes all of it. Searches run on a
 * progress-dialog worker that passes its results back through shared fields. Incoming BSSID and
 * connection events are moved onto the GUI dispatcher, where they refresh the cached BSSID list
 * and the hotspot state.
 */
using System;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.ComponentModel;

using MVShared.MView;
using MVShared.Model;

using Welvetro.MSystemHlp;

namespace BELVOLIA.Pages.PageHotspotSearchConn
{
    using Welvetro.MSystemHlp.OS;
    using System.Data;
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp.WLAN;
    using Welvetro.MSystemHlp.HSDB;
    using MVShared.MView.BaseClasses;
    using Visibility = System.Windows.Visibility;

    class VMLPageHotspotSearchConn : VMLPageBase
    {
        /// <summary>
        /// App model taken from Application.Current; null until OnInitPage or OnSetActive runs and
        /// again after OnKillActive. Most command handlers do nothing while it is null.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain;
        private MCommon.MInfraISClientInfoCBImpl misCB;
        private MCommon.MInfraISClientInfoMain _misMain;
        /// <summary>
        /// Cached BSSID list from the infrastructure client; CheckHotSpot treats a null list as
        /// "nothing connectable", and the BSSID-changed handler updates it in place.
        /// </summary>
        private CMIOB_WLanBssid[] _bssids;
        /// <summary>
        /// Strongest hotspot found by the last CheckHotSpot that was not connected; reset to null
        /// at the start of every CheckHotSpot.
        /// </summary>
        private CMIOB_WLanBssid bssidConnectable;
        /// <summary>
        /// Filled by the search worker threads and read on the GUI thread after the progress
        /// dialog's RunWorkerThread returns.
        /// </summary>
        private DataTable _hotspotsearchResult;
        private SystemErrorCodes _hotspotsearchSysErrCode;
        /// <summary>
        /// Country selection and roaming flag from the configuration; HotspotDB.Open and
        /// ValidateCountrySelection receive them, so a change only takes effect after the database
        /// is closed and reopened.
        /// </summary>
        private string[] _searchCountrySel;
        private bool _searchRoaming;
        private bool _isConnectedToHotspot;
        private CMIOB_Connection _connectedConnectionToHotSpot;
        /// <summary>
        /// Centre point for the next distance search; set before the distance worker starts, which
        /// reads it.
        /// </summary>
        private LocationCoord _coordCurrentDistanceSearch;
        /// <summary>
        /// Also read by the background thread that opens the database, which closes it again if the
        /// page became inactive in the meantime.
        /// </summary>
        private bool _isPageActive;
        private BELVOLIA.Shared.MView.VMLConnectionHelper _connhlp = new Shared.MView.VMLConnectionHelper();
        /// <summary>
        /// Text for the next text search, stored here because the worker delegate takes no search
        /// argument.
        /// </summary>
        private string _searchString = "";

        public new VMPageHotspotSearchConn vm => GetVM<VMPageHotspotSearchConn>();

        public VMLPageHotspotSearchConn() : base()
        {

        }

        internal void OnCMDSolveWlanProblem()
        {
            // The dialog may have changed the WLAN setup, so the link's visibility is computed
            // again once it closes.
            DlgManagerNS.DlgSolveWlanProblems.Show(SafeOwner());
            Check_SolveWlanProblemVisibility();
        }

        internal void OnCMDConnectHotSpot()
        {
            // Null when the last CheckHotSpot found no hotspot or the device was already connected
            // to one.
            if (bssidConnectable != null)
            {
                _connhlp.ConnectToHotSpot(bssidConnectable);
            }
        }


        internal void OnCMDDisconnectHotSpot()
        {

            if (_connectedConnectionToHotSpot != null)
            {
                string name;
                // The profile name is preferred; the SSID is used only when the connection has no
                // profile name.
                if (string.IsNullOrEmpty(_connectedConnectionToHotSpot.WLANProfile))
                {
                    name = _connectedConnectionToHotSpot.WLANSSID;
                }
                else
                {
                    name = _connectedConnectionToHotSpot.WLANProfile;
                }

                _connhlp.DisconnectWLan(_connectedConnectionToHotSpot.AdapterGUID
                    , name
                    , true
                    , VMWLanBssidType.Hotspot
                );

            }

        }


        /// <summary>
        /// Opens the hotspot credentials dialog for bssidConnectable, which can be null, then
        /// rebuilds the whole page state because the credentials may have changed.
        /// </summary>
        internal void OnCMDEditHotSpot()
        {
            _connhlp.OpenConnCnfExcWLanTMobHS(bssidConnectable);
            UpdateGui();
        }



        internal void OnCMDNoHotSpotCustomer()
        {
            if (_lorravexAppModelMain != null)
            {
                BrowserStartCodes res = _lorravexAppModelMain.BrowserStarterWithDialing(A.Q.B(51920)
                        , SafeOwner());
            }
        }

        internal void OnCMDSearchHotSpot()
        {

            if (_lorravexAppModelMain != null)
            {
                BrowserStartCodes res = _lorravexAppModelMain.BrowserStarterWithDialing(A.Q.B(52060)
                    , SafeOwner());
            }
        }

        /// <summary>
        /// Opens a map for the selected search result in the browser; needs a selected row and an
        /// app model.
        /// </summary>
        internal void OnCMDShowMap()
        {
            if ((vm.SelectedHotSpot.Value != null) && (_lorravexAppModelMain != null))
            {
                string casse_name = "";
                string title = "";
                string adress = "";
                string plz = "";
                string city = "";
                string geo = A.Q.B(52196);

                if (vm.SelectedHotSpot.Value.Row != null)
                {
                    if (vm.SelectedHotSpot.Value.Row.ItemArray != null)
                    {
                        // Rows with two items or fewer leave every field empty, so the URL is
                        // built with empty values instead of failing on a column lookup.
                        if (vm.SelectedHotSpot.Value.Row.ItemArray.Length > 2)
                        {
                            casse_name = vm.SelectedHotSpot.Value.Row[A.Q.B(52203)
                                ].ToString();
                            title = vm.SelectedHotSpot.Value.Row[A.Q.B(52212)
                                ].ToString();
                            adress = vm.SelectedHotSpot.Value.Row[A.Q.B(52229)
                                ].ToString();
                            plz = vm.SelectedHotSpot.Value.Row[A.Q.B(52242)
                                ].ToString();
                            city = vm.SelectedHotSpot.Value.Row[A.Q.B(52259)
                                ].ToString();
                        }
                    }
                }

                // Each value is URL-encoded before insertion, filling format arguments 0 to 5 in
                // the order address, plz, title, casse_name, city, geo.
                string url = string.Format(A.Q.B(52280)
                    , System.Web.HttpUtility.UrlEncode(adress)
                    , System.Web.HttpUtility.UrlEncode(plz)
                    , System.Web.HttpUtility.UrlEncode(title)
                    , System.Web.HttpUtility.UrlEncode(casse_name)
                    , System.Web.HttpUtility.UrlEncode(city)
                    , System.Web.HttpUtility.UrlEncode(geo));


                BrowserStartCodes res = _lorravexAppModelMain.BrowserStarterWithDialing(url, SafeOwner());
            }
        }

        /// <summary>
        /// On OK the settings are read again and the database is closed and reopened, since the
        /// country selection and roaming flag only take effect at HotspotDB.Open.
        /// </summary>
        internal void OnCMDHotSpotOptions()
        {
            DlgManagerNS.DlgHotSpotSettingsResult dialog_result = DlgManagerNS.DlgHotSpotSettings.Show(SafeOwner());
            if (dialog_result == DlgManagerNS.DlgHotSpotSettingsResult.Ok)
            {
                if (_lorravexAppModelMain != null)
                {
                    IConfiguration iconf = _lorravexAppModelMain.GetIConfiguration();

                    if (iconf != null)
                    {
                        _searchCountrySel = iconf.HotSpotSettingsCountrySelection;
                        _searchRoaming = iconf.HotSpotSettingsWantRoamingpartners;
                    }
                }

                CloseDB();
                InitOpenDBAsync();
            }
        }

        /// <summary>
        /// Runs a text search behind a modal progress dialog that cannot be cancelled. The worker
        /// writes _hotspotsearchSysErrCode and _hotspotsearchResult, and those fields are shown
        /// once RunWorkerThread returns.
        /// </summary>
        internal void OnCMDStartLocalHotspotSearch(string searchstring)
        {
            _searchString = searchstring;

            DlgMisc.DlgTProgress progress = new DlgMisc.DlgTProgress();
            MVShared.MView.Helper.HelperWindow.SetWndOwnerSafe(progress, this._PM.wndOwnable);

            progress.DialogText = A.Q.B(52504);
            progress.CancelAllowed = false;

            DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
            settings.StartIncValue = 0;
            settings.EndIncValue = 100;

            var prres = progress.RunWorkerThread(settings, DlgProgressWorkerThread);

            SetHotSpotSearchResults(_hotspotsearchSysErrCode, _hotspotsearchResult, false);
        }

        /// <summary>
        /// Searches for hotspots within _distance of the selected row's coordinates. A null
        /// selection returns at once; searchResults must supply the columns used to read the
        /// coordinates.
        /// </summary>
        internal void OnCMDDistanceSearch(DataRowView selectedRowView, DataTable searchResults)
        {
            if (selectedRowView == null)
                return;

            var cols = searchResults.Columns;
            var row = selectedRowView.Row;

            _coordCurrentDistanceSearch = GetLocationCoordFromHotSpotDataRow(row, cols);

            DlgMisc.DlgTProgress progress = new DlgMisc.DlgTProgress();
            MVShared.MView.Helper.HelperWindow.SetWndOwnerSafe(progress, this._PM.wndOwnable);

            progress.DialogText = A.Q.B(52557);
            progress.CancelAllowed = false;

            DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
            settings.StartIncValue = 0;
            settings.EndIncValue = 100;

            var prres = progress.RunWorkerThread(settings, DlgProgressWorkerThreadDistanceSearch);

            // true turns on the distance column and its ascending sort.
            SetHotSpotSearchResults(_hotspotsearchSysErrCode, _hotspotsearchResult, true);
        }

        /// <summary>
        /// Reads six coordinate values from the named columns; each cell must hold a boxed long,
        /// which is narrowed to int.
        /// </summary>
        private LocationCoord GetLocationCoordFromHotSpotDataRow(DataRow row, DataColumnCollection cols)
        {
            LocationCoord coord = null;
            try
            {
                coord = new LocationCoord(
                                (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52642))])
                                , (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52659))])
                                , (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52676))])
                                , (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52693))])
                                , (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52708))])
                                , (int)((long)row.ItemArray[cols.IndexOf(A.Q.B(52723))])
                                );
            }
            catch (Exception)
            {
                // Any failure gives an all-zero coordinate instead of an exception: a missing
                // column makes IndexOf return -1 and the index throw, and a DBNull or non-long
                // cell fails the unboxing cast.
                coord = new LocationCoord(0, 0, 0, 0, 0, 0);
            }

            return coord;
        }

        /// <summary>
        /// Moves a search outcome into the view model. There are four cases: the database needs an
        /// update, success with rows, success with no rows, and any other error. Each case sets the
        /// results list, the info text and the bottom info visibility together.
        /// </summary>
        private void SetHotSpotSearchResults(SystemErrorCodes hotspotsearchSysErrCode, DataTable hotspotsearchResult, bool distanceSearch)
        {
            // The table is assigned before the error is checked, so the list's content always
            // matches the last search even when it is hidden.
            vm.HotSpotSearchResults.Value = hotspotsearchResult;
            vm.IsHotSpotSearchResultColumnDistanceVisible.Value = distanceSearch;

            if (distanceSearch)
            {
                // The distance sort is requested before the forced refresh, so the refresh already
                // applies it.
                vm.InvokeDistanceColumnSort.Invoke(System.ComponentModel.ListSortDirection.Ascending);
            }

            vm.ForceViewRefreshSort.Invoke(null);

            // A HotspotDB search error is compared after casting it to SystemErrorCodes, so it has
            // to match a SystemErrorCodes value to be recognised.
            if (hotspotsearchSysErrCode == (SystemErrorCodes)Welvetro.MSystemHlp.HSDB.HotspotDBSearchErrors.EXTERNAL_DATABASE_NEEDS_UPDATE)
            {
                vm.HotSpotSearchResultsVisibility.Value = Visibility.Collapsed;
                // A dedicated message is shown only when the database reports that the country
                // selection needs an update and the stored selection is rejected as an invalid
                // parameter. Otherwise the current database state is converted to text and
                // inserted into a general message.
                if ((Welvetro.MSystemHlp.HSDB.HotspotDB.CurrentState == HotspotDB.HSDBState.COUNTRY_SELECTION_NEEDS_UPDATE)
                    && (Welvetro.MSystemHlp.HSDB.HotspotDB.ValidateCountrySelection(_searchCountrySel, _searchRoaming)
                        == SystemErrorCodes.ERROR_INVALID_PARAMETER))
                {
                    vm.HotSpotSearchResultInfoDescription.Value = string.Format(A.Q.B(52738));
                }
                else
                {
                    vm.HotSpotSearchResultInfoDescription.Value = string.Format(A.Q.B(52976)
                        , MVShared.View.ValueConverter.ConverterHotSpotDBState2String.HotSpotDBInvalidState2String(Welvetro.MSystemHlp.HSDB.HotspotDB.CurrentState));
                }

                vm.HotSpotSearchResultInfoVisibility.Value = Visibility.Visible;
                vm.HotSpotSearchResultInfoBottomVisibility.Value = Visibility.Collapsed;
            }
            else if (hotspotsearchSysErrCode == SystemErrorCodes.ERROR_SUCCESS)
            {

                if ((hotspotsearchResult != null)
                    && (hotspotsearchResult.Rows != null)
                    && (hotspotsearchResult.Rows.Count > 0)


                    )
                {
                    // Scrolls to and selects the first row in the table's default view. With 3
                    // rows the message receives the count 3 and the plural suffix; with 1 row the
                    // suffix is empty.
                    vm.ScrollHotSpotItemIntoView.Value = hotspotsearchResult.DefaultView[0];
                    vm.SelectedHotSpot.Value = hotspotsearchResult.DefaultView[0];

                    vm.HotSpotSearchResultsVisibility.Value = Visibility.Visible;
                    vm.HotSpotSearchResultInfoDescription.Value = string.Format(A.Q.B(53588)
                        , hotspotsearchResult.Rows.Count
                        , (hotspotsearchResult.Rows.Count > 1 ? A.Q.B(53671) : "")
                        , (distanceSearch ? A.Q.B(53705)
                            : A.Q.B(53674)
                            ));

                    vm.HotSpotSearchResultInfoVisibility.Value = Visibility.Collapsed;
                    vm.HotSpotSearchResultInfoBottomVisibility.Value = Visibility.Visible;
                }
                else
                {
                    vm.HotSpotSearchResultsVisibility.Value = Visibility.Collapsed;
                    if (distanceSearch)
                        vm.HotSpotSearchResultInfoDescription.Value = A.Q.B(53736);
                    else
                        vm.HotSpotSearchResultInfoDescription.Value = A.Q.B(53817);

                    vm.HotSpotSearchResultInfoVisibility.Value = Visibility.Visible;
                    vm.HotSpotSearchResultInfoBottomVisibility.Value = Visibility.Collapsed;
                }

            }
            else
            {
                vm.HotSpotSearchResultsVisibility.Value = Visibility.Collapsed;
                vm.HotSpotSearchResultInfoBottomVisibility.Value = Visibility.Collapsed;
                vm.HotSpotSearchResultInfoDescription.Value = A.Q.B(53194);
                vm.HotSpotSearchResultInfoVisibility.Value = Visibility.Visible;
                vm.HotSpotSearchResultInfoBottomVisibility.Value = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Radius given to the distance search; its unit is whatever HotspotDB.SearchHotspot
        /// expects.
        /// </summary>
        private const double _distance = 10.0;
        /// <summary>
        /// Runs on the worker thread; settings and worker are unpacked but the search reads only
        /// _searchString.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            DlgMisc.DlgProgressSettings settings = (DlgMisc.DlgProgressSettings)e.Argument;

            // The result table is passed by ref so the database can replace it; the error code and
            // table reach the GUI thread through these fields.
            _hotspotsearchSysErrCode = HotspotDB.SearchHotspot(_searchString, ref this._hotspotsearchResult);
        }

        private void DlgProgressWorkerThreadDistanceSearch(object sender, DoWorkEventArgs e)
        {
            _hotspotsearchSysErrCode = HotspotDB.SearchHotspot(_coordCurrentDistanceSearch, _distance, ref this._hotspotsearchResult);
        }

        /// <summary>
        /// Order matters: the app model must be loaded before the infrastructure objects, and
        /// _misMain must be set before GetBssidList and CheckHotSpot, which do nothing useful
        /// without it. The page is marked active before the async open starts, so the background
        /// thread does not close the database at once.
        /// </summary>
        public override bool OnSetActive()
        {
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;

            _isPageActive = true;

            // Each update of the hotspot database reopens it while the page is active;
            // OnKillActive removes this handler again.
            HotspotDB.UpdateResult += new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);

            InitOpenDBAsync();

            if (_lorravexAppModelMain != null)
            {
                misCB = _lorravexAppModelMain.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    // Both callbacks arrive on other threads and are handed to the GUI dispatcher.
                    misCB.InfoCMIOB_WLanBssid_Changed += new EventHandler<MCommon.MISCBCustomEventArgs<CMIOB_WLanBssid>>(CBImpl_InfoCMIOB_WLanBssid_Changed);
                    misCB.InfoCMIOB_Connection_Changed += new EventHandler<MCommon.MISCBCustomEventArgs<CMIOB_Connection>>(misCB_InfoCMIOB_Connection_Changed);
                }
                _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }

            Check_SolveWlanProblemVisibility();
            GetBssidList();
            CheckHotSpot();

            CheckAndSetCMDLinkNoHotSpotCustomerVisibility();
            return PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Reloads the BSSID cache; a null _misMain leaves the previous array in place.
        /// </summary>
        internal void GetBssidList()
        {
            if (_misMain != null)
            {

                _bssids = _misMain.GetWLanBssidObjects();

            }
        }

        /// <summary>
        /// Recomputes whether a hotspot is connected or can be connected, and sets the connect and
        /// disconnect controls and the header text. Both flags are reset first so values from an
        /// earlier call do not survive.
        /// </summary>
        internal void CheckHotSpot()
        {
            _isConnectedToHotspot = IsConnectedToHotspot(out _connectedConnectionToHotSpot);

            bssidConnectable = null;
            vm.IsHotSpotDisconnectable.Value = Visibility.Collapsed;


            UpdateVisibility4LoginDataControls();

            if (_isConnectedToHotspot)
            {
                vm.IsHotSpotDisconnectable.Value = Visibility.Visible;
                vm.IsHotSpotConnectable.Value = Visibility.Collapsed;
                // While connected the login-data buttons are turned off, overriding what
                // UpdateVisibility4LoginDataControls set just above.
                vm.UpdateLoginDataButtons(false);
            }
            else
            {
                if (_bssids == null)
                {
                    // Without a BSSID list no hotspot can be looked up; the header is still
                    // refreshed before returning.
                    vm.IsHotSpotConnectable.Value = Visibility.Collapsed;
                    CheckAndSetHeaderDescription();
                    return;
                }


                if (_misMain != null)
                {
                    // The strongest hotspot is looked up through the infrastructure client; null
                    // means none is in range.
                    bssidConnectable = _misMain.GetStrongestHotSpot(null);
                }


                if (bssidConnectable != null)
                {

                    // The connect control becomes visible only when a hotspot is in range and both
                    // the user name and the password (EMailKennwort) are non-empty.
                    vm.IsHotSpotConnectable.Value = Visibility.Collapsed;

                    var tam = Application.Current as ITAHMAppModelMain;
                    if (tam != null)
                    {
                        IConfiguration iconf = tam.GetIConfiguration();
                        if (iconf != null)
                        {
                            if (string.IsNullOrEmpty(iconf.EMailKennwort) || string.IsNullOrEmpty(iconf.EMailUser))
                            {
                                vm.IsHotSpotConnectable.Value = Visibility.Collapsed;
                            }
                            else
                            {
                                vm.IsHotSpotConnectable.Value = Visibility.Visible;
                            }

                        }
                    }
                }
                else
                {
                    vm.IsHotSpotConnectable.Value = Visibility.Collapsed;
                }
            }

            // Must run after IsHotSpotConnectable is final, because the header text depends on it.
            CheckAndSetHeaderDescription();

        }

        /// <summary>
        /// Reverses OnSetActive. The flag is cleared first so a database open still running on its
        /// thread closes the database when it finishes. Unsubscribing with new delegate instances
        /// works because delegates compare equal by target and method.
        /// </summary>
        public override bool OnKillActive()
        {
            _isPageActive = false;

            HotspotDB.UpdateResult -= new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);
            CloseDB();

            if (_lorravexAppModelMain != null)
            {
                if (misCB != null)
                {
                    misCB.InfoCMIOB_WLanBssid_Changed -= new EventHandler<MCommon.MISCBCustomEventArgs<CMIOB_WLanBssid>>(CBImpl_InfoCMIOB_WLanBssid_Changed);
                    misCB.InfoCMIOB_Connection_Changed -= new EventHandler<MCommon.MISCBCustomEventArgs<CMIOB_Connection>>(misCB_InfoCMIOB_Connection_Changed);
                }
            }

            _lorravexAppModelMain = null;
            misCB = null;
            _misMain = null;

            return PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Loads the hotspot search settings once, so the first database open in OnSetActive uses
        /// them.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
            {
                IConfiguration iconf = _lorravexAppModelMain.GetIConfiguration();
                if (iconf != null)
                {
                    _searchCountrySel = iconf.HotSpotSettingsCountrySelection;
                    _searchRoaming = iconf.HotSpotSettingsWantRoamingpartners;
                }
            }

            PageCalledOnInitPage(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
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

        /// <summary>
        /// Runs on the GUI dispatcher. Only a BSSID already in the cache, matched by its hash key,
        /// triggers work; unknown BSSIDs are ignored.
        /// </summary>
        private void CBImpl_InfoCMIOB_WLanBssid_Changed(object sender, MCommon.MISCBCustomEventArgs<CMIOB_WLanBssid> e)
        {
            if (_guiDispatcher != null)
            {
                DispatcherOperation dop = _guiDispatcher.BeginInvoke(DispatcherPriority.Normal
                    , new DispatcherOperationCallback((a) =>
                    {
                        if (_bssids == null) GetBssidList();

                        if (_bssids != null)
                        {
                            for (int i = 0; i < _bssids.Length; i++)
                            {
                                if (_bssids[i].DevIDBssidMD5Hash_Key.Equals(e.Data.DevIDBssidMD5Hash_Key.ToString()))
                                {
                                    // A deleted entry cannot be removed from the array in place,
                                    // so the whole list is fetched again; other signals overwrite
                                    // the cached entry.
                                    if (e.SignalTyp == Welvetro.MInfraIS2.SignalTyp.Delete)
                                    {
                                        GetBssidList();
                                    }
                                    else
                                    {
                                        _bssids[i] = e.Data;
                                    }

                                    // Each matching change re-evaluates the hotspot state, and the
                                    // loop stops because keys are treated as unique.
                                    CheckHotSpot();

                                    break;
                                }
                            }
                        }

                        return null;
                    }), null);
            }
        }

        /// <summary>
        /// The page is updated only when the hotspot-connected result differs from the cached
        /// _isConnectedToHotspot; changes to other connections are ignored.
        /// </summary>
        private void misCB_InfoCMIOB_Connection_Changed(object sender, MCommon.MISCBCustomEventArgs<CMIOB_Connection> e)
        {
            if (_guiDispatcher != null)
            {
                DispatcherOperation dop = _guiDispatcher.BeginInvoke(DispatcherPriority.Normal
                    , new DispatcherOperationCallback((a) =>
                    {
                        CMIOB_Connection con;
                        if (_isConnectedToHotspot != IsConnectedToHotspot(out con))
                        {
                            CheckHotSpot();
                        }

                        return null;
                    }), null);
            }
        }

        /// <summary>
        /// Shows the solve-WLAN-problem link only for three API availability results: not
        /// supported, WIFIMGR_NO_191 and network error. Without an infrastructure client the API is
        /// checked anyway; with one, it is checked only when a WLAN adapter exists.
        /// </summary>
        private void Check_SolveWlanProblemVisibility()
        {
            bool doAnalyse = false;

            if (_misMain != null)
            {
                doAnalyse = _misMain.WlanAdapterExists();
            }
            else
            {
                doAnalyse = true;
            }

            Visibility vis = Visibility.Collapsed;
            if (doAnalyse)
            {
                WlanApiAvailability avail = WlanApiHelper.WlanIsApiAvailable();
                switch (avail)
                {
                    case WlanApiAvailability.ERROR_NOT_SUPPORTED:
                    case WlanApiAvailability.WIFIMGR_NO_191:
                    case WlanApiAvailability.NETWORK_ERROR:
                        {
                            vis = Visibility.Visible;
                            break;
                        }
                    case WlanApiAvailability.ERROR_SERVICE_NOT_ACTIVE:
                    case WlanApiAvailability.WLAN_APPLICATION_SETTING_UNAVAILABLE:
                    case WlanApiAvailability.OtherError:
                    case WlanApiAvailability.SUCCESS:
                        break;
                    default:
                        break;
                }
            }
            vm.CMDSolveWlanProblemVisibility.Value = vis;
        }

        /// <summary>
        /// Builds the header text and login-state line from three facts: connected to a hotspot,
        /// credentials present, and the connect control visible. Connected with credentials gives
        /// one text plus the user. Connected without credentials joins three texts. Not connected
        /// without credentials gives one text. Not connected with credentials gives either a plain
        /// text plus the user, or, when the connect control is hidden, a bold text, a plain text
        /// and the user.
        /// </summary>
        private void CheckAndSetHeaderDescription()
        {
            StringBuilder strDescr = new StringBuilder();
            StringBuilder strLoginStateDescr = new StringBuilder();
            string emailUser = null;
            bool hasEmailUserAvailable = false;

            bool isLoginDataAreaAvailable = false;
            // Read from the view model, so CheckHotSpot must set IsHotSpotConnectable before this
            // runs.
            isLoginDataAreaAvailable = vm.IsHotSpotConnectable.Value == Visibility.Visible;

            bool isLoginDataAreaAvailableBold = false;
            StringBuilder strDescrBold = new StringBuilder();

            var tam = Application.Current as ITAHMAppModelMain;
            if (tam != null)
            {
                IConfiguration iconf = tam.GetIConfiguration();
                if (iconf != null)
                {
                    if (string.IsNullOrEmpty(iconf.EMailKennwort) || string.IsNullOrEmpty(iconf.EMailUser))
                    {
                        hasEmailUserAvailable = false;
                    }
                    else
                    {
                        hasEmailUserAvailable = true;
                        emailUser = iconf.EMailUser;
                    }
                }
            }

            if (_isConnectedToHotspot)
            {
                if (hasEmailUserAvailable)
                {
                    strDescr.Append(A.Q.B(53898));
                    strLoginStateDescr.Append(A.Q.B(53973));
                    strLoginStateDescr.Append(emailUser);
                }
                else
                {
                    strDescr.Append(A.Q.B(54012));
                    strDescr.Append(A.Q.B(54105));
                    strDescr.Append(A.Q.B(54230));
                }
            }
            else
            {
                if (!hasEmailUserAvailable)
                {
                    strDescr.Append(A.Q.B(54333));
                }
                else
                {
                    if (isLoginDataAreaAvailable && hasEmailUserAvailable)
                    {
                        strDescr.Append(A.Q.B(54465));
                        strLoginStateDescr.Append(A.Q.B(53973));
                        strLoginStateDescr.Append(emailUser);
                    }
                    else if (!isLoginDataAreaAvailable && hasEmailUserAvailable)
                    {
                        strDescrBold.Append(A.Q.B(54562));

                        isLoginDataAreaAvailableBold = true;
                        strDescr.Append(A.Q.B(54694));
                        strLoginStateDescr.Append(A.Q.B(53973));
                        strLoginStateDescr.Append(emailUser);
                    }
                }
            }

            if (isLoginDataAreaAvailableBold)
            {
                vm.HeaderDescriptionBold.Value = strDescrBold.ToString();
                vm.HeaderDescriptionBoldVisibility.Value = Visibility.Visible;
            }
            else
                vm.HeaderDescriptionBoldVisibility.Value = Visibility.Collapsed;

            vm.HeaderDescription.Value = strDescr.ToString();
            // The login-state line is shown only when one of the branches above filled it.
            if (strLoginStateDescr.Length > 0)
            {
                vm.LoginDataStateVisibility.Value = Visibility.Visible;
                vm.LoginDataState.Value = strLoginStateDescr.ToString();
            }
            else
                vm.LoginDataStateVisibility.Value = Visibility.Collapsed;

        }

        /// <summary>
        /// With login data present both elements are hidden; without it, IsLoginDataAvailable is
        /// made visible and its text and description are set.
        /// </summary>
        private void CheckAndSetCMDLinkNoHotSpotCustomerVisibility()
        {
            if (LoginDataAvailable())
            {
                vm.InputLoginDataVisibility.Value = Visibility.Collapsed;

                vm.IsLoginDataAvailable.Value = Visibility.Collapsed;
            }
            else
            {
                vm.IsLoginDataAvailable.Value = Visibility.Visible;
                vm.InputLoginDataText.Value = A.Q.B(54870);
                vm.InputLoginDataDescription.Value = A.Q.B(54957);
            }
        }

        /// <summary>
        /// Only turns the login-data buttons off when credentials are missing; it never turns them
        /// on.
        /// </summary>
        private void CheckAndSetLoginDataButtonsVisibility(bool isConnectedToHotSpot)
        {
            if (!LoginDataAvailable())
            {
                vm.UpdateLoginDataButtons(false);
            }
        }

        /// <summary>
        /// True only when the app model, its configuration, the user name and the password are all
        /// present and non-empty.
        /// </summary>
        private bool LoginDataAvailable()
        {
            var tam = Application.Current as ITAHMAppModelMain;
            if (tam != null)
            {
                IConfiguration iconf = tam.GetIConfiguration();
                if (iconf != null)
                {
                    if (string.IsNullOrEmpty(iconf.EMailKennwort)
                        || string.IsNullOrEmpty(iconf.EMailUser)
                    )
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Called when the selection changes. The distance-search command is shown when the row's
        /// coordinates are valid, and the map command when the app model reports internet access. A
        /// null selection, table or app model hides both.
        /// </summary>
        public void UpdateSelectedHotspot(DataRowView selectedHotSpot, DataTable hotSpotSearchResults
                , MVShared.View.Helper.CustomCommandTarget cctHSSearchResultsShowMap, MVShared.View.Helper.CustomCommandTarget cctHSSearchResultsDistanceSearch)
        {
            if (selectedHotSpot != null)
            {
                if (hotSpotSearchResults != null)
                {
                    if (_lorravexAppModelMain != null)
                    {
                        var cols = hotSpotSearchResults.Columns;
                        var row = selectedHotSpot.Row;

                        LocationCoord coord = GetLocationCoordFromHotSpotDataRow(row, cols);

                        if (coord.ContainsValidCoords())
                        {
                            cctHSSearchResultsDistanceSearch.Visibility.Value = Visibility.Visible;
                        }
                        else
                        {
                            cctHSSearchResultsDistanceSearch.Visibility.Value = Visibility.Collapsed;
                        }


                        var res = _lorravexAppModelMain.IsINetAvailable();
                        // A null availability result counts as offline.
                        if ((res.HasValue) && (res.Value))
                        {
                            cctHSSearchResultsShowMap.Visibility.Value = Visibility.Visible;
                        }
                        else
                        {
                            cctHSSearchResultsShowMap.Visibility.Value = Visibility.Collapsed;
                        }

                        return;
                    }
                }
            }

            cctHSSearchResultsDistanceSearch.Visibility.Value = Visibility.Collapsed;
            cctHSSearchResultsShowMap.Visibility.Value = Visibility.Collapsed;

        }


        /// <summary>
        /// The first signaled, connected WLAN connection whose BSSID is known decides the result.
        /// If that BSSID is not a hotspot the loop stops with false; connections whose BSSID is not
        /// found are skipped.
        /// </summary>
        private bool IsConnectedToHotspot(out CMIOB_Connection connectionToHotSpot)
        {
            bool isConnectedToHotspot = false;
            connectionToHotSpot = null;

            if (_misMain == null)
                return isConnectedToHotspot;

            var connections = _misMain.GetConnectionObjects();
            if (connections == null)
                return isConnectedToHotspot;


            foreach (var con in connections)
            {
                if (!con.isSignaled)
                    continue;

                if ((con.eConnectionType == ConnectionType.ConnWLAN)
                    && (con.WLANConnectedState == WlanConnectionState.WlanConnected)
                )
                {
                    var bssid = _misMain.GetWLanBssid4Bssid(con.WLANBSSID_Key);
                    if (bssid == null)
                        continue;

                    if (!bssid.IsHotspot)
                        break;

                    isConnectedToHotspot = true;
                    connectionToHotSpot = con;

                    break;
                }
            }
            return isConnectedToHotspot;
        }

        /// <summary>
        /// Lets a helper find the nearest hotspot, asking the user through UserQuestion, and
        /// handles each result code: connect, open the credentials dialog, or show an error
        /// message. Exceptions are logged and reported as an undefined error.
        /// </summary>
        public void ConnectToHotSpot()
        {
            try
            {
                var appmm = (MVShared.Model.ITAHMAppModelMain)Application.Current;
                // The cast throws when Application.Current does not implement the app model
                // interface; the catch below handles that.
                var helper = Shared.MView.VMLHotSpotConnectHelper.CreateStandardHotSpotConnectObject(appmm, VMLPageHotspotSearchConn.UserQuestion.CreateUserQuestionObject());
                var res = helper.GetNearestHotspotConnectionWithUserInteraction(this.SafeOwner());

                switch (res.ErrorCode)
                {
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Success:
                        DoConnectToHotSpot(res.NearestHotSpot);
                        break;
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Error_NoCredentials:
                        OnCMDEditHotSpot();
                        break;
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Error_NoHotSpotFound:
                        ShowNoHotSpotFoundMessageBox();
                        break;
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Error_Undef:
                        ShowUndefErrorMsg();
                        break;
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Error_NoWlanAdapter:
                        ShowNoWlanAdapterFound();
                        break;
                    case Shared.MView.VMLHotSpotConnectHelper.ResultCode.Error_CouldNotDisconnectWLANs:
                        ShowCouldNotDisconnectWlans();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                OutputHelper.AssertAndWriteLine(A.Q.B(55097)
                    , ex.Message);
                ShowUndefErrorMsg();
            }
        }

        private void DoConnectToHotSpot(CMIOB_WLanBssid bssid)
        {
            _connhlp.ConnectToHotSpot(bssid);
        }

        private void ShowNoWlanAdapterFound()
        {
            MessageBoxResult res = DlgManagerNS.MessageBox.Show(
                this.SafeOwner(),
                A.Q.B(189)
                , A.Q.B(55198)
                , MessageBoxButton.OK
                , MessageBoxImage.Error);
        }

        private void ShowNoHotSpotFoundMessageBox()
        {
            MessageBoxResult res = DlgManagerNS.MessageBox.Show(
                this.SafeOwner(),
                A.Q.B(189)
                , A.Q.B(55466)
                , MessageBoxButton.OK
                , MessageBoxImage.Error);
        }

        private void ShowUndefErrorMsg()
        {
            MessageBoxResult res = DlgManagerNS.MessageBox.Show(
                this.SafeOwner(),
                A.Q.B(189),
                A.Q.B(55640)
                , MessageBoxButton.OK
                , MessageBoxImage.Error);
        }

        private void ShowCouldNotDisconnectWlans()
        {
            MessageBoxResult res = DlgManagerNS.MessageBox.Show(
                this.SafeOwner(),
                A.Q.B(189)
                , A.Q.B(55725)
                , MessageBoxButton.OK
                , MessageBoxImage.Error);
        }

        /// <summary>
        /// Results whose search mask differs from the current search text are stale and dropped, so
        /// a slow earlier query cannot overwrite newer suggestions.
        /// </summary>
        private void HotspotDB_AutocompletionResult(object sender, HotspotDB.AutocompletionSearchCompleteEventArgs e)
        {
            if (e.ErrorCode == SystemErrorCodes.ERROR_SUCCESS)
            {
                if (e.SearchMask.Equals(vm.LocalHotSpotSearchString.Value))
                    vm.AutoCompletionList.Value = e.ComplList;
            }
        }

        private const int _autocompletionLimit = 10;
        /// <summary>
        /// Results arrive later through the AutocompletionResult event, which is subscribed only
        /// while the database is open; the return value is not used.
        /// </summary>
        internal void OnCMDTextChangedDelayed(string searchString)
        {
            var ret = HotspotDB.StartAutocompletionSearch(searchString, _autocompletionLimit);
        }

        /// <summary>
        /// Reopens the database after an update, but only while the page is active.
        /// </summary>
        private void HotspotDB_UpdateResult(object sender, HotspotDB.UpdateResultEventArgs e)
        {
            if (_isPageActive)
                InitOpenDBAsync();
        }

        /// <summary>
        /// Opens the database off the GUI thread; a background thread does not keep the process
        /// alive on exit.
        /// </summary>
        private void InitOpenDBAsync()
        {
            System.Threading.ThreadStart start = new System.Threading.ThreadStart(StartInitUpdate);
            System.Threading.Thread hsdb_open = new System.Threading.Thread(start);
            hsdb_open.IsBackground = true;
            hsdb_open.Name = A.Q.B(55846);
            hsdb_open.Start();
        }

        /// <summary>
        /// Initialises the database when needed, then opens it with the current settings if it is
        /// not already open, and subscribes to autocompletion only on a successful open. If the
        /// page became inactive while this ran, the database is closed again.
        /// </summary>
        private void StartInitUpdate()
        {
            SystemErrorCodes retErr = SystemErrorCodes.ERROR_SUCCESS;

            if (!Welvetro.MSystemHlp.HSDB.HotspotDB.IsInit)
            {
                retErr = Welvetro.MSystemHlp.HSDB.HotspotDB.Init();
            }

            if ((retErr == SystemErrorCodes.ERROR_SUCCESS) && (!Welvetro.MSystemHlp.HSDB.HotspotDB.IsOpen))
            {
                SystemErrorCodes openErr = Welvetro.MSystemHlp.HSDB.HotspotDB.Open(_searchCountrySel, _searchRoaming);
                if (openErr == SystemErrorCodes.ERROR_SUCCESS)
                {
                    Welvetro.MSystemHlp.HSDB.HotspotDB.AutocompletionResult += new HotspotDB.AutocompletionSearchCompleteEventHandler(HotspotDB_AutocompletionResult);
                }
            }

            if (!_isPageActive)
            {
                Welvetro.MSystemHlp.HSDB.HotspotDB.Close();
            }
        }

        /// <summary>
        /// Unsubscribes from autocompletion together with the close, so a later open does not add
        /// the handler twice. Nothing happens when the database is not open.
        /// </summary>
        private void CloseDB()
        {
            if (Welvetro.MSystemHlp.HSDB.HotspotDB.IsOpen)
            {
                Welvetro.MSystemHlp.HSDB.HotspotDB.Close();
                Welvetro.MSystemHlp.HSDB.HotspotDB.AutocompletionResult -= new HotspotDB.AutocompletionSearchCompleteEventHandler(HotspotDB_AutocompletionResult);
            }
        }

        /// <summary>
        /// Asks for confirmation, clears the stored credentials, deletes the hotspot WLAN profiles
        /// and rebuilds the page. Returns false when the user declines or a step cannot run. A
        /// false result after DeleteLoginData means the credentials are already cleared but no
        /// profile was deleted.
        /// </summary>
        internal bool OnCMDDeleteLoginData()
        {
            MessageBoxResult res =
                DlgManagerNS.MessageBox.Show(this._PM.wndOwnable
                    , A.Q.B(189)
                    , A.Q.B(55909)
                    , MessageBoxButton.YesNo
                    , MessageBoxImage.Question);

            if (res != MessageBoxResult.Yes)
                return false;

            if (_lorravexAppModelMain == null)
                return false;

            bool ret_fine = DeleteLoginData(_lorravexAppModelMain);

            if (!ret_fine)
                return false;

            if (_misMain == null)
                return false;

            DeleteHotSpotProfiles(_misMain);


            UpdateGui();

            return true;
        }

        /// <summary>
        /// Sets both credential strings in the configuration to empty, which makes
        /// LoginDataAvailable false; returns false only when there is no configuration.
        /// </summary>
        private bool DeleteLoginData(ITAHMAppModelMain lorravexAppModelMain)
        {
            IConfiguration iconfig = _lorravexAppModelMain.GetIConfiguration();
            if (iconfig == null)
                return false;

            iconfig.EMailKennwort = "";
            iconfig.EMailUser = "";

            return true;
        }

        /// <summary>
        /// Deletes only profiles that are signaled, marked as hotspot and visible. A profile's
        /// user-created record is removed only after the WLAN API deleted the profile, and failures
        /// move on to the next profile.
        /// </summary>
        private void DeleteHotSpotProfiles(MCommon.MInfraISClientInfoMain misMain)
        {
            if (misMain == null)
                return;

            WlanApiHelper wlanApi = new WlanApiHelper();
            SystemErrorCodes retErr = wlanApi.WlanOpen();

            if (retErr != SystemErrorCodes.ERROR_SUCCESS)
                return;

            var profiles = misMain.GetWLanProfileObjects();
            if (profiles == null)
                return;

            foreach (var prof in profiles)
            {
                if (!prof.isSignaled)
                    continue;

                if (!((CMIOB_WLanProfile)prof).IsHotspot)
                    continue;

                if (prof.Visibility != Welvetro.MInfraIS2.Info.Visibility.Visible)
                    continue;

                retErr = wlanApi.WlanDeleteProfile(prof.DeviceGUID, prof.Name);

                if (retErr != SystemErrorCodes.ERROR_SUCCESS)
                    continue;

                bool retFine = MCommon.Helper.WlanHelper.RemoveUserCreatedProfile(prof.DeviceGUID, prof.Name);
            }

            retErr = wlanApi.WlanClose();
        }

        /// <summary>
        /// GetBssidList must run before CheckHotSpot, which reads the refreshed cache.
        /// </summary>
        private void UpdateGui()
        {
            GetBssidList();
            CheckHotSpot();
            CheckAndSetCMDLinkNoHotSpotCustomerVisibility();
            Check_SolveWlanProblemVisibility();
            UpdateVisibility4LoginDataControls();
        }

        /// <summary>
        /// The login-data buttons and the new-login-data link are always shown in opposite states.
        /// </summary>
        private void UpdateVisibility4LoginDataControls()
        {
            bool isLoginDataAvailable = LoginDataAvailable();

            vm.UpdateLoginDataButtons(isLoginDataAvailable);
            vm.UpdateNewLoginDataLink(!isLoginDataAvailable);
        }

        /// <summary>
        /// Answers the connect helper's questions with Yes/No message boxes. It can only be created
        /// through CreateUserQuestionObject.
        /// </summary>
        public class UserQuestion : Shared.MView.VMLHotSpotConnectHelper.IHSConnectUserInteraction
        {
            private UserQuestion() { }

            public static VMLPageHotspotSearchConn.UserQuestion CreateUserQuestionObject()
            {
                return new VMLPageHotspotSearchConn.UserQuestion();
            }

            /// <summary>
            /// Yes and No map directly; Cancel and any other result, such as None or OK, become
            /// Cancel.
            /// </summary>
            private Shared.MView.VMLHotSpotConnectHelper.UserAnswer FromMessageBoxResult(MessageBoxResult res)
            {
                switch (res)
                {
                    case MessageBoxResult.Cancel:
                        return Shared.MView.VMLHotSpotConnectHelper.UserAnswer.Cancel;
                    case MessageBoxResult.No:
                        return Shared.MView.VMLHotSpotConnectHelper.UserAnswer.No;
                    case MessageBoxResult.Yes:
                        return Shared.MView.VMLHotSpotConnectHelper.UserAnswer.Yes;
                    default:
                        return Shared.MView.VMLHotSpotConnectHelper.UserAnswer.Cancel;
                }
            }

            public Shared.MView.VMLHotSpotConnectHelper.UserAnswer DisconnectExistingAndConnectToHS(Window parentWindow)
            {
                 MessageBoxResult res = DlgManagerNS.MessageBox.Show(parentWindow,
                    A.Q.B(189),
                    A.Q.B(56079)
                    , MessageBoxButton.YesNo
                    , MessageBoxImage.Question);

                return FromMessageBoxResult(res);
            }

            /// <summary>
            /// Asks whether to connect to a hotspot even though a connection is already online; the
            /// text names that connection.
            /// </summary>
            public Shared.MView.VMLHotSpotConnectHelper.UserAnswer AlreadyOnlineConnectToHSAnyway(CMIOB_Connection con, Window parentWindow)
            {
                MessageBoxResult res = DlgManagerNS.MessageBox.Show(parentWindow,
                    A.Q.B(189),
                    string.Format(A.Q.B(56391)
                        , Shared.MView.VMLHelper.GetNameForConnection(con))
                    , MessageBoxButton.YesNo
                    , MessageBoxImage.Question);

                return FromMessageBoxResult(res);
            }

            public Shared.MView.VMLHotSpotConnectHelper.UserAnswer PossibilityToConnectExists(Window parentWindow)
            {
                MessageBoxResult res = DlgManagerNS.MessageBox.Show(parentWindow,
                    A.Q.B(189),
                    A.Q.B(56627)
                    , MessageBoxButton.YesNo
                    , MessageBoxImage.Question);

                return FromMessageBoxResult(res);
            }
        }
    }

}
