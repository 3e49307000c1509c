/*
 * Builds this wizard page's list of suggested new internet connections. On load, and again on the
 * analyse-again command, the page clears the list and estimates how long device discovery still
 * needs. It may then show a cancellable progress dialog for that many seconds, and afterwards
 * fills the list from discovered routers, dial-up devices and entries, wireless access points and
 * the active default gateway. The fields carry state across calls: _mis and _lorravexAppModelMain
 * are set in OnInitPage, _allowOneOnLoadedExecution is armed in OnSetActive and used up by the
 * next OnLoaded, and _dlg holds the running dialog so the router-changed callback subscribed in
 * OnSetActive can end the wait. OnKillActive unsubscribes that callback and empties the list.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;
using DlgMisc;
using MCommon;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MInfraIS2.Info;
using MVShared.View.Helper;
using MVShared.View.ValueConverter;

namespace WizConnectionNS.Pages.PageConnNew
{
    public class VMLPageConnNew : MVShared.MView.BaseClasses.VMLPageBaseEx<VMPageConnNew, WizConnectionNS.Shared.MView.WizConnectionParameter>
    {
        /// <summary>
        /// Progress dialog of the current OnLoaded wait. It is kept in a field so
        /// misCB_InfoCMIOB_TR64Router_Changed can cancel it, and it is set back to null once the
        /// wait ends or the page is left.
        /// </summary>
        private DlgTProgressImpl _dlg = null;
        /// <summary>
        /// Resolved in OnInitPage from the running application. It is null when the application
        /// does not implement ITAHMAppModelMain, and then CheckGetScanUpTimeWaitSecs falls back to
        /// its default.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain = null;
        /// <summary>
        /// Info service cached in OnInitPage. The wait estimate, the gateway lookup, the router
        /// availability check and the provisioning update all read it and skip their work when it
        /// is null.
        /// </summary>
        private MCommon.MInfraISClientInfoMain _mis = null;
        /// <summary>
        /// Armed by OnSetActive. OnLoaded runs its analysis only while this is true and clears it
        /// first, so later Loaded events in the same activation do nothing.
        /// </summary>
        private bool _allowOneOnLoadedExecution = false;

        #region Commands
        /// <summary>
        /// Re-runs the analysis on request. Unlike OnLoaded it always forces the router
        /// provisioning update and uses a minimum wait of 3 seconds. Its dialog lives only in a
        /// local variable, so the router-changed callback, which cancels through _dlg, does not
        /// reach it. Any abort here ends in the placeholder entry.
        /// </summary>
        internal void OnCMDPCAnalyseAgain()
        {
            ForceTR64RouterProvisioningUpdate();
            // alle TR640 prüfen/versuchen die Provisionierung zu starten?
            int minAnalyseWaitTimeSecs = 3; // first less as connect to internet
            // clear old values..
            vm.ConnectionNew.Clear();
            // prüfen, wie lange es dauert, bis die Geräteerkennung (Scan-Prozess) durchgelaufen ist.
            int iSUTScanWaitSecs = CheckGetScanUpTimeWaitSecs(minAnalyseWaitTimeSecs);
            bool analyseAborted = false;
            // A dialog appears only for waits above 2 seconds while the wizard window is visible.
            // For example, an estimate of 3 shows a 3-second dialog; otherwise the list is filled
            // at once.
            if (iSUTScanWaitSecs > 2 && _PM.wnd.IsVisible == true)
            {
                // warte-/Analyse-Dialog anzeigen
                DlgTProgressImpl dlg = new DlgTProgressImpl();
                // The returned flag is treated as "analysis aborted" and decides between the
                // placeholder and a real fill.
                analyseAborted = dlg.WaitShowProgressDlg(_PM.wnd, iSUTScanWaitSecs);
            }
            // After an abort the list holds a single entry of type undefined instead of
            // suggestions.
            if (analyseAborted == true)
            {
                VMDConnectionNew cnewItem = new VMDConnectionNew();
                cnewItem.Name = "<Analyse abgebrochen>";
                cnewItem.Description = "";
                cnewItem.Type = VMConnectionNewType.undefined;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItem));
            }
            else
            {
                FillConnectionNewList();
            }
        }

        #endregion Commands
        #region Helper
        /// <summary>
        /// prüfen, wie lange es dauert, bis die Geräteerkennung (Scan-Prozess) durchgelaufen ist.
        ///  Analyse Time + ScanIntervall + estim. Device Connecting Time
        ///  diesen Wert wird die maximale Scan-Zeit zuzüglich globalem Intervall (ScanIntervall) benötigt.
        ///  zzgl einer geschätzten Connection-Zeit (Verbindungsaufbau answer from device)
        /// </summary>
        /// <param name="minAnalyseWaitTimeSecs"></param>
        /// <returns></returns>
        internal int CheckGetScanUpTimeWaitSecs(int minAnalyseWaitTimeSecs)
        {
            // 40 seconds is returned unchanged when the app model or the info service is missing,
            // or when the estimator returns null.
            int scanUpTimeWaitSecs = 40; // default wait
            if (_lorravexAppModelMain != null && _mis != null)
            {
                Nullable<int> reqSUTScanTimeWaitSecs = null;
                // The default is handed to the estimator, which may return a different number of
                // seconds or null.
                reqSUTScanTimeWaitSecs = _mis.CalcReqScanUpTimeWaitSecs(scanUpTimeWaitSecs);
                if (reqSUTScanTimeWaitSecs != null)
                {
                    scanUpTimeWaitSecs = (int)reqSUTScanTimeWaitSecs;
                    // The minimum is applied only to an estimator result. For example, a result of
                    // 1 with minimum 3 gives 3, while with OnLoaded's minimum of 0 the result is
                    // kept as is.
                    if (scanUpTimeWaitSecs < minAnalyseWaitTimeSecs)
                    {
                        scanUpTimeWaitSecs = minAnalyseWaitTimeSecs; // first less as connect to internet
                    }
                }
            }
            return scanUpTimeWaitSecs;
        }

        /// <summary>
        /// hilfsmethode zum Füllen  etc
        /// </summary>
        internal void FillConnectionNewList()
        {
            // Without a view model or list there is nowhere to put suggestions, so nothing is
            // scanned.
            if (vm == null || vm.ConnectionNew == null)
                return;

            // default Setting reset
            vm.SelectedConnectionNew = null;

            RasDevInfo[] rasDeviceFoundList = null;
            RasDevInfo[] rasModemDeviceFoundList = null;
            CMIOB_TR64Router[] routers = null;
            CMIOB_RASEntry[] rasEntries = null;
            CMIOB_WLanBssid[] wlAccessPoints = null;
            RasDeviceTypeMask rasDevTypeMask = RasDeviceTypeMask.RASDT_Modem;
            RasDeviceNameFilterOption rasDevNameFilter = RasDeviceNameFilterOption.RASDNF_NON_VPN;

            // First enumeration: modem-type dial-up devices, excluding VPN ones. Any error is
            // treated as "none found", which later leaves rasModemFound false.
            RasError rasErr = RasHelper.RasEnumDevicesEx(rasDevTypeMask, rasDevNameFilter, out rasModemDeviceFoundList);
            if (rasErr != RasError.NoError)
            {
                rasModemDeviceFoundList = null; // found none
            }
            rasDevTypeMask = RasDeviceTypeMask.RASDT_PPPoE;
            rasDevNameFilter = RasDeviceNameFilterOption.RASDNF_TAPI_NETWORK_DEV;
            // Second enumeration: PPPoE devices filtered to TAPI network devices. This list drives
            // the PPPoE modem suggestion.
            rasErr = RasHelper.RasEnumDevicesEx(rasDevTypeMask, rasDevNameFilter, out rasDeviceFoundList);
            if (rasErr != RasError.NoError)
            {
                rasDeviceFoundList = null; // found none
            }

            // A fresh info object is fetched from the app model for the object lists below. It is
            // also used for the adapter and hotspot checks.
            MCommon.MInfraISClientInfoMain mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            // get Objects
            routers = mis.GetTR64RouterObjects();   // routers.RInfoTR64Router.RouterType { get; set; }
            rasEntries = mis.GetRASEntryObjects();  // rasEntries.szDeviceType { get; set; } MVShared.MView.Columns.ColumnRASEntry
            wlAccessPoints = mis.GetWLanBssidObjects(); // wlConnections.Ssid { get; set; }
            // pppoe found?
            bool rastmpFound = false;
            bool tr64freshFound = false;
            bool tr64RouterFoundButNeedsConfig = false;
            bool wlConnFound = false;
            bool wlanWPSfound = false;
            bool isTalvozoHotSpotFound = false;
            bool rasModemFound = false;
            bool unkownDefaultGWFound = false;
            bool unkownDefaultGWIsFritzBox = false;
            // Counts visible, signalled access points that have no profile, offer WPS and have a
            // known SSID. The count is used to end the WLAN loop early.
            uint countWLanWPSFoundWithSSIDandDeviceID = 0;
            CMIOB_Adapter adapterRtr = null;
            // Router detection runs in two passes. The first router that
            // IsRouterActiveAndInAAKMode accepts wins as "needs config". Only if there is none is
            // the first signalled, visible router taken as "fresh". Either way the router is
            // stored in param.Tr64RouterFound.
            if (routers != null && routers.Length > 0)
            {
                foreach (CMIOB_TR64Router router in routers)
                {
                    if (TR064RouterHelper.IsRouterActiveAndInAAKMode(router))
                    {
                        tr64RouterFoundButNeedsConfig = true;
                        param.Tr64RouterFound = router;
                        break;
                    }
                }
                // other Routers
                if (tr64RouterFoundButNeedsConfig == false)
                {
                    foreach (CMIOB_TR64Router router in routers)
                    {
                        if (router.isSignaled && router.Visibility == Visibility.vis_Visible)
                        {
                            tr64freshFound = true;
                            param.Tr64RouterFound = router;
                            // For the fresh router only, the adapter it was last seen on is looked
                            // up. Its IsWlan result later picks WLAN or LAN wording; a missing
                            // adapter counts as LAN.
                            if (_lorravexAppModelMain != null && mis != null)
                            {
                                // get default GW, check if router was connect via WLAN or LAN connection 
                                adapterRtr = mis.GetAdapter4ID(router.DeviceIDAdapterLastSeen_Ref, true);
                            }
                            break;
                        }
                    }
                }
            }
            // PPPoE is considered only when no router was found. The flag starts true and is
            // cleared when a signalled, visible dial-up entry uses the device name of any PPPoE
            // device; the first such entry ends the search.
            if (rasDeviceFoundList != null && rasDeviceFoundList.Length > 0 && tr64RouterFoundButNeedsConfig == false && tr64freshFound == false)
            {
                // assumption: PPPoE NDIS WAN Miniport (PPPOE)
                rastmpFound = true; // unconfigurated miniport pppoe device found. configure via ras
                if (rasEntries != null && rasEntries.Length > 0)
                {
                    foreach (CMIOB_RASEntry ras in rasEntries)
                    {
                        if (ras.isSignaled && ras.Visibility == Visibility.vis_Visible)
                        {
                            foreach (RasDevInfo rdev in rasDeviceFoundList)
                            {
                                if (ras.szDeviceName == rdev.szDeviceName)
                                {
                                    // miniport found but already configure via ras..
                                    rastmpFound = false;
                                }
                            }
                            if (rastmpFound == false)
                                break;
                        }
                    }
                }
            }
            // Wireless scan over the access point list. It sets the WLAN flag, the WPS flag, the
            // WPS counter and the hotspot flag used for the output below.
            if (wlAccessPoints != null && wlAccessPoints.Length>0)
            {
                wlConnFound = false;
                wlanWPSfound = false;
                // The hotspot suggestion is set when the helper reports its placeholder entry as
                // visible and the machine is not already connected to a hotspot.
                isTalvozoHotSpotFound = false;
                // check, if fake entry for hotspotTMOB hat to be shown
                isTalvozoHotSpotFound = (MCommon.Helper.WlanHelper.IsHotSpotFakeEntryVisible(wlAccessPoints, null, false) 
                    && mis.IsConnectedToHotspot() == false);
                foreach (CMIOB_WLanBssid wbss in wlAccessPoints)
                {
                    if (wbss.isSignaled && wbss.Visibility == Visibility.vis_Visible)
                    {
                        // Only signalled, visible access points with a null or empty profile name
                        // are counted, so networks that already have a profile add no suggestion.
                        if (wbss.ProfileName == null || wbss.ProfileName == "")
                        {
                            if (wbss.IsWPSAvailable == true && wbss.SsidUnknown == false)
                            {
                                wlanWPSfound = true;
                                countWLanWPSFoundWithSSIDandDeviceID++;
                                // prüfen, ob alle notwendigen Daten für das WPSDeviceParameter vorhanden sind.
                                try
                                {
                                    // The parameter object is built only to check that SSID,
                                    // device ID and adapter GUID are all present. A missing value
                                    // is logged and the loop continues.
                                    WPSDeviceParameter deviceParam = new WPSDeviceParameter(wbss.Ssid, wbss.DeviceID, wbss.AdapterGuid);
                                }
                                catch (ArgumentNullException)
                                {
                                    OutputHelper.AssertAndWriteLine("Could not fill all values WPS device parameter.");
                                    // silent do not try this device, if not all values filled..
                                }
                            }
                            // wlan found
                            if (wbss.IsHotspot == false)
                            {
                                // Any non-hotspot access point without a profile is enough for the
                                // WLAN suggestion, with or without WPS.
                                wlConnFound = true;
                            }
                            if (wlConnFound == true)
                            {
                                // The loop stops once a WLAN entry is known and a second WPS
                                // candidate has been counted. For example, with two unprofiled WPS
                                // networks it ends after the second.
                                if (wlanWPSfound == true && countWLanWPSFoundWithSSIDandDeviceID > 1) // potentially multiple device for wps, because not ssid or deviceid known
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            } // wlConnections.Ssid, wpa modus?, wep?
            // A modem device counts unless a signalled, visible dial-up entry already uses its
            // name. The first unconfigured device ends the search with the flag true. For devices
            // A (configured) then B (not), A sets false, then B sets true and breaks.
            if (rasModemDeviceFoundList != null && rasModemDeviceFoundList.Length > 0)
            {
                foreach (RasDevInfo rdev in rasModemDeviceFoundList)
                {
                    rasModemFound = true;
                    if (rasEntries != null && rasEntries.Length > 0)
                    {
                        foreach (CMIOB_RASEntry ras in rasEntries)
                        {
                            if (ras.isSignaled && ras.Visibility == Visibility.vis_Visible)
                            {
                                if (ras.szDeviceName == rdev.szDeviceName)
                                {
                                    // miniport found but already configure via ras..
                                    rasModemFound = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (rasModemFound == true)
                        break;
                }
            }
            // get default gateway of device connected to
            string unkGW = null;
            CMIOB_Adapter adapterofdevice = null;
            CMIOB_Connection unknownConnectedConn = null;
            CMIOB_IPMac unknownConnectedIPMac = null;
            if (_lorravexAppModelMain != null)
            {
                // check, if we're blocked in tr64 scan. Then we do not need this..
                if (tr64freshFound == false && tr64RouterFoundButNeedsConfig == false)
                {
                    if (_mis != null)
                    {
                        unkownDefaultGWFound = _mis.GetActiveDefaultGatewayInfo(out unkGW, out adapterofdevice, out unknownConnectedConn, out unknownConnectedIPMac, out unkownDefaultGWIsFritzBox);
                    }
                }
            }
            string routerModelName = "";
            if (tr64RouterFoundButNeedsConfig == true || tr64freshFound == true)
            {
                if (param.Tr64RouterFound != null)
                {
                    // convert to model name
                    routerModelName = ConverterNetworkDevice2RouterImageDescription.RouterModelType2Name(param.Tr64RouterFound.RouterType);
                    if (string.IsNullOrEmpty(routerModelName) && string.IsNullOrEmpty(param.Tr64RouterFound.Modelname) == false)
                    {
                        routerModelName = param.Tr64RouterFound.Modelname;
                    }
                    else
                    {
                        routerModelName = ""; // clear value, to force no value..
                    }
                }
            } 
            // and now the output..
            if (tr64RouterFoundButNeedsConfig == true)
            {
                // At most one of the three primary suggestions is added, in this priority:
                // unconfigured router, fresh router, PPPoE modem. The gateway, WLAN, hotspot and
                // modem suggestions that follow are independent of each other and may all appear.
                VMDConnectionNew cnewItemTR64Unconfigurated = new VMDConnectionNew();
                cnewItemTR64Unconfigurated.Name = "Unkonfigurierter Speedport Router";
                // The model name is prefixed with a comma only when a router object exists;
                // otherwise the description starts directly with the fixed text.
                cnewItemTR64Unconfigurated.Description = string.Format("{0}automatische Konfiguration möglich", (param.Tr64RouterFound != null) ? routerModelName+", " : "");
                cnewItemTR64Unconfigurated.Type = VMConnectionNewType.tr64Unconfigurated;
                cnewItemTR64Unconfigurated.TR64RouterType = TR64RouterTypeHelper.GetTR64RouterType4RInfoRouterType(param.Tr64RouterFound.RouterType);
                // adapterRtr is filled only in the fresh-router pass, which never runs when a
                // router needs config, so this flag is false in this branch.
                cnewItemTR64Unconfigurated.RouterConnectedViaWLAN = (adapterRtr != null && adapterRtr.IsWlan());
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemTR64Unconfigurated));
            }
            else if (tr64freshFound == true)
            {
                VMDConnectionNew cnewItemTR64FreshFromWizard = new VMDConnectionNew();
                // The name and the LAN/WLAN suffix both follow the adapter. For example, a model
                // name "X" seen on a WLAN adapter gives the description "X DSL-Router (WLAN)".
                cnewItemTR64FreshFromWizard.Name = (adapterRtr == null || adapterRtr.IsWlan() == false) ? "Kabelgebundene DSL Verbindung einrichten" : "DSL Verbindung über Funknetz (WLAN) einrichten";
                cnewItemTR64FreshFromWizard.Description = string.Format("{0}DSL-Router{1}", (param.Tr64RouterFound != null) ? routerModelName+" " : "", (adapterRtr == null || adapterRtr.IsWlan() == false) ? " (LAN)" : " (WLAN)");
                cnewItemTR64FreshFromWizard.RouterConnectedViaWLAN = (adapterRtr != null && adapterRtr.IsWlan());
                cnewItemTR64FreshFromWizard.Type = VMConnectionNewType.tr64FreshNoVPNFromWizard;
                cnewItemTR64FreshFromWizard.TR64RouterType = TR64RouterTypeHelper.GetTR64RouterType4RInfoRouterType(param.Tr64RouterFound.RouterType);
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemTR64FreshFromWizard));
            }
            else if (rastmpFound == true)
            {
                VMDConnectionNew cnewItemRasTmp = new VMDConnectionNew();
                cnewItemRasTmp.Name = "Kabelgebundene DSL Verbindung einrichten";
                cnewItemRasTmp.Description = "DSL-Modem";
                cnewItemRasTmp.Type = VMConnectionNewType.pppoeLan;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemRasTmp));
            }
            // The gateway entry takes its name from the vendor flag. " (LAN)" or " (WLAN)" is then
            // appended from the adapter, with LAN when no adapter is known.
            if (unkownDefaultGWFound == true)
            {
                VMDConnectionNew cnewItemUnknownDefaultGW = new VMDConnectionNew();
                cnewItemUnknownDefaultGW.Type = VMConnectionNewType.unknownDefaultGW;
                cnewItemUnknownDefaultGW.UnkownDefaultGWIP = unkGW;
                cnewItemUnknownDefaultGW.UnkownDefaultGWIsFritzBox = unkownDefaultGWIsFritzBox;
                if (unkownDefaultGWIsFritzBox == true)
                {
                    cnewItemUnknownDefaultGW.Name = "Fritz!Box Router";
                    cnewItemUnknownDefaultGW.Description = "Fritz!Box Router";
                }
                else
                {
                    cnewItemUnknownDefaultGW.Name = "Unbekannter Router";
                    cnewItemUnknownDefaultGW.Description = "Router oder Gerät";
                }
                cnewItemUnknownDefaultGW.RouterConnectedViaWLAN = (adapterofdevice != null && adapterofdevice.IsWlan());
                if (cnewItemUnknownDefaultGW.RouterConnectedViaWLAN == false)
                {
                    cnewItemUnknownDefaultGW.Name += " (LAN)";
                }
                else
                {
                    cnewItemUnknownDefaultGW.Name += " (WLAN)";
                }
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemUnknownDefaultGW));
            }
            // The WLAN, hotspot and modem entries each follow only their own flag from the scans
            // above, in this fixed order.
            if (wlConnFound == true)
            {
                VMDConnectionNew cnewItemWLanWPS = new VMDConnectionNew();
                cnewItemWLanWPS.Name = "Verbindung über Funknetz (WLAN) einrichten";
                cnewItemWLanWPS.Description = "Öffentliche oder private Funknetze, auch DSL-Router (kabellos)";
                cnewItemWLanWPS.Type = VMConnectionNewType.wlanWPS;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemWLanWPS));
            }
            if (isTalvozoHotSpotFound == true)
            {
                VMDConnectionNew cnewItemWLanWPS = new VMDConnectionNew();
                cnewItemWLanWPS.Name = "Verbindung über HotSpot der Brirenix einrichten";
                cnewItemWLanWPS.Description = "Öffentliche HotSpots der Brirenix";
                cnewItemWLanWPS.Type = VMConnectionNewType.wlanHotSpotTalvoZo;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemWLanWPS));
            }
            if (rasModemFound == true)
            {
                VMDConnectionNew cnewItemRasModem = new VMDConnectionNew();
                cnewItemRasModem.Name = "Verbindung über ISDN oder Analog-Modem einrichten";
                cnewItemRasModem.Description = "";
                cnewItemRasModem.Type = VMConnectionNewType.modemISDNAnalog;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemRasModem));
            }
            // The placeholder ensures that a completed fill always leaves at least one entry.
            if (vm.ConnectionNew.Count == 0)
            {
                VMDConnectionNew cnewItemNoNew = new VMDConnectionNew();
                cnewItemNoNew.Name = "<keine Vorschläge ermittelt>";
                cnewItemNoNew.Description = "";
                cnewItemNoNew.Type = VMConnectionNewType.undefined;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItemNoNew));
            }
        }

        /// <summary>
        /// Finds the connection's adapter through GetAdapter4Connection and returns the first IPv4
        /// default gateway. It returns null when the connection, the adapter or a non-empty gateway
        /// list is missing.
        /// </summary>
        private string GetDefaultGW(CMIOB_Connection conn)
        {
            string ipAddress = null;
            if (conn == null)
            {
                return ipAddress;
            }
            // über adapter zu connection
            CMIOB_Adapter adapter = GetAdapter4Connection(conn);
            if (adapter != null && adapter.DefaultIPGatewayIPv4 != null && adapter.DefaultIPGatewayIPv4.Length > 0)
            {
                ipAddress = adapter.DefaultIPGatewayIPv4[0]; // take any
            }
            return ipAddress;
        }

        /// <summary>
        /// Looks up the adapter by the connection's WLANorRtrDeviceID through the app model's info
        /// service. It returns null when the connection, the app model or the service is missing.
        /// </summary>
        private CMIOB_Adapter GetAdapter4Connection(CMIOB_Connection conn)
        {
            CMIOB_Adapter adapter = null;
            if (conn == null)
            {
                return adapter;
            }
            if (_lorravexAppModelMain != null)
            {
                MCommon.MInfraISClientInfoMain mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
                if (mis != null)
                {
                    // connection uniquekey enthält deviceid (adapterguid)
                    adapter = mis.GetAdapter4ID(conn.WLANorRtrDeviceID, true);
                }
            }
            return adapter;
        }
        #endregion Helper

        #region IManagPage
        /// <summary>
        /// Runs the base first, then caches the app model and _mis for all later calls, and reports
        /// to the page manager last.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
                _mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            base.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Resets param's command type and found router so values from an earlier activation do not
        /// carry over, and enables only Back. It also subscribes the router-changed handler, which
        /// OnKillActive removes; the two must stay paired or re-activation would attach the handler
        /// twice.
        /// </summary>
        public override bool OnSetActive()
        {
            // Buttons initial setzen
            _allowOneOnLoadedExecution = true;
            param.pageConnNewCMDType = Shared.MView.PageConnNewCMDType.undefined;
            param.Tr64RouterFound = null;
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.WIZBUTTON_BACK);
            ITAHMAppModelMain appModel = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModel != null)
            {
                MCommon.MInfraISClientInfoCBImpl mis = appModel.GetMInfraISClientInfoCBImpl();
                if (mis != null)
                {
                    mis.InfoCMIOB_TR64Router_Changed += misCB_InfoCMIOB_TR64Router_Changed;
                }
            }
            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Runs the analysis once per activation. It estimates the wait, extends it and refreshes
        /// provisioning when a router is visible, optionally waits with _dlg, and then fills the
        /// list or shows the abort placeholder.
        /// </summary>
        public override void OnLoaded()
        {
            // Page shown: start scan... // maybe only on activation..
            if (_allowOneOnLoadedExecution == false)
                return;
            _allowOneOnLoadedExecution = false; // loaded is also initial called on every visibility flag switch..
            _dlg = null;
            if (vm == null || vm.ConnectionNew == null)
                return;

            vm.ConnectionNew.Clear(); // clear all old..
            // A minimum of 0 keeps whatever the estimator returns.
            int minAnalyseWaitTimeSecs = 0; // using ntsr/igmp results=0
            int iSUTScanWaitSecs = CheckGetScanUpTimeWaitSecs(minAnalyseWaitTimeSecs);
            bool analyseAborted = false;
            // if router avail. in scan (not igmp results), wait some more time. update happens, config can be getting.
            if (IsTR64RouterAvailable() == true)
            {
                // Example: an estimate of 3 with a visible router is raised to 5, so a 5-second
                // dialog shows. Without a router, 3 still shows a dialog, while 2 or less skips
                // it.
                if (iSUTScanWaitSecs < 5) // min. time for 2 more. 2 accounts because of settings might be used on form.
                    iSUTScanWaitSecs = 5;
                ForceTR64RouterProvisioningUpdate();
            }
            // wait, if there's no information.
            if (iSUTScanWaitSecs > 2 && _PM.wnd.IsVisible == true)
            {
                // Stored in _dlg so the router-changed callback can cancel this wait.
                _dlg = new DlgTProgressImpl();
                analyseAborted = _dlg.WaitShowProgressDlg(_PM.wnd, iSUTScanWaitSecs);
            }
            // A cancel that the dialog reports as CancelledFromExtern still leads to a fill, as
            // does no abort at all. Only other aborts produce the placeholder.
            if (analyseAborted == false || (_dlg != null && _dlg.DlgTProgress != null && _dlg.DlgTProgress.CancelledFromExtern == true))
            {
                _dlg = null;
                FillConnectionNewList();
            }
            else
            {
                _dlg = null;
                VMDConnectionNew cnewItem = new VMDConnectionNew();
                cnewItem.Name = "<Analyse abgebrochen>";
                cnewItem.Description = "";
                cnewItem.Type = VMConnectionNewType.undefined;
                vm.ConnectionNew.Add(new MViewType<VMDConnectionNew>(cnewItem));
            }
        }
        
        /// <summary>
        /// Drops the dialog reference, unsubscribes the handler added in OnSetActive and empties
        /// the list. The next OnLoaded refills it.
        /// </summary>
        public override bool OnKillActive()
        {
            _dlg = null;
            ITAHMAppModelMain appModel = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModel != null)
            {
                MCommon.MInfraISClientInfoCBImpl mis = appModel.GetMInfraISClientInfoCBImpl();
                if (mis != null)
                {
                    mis.InfoCMIOB_TR64Router_Changed -= misCB_InfoCMIOB_TR64Router_Changed;
                }
            }
            vm.ConnectionNew.Clear();
            return base.PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Like the neighbouring lifecycle overrides, this forwards to the page manager's matching
        /// PageCalledOn method with this page and returns its result unchanged.
        /// </summary>
        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        /// <summary>
        /// Finish has no page-specific checks; the manager's answer decides.
        /// </summary>
        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }
        #endregion IManagPage
        #region Callbacks
        /// <summary>
        /// Only a router that IsRouterActiveAndInAAKMode accepts cancels the running OnLoaded wait.
        /// _dlg is read once into a local so the check and the Cancel call use the same instance.
        /// When no dialog is running, nothing happens.
        /// </summary>
        public void misCB_InfoCMIOB_TR64Router_Changed(object sender, MCommon.MISCBCustomEventArgs<CMIOB_TR64Router> e)
        {
            if (e != null)
            {
                // new router avaiable? then abort wait (immediate shown) and continue with activated router (autoprovisioning)
                if (TR064RouterHelper.IsRouterActiveAndInAAKMode(e.Data) == true)
                {
                    DlgTProgressImpl dlg = _dlg;
                    if (dlg != null && dlg.DlgTProgress != null)
                    {
                        dlg.DlgTProgress.Cancel(); // setCancel from bottom
                    }
                }
            }
        }
        /// <summary>
        /// Returns true as soon as any non-null router is both signalled and visible. It returns
        /// false when _mis is null or there are no routers.
        /// </summary>
        public bool IsTR64RouterAvailable()
        {
            // check, if a visible router was found
            bool avail = false;
            if (_mis != null)
            {
                CMIOB_TR64Router[] routers = _mis.GetTR64RouterObjects();
                if (routers != null && routers.Length > 0)
                {
                    foreach (CMIOB_TR64Router router in routers)
                    {
                        if (router != null && router.isSignaled && router.Visibility == Visibility.vis_Visible)
                        {
                            avail = true;
                            break;
                        }
                    }
                }
            }
            return avail;
        }
        #endregion Callbacks
        #region TR64
        /// <summary>
        /// Asks the info service to refresh router device info for all active routers. Nothing
        /// happens when _mis is null.
        /// </summary>
        private void ForceTR64RouterProvisioningUpdate()
        {
            if (_mis != null)
            {
                _mis.ForceRtrDeviceInfoDataForAllActiveRouter();
            }
        }
        #endregion TR64
    }
}
