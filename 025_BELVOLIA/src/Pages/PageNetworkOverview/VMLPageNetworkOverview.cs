/*
 * Backs a page that shows discovered network devices either as a list or as a topology view.
 * OnSetActive resets the buffers, subscribes to the show-inactive setting and may start a
 * media-center provider. It then calls UpdateList, which reads IP/MAC, adapter, router, UPnP and
 * media-center objects from the client info service. UpdateList builds VMDNetworkDevice items in a
 * private buffer, merges the extra data into them, and finally merges that buffer into whichever
 * view list is active. The OnCMD* and Update*Firmware handlers act on a device the user picked,
 * gated by the Is*Openable and Is*Updateable checks. OnKillActive releases subscriptions, timers
 * and lists, and OnCleanupPage stores the chosen view mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using DlgManagerNS;
using DlgManagerNS.Shared.Model;
using MCommon;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.Model;
using MVShared.View.Helper;
using LORRAVEX.Model;
using BELVOLIA.Shared;
using BELVOLIA.Shared.SELROLIA;
using BELVOLIA.Shared.Model;
using WizFWUpdateNS.Shared.MView;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp;
using MVShared.MView.BaseClasses;


namespace BELVOLIA.Pages.PageNetworkOverview
{
    /// <summary>
    /// Page logic for the network overview, driven through the base page lifecycle (init, set
    /// active, kill active, cleanup) and reaching its view model only through the vm property.
    /// </summary>
    public class VMLPageNetworkOverview : VMLPageBase
    {
        /// <summary>
        /// Login address handed to LoginSTSandBrowseViaSSO in OnCMDOpenMedienCenter.
        /// </summary>
        private const string _mediencenterLoginURL = "http://mediencenter.example";

        /// <summary>
        /// Set to true each time the page becomes active in OnSetActive.
        /// </summary>
        internal Boolean _allowUpdates = false;
        /// <summary>
        /// Created and started only in OnSetActive when the media-center login status is LoginOk;
        /// stopped and disposed in OnKillActive if it was created.
        /// </summary>
        private MedienCenterInformationProvider _MedienCenterProvider;
        /// <summary>
        /// Staging list that UpdateList clears and refills on every run; merge helpers write into
        /// its items, and Buffer2ViewListMerger then copies it into the active view list.
        /// </summary>
        private List<VMDNetworkDevice> _networkDevicesBuffer = new List<VMDNetworkDevice>();
        /// <summary>
        /// Base object IDs to highlight; OnNotifyPage replaces the list, every UpdateList reapplies
        /// it to the fresh buffer, and OnSetActive empties it.
        /// </summary>
        private List<Guid> _highlightIPMacGuids = new List<Guid>();
        /// <summary>
        /// Maps a homeplug MAC address string to its user description; OnSetActive does not clear
        /// it, so entries survive page switches, and each homeplug device in the buffer gets a
        /// reference to this same dictionary.
        /// </summary>
        private Dictionary<string, string> _HomeplugMacToUserInfoName = new Dictionary<string, string>();
        /// <summary>
        /// Prefix put in front of every debug output line.
        /// </summary>
        private string __DEBUG_SYMBOL = String.Empty;
        public VMLPageNetworkOverview()
        {
        }


        /// <summary>
        /// Typed access to the page's view model; in debug builds it asserts that CheckAccess
        /// succeeds, so the property is meant to be read on the page's own thread.
        /// </summary>
        public VMPageNetworkOverview vm
        {
            get
            {
                System.Diagnostics.Debug.Assert(CheckAccess());
                return (GetVM<VMPageNetworkOverview>());
            }
        }

        /// <summary>
        /// InitPage()
        /// </summary>
        public override void OnInitPage()
        {
            // DebugoutEx is conditional on EXCESSIVE_DEBUG_OUT, so the whole call, including the
            // string concatenation, is dropped from builds that do not define it.
            DebugoutEx("+++ OnInitPage() " + _PM.Description);
            base.OnInitPage();

            base.PageCalledOnInitPage(this);

            // Restores the saved list/topology choice before the page is first activated, so
            // OnSetActive already fills the list that belongs to the restored mode.
            if (vm != null)
            {
                var conf=Factory.Configuration;
                VisualStateRestore(conf.VisualStateNetworkOverview);
            }
        }


        /// <summary>
        /// SetActive()
        /// </summary>
        public override bool OnSetActive()
        {

            DebugoutEx("+++ OnSetActive() " + _PM.Description);
            
            // Both buffers start empty on each activation, so highlights from an earlier visit do
            // not carry over until OnNotifyPage supplies new ones.
            _networkDevicesBuffer.Clear();
            _highlightIPMacGuids.Clear();


            _allowUpdates = true;


            var conf = Factory.Configuration;

            if (conf != null)
            {
                // Handler stored in a local delegate; OnKillActive removes it through the method
                // group, which works because delegates that point at the same method on the same
                // target compare equal.
                Configuration.ConfigurationBoolHandler h = Configuration_ShowInactiveNetworkDevicesChanged;
                conf.ShowInactiveNetworkDevicesChanged += h;
            }

            // Applies the current setting once at activation; later changes arrive through
            // Configuration_ShowInactiveNetworkDevicesChanged.
            if (!conf.ShowInactiveNetworkDevices)
            {
                vm.ActivateFilterOnNetworkDeviceLists();
            }
            else
            {
                vm.DeActivateFilterOnNetworkDeviceLists();
            }


            
            // The provider is built only for a verified login; both of its callbacks are empty
            // delegates, so it is started here only for its own polling on the GUI dispatcher.
            if (conf.MedienCenterLoginStatus == SELROLIAServicesLoginVerificationStatus.LoginOk)
            {
                MedienCenterInformationProvider.NewWebDAVInformationHandler newMedienCenterInformationHandler = delegate(WebDAVDriveInfo info) { };
                MedienCenterInformationProvider.NewWebDAVInformationFailedHandler newMedienCenterInformationFailedHandler = delegate(SELROLIAServicesLoginVerificationStatus stat, WebDAVDriveInfo info) { };
                _MedienCenterProvider = new MedienCenterInformationProvider(newMedienCenterInformationHandler, newMedienCenterInformationFailedHandler, 10000, GetDispatcher()); // 10 Sekunden
                _MedienCenterProvider.Start();
            }

            // Passing false lets Buffer2ViewListMerger update the existing view list in place
            // instead of rebuilding it from empty.
            UpdateList(false);
            
            SelectionRestore();
            

            // On activation a scan is only requested when the service is in medium scan mode.
            TriggerServiceScan(true);

            vm.StartTopoRefreshTimer();

            // The base helper supplies the return value that tells the framework whether
            // activation succeeded.
            return (PageCalledOnSetActive(this));
        }


        /// <summary>
        /// Handles notifications sent to the page; only a List&lt;Guid&gt; payload has an effect
        /// here, and every non-null payload is still forwarded to the base class.
        /// </summary>
        public override void OnNotifyPage(object payload)
        {
            Debugout("### OnNotifyPage() " + payload);

            if (payload == null)
            {
                return;
            }

            var guidsToHighLight = payload as List<Guid>;
            if (guidsToHighLight != null)
            {
                // The new list replaces the previous highlight set rather than adding to it.
                _highlightIPMacGuids.Clear();
                _highlightIPMacGuids.AddRange(guidsToHighLight);
              

                // Forces a cleared rebuild so the highlighted devices are recreated instead of
                // being dropped by the merge, as the comment inside UpdateList explains.
                UpdateList(true);
            }
            
            base.OnNotifyPage(payload);
        }


        /// <summary>
        /// Asks the application's scan service for a new scan. With true, the scan runs only when
        /// the current mode is Medium, which is what activation uses; with false, it always runs,
        /// which is what follows a successful repeater firmware update. It does nothing when the
        /// application or its scan service is missing.
        /// </summary>
        internal void TriggerServiceScan(bool onlyTriggerForMediumScanMode)
        {
            var app = Application.Current as ITAHMAppModelMain;
            if (app == null) 
                return;

            var scan = app.GetServiceScanMode();
            if (scan == null)
            {
                return;
            }

            if (onlyTriggerForMediumScanMode)
            {
                if (scan.GetScanMode() == MVShared.Model.ScanMode.Medium)
                {
                    scan.TriggerScan();
                }
            }
            else
            {
                scan.TriggerScan();
            }
        }
        /// <summary>
        /// A null event argument or a true value removes the filter; only an explicit false turns
        /// the filter on, which hides inactive devices.
        /// </summary>
        private void Configuration_ShowInactiveNetworkDevicesChanged(object sender, ConfigurationChangedEventArgs<bool> e)
        {
            if ((e != null) && (e.Value == false))
            {
                vm.ActivateFilterOnNetworkDeviceLists();
            }
            else
            {
                vm.DeActivateFilterOnNetworkDeviceLists();
            }
        }

        /// <summary>
        /// ShowPage()
        /// </summary>
        public override void OnShowPage()
        {
            Debugout("+++ OnShowPage()");
            
            PageCalledOnShowPage(this);
        }


        /// <summary>
        /// Kill active 
        /// </summary>
        public override bool OnKillActive()
        {
            // Teardown for leaving the page: it stops the provider, the topology timer and the
            // animations, saves the selection before the view lists are cleared, and unsubscribes
            // from configuration changes.
            _networkDevicesBuffer.Clear();

            if (_MedienCenterProvider != null)
            {

                // Stop is called before Dispose so the provider's polling ends first.
                _MedienCenterProvider.Stop();
                _MedienCenterProvider.Dispose();
            }

            vm.StopTopoRefreshTimer();

            vm.StopAnimations();

            // Runs before vm.NetworkDevices is cleared below, while the selected item still
            // belongs to the list.
            SelectionSave();


            var conf = Factory.Configuration;

            if (conf != null)
            {
                // Removes the handler added in OnSetActive so that no setting change can reach a
                // page that is inactive.
                conf.ShowInactiveNetworkDevicesChanged -= Configuration_ShowInactiveNetworkDevicesChanged;
            }


            var app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                var _misCallBack = app.GetMInfraISClientInfoCBImpl();
            }




            // Both view lists are emptied, so the next OnSetActive fills them from scratch through
            // UpdateList.
            vm.NetworkDevices.Clear();
            vm.NetworkDevicesTopo.Clear();

            return (PageCalledOnKillActive(this));
        }


        /// <summary>
        /// HidePage()
        /// </summary>
         
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }



        /// <summary>
        /// CleanupPage()
        /// </summary>
        public override void OnCleanupPage()
        {
            // Persists only whether list view is active; OnInitPage reads it back through
            // VisualStateRestore.
            if (vm != null)
            {
                var conf = Factory.Configuration;
                conf.VisualStateNetworkOverview = VisualStateSave();
            }
            PageCalledOnCleanupPage(this);
        }


        /// <summary>
        /// QueryIsModified
        /// </summary>
        public override bool OnQueryIsModified()
        {
            return (PageCalledOnQueryIsModified(this));
        }


        /// <summary>
        /// QueryCancel
        /// </summary>
        public override bool OnQueryCancel()
        {
            return (PageCalledOnQueryCancel(this));
        }


        /// <summary>
        /// Cancel
        /// </summary>
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }


        

        /// <summary>
        /// Sets IsHighlighted on every buffered device whose BaseObID equals the given ID; both
        /// view modes walk the same buffer.
        /// </summary>
        private void MergeHighlighting(Guid eachIPMacToHighLight)
        {
            if (vm.IsListViewActive())
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeHighlightingToSingleNetworkDevice(eachIPMacToHighLight, each);
                }
            }
            else
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeHighlightingToSingleNetworkDevice(eachIPMacToHighLight, each);
                }
            }
        }
        

        /// <summary>
        /// Only sets the highlight flag and never clears it, so highlighting depends on UpdateList
        /// building fresh device objects on each run.
        /// </summary>
        public void MergeHighlightingToSingleNetworkDevice(Guid baseObjIdToHighLight, VMDNetworkDevice nwd)
        {
            if (nwd == null)
                return;

            if (baseObjIdToHighLight.Equals(nwd.BaseObID))
            {
                nwd.IsHighlighted = true;
            }
        }

        /// <summary>
        /// Applies one adapter object to every buffered device with the same DeviceID, along with
        /// the hotspot flag that UpdateList works out for that adapter.
        /// </summary>
        private void MergeCMIOBAdapter(CMIOB_Adapter adapter, Boolean isConnectedToHotSpot)
        {
            if (vm.IsListViewActive())
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeCMIOBAdapterToSingleNetworkDevice(adapter, each, isConnectedToHotSpot);
                }
            }
            else
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeCMIOBAdapterToSingleNetworkDevice(adapter, each, isConnectedToHotSpot);
                }
            }
        }

        public void MergeCMIOBAdapterToSingleNetworkDevice(CMIOB_Adapter adapter, VMDNetworkDevice nwd, Boolean isConnectedToHotSpot)
        {
            // String.Compare returns 0 for equal strings, and also when both are null, so devices
            // without an ID match an adapter without an ID.
            if (String.Compare(adapter.DeviceID, nwd.DeviceID) == 0)
            {
                nwd.FillFromCMIOB_Adapter(adapter);
                nwd.IsConnectedToHotSpot = isConnectedToHotSpot;
            }
        }

        public void MergeCMIOBAdapterToSingleNetworkDevice(CMIOB_Adapter adapter, MViewType<VMDNetworkDevice> nwd)
        {
            if (String.Compare(adapter.DeviceID, nwd.Value.DeviceID) == 0)
            {
                nwd.Value.FillFromCMIOB_Adapter(adapter);
            }
        }

        /// <summary>
        /// Applies one TR-64 router object to every buffered device whose MAC address equals the
        /// router's.
        /// </summary>
        private void MergeCMIOBTR64Router(CMIOB_TR64Router router)
        {
            if (vm.IsListViewActive())
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeCMIOBTR64RouterToSingleNetworkDevice(router, each);
                }
            }
            else
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    MergeCMIOBTR64RouterToSingleNetworkDevice(router, each);
                }
            }
        }


        public void MergeCMIOBTR64RouterToSingleNetworkDevice(Welvetro.MInfraIS2.Info.CMIOB_TR64Router router, MViewType<VMDNetworkDevice> nwd)
        {
            // The router MAC is compared as its ToString() text against the device's MacAddress
            // string with ordinal, case-sensitive equality, so both sides must use the same text
            // format to match; a router without a MAC matches nothing.
            if ((router.MacAddressRtr != null) && (String.Equals(router.MacAddressRtr.ToString(), nwd.Value.MacAddress)))
            {
                nwd.Value.FillFromCMIOB_TR64Router(router);
            }
        }

        public void MergeCMIOBTR64RouterToSingleNetworkDevice(Welvetro.MInfraIS2.Info.CMIOB_TR64Router router, VMDNetworkDevice nwd)
        {
            if ((router.MacAddressRtr != null) && (String.Equals(router.MacAddressRtr.ToString(), nwd.MacAddress)))
            {
                nwd.FillFromCMIOB_TR64Router(router);
            }
        }

        /// <summary>
        /// Passes the UPnP object to every buffered device; FillFromCMIOB_UPnPDevice decides for
        /// itself whether the object belongs to that device.
        /// </summary>
        private void MergeCMIOBUPnPDevice(Welvetro.MInfraIS2.Info.CMIOB_UPnPDevice cMIOB_UPnPDevice)
        {
            if (vm.IsListViewActive())
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    each.FillFromCMIOB_UPnPDevice(cMIOB_UPnPDevice);
                }
            }
            else
            {
                foreach (var each in _networkDevicesBuffer)
                {
                    each.FillFromCMIOB_UPnPDevice(cMIOB_UPnPDevice);
                }
            }
        }

        /// <summary>
        /// Runs every UPnP object known to the client info service through one device.
        /// </summary>
        private void MergeNwdWithCMIOBUPnPDevice(VMDNetworkDevice nwdToChange)
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                MCommon.MInfraISClientInfoMain cii = app.GetMInfraISClientInfoMain();
                if (cii != null)
                {

                    CMIOB_UPnPDevice[] upd = null;
                    upd = cii.GetUPnPDeviceObjects();

                    foreach (CMIOB_UPnPDevice up in upd)
                    {
                        nwdToChange.FillFromCMIOB_UPnPDevice(up);
                    }
                }
            }
        }


        /// <summary>
        /// A device counts as openable by share browsing only if it is signaled and visible and it
        /// either has at least one share or a non-empty NetBIOS name.
        /// </summary>
        public Boolean IsNetbiosOpenable(VMDNetworkDevice nwd)
        {
            Boolean ret = false;

            if (nwd == null)
                return ret;

            if (!nwd.IsSignaled
                || (nwd.VisibilityState != MVNetworkDeviceVisibility.visible))
                return false;




            if (nwd.Shares != null)
            {
                if (nwd.Shares.Length > 0)
                {
                    ret = true;
                }
            }

            if (!String.IsNullOrEmpty(nwd.NBName))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// True for a signaled, visible device that reports HTTP as available or that has a UPnP
        /// presentation URL; OnCMDOpenHTTP picks its target in the same order.
        /// </summary>
        public Boolean IsHTTPOpenable(VMDNetworkDevice nwd)
        {
            Boolean ret = false;

            if (nwd == null)
                return ret;

            if (!nwd.IsSignaled
                || (nwd.VisibilityState != MVNetworkDeviceVisibility.visible))
                return false;




            if (nwd.HttpInfo != null)
            {

                if (nwd.HttpInfo.HttpAvailable)
                    ret = true;
            }

            if (!ret)
            {
                if (!String.IsNullOrEmpty(nwd.UPnPFirstBestPrUrl))
                    ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Media opening depends only on the UPnP media-device flag, after the common signaled and
        /// visible check.
        /// </summary>
        public Boolean IsUPnPOpenable(VMDNetworkDevice nwd)
        {
            Boolean ret = false;

            if (nwd == null)
                return ret;

            if (!nwd.IsSignaled
                || (nwd.VisibilityState != MVNetworkDeviceVisibility.visible))
                return false;

            if (nwd.UPnPContainsMediaDevice)
            {
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Only homeplug devices whose IsFWUpdateable flag is set qualify, and only while they are
        /// signaled and visible.
        /// </summary>
        public Boolean IsHomeplugUpdateable(VMDNetworkDevice nwd)
        {
            Boolean ret = false;

            if (nwd == null)
                return ret;

            if (!nwd.IsSignaled
                || (nwd.VisibilityState != MVNetworkDeviceVisibility.visible))
                return false;

            if (nwd.Type == MVNetworkDeviceType.Homeplug)
            {
                if (nwd.IsFWUpdateable)
                    ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Repeater counterpart of IsHomeplugUpdateable, keyed on IsSpeedportW100Repeater instead
        /// of the device type.
        /// </summary>
        public Boolean IsSpW100RepeaterUpdateable(VMDNetworkDevice nwd)
        {
           Boolean ret = false;

            if (nwd == null)
                return ret;

            if (!nwd.IsSignaled || (nwd.VisibilityState != MVNetworkDeviceVisibility.visible))
                return false;

            if (nwd.IsSpeedportW100Repeater)
            {
                if (nwd.IsFWUpdateable)
                    ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Combines the individual checks into the IsOpenableByUserClick flag that UpdateList sets
        /// on each device. Media-center devices return true before the signaled and visibility
        /// checks, so they stay clickable even when those checks would fail; any other device needs
        /// one of the five checks to pass.
        /// </summary>
        private Boolean IsNetworkDeviceOpenable(VMDNetworkDevice nwd)
        {
            if (nwd == null)
                return (false);



            if (nwd.IsMedienCenterDevice)
            {
                return (true);
            }

            if (!nwd.IsSignaled)
                return (false);

            if (nwd.VisibilityState != MVNetworkDeviceVisibility.visible)
                return (false);

            if (IsNetbiosOpenable(nwd))
            {
                return (true);
            }

            if (IsHTTPOpenable(nwd))
            {
                return (true);
            }

            if (IsUPnPOpenable(nwd))
            {
                return (true);
            }

            if (IsHomeplugUpdateable(nwd))
            {
                return (true);
            }


            if (IsSpW100RepeaterUpdateable(nwd))
            {
                return (true);
            }

            return (false);
        }





        /// <summary>
        /// Opens the device's shares in the folder explorer dialog, but only if IsNetbiosOpenable
        /// allows it.
        /// </summary>
        internal void OnCMDOpen(VMDNetworkDevice NetworkDevice)
        {
            if (!IsNetbiosOpenable(NetworkDevice))
                return;

            String url = String.Empty;

            

            if (NetworkDevice.IsFritzBox)
            {
                if (!String.IsNullOrEmpty(NetworkDevice.DNSName))
                    url = String.Format(@"\\{0}", NetworkDevice.DNSName);
                else
                    url = String.Format(@"\\{0}", NetworkDevice.IP);
            }
            else if (!String.IsNullOrEmpty(NetworkDevice.NBName))
                url = String.Format(@"\\{0}", NetworkDevice.NBName);
            else
                url = String.Format(@"\\{0}", NetworkDevice.IP);

            // AllowNotDetectable is passed to the explorer wait logic, and the error text shown by
            // the dialog ends with the attempted path.
            ExploreFolderDlgParams p = ExploreFolderDlgParams.Params(url, Welvetro.MSystemHlp.OS.Explorer.WaitFeatures.AllowNotDetectable);
            p.DlgTitle = NLS.ORem._83489__Session_verbunden;
            p.DlgText = NLS.ORem._83530__Eine_oder_mehrere_Freigaben_konnten_nicht_erreicht_werden_Uberprufen_Sie_bitte_folgende_Freigabe_ + url.ToString();

            SystemErrorCodes result = ExploreFolderDlg.ExploreFolder(SafeOwner(), p);
        }


        /// <summary>
        /// Opens the device in the default browser. The IP is used when HttpInfo reports HTTP as
        /// available, and the UPnP URL otherwise; IsHTTPOpenable has already ensured that one of
        /// these is present.
        /// </summary>
        internal void OnCMDOpenHTTP(VMDNetworkDevice nwd)
        {
            if (!IsHTTPOpenable(nwd))
                return;

            String url = null;

            if ((nwd.HttpInfo != null)
                && nwd.HttpInfo.HttpAvailable)
            {
                url = nwd.IP;
            }
            
            if (url == null)
            {
                if (!String.IsNullOrEmpty(nwd.UPnPFirstBestPrUrl))
                {
                    url = nwd.UPnPFirstBestPrUrl;
                }
            }

            Boolean showNavigationBar = true;

            Boolean result = Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(url, showNavigationBar);
        }


        /// <summary>
        /// Sends the raw IP string to the default browser. Unlike the other open commands, it
        /// checks only for null and not for signal state or visibility.
        /// </summary>
        internal void OnCMDOpenRouter(VMDNetworkDevice nwd)
        {
            if (nwd == null)
                return;

            String url = nwd.IP;

            Boolean showNavigationBar = true;

            Boolean ret = Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(url, showNavigationBar);
        }

        /// <summary>
        /// Writes a user description and icon index for the given base object into the client info
        /// service; nothing is written when the ID is null or the service is unreachable.
        /// </summary>
        internal Boolean SetUserInfos(Guid? baseObID, CMIOBObjectType cmiobObjectType, String description, Int32 userInfoIconIndex)
        {
            Boolean ret = false;

            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                MCommon.MInfraISClientInfoMain cii = app.GetMInfraISClientInfoMain();
                if (cii != null)
                {
                    if (baseObID != null)
                    {
                        UserInfo userInfoFromIOB = new UserInfo() { Description = description, IconIndex = userInfoIconIndex };
                        cii.SetUserInfos(baseObID.Value, cmiobObjectType, userInfoFromIOB);
                    }
                }
            }
            return ret;
        }
        

        /// <summary>
        /// Shows the edit dialog modally, saves the values only when the user confirmed with OK and
        /// actually changed something, and always calls Cleanup on the dialog afterwards, whatever
        /// the result.
        /// </summary>
        internal void OnCMDChangeDescription(VMDNetworkDevice clickedNetworkDevice)
        {
            DlgEditNetworkDevice dlgEditNetworkDevice = new DlgEditNetworkDevice(SafeOwner(), clickedNetworkDevice);
            dlgEditNetworkDevice.Init();
            DlgEditNetworkDeviceResult res = dlgEditNetworkDevice.ShowDialog();
            


            if (res == DlgEditNetworkDeviceResult.OK)
            {
                if (dlgEditNetworkDevice.GetUserChangedValue())
                {
                    Boolean returnValue = SetUserInfos(clickedNetworkDevice.BaseObID, clickedNetworkDevice.CMIOBObjectType, dlgEditNetworkDevice.GetResultDescription(), dlgEditNetworkDevice.GetResultUserInfoIconIndex());
                }
            }
            ((DlgStarterBase)dlgEditNetworkDevice).Cleanup();
           
        }

        /// <summary>
        /// Opens a fixed page through the application's browser starter, which may dial a
        /// connection first; the result of the start is not passed back.
        /// </summary>
        internal Boolean OnCMDClickedOnInternetSymbolTopo()
        {
            Boolean retValue = false;

            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                var browserStartResult = app.BrowserStarterWithDialing(NLS.ORem._14266__http_www_tagesschau_de, SafeOwner());
            }
            return retValue;

        }


        /// <summary>
        /// Starts the media player with no arguments. If the player is missing or its registry
        /// section cannot be opened, it offers the optional-features dialog, and only the OK button
        /// opens it.
        /// </summary>
        internal void OnCMDOpenMedia(VMDNetworkDevice nwd)
        {
            if (!IsUPnPOpenable(nwd))
                return;

            RegistryError wmpRegError = MediaPlayerClient.StartWmp(null);

            if ((wmpRegError == RegistryError.Error_MediaPlayerNotInstalled)
                || (wmpRegError == RegistryError.Error_OpenClassesSectionOfRegistryCannotBeOpend))
            {
                MessageBoxResult res = DlgManagerNS.MessageBox.Show(SafeOwner(), NLS.ORem._189__Netzmanager, 
                                                                      NLS.ORem._83561_Windows_Media_Player_fehlt, 
                                                                      MessageBoxButton.OKCancel, 
                                                                      MessageBoxImage.Information);

                if (MessageBoxResult.OK == res)
                {
                    MediaPlayerClient.LaunchOptionalFeaturesDialogForWMP(false);
                }
            }
        }


        /// <summary>
        /// Opens the media center through single sign-on with the configured credentials. Wrong
        /// user or password ends silently, and any result other than ok or okWithoutSSO shows the
        /// general error. Timeout and web exceptions show the network error, while argument and all
        /// other exceptions show the general error; the catch blocks are ordered from specific to
        /// general, so the base Exception comes last.
        /// </summary>
        internal void OnCMDOpenMedienCenter()
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app == null)
                return;
            Configuration conf = Factory.Configuration;
            try
            {
                BrowserStartCodes retVal = app.LoginSTSandBrowseViaSSO(_mediencenterLoginURL, 
                                                                                  conf.MedienCenterUser, 
                                                                                  conf.MedienCenterPassword, 
                                                                                  NLS.ORem._83916__Wenn_der_Medien_Center_nicht_geoffnet_wird__klicken_Sie_bitte_hier, 
                                                                                  _PM.wndOwnable, false);
                
                if (BrowserStartCodes.authenticationErrorUserPassword == retVal)
                {
                    return;
                }

                if ((retVal != BrowserStartCodes.ok)
                    && (BrowserStartCodes.okWithoutSSO != retVal))
                {
                    MedienCenterLoginShowGeneralError();
                    return;
                }
                
            }
            catch (ArgumentException)
            {
                MedienCenterLoginShowGeneralError();
            }
            catch (TimeoutException)
            {
                MedienCenterLoginShowNetworkError();
            }
            catch (System.Net.WebException)
            {
                MedienCenterLoginShowNetworkError();
            }
            catch (Exception)
            {
                MedienCenterLoginShowGeneralError();
            }
        }


        private void MedienCenterLoginShowNetworkError()
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            var resultMsg = app.MessageBox(SafeOwner(), NLS.ORem._189__Netzmanager,
                                               NLS.ORem._84052__Medien_Center_kann_momentan_nicht_aufger, 
                                               MessageBoxButton.OK, 
                                               MessageBoxImage.Error);

        }

        private void MedienCenterLoginShowGeneralError()
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            var resultMsg = app.MessageBox(SafeOwner(), NLS.ORem._189__Netzmanager,
                                                        NLS.ORem._84244__Medien_Center_ist_momentan_technisc, 
                                                        MessageBoxButton.OK, 
                                                        MessageBoxImage.Error);
        }


        /// <summary>
        /// Starts the homeplug firmware wizard for the device's MAC container, but only if the
        /// client info service is reachable; no rescan follows.
        /// </summary>
        internal void UpdateHomePlugFirmware(VMDNetworkDevice nwd)
        {
            if (nwd == null) 
                return;

            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                MCommon.MInfraISClientInfoMain cii = app.GetMInfraISClientInfoMain();
                if (cii != null)
                {
                    CallWizFWUpdate.CallWizFWUpdateHomePlug(nwd.MacAddressContainer);
                }
            }
        }

        /// <summary>
        /// Same gate as the homeplug update; after the repeater wizard reports SUCCESS, an
        /// unconditional service scan is requested so that the changed device state is picked up.
        /// </summary>
        internal void UpdateSpW100RepeaterFirmware(VMDNetworkDevice nwd)
        {
            if (nwd == null)
                return;

            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                MCommon.MInfraISClientInfoMain cii = app.GetMInfraISClientInfoMain();
                if (cii != null)
                {
                    WizFWUpdateResult res = CallWizFWUpdate.CallWizFWUpdateRepeater(nwd.MacAddressContainer);

                    if (res == WizFWUpdateResult.SUCCESS)
                    {
                        TriggerServiceScan(false);
                    }
                }
            }
        }
        

        /// <summary>
        /// Rebuilds the device buffer from the client info service and merges it into the active
        /// view list, saving the selection first and restoring it afterwards. Steps run in this
        /// order: IP/MAC objects create the devices, then highlights, adapters, routers, UPnP and
        /// media-center data are merged into those devices, then the openable flags are set, and
        /// the merge into the view list happens last. Passing true empties both view lists first.
        /// </summary>
        internal void UpdateList(bool forceClearOfListBeforeUpdate)
        {
            SelectionSave();

            if (forceClearOfListBeforeUpdate)
            {
                // andernfalls cleart der MergeBufferList2ViewList() die gewünschten Geräte immer
                vm.NetworkDevices.Clear();  
                vm.NetworkDevicesTopo.Clear();
            }

            // Collection-changed events of the active view list are turned off while the buffer is
            // rebuilt.
            if (vm.IsListViewActive())
            {
                vm.NetworkDevices.DisableCollectionChangedEvents();
                _networkDevicesBuffer.Clear();
            }
            else
            {
                vm.NetworkDevicesTopo.DisableCollectionChangedEvents();
                _networkDevicesBuffer.Clear();
            }


            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app == null)
                return;

            MCommon.MInfraISClientInfoCBImpl cic = app.GetMInfraISClientInfoCBImpl();
            MCommon.MInfraISClientInfoMain cii = app.GetMInfraISClientInfoMain();
            // Without a client info service, the selection is restored and the now empty buffer is
            // left unmerged.
            if (cii == null)
            {
                SelectionRestore();
                return;
            }

            CMIOB_Adapter[] adapter = null;
            CMIOB_TR64Router[] routers = null;


            CMIOB_IPMac[] ipMacs = cii.GetIPMacObjects();
            if (ipMacs != null)
            {
                foreach (var eg in ipMacs)
                {
                    if (eg.NodeTyp == Welvetro.MInfraIS2.Info.IPMacType.homeplug)
                    {
                        fillUserInfoForHomeplug(eg);  // Wichtig für die Speicherung der Homeplug-User-Infos von CMIOB info in den IPMacs
                    }

                    // IP/MAC objects without an adapter reference list produce no device at all.
                    if (eg.Adapter_RefList.adapters == null)
                    {
                        continue;
                    }

                    Boolean removedUnspecifiedVisibilityDevice = false;
                    Boolean removedUnspecifiedVisibilityDevice2 = false;

                    // With more than one Adapter_Ref only the visible ones are kept, or only the first one if none is visible
                    if (eg.Adapter_RefList.adapters.Length > 1)
                    {
                        if (vm.IsListViewActive())
                        {
                            var ishould = true;
                                foreach (var ia in eg.Adapter_RefList.adapters)
                                {
                                    if (ia.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.visible)
                                    {
                                        ishould = false;
                                        removedUnspecifiedVisibilityDevice = true;
                                        break;
                                    }
                                }
                            removedUnspecifiedVisibilityDevice2 = ishould;
                        }
                    }
            
                    foreach (var ah in eg.Adapter_RefList.adapters)
                    {
                        // The condition is false only when visible adapters exist and this adapter
                        // is not visible, so those adapters are skipped.
                        if ((removedUnspecifiedVisibilityDevice && (ah.IPMacVisibilityOnAdapter != Welvetro.MInfraIS2.Info.Visibility.visible)) == false)
                        {
                            var staticGuided = new VMDNetworkDevice(); ;
                            staticGuided.FillFromCMIOB_IPMac(eg, ah);
                            
                            var guided = new MViewType<VMDNetworkDevice>(staticGuided);
                            if (vm.IsListViewActive())
                            {
                                _networkDevicesBuffer.Add(staticGuided);
                            }
                            else
                            {
                                _networkDevicesBuffer.Add(staticGuided);
                            }
                            if (removedUnspecifiedVisibilityDevice2)
                            {
                                if (ah.IPMacVisibilityOnAdapter != Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    break;
                                }
                            }
                        }

                    }
                }

                // Highlights are applied right after the devices are created and before any other
                // merge, so they are set on the fresh objects.
                if (_highlightIPMacGuids != null)
                {
                    if (_highlightIPMacGuids.Count > 0)
                    {
                        foreach (var eachGuid in _highlightIPMacGuids)
                        {
                            Guid guid = eachGuid;

                            MergeHighlighting(guid);
                        }
                    }
                }

                adapter = cii.GetAdapterList();
                if (adapter != null)
                {
                    foreach (var h in adapter)
                    {
                        // The hotspot flag is computed per adapter and copied to every device that
                        // shares the adapter's DeviceID.
                        Boolean isConnectedToHotSpot = IsAdapterConnectedToHotSpot(h, cii);
                        MergeCMIOBAdapter(h, isConnectedToHotSpot);
                    }
                }


                routers = cii.GetTR64RouterObjects();

                if (routers != null)
                {
                    foreach (var h in routers)
                    {
                        MergeCMIOBTR64Router(h);
                    }
                }




                {
                    CMIOB_UPnPDevice[] upd = null;
                    upd = cii.GetUPnPDeviceObjects();

                    if (upd != null)
                    {
                        foreach (var up in upd)
                        {
                            MergeCMIOBUPnPDevice(up);
                        }
                    }




                    // Media-center data is merged only for a verified login. The loop stops at the
                    // first signaled entry whose userName equals the configured user. In list
                    // view, that entry becomes an extra device; in topology view, it is copied
                    // onto every buffered device. In both cases this happens only when internet
                    // availability is exactly true, so null counts as unavailable.
                    if (Factory.Configuration.MedienCenterLoginStatus == SELROLIAServicesLoginVerificationStatus.LoginOk)
                    {
                        CMIOB_MedienCenter[] mc = cii.GetMedienCenterObjects();
                        if (mc != null)
                        {
                            foreach (var h in mc)
                            {
                                if (Factory.Configuration.MedienCenterUser.Equals(h.userName))
                                {
                                    if (h.isSignaled)
                                    {
                                        Boolean? inetAvailable = app.IsINetAvailable();

                                        if (vm.IsListViewActive())
                                        {
                                            if ((inetAvailable == true))
                                            {
                                                var item = new VMDNetworkDevice();
                                                item.InitializeInetDeviceMedienCenterForListView();
                                                item.FillMedienCenterDeviceWithInformation(h);
                                                var guided = new MViewType<VMDNetworkDevice>(item);
                                                _networkDevicesBuffer.Add(item);
                                            }
                                        }
                                        else
                                        {
                                            foreach (var each in _networkDevicesBuffer)
                                            {
                                                if ((inetAvailable == true))
                                                {
                                                    each.IsMedienCenterAvailable = true;
                                                    each.FillMedienCenterDeviceWithInformation(h);
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    {
                        // Runs after all merges, so the openable checks see the final device data.
                        foreach (var h in _networkDevicesBuffer)
                        {
                            h.IsOpenableByUserClick = IsNetworkDeviceOpenable(h);


                            if (h.Type == MVNetworkDeviceType.Homeplug)
                            {
                                // Every homeplug device shares the one page-wide dictionary, so
                                // later updates to it are visible through all of them.
                                h.MacToUserInfo = _HomeplugMacToUserInfoName;
                            }
                        }
                    }


                    if (vm.IsListViewActive())
                    {
                        // The view is refreshed only when the merger reports a change; in topology
                        // view, group positions are recalculated first so the refresh shows the
                        // new layout.
                        if (Buffer2ViewListMerger.MergeBufferList2ViewList(_networkDevicesBuffer, vm.NetworkDevices))
                        {
                            vm.NetworkDevices.View.Refresh();
                        }

                    }
                    else
                    {
                        if (Buffer2ViewListMerger.MergeBufferList2ViewList(_networkDevicesBuffer, vm.NetworkDevicesTopo))
                        {
                            vm.UpdateNetworkDevicesGroupPositions();
                            vm.NetworkDevicesTopo.View.Refresh();
                        }

                    }
                }

            }

            SelectionRestore();
            
        }

        /// <summary>
        /// Stores each homeplug IP/MAC's description under its MAC string, replacing any previous
        /// value; entries without user info, description or MAC are skipped.
        /// </summary>
        private void fillUserInfoForHomeplug(CMIOB_IPMac each)
        {
            // Doppelte Modell-Informationen in Dictionary speichern, da die MVConverter beim Anklicken der Plus-Symbole in den Topologie/Listen
            // nicht triggern, wenn der Wert im Model und im IOB denselben Wert hätten.
            if (each.UserInfo == null 
                
                || each.UserInfo.Description == null
                
                || each.MacAddress == null)
            {
                return;
            }

            if (_HomeplugMacToUserInfoName.ContainsKey(each.MacAddress.ToString()))
            {
                _HomeplugMacToUserInfoName[each.MacAddress.ToString()] = each.UserInfo.Description;
                return;
            }

            _HomeplugMacToUserInfoName.Add(each.MacAddress.ToString(), each.UserInfo.Description);
        }


        /// <summary>
        /// Records the current selection in the list collection so that SelectionRestore can find
        /// it again after the list has been rebuilt.
        /// </summary>
        private void SelectionSave()
        {
            vm.NetworkDevices.SaveSelection(vm.SelectedNetworkDevice.Value);
        }


        /// <summary>
        /// Leaves the current selection unchanged when no matching item is found.
        /// </summary>
        private void SelectionRestore()
        {
            var itemToSelect = vm.NetworkDevices.FindSelectionToRestore();
            if (itemToSelect != null)
            {
                vm.SelectedNetworkDevice.Value = itemToSelect;
            }
        }


        /// <summary>
        /// Switches the view only when the stored mode differs from the current one; a null state,
        /// as when nothing was saved, keeps the current view.
        /// </summary>
        private void VisualStateRestore(VisualStateNetworkOverview state)
        {
            if (state == null)
                return;

            if (state.IsListViewActive != vm.IsListViewActive())
            {
                if (state.IsListViewActive == false)
                {
                    vm.ChangeToTopologieView();
                }
                else
                {
                    vm.ChangeToListView();
                }
            }
        }

        /// <summary>
        /// Returns null when there is no view model, so OnCleanupPage then stores null and the next
        /// VisualStateRestore leaves the view alone.
        /// </summary>
        private VisualStateNetworkOverview VisualStateSave()
        {
            VisualStateNetworkOverview ret = null;

            if (vm != null)
            {
                ret = new VisualStateNetworkOverview();
                ret.IsListViewActive = vm.IsListViewActive();
            }
            return ret;
        }


        /// <summary>
        /// Only WLAN adapters can be on a hotspot. The method scans the signaled, connected WLAN
        /// connections whose device ID equals the adapter's and reads IsHotspot from each
        /// connection's BSSID object; when several connections match, the last one with a known
        /// BSSID decides. For example, matches whose BSSIDs have IsHotspot true and then false give
        /// false.
        /// </summary>
        private bool IsAdapterConnectedToHotSpot(CMIOB_Adapter adapter, MCommon.MInfraISClientInfoMain misMain)
        {
            Boolean ret = false;
            CMIOB_Connection[] con = misMain.GetConnectionObjects();

            if (adapter.IsWlan() == false)
                return (false);

            if (con == null)
                return (false);

            foreach (var coni in con)
            {
                if (coni.isSignaled == false)
                    continue;

                if (coni.eConnectionType == ConnectionType.ctWLan)
                {
                    if (coni.WLANConnectedState == WlanConnectionState.connected)
                    {
                        if (adapter.DeviceID == coni.WLANorRtrDeviceID)
                        {
                            CMIOB_WLanBssid bssid = misMain.GetWLanBssid4Bssid(coni.WLANBSSID_Key);

                            if (bssid == null)
                                continue;

                            ret = bssid.IsHotspot;
                        }
                    }
                }
            }

            return (ret);
        }




        /// <summary>
        /// Returns the base page's GUI dispatcher, which OnSetActive passes to the media-center
        /// provider.
        /// </summary>
        public Dispatcher GetDispatcher()
        {
            return _guiDispatcher;
        }



        /// <summary>
        /// The Conditional attribute removes every call to this method unless DEBUG_OUT is defined,
        /// so nothing is formatted or written in other builds.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine(__DEBUG_SYMBOL + str);
        }
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str, params object[] args)
        {
            OutputHelper.WriteLine(__DEBUG_SYMBOL + String.Format(str, args));
        }

        /// <summary>
        /// Same as Debugout, but tied to EXCESSIVE_DEBUG_OUT for output that is more verbose.
        /// </summary>
        [Conditional("EXCESSIVE_DEBUG_OUT")]
        private void DebugoutEx(string str)
        {
            OutputHelper.WriteLine(__DEBUG_SYMBOL + str);
        }
        [Conditional("EXCESSIVE_DEBUG_OUT")]
        private void DebugoutEx(string str, params object[] args)
        {
            OutputHelper.WriteLine(__DEBUG_SYMBOL + String.Format(str, args));
        }
    }
}
