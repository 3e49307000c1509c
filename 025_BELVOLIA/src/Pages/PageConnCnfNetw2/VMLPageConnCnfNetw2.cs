/*
 * Builds and maintains a page's two connection lists: "my connections" (wired adapters, RAS
 * phone-book entries, available WLAN profiles and one synthetic hotspot entry) and visible WLAN
 * networks. The lists come from snapshots of the network info service, then live connection state
 * is merged into their entries. Activating the page starts a RefreshTimer and subscribes to the
 * service's change callbacks, which only set RefreshNeeded. The timer's Refresh handler does the
 * rebuild on the GUI dispatcher, saving the selection before it and restoring it after. OnInitPage
 * must run first because it creates the timer and the hotspot entry, and OnKillActive undoes
 * OnSetActive's subscriptions and clears both lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.Model;
using MVShared.View.Helper;
using BELVOLIA.Pages.PageCnfConnHomeLAN;
using MCommon;
using BELVOLIA.Shared.MView;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.WLAN;
using MCommon.Container;
using MCommon.Helper;
using MCommon.LocalShare;

namespace BELVOLIA.Pages.PageConnCnfNetw2
{
    public class VMLPageConnCnfNetw2 : VMLPageBase
    {
        /// <summary>
        /// Set in OnLoaded on the first load; no other code in this class reads it.
        /// </summary>
        private bool _DoneOnceAfterOnActivated;
        /// <summary>
        /// Passed to the RefreshTimer constructor as its interval.
        /// </summary>
        private const int refreshTimerInterval = 2000;

        /// <summary>
        /// A single hotspot entry object, created once in OnInitPage and reused by each rebuild.
        /// RefreshCompleteList wraps this same object again whenever a hotspot profile and a
        /// hotspot BSSID are both present.
        /// </summary>
        private VMDConnection _hotSpotFakeEntry;
        /// <summary>
        /// Change callbacks set its RefreshNeeded flag, and its Refresh event runs the full list
        /// rebuild.
        /// </summary>
        RefreshTimer _completeListRefreshTimer;

        private VMLConnectionHelper _connhlp = new VMLConnectionHelper();
        /// <summary>
        /// Computed once when the object is built; used as the title of the category message boxes.
        /// </summary>
        private string _msgBoxTitle = NSAppRes.Str_AppCaption + " - " + VMDSupport.DeviceModel;
        private string _hotSpotFakeEntryName = WlanHelper.HotSpotFakeName;

        public VMLPageConnCnfNetw2()
        {
        }

        /// <summary>
        /// Typed access to the page's view model through GetVM. Many members dereference it without
        /// a null check, so they assume the page is bound to a VMPageConnCnfNetw2.
        /// </summary>
        public VMPageConnCnfNetw2 vm
        {
            get
            {
                return GetVM<VMPageConnCnfNetw2>();
            }
        }

        /// <summary>
        /// Order matters here: the timer and the hotspot entry are created before any activation
        /// uses them. The expander state is restored from the shared configuration only when a view
        /// model is present.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            _completeListRefreshTimer = new RefreshTimer(refreshTimerInterval);
            _completeListRefreshTimer.Refresh += new EventHandler(_completeListRefreshTimer_Refresh);
            // Must run before the first RefreshCompleteList, because
            // AddHotSpotFakeEntryToConnections and SetHotSpotFakeSignalStrength use
            // _hotSpotFakeEntry directly.
            CreateHotSpotFakeEntry();
            PageCalledOnInitPage(this);
            
            if (vm != null)
            {
                BELVOLIA.Shared.Model.Configuration c = BELVOLIA.Shared.Model.Factory.Configuration;
                VisualStateRestore(c.VisualStateConnCnfNetw2);
            }
        }
        /// <summary>
        /// Starts periodic refreshing, subscribes to the five service change events and rebuilds
        /// both lists. It then restores the selection that OnKillActive saved.
        /// </summary>
        public override bool OnSetActive()
        {
            _completeListRefreshTimer.StartRefreshTimer();
            // The application object may expose the model; if it does not, or it has no callback
            // implementation, the page runs without change notifications and relies on explicit
            // refreshes.
            ITAHMAppModelMain mdl = System.Windows.Application.Current as ITAHMAppModelMain;
            if (mdl != null)
            {
                MInfraISClientInfoCBImpl cbimpl = mdl.GetMInfraISClientInfoCBImpl();
                if (cbimpl != null)
                {
                    // Each handler only flags the timer. Bursts of callbacks therefore collapse
                    // into one rebuild in _completeListRefreshTimer_Refresh instead of one rebuild
                    // per event.
                    cbimpl.InfoCMIOB_Adapter_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adapter_Changed);
                    cbimpl.InfoCMIOB_RASEntry_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_RASEntry>>(misCB_InfoCMIOB_RASEntry_Changed);
                    cbimpl.InfoCMIOB_WLanBssid_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_WLanBssid>>(misCB_InfoCMIOB_WLanBssid_Changed);
                    cbimpl.InfoCMIOB_WLanProfile_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_WLanProfile>>(misCB_InfoCMIOB_WLanProfile_Changed);
                    cbimpl.InfoCMIOB_Connection_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_Connection>>(CBImpl_InfoCMIOB_Connection_Changed);
                }
            }

            // Recomputed on each activation, because WLAN availability can differ from the last
            // time the page was shown.
            Check_SolveWlanProblemVisibility();
            // withForce is false, so the service is not asked to re-query RAS or WLAN data; the
            // current snapshots are used.
            RefreshCompleteList(false);
            // Runs after the rebuild because the rebuild creates new list entries, and only then
            // can a saved selection be matched and reapplied.
            SelectionRestore();

            return PageCalledOnSetActive(this);
        }
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        /// <summary>
        /// Mirrors OnSetActive in reverse. It stops refreshing, saves the selection while the lists
        /// still hold entries, unsubscribes, then clears the lists.
        /// </summary>
        public override bool OnKillActive()
        {
            _completeListRefreshTimer.StopRefreshTimer();
            vm.StopAnimations();
            
            // Must run before the Clear calls below; once the lists are empty there is nothing
            // left to save.
            SelectionSave();

            ITAHMAppModelMain mdl = System.Windows.Application.Current as ITAHMAppModelMain;
            if (mdl != null)
            {
                MInfraISClientInfoCBImpl cbimpl = mdl.GetMInfraISClientInfoCBImpl();
                if (cbimpl != null)
                {
                    // Removing works with freshly created delegates because delegate equality
                    // compares the target object and the method, so the instances added in
                    // OnSetActive are matched.
                    cbimpl.InfoCMIOB_Connection_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_Connection>>(CBImpl_InfoCMIOB_Connection_Changed);
                    cbimpl.InfoCMIOB_Adapter_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adapter_Changed);
                    cbimpl.InfoCMIOB_RASEntry_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_RASEntry>>(misCB_InfoCMIOB_RASEntry_Changed);
                    cbimpl.InfoCMIOB_WLanBssid_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_WLanBssid>>(misCB_InfoCMIOB_WLanBssid_Changed);
                    cbimpl.InfoCMIOB_WLanProfile_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_WLanProfile>>(misCB_InfoCMIOB_WLanProfile_Changed);
                }
            }
            // Dropping the entries means a stale list is not shown on reactivation; OnSetActive
            // rebuilds from current service data.
            vm.Connections.Clear();
            vm.ConnectionsWLAN.Clear();
            // Turned back on because the timer callback turns it off, so selection-driven
            // scrolling is disabled only during background refreshes.
            vm.IsScrollIntoViewOnSelectionChangedEnabled.Value = true;
            return PageCalledOnKillActive(this);
        }
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }
        /// <summary>
        /// Writes the expander state into the shared configuration. The next OnInitPage reads it
        /// back through VisualStateRestore.
        /// </summary>
        public override void OnCleanupPage()
        {
            if (vm != null)
            {
                BELVOLIA.Shared.Model.Configuration c = BELVOLIA.Shared.Model.Factory.Configuration;
                c.VisualStateConnCnfNetw2 = VisualStateSave();
            }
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
        /// The flag is raised on the first call only, and the base hook runs on each load.
        /// </summary>
        public override void OnLoaded()
        {
            if (!_DoneOnceAfterOnActivated)
            {
                _DoneOnceAfterOnActivated = true;
            }
            PageCalledPostOnLoaded(this);
        }

        /// <summary>
        /// Opens the WLAN problem dialog, then re-evaluates the visibility of its button once Show
        /// returns.
        /// </summary>
        internal void CMDSolveWlanProblem()
        {
            var btn = DlgManagerNS.DlgSolveWlanProblems.Show(SafeOwner());
            Check_SolveWlanProblemVisibility();
        }

        /// <summary>
        /// PPPoE entries are edited on the home LAN configuration page. The entry's DeviceID is
        /// handed to that page object before the page is activated, so the page opens on the right
        /// device. Other entry types go through the connection helper.
        /// </summary>
        internal void CMDOpenSelectedConnCnfExc(VMDConnection selectedConnEntry)
        {
            if (selectedConnEntry.Type == VMConnectionType.VmTypePppoE)
            {
                // The page object is fetched by page number and cast directly. The null check
                // below only guards against the page manager returning no page.
                VMLPageCnfConnHomeLAN plhome = (VMLPageCnfConnHomeLAN)_PM.GetPageObj((int)PageNumsEn.CnfConnHomeLAN);
                if (null != plhome && null != selectedConnEntry)
                {
                    plhome.DeviceID = selectedConnEntry.DeviceID;
                    _PM.SetActivePage((int)PageNumsEn.CnfConnHomeLAN, true, false);
                }
            }
            else
            { 
            // After the connection-specific dialog, the WLAN problem button is re-evaluated.
            _connhlp.OpenConnCnfExc(selectedConnEntry);
            Check_SolveWlanProblemVisibility();
            }
        }

        /// <summary>
        /// Forces the service to re-query RAS and each signaled WLAN adapter before rebuilding both
        /// lists.
        /// </summary>
        internal void CMDRefreshConnectionList()
        {
            RefreshCompleteList(true);
        }

        /// <summary>
        /// Rebuilds only the WLAN list; the connections list is left as it is.
        /// </summary>
        internal void CMDRefreshWLANList()
        {
            RefreshWlanList();
        }

        internal void CMDDeleteSelectedConn(VMDConnection selectedConnEntry)
        {
            _connhlp.Delete(selectedConnEntry);
        }

        /// <summary>
        /// Delegates to the connection helper, and the helper's answer is returned as it is.
        /// </summary>
        internal bool CanDial(VMDConnection selectedConnEntry)
        {
            bool bret = true;
            bret = _connhlp.CanDial(selectedConnEntry);
            return bret;
        }

        internal void CMDConnectSelectedConn(VMDConnection selectedConnEntry)
        {
            bool ret;
            ret = _connhlp.Connect(selectedConnEntry);
        }

        internal void CMDDisconnectSelectedConn(VMDConnection selectedConnEntry)
        {
            _connhlp.Disconnect(selectedConnEntry);
        }

        internal void CMDConnectSelectedConnWLAN(VMDConnection vMDConnection)
        {
            bool ret;
            ret = _connhlp.Connect(vMDConnection);
        }

        /// <summary>
        /// Starts the WPS wizard for the selected network, using its SSID, device ID and WLAN
        /// device GUID.
        /// </summary>
        internal void CMDStartWPSConfig4SelectedWLAN(VMDConnection currentSelection)
        {
            var erg = BELVOLIA.Shared.CallWizConn.CallCnfWLANWPS(currentSelection.WLANSSID, currentSelection.DeviceID, currentSelection.WlanDevGuid);
        }

        /// <summary>
        /// Switches the network category of the selected entry after a Yes/No question. An entry
        /// without a network GUID only gets an information box. For Unknown a Yes sets Public; for
        /// Private or Public a Yes sets Private. A No or any other category changes nothing.
        /// </summary>
        internal void CMDConnectionCategory(VMDConnection selectedConnEntry)
        {
            if (null != selectedConnEntry)
            {
                MessageBoxResult res;
                // The GUID is needed for the category change call, which casts it to Guid, so an
                // entry without one cannot be changed.
                if (null == selectedConnEntry.VistaNetworkGuid)
                {
                    res = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, _msgBoxTitle, VMDLoc.Str_NetworkCategoryNotAvailable, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    LocalShareHelper_Network_Category e = LocalShareHelper_Network_Category.Unknown;
                    // A null nullable category is treated as Unknown, so entries with no category
                    // reported take the Unknown branch.
                    VMConnectionCategory crt = (null == selectedConnEntry.ConnectionCategory) ? VMConnectionCategory.Unknown : selectedConnEntry.ConnectionCategory.GetValueOrDefault();
                    VMConnectionCategory Category = crt;
                    switch (Category)
                    {
                        case VMConnectionCategory.Unknown:
                            res = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, _msgBoxTitle, VMDLoc.Str_NetwCatShow, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (res != MessageBoxResult.Yes)
                            {
                                break;
                            }
                            // Reached only when the user answered Yes to the Str_NetwCatShow
                            // question.
                            e = LocalShareHelper_Network_Category.Public;
                            LocalShareHelper.VistaNetworkChangeCategory((Guid)selectedConnEntry.VistaNetworkGuid, e);
                            return;

                        case VMConnectionCategory.Private:
                        case VMConnectionCategory.Public:
                            res = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, _msgBoxTitle, VMDLoc.Str_NetwCatHide, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (res != MessageBoxResult.Yes)
                            {
                                break;
                            }
                            // Reached only after Yes to the Str_NetwCatHide question. Both the
                            // Private and Public cases set Private.
                            e = LocalShareHelper_Network_Category.Private;
                            LocalShareHelper_ReturnValues rv1 = LocalShareHelper.VistaNetworkChangeCategory((Guid)selectedConnEntry.VistaNetworkGuid, e);
                            break;

                        // Any other category value leaves the method without a dialog.
                        default:
                            return;
                    }
                }
            }
        }


        // ################################# helper ################################# //

        private int[] GetWLANChannelsForCMIOBConnection(CMIOB_Connection connection)
        {
            // Returns null when the service, the connection or its BSSID record is missing;
            // otherwise it returns that BSSID's channel list. HandleWLanMatchingConn passes the
            // result straight to FillWLANChannels.
            MInfraISClientInfoMain minm = GetMinMain();
            if ((null == minm) || (null == connection))
            {
                return null;
            }
            // The connection's WLANBSSID_Key is the lookup key into the service's BSSID records.
            CMIOB_WLanBssid wlanBssid = minm.GetWLanBssid4Bssid(connection.WLANBSSID_Key);
            if (null == wlanBssid)
            {
                return null;
            }
            return wlanBssid.ChannelList;
        }


        /// <summary>
        /// Rebuilds both lists from scratch in a fixed order. Adapters and RAS entries come first,
        /// then BSSIDs into the WLAN list, then profiles, which remove their matching WLAN rows.
        /// After that, connection state is merged into each entry, hotspot rows are cleaned up, and
        /// channel data is dropped from entries that are not connected.
        /// </summary>
        public void RefreshCompleteList(bool withForce)
        {
            // Both lists are emptied first, so each call starts from nothing and the entries are
            // new wrapper objects each time.
            vm.Connections.Clear();
            vm.ConnectionsWLAN.Clear();

            // The shared hotspot entry survives across rebuilds, so its network-manager
            // establishment info is reset here. Only this pass's merge should set it again.
            ResetHotSpotFakeEntry();

            ListCollectionView lcv = vm.ConnectionsWLAN.View;
            int savedPos = lcv.CurrentPosition;

            // With no service available the lists stay empty after the Clear calls above.
            MInfraISClientInfoMain minm = GetMinMain();
            if (null != minm)
            {
                // A forced refresh asks the service to re-query RAS data, and below each signaled
                // WLAN adapter as well, before the snapshots are read.
                if (withForce) //Wifi-Update
                {
                    minm.ForceRasRefreshCommand("");
                }
                CMIOB_Adapter[] adptlist = minm.GetAdapterList();
                if (null != adptlist)
                {
                    foreach (CMIOB_Adapter it in adptlist)
                    {
                        if (it.isSignaled)
                        {
                            // Only non-WLAN adapters become rows. WLAN adapters are represented by
                            // their BSSIDs and profiles instead, and here they are only refreshed
                            // when forced.
                            if (!it.IsWlan())
                            {
                                // Only these three adapter states produce a row; adapters in any
                                // other state are skipped. The ad hoc state covers the ICS ad hoc
                                // case named in the comment.
                                if (it.AdapterState == AdapterStateValues.WlanDisconnected || it.AdapterState == AdapterStateValues.WlanAuthenticated ||
                                    it.AdapterState == AdapterStateValues.WlanAdHocNetworkFormed)  //ICS-ADHOC-Connections
                                {
                                    VMDConnection vmd = new VMDConnection();
                                    vmd.FillFromCMIOB_Adapter(it);
                                    vm.Connections.Add(new MViewType<VMDConnection>(vmd));
                                }
                            }
                            else
                            {
                                // The adapter's wmiGUID string identifies which WLAN adapter to
                                // re-query; an empty profile name is passed.
                                if (withForce)  //Wifi-Update
                                {
                                    minm.ForceWLanRefreshCommand(it.wmiGUID.ToString(), "");
                                }
                            }

                        }
                    }
                }

                // Visible, signaled RAS phone-book entries go into the connections list.
                // MergeSingleConnectionEx later matches them to connections by RASGuid.
                CMIOB_RASEntry[] RASEntryObjects = minm.GetRASEntryObjects();
                if (null != RASEntryObjects)
                {
                    foreach (CMIOB_RASEntry it in RASEntryObjects)
                    {
                        if (it.isSignaled)
                        {
                            if (it.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                            {
                                VMDConnection vmd = new VMDConnection();
                                vmd.FillFromCMIOB_RASEntry(it);
                                vm.Connections.Add(new MViewType<VMDConnection>(vmd));
                            }
                        }
                    }
                }
                // Records whether any visible hotspot BSSID was seen. The profile loop below adds
                // the hotspot entry only if this is true, so BSSIDs must be processed before
                // profiles.
                bool hotSpotFound = false;
                // The same array is used again at the end for GetStrongestHotSpot, so the signal
                // strength comes from this snapshot.
                CMIOB_WLanBssid[] WLanBssidObjects = minm.GetWLanBssidObjects();
                if (null != WLanBssidObjects)
                {
                    foreach (CMIOB_WLanBssid it in WLanBssidObjects)
                    {
                        if (it.isSignaled)
                        {
                            if (it.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                            {
                                    // Hotspot BSSIDs are still added to the WLAN list here; they
                                    // are removed later only if the hotspot entry ends up in the
                                    // connections list.
                                    if (it.IsHotspot)
                                    {
                                        hotSpotFound = true;
                                    }
                                    VMDConnection vmd = new VMDConnection();
                                    vmd.FillFromCMIOB_WLanBssid(it);
                                    vm.ConnectionsWLAN.Add(new MViewType<VMDConnection>(vmd));
                            }
                        }
                    }
                }

                // Profiles are handled after BSSIDs because RemoveFromConnectionWLAN needs the
                // WLAN rows to already exist in order to drop the duplicates.
                CMIOB_WLanProfile[] WLanProfileObjects = minm.GetWLanProfileObjects();
                if (null != WLanProfileObjects)
                {
                    foreach (CMIOB_WLanProfile it in WLanProfileObjects)
                    {
                        if (it.isSignaled)
                        {
                            if (it.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                            {
                                // An available non-hotspot profile becomes its own row, and the
                                // matching BSSID rows are taken out of the WLAN list so a network
                                // is not listed twice.
                                if ((it.Availability) &&
                                     (!it.IsHotspot))
                                {
                                    VMDConnection vmd = new VMDConnection();
                                    vmd.FillFromCMIOB_WLanProfile(it);
                                    vm.Connections.Add(new MViewType<VMDConnection>(vmd));
                                    RemoveFromConnectionWLAN(vmd); //remove the new profiled ends from ConnectionsWLAN
                                }
                                // Hotspot profiles never get their own row. Instead, one shared
                                // hotspot entry is added, and only when a hotspot BSSID is
                                // visible. The VMDConnection built here is used only as a key for
                                // removing matching WLAN rows.
                                if (it.IsHotspot)
                                {
                                    if (hotSpotFound)
                                    {
                                        // Adds the shared entry at most once per rebuild, even
                                        // when several hotspot profiles qualify.
                                        AddHotSpotFakeEntryToConnections();
                                        VMDConnection vmd = new VMDConnection();
                                        vmd.FillFromCMIOB_WLanProfile(it);
                                        RemoveFromConnectionWLAN(vmd); //remove the new profiled ends from ConnectionsWLAN
                                    }
                                }
                            }
                        }
                    }
                }

                // Each signaled connection is merged into each row of both lists. Connection rows
                // use the Ex form with the whole array, so hotspot and home-LAN rows can prefer a
                // connected match. WLAN rows use the plain form.
                CMIOB_Connection[] CMIOB_Connection = minm.GetConnectionObjects();
                if (null != CMIOB_Connection)
                {
                    ModelMain mdl = GetModelMain();
                    // The established-connection list from the network manager is fetched once and
                    // passed down, so each merge uses the same snapshot.
                    MConnection[] establishedConnections = mdl.GetEstablishedConnectionsFromNM();

                    foreach (CMIOB_Connection it in CMIOB_Connection)
                    {
                        if (it.isSignaled)
                        {
                            // entry is a local copy so it can be passed by ref; the foreach
                            // variable itself cannot be passed that way.
                            foreach (MViewType<VMDConnection> itt in vm.Connections)
                            {
                                MViewType<VMDConnection> entry = itt;

                                MergeSingleConnectionEx(it, ref entry, false, CMIOB_Connection, establishedConnections);
                            }
                            foreach (MViewType<VMDConnection> itt in vm.ConnectionsWLAN)
                            {
                                MViewType<VMDConnection> entry = itt;

                                MergeSingleConnection(it, ref entry, true, establishedConnections);
                            }
                        }
                    }
                }

                //Remove hot spot entries from the WLAN list if the hot spot entry is in connections
                if (IsHotSpotFakeEntryAddedToConnections())
                {
                    // Removals are collected first and done afterwards, because removing from a
                    // collection while enumerating it with foreach is not allowed.
                    List<MViewType<VMDConnection>> toDelete = new List<MViewType<VMDConnection>>();
                    foreach (MViewType<VMDConnection> hs in vm.ConnectionsWLAN)
                    {
                        if (hs.Value.IsHotSpot)
                        {
                            toDelete.Add(hs);
                        }
                    }
                    foreach (MViewType<VMDConnection> hs in toDelete)
                    {
                        vm.ConnectionsWLAN.Remove(hs);
                    }
                    // The hotspot entry shows the signal of the strongest hotspot BSSID in this
                    // snapshot; with none found its previous Rssi is kept.
                    CMIOB_WLanBssid hotSpotEntry = minm.GetStrongestHotSpot(WLanBssidObjects);
                    if (null != hotSpotEntry)
                    {
                        SetHotSpotFakeSignalStrength(hotSpotEntry.Rssi);
                    }
                }

                // Reset Channel Data when disconnected
                foreach (MViewType<VMDConnection> itt in vm.Connections)
                {
                    // Channel data is kept only while an entry is Connected. Any other state,
                    // including ErrorConnecting, drops it.
                    if (itt.Value.ConnState != VMConnectionState.Connected)
                    {
                        itt.Value.RemoveWLANChannelData();
                    }
                }
            }
        }

        /// <summary>
        /// Marks a VMD entry as established by the network manager when an established connection
        /// compares equal to the CMIOB connection. If several match, the last one's Established
        /// time wins. Any null argument leaves the entry unchanged.
        /// </summary>
        void MergeEstablishedNMConnection2VMD(MConnection[] establishedConnections, CMIOB_Connection connectedConnection, MViewType<VMDConnection> vmdConnection)
        {
            if (null == establishedConnections || null == connectedConnection || null == vmdConnection)
            {
                return;
            }
            foreach (MConnection mConn in establishedConnections)
            {
                if (!mConn.CompareToCMIOB_Connection(connectedConnection))
                {
                    continue;
                }
                vmdConnection.Value.EstablishedFromNMDate = mConn.Established;
                vmdConnection.Value.WasEstablishedFromNM = true;
            }
        }

        /// <summary>
        /// Rebuilds only the WLAN list from the current BSSID snapshot and merges connection state
        /// into it. If the service returns no BSSID array, the old rows are kept, because Clear
        /// happens only inside the non-null branch.
        /// </summary>
        public void RefreshWlanList()
        {
            MInfraISClientInfoMain minm = GetMinMain();
            if (null != minm)
            {
                CMIOB_WLanBssid[] wlanBssidList = minm.GetWLanBssidObjects();
                if (null != wlanBssidList)
                {
                    vm.ConnectionsWLAN.Clear();
                    foreach (CMIOB_WLanBssid wlanbssidobj in wlanBssidList)
                    {
                        if (wlanbssidobj.isSignaled)
                        {
                            if (wlanbssidobj.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                            {
                                // Applies the same duplicate rules as RefreshCompleteList before
                                // adding rather than after. A BSSID is skipped if a home-LAN
                                // profile row already covers it, or if it is a hotspot while the
                                // hotspot entry is in the connections list.
                                if (!IsWlanBssidAsProfileInConnectionList(wlanbssidobj) //don't list them twice, they're profiles
                                     && ((!wlanbssidobj.IsHotspot) || (!IsHotSpotFakeEntryAddedToConnections())))
                                {
                                    VMDConnection vmd = new VMDConnection();
                                    vmd.FillFromCMIOB_WLanBssid(wlanbssidobj);
                                    vm.ConnectionsWLAN.Add(new MViewType<VMDConnection>(vmd));
                                }
                            }
                        }
                    }
                }


                // The established-connection snapshot is read once and shared by every merge
                // below.
                ModelMain mdl = GetModelMain();
                MConnection[] establishedConnections = mdl.GetEstablishedConnectionsFromNM();
                CMIOB_Connection[] CMIOB_Connection = minm.GetConnectionObjects();
                if (null != CMIOB_Connection)
                {
                    foreach (CMIOB_Connection it in CMIOB_Connection)
                    {
                        if (it.isSignaled)
                        {
                            foreach (MViewType<VMDConnection> itt in vm.ConnectionsWLAN)
                            {
                                MViewType<VMDConnection> entry = itt;

                                MergeSingleConnection(it, ref entry, true, establishedConnections);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// WLAN-list form of the merge: no connection array is passed, so a row only follows the
        /// connection handed in.
        /// </summary>
        public void MergeSingleConnection(CMIOB_Connection conn, ref MViewType<VMDConnection> entry, bool wlanList, MCommon.Container.MConnection[] establishedConnections)
        {
            MergeSingleConnectionEx(conn, ref entry, wlanList, null, establishedConnections);
        }

        /// <summary>
        /// Updates one list entry from one service connection, depending on the connection type.
        /// WLAN connections drive home-LAN, hotspot and hotspot-entry rows, RAS connections drive
        /// phone-book rows matched by RASGuid, and PPPoE connections only update the category of
        /// the row with the same device ID. Entries of other types are left untouched.
        /// </summary>
        public void MergeSingleConnectionEx(CMIOB_Connection changedCMIOBConn, ref MViewType<VMDConnection> entry, bool wlanList, CMIOB_Connection[] connections, MCommon.Container.MConnection[] establishedConnections)
        {
            if (changedCMIOBConn.eConnectionType == ConnectionType.WlanDevice)
            {
                // With the full connection array, a connected match wins over the changed
                // connection. For example, if two signaled connections both match this entry, one
                // WLANCONNECTED and one DISCONNECTED, the connected one is used whichever of the
                // two is passed in, so one pass does not flip the entry back to Disconnected.
                if (entry.Value.Type == VMConnectionType.VmType11HotSpot || entry.Value.Type == VMConnectionType.WifiHomeLan) //connections tab
                {
                    //Search the wlan entry that is connected and use for both entries
                    //of the same hotspot
                    if (connections != null)
                    {
                        // Takes the first signaled connection that matches the entry and is
                        // WLANCONNECTED, and stops at it.
                        CMIOB_Connection connFoundByNameAndConnected = null;
                        foreach (CMIOB_Connection it in connections)
                        {
                            if (it.isSignaled)
                            {
                                if (entry.Value.CompareToWlanCMIOBConnection(it))
                                {
                                    if (it.WLANConnectedState == WlanConnectionState.WLANCONNECTED)
                                    {
                                        connFoundByNameAndConnected = it;
                                        break;
                                    }
                                }
                            }
                        }
                        // Fallback order: a connected match, then the changed connection if it
                        // matches, and otherwise the connected-to-disconnected reset below.
                        if (null != connFoundByNameAndConnected)
                        {
                            HandleWLanMatchingConn(connFoundByNameAndConnected, ref entry, wlanList, establishedConnections);
                        }
                        else if (entry.Value.CompareToWlanCMIOBConnection(changedCMIOBConn))
                        {
                            HandleWLanMatchingConn(changedCMIOBConn, ref entry, wlanList, establishedConnections);
                        }
                        else
                        {
                            // Only rows in the connections list are reset, and only from
                            // Connected. The category goes back to unknown with an empty GUID, and
                            // the view is refreshed so the change shows.
                            if (!wlanList && entry.Value.ConnState == VMConnectionState.Connected)
                            {
                                entry.Value.ConnState = VMConnectionState.Disconnected; 
                                entry.Value.SetConnectionCategory(NetworkCategory.NETWORK_UNKNOWN, System.Guid.Empty);
                                vm.Connections.View.Refresh();
                            }
                        }
                    }
                    else if (entry.Value.CompareToWlanCMIOBConnection(changedCMIOBConn)) 
                    {
                        HandleWLanMatchingConn(changedCMIOBConn, ref entry, wlanList, establishedConnections);
                    }
                }
                else if (entry.Value.Type == VMConnectionType.VmType11)
                {
                    //Now check if it's hotspot fake
                    bool establishedFromNM;
                    // Filled by IsHotSpotFakeConnected. It is used only when that call reports the
                    // network manager established the connection.
                    DateTime establishedFromNMDate;
                    // The hotspot entry's state does not come from the passed connection. The
                    // service's BSSID and connection snapshots are re-read on each call and
                    // searched for a connected hotspot BSSID.
                    if (IsHotSpotFakeConnected(establishedConnections, out establishedFromNM, out establishedFromNMDate))
                    {
                        entry.Value.ConnState = VMConnectionState.Connected;
                        if (establishedFromNM)
                        {
                            entry.Value.WasEstablishedFromNM = true;
                            entry.Value.EstablishedFromNMDate = establishedFromNMDate;
                        }
                    }
                    else
                    {
                        entry.Value.ConnState = VMConnectionState.Disconnected;
                    }
                    // Forces a property update so bound views pick up the state change.
                    entry.ForcePropertyUpdate();
                }
            }
            else if (changedCMIOBConn.eConnectionType == ConnectionType.RasPhoneBook)
            {
                if (entry.Value.Type == VMConnectionType.PhoneBook)
                {
                    // A phone-book row follows a RAS connection only when its RASGuid is set and
                    // equals the connection's key. The category is always copied, and the state
                    // follows RASConnected.
                    if (entry.Value.RASGuid != null && entry.Value.RASGuid == changedCMIOBConn.RASGuidEntry_Key)
                    {
                        entry.Value.SetConnectionCategory(changedCMIOBConn.Category, changedCMIOBConn.VistaNetworkGuid);
                        // Only a connected RAS entry gets the network-manager establishment info
                        // merged in.
                        if (changedCMIOBConn.RASConnected)
                        {
                            entry.Value.ConnState = VMConnectionState.Connected;
                            MergeEstablishedNMConnection2VMD(establishedConnections, changedCMIOBConn, entry);
                        }
                        else
                        {
                            entry.Value.ConnState = VMConnectionState.Disconnected;  
                        }
                        entry.ForcePropertyUpdate();
                    }
                }
            }
            else if (changedCMIOBConn.eConnectionType == ConnectionType.PPPoE)
            {
                // PPPoE rows are matched by device ID. Only the category and network GUID are
                // copied here; the connection state is not changed.
                if (entry.Value.Type == VMConnectionType.VmTypePppoE) //ConnectionsTab
                {
                    if (entry.Value.DeviceID == changedCMIOBConn.WLANorRtrDeviceID)
                    {
                        entry.Value.SetConnectionCategory(changedCMIOBConn.Category, changedCMIOBConn.VistaNetworkGuid);
                        entry.ForcePropertyUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Maps a matching WLAN connection's state onto the entry. DID_NOT_CONCENT gives
        /// ErrorConnecting, WLANCONNECTED gives Connected and loads channels, and DISCONNECTED
        /// gives Disconnected and an unknown category. Views are refreshed only when the state
        /// actually changes, and WLAN-list changes also update the WLAN button states.
        /// </summary>
        private void HandleWLanMatchingConn(CMIOB_Connection conn, ref MViewType<VMDConnection> entry, bool wlanList, MCommon.Container.MConnection[] establishedConnections)
        {
            // A separate if from the chain below. Since the state can hold only one value, at most
            // one of the three branches acts.
            if (conn.WLANConnectedState == WlanConnectionState.DID_NOT_CONCENT)
            {
                if (entry.Value.ConnState != VMConnectionState.ErrorConnecting)
                {
                    entry.Value.ConnState = VMConnectionState.ErrorConnecting;
                    if (wlanList)
                    {
                        vm.ConnectionsWLAN.View.Refresh();
                        vm.UpdateButtonWLANEnableStates();
                    }
                    else
                    {
                        vm.Connections.View.Refresh();
                    }
                }
            }
            // Channels are loaded only on the transition to Connected. An entry that is already
            // Connected keeps its existing channel data.
            if (conn.WLANConnectedState == WlanConnectionState.WLANCONNECTED)
            {
                if (entry.Value.ConnState != VMConnectionState.Connected)
                {
                    entry.Value.ConnState = VMConnectionState.Connected;
                    entry.Value.FillWLANChannels(GetWLANChannelsForCMIOBConnection(conn));
                    if (wlanList)
                    {
                        vm.ConnectionsWLAN.View.Refresh();
                        vm.UpdateButtonWLANEnableStates();
                    }
                    else
                    {
                        vm.Connections.View.Refresh();
                    }
                }
            }
            else if (conn.WLANConnectedState == WlanConnectionState.DISCONNECTED)
            {
                if (entry.Value.ConnState != VMConnectionState.Disconnected)
                {
                    entry.Value.ConnState = VMConnectionState.Disconnected;
                    entry.Value.SetConnectionCategory(NetworkCategory.NETWORK_UNKNOWN, System.Guid.Empty);
                    if (wlanList)
                    {
                        vm.ConnectionsWLAN.View.Refresh();
                        vm.UpdateButtonWLANEnableStates();
                    }
                    else
                    {
                        vm.Connections.View.Refresh();
                    }
                }
            }

            // Runs on every call for connected entries, not only on the transition. This keeps the
            // category and network GUID current and re-applies the establishment info to entries
            // rebuilt by a refresh.
            if (entry.Value.ConnState == VMConnectionState.Connected)
            {
                entry.Value.SetConnectionCategory(conn.Category, conn.VistaNetworkGuid);
                MergeEstablishedNMConnection2VMD(establishedConnections, conn, entry);
            }
        }


        /// <summary>
        /// Sets Connected when isConnected is true and Disconnected otherwise; cmiobConnection is
        /// not read.
        /// </summary>
        private void SetVmdConnectionState(CMIOB_Connection cmiobConnection, bool isConnected, VMDConnection vmdConnection)
        {
            if (isConnected)
            {
                vmdConnection.ConnState = VMConnectionState.Connected;
                return;
            }
            vmdConnection.ConnState = VMConnectionState.Disconnected;
        }

        /// <summary>
        /// Change callbacks only raise the flag. The rebuild itself runs later from the timer on
        /// the GUI dispatcher, which is the thread the bound collections are updated on.
        /// </summary>
        private void CBImpl_InfoCMIOB_Connection_Changed(object sender, MISCBCustomEventArgs<CMIOB_Connection> e)
        {
            _completeListRefreshTimer.RefreshNeeded = true;
        }

        private void misCB_InfoCMIOB_Adapter_Changed(object sender, MISCBCustomEventArgs<CMIOB_Adapter> e)
        {
            _completeListRefreshTimer.RefreshNeeded = true;
        }

        private void misCB_InfoCMIOB_RASEntry_Changed(object sender, MISCBCustomEventArgs<CMIOB_RASEntry> e)
        {
            _completeListRefreshTimer.RefreshNeeded = true;
        }

        private void misCB_InfoCMIOB_WLanBssid_Changed(object sender, MISCBCustomEventArgs<CMIOB_WLanBssid> e)
        {
            _completeListRefreshTimer.RefreshNeeded = true;
        }

        private void misCB_InfoCMIOB_WLanProfile_Changed(object sender, MISCBCustomEventArgs<CMIOB_WLanProfile> e)
        {
            _completeListRefreshTimer.RefreshNeeded = true;
        }

        /// <summary>
        /// Returns true if a home-LAN row in the connections list has the BSSID's SSID and device
        /// ID, and either the BSSID has no profile name or the names are equal. String.Compare
        /// without options is culture-sensitive and case-sensitive, so "Home" and "home" do not
        /// match.
        /// </summary>
        private bool IsWlanBssidAsProfileInConnectionList(CMIOB_WLanBssid wlanBssid)
        {
            bool found = false;
            foreach (MViewType<VMDConnection> it in vm.Connections)
            {
                if (it.Value.Type == VMConnectionType.WifiHomeLan)
                {
                    if (wlanBssid.Ssid == it.Value.WLanName)
                    {
                        if (wlanBssid.DeviceID == it.Value.DeviceID)
                        {
                            // An empty ProfileName matches any profile row with that SSID and
                            // device.
                            if (string.IsNullOrEmpty(wlanBssid.ProfileName) ||  
                                string.Compare(wlanBssid.ProfileName, it.Value.Name) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Removes WLAN rows covered by a home-LAN profile entry, and does nothing for any other
        /// entry type. For example, for a profile with Name "Home", WLanName "Net1" and DeviceID 3,
        /// a WLAN row with SSID "Net1" and device 3 is removed if it has no profile, or if its
        /// profile name is "Home". It is kept if its profile name is "Office".
        /// </summary>
        private void RemoveFromConnectionWLAN(VMDConnection connProfileEntry)
        {
            if (connProfileEntry.Type != VMConnectionType.WifiHomeLan)
            {
                return;
            }
            List<MViewType<VMDConnection>> toDelete = new List<MViewType<VMDConnection>>();
            foreach (MViewType<VMDConnection> it in vm.ConnectionsWLAN)
            {
                // A row with no profile is treated as covered by any profile for the same SSID and
                // device.
                if (it.Value.WLANSSID == connProfileEntry.WLanName && it.Value.DeviceID == connProfileEntry.DeviceID &&
                    (! it.Value.WLanProfileExists || (string.Compare(connProfileEntry.Name, it.Value.WLANProfileName) == 0)))
                {
                    toDelete.Add(it);
                }
            }
            if (toDelete.Count > 0)
            {
                foreach (MViewType<VMDConnection> del in toDelete)
                {
                    bool res = vm.ConnectionsWLAN.Remove(del);
                }
            }
        }

        /// <summary>
        /// Returns null when the application object does not expose the model interface.
        /// </summary>
        private ModelMain GetModelMain()
        {
            ModelMain modelMain = null;
            ITAHMAppModelMain mdl = System.Windows.Application.Current as ITAHMAppModelMain;
            if (mdl != null)
            {
                modelMain = mdl.GetModelMain();
            }
            return modelMain;
        }

        /// <summary>
        /// Returns null when the application object does not expose the model interface; callers
        /// then skip their work or fall back.
        /// </summary>
        private MInfraISClientInfoMain GetMinMain()
        {
            MInfraISClientInfoMain minm = null;
            ITAHMAppModelMain mdl = System.Windows.Application.Current as ITAHMAppModelMain;
            if (mdl != null)
            {
                minm = mdl.GetMInfraISClientInfoMain();
            }
            return minm;

        }

        /// <summary>
        /// Asks the service to re-query RAS data for the given profile name, and does nothing
        /// without a service.
        /// </summary>
        private void ForceRasRefreshCommand(string ProfName)
        {
            MInfraISClientInfoMain minm = GetMinMain();
            if (minm != null)
            {
                minm.ForceRasRefreshCommand(ProfName);
            }
        }

        /// <summary>
        /// Asks the service to re-query one WLAN adapter, identified by its GUID string, for the
        /// given profile. Does nothing without a service.
        /// </summary>
        private void ForceWLanRefreshCommand(string DeviceGuidString, string ProfName)
        {
            MInfraISClientInfoMain minm = GetMinMain();
            if (minm != null)
            {
                minm.ForceWLanRefreshCommand(DeviceGuidString, ProfName);
            }
        }

        /// <summary>
        /// The problem button is shown only when a WLAN adapter is present but the WLAN API check
        /// reports one of three not-available results. In every other case it is collapsed.
        /// </summary>
        private void Check_SolveWlanProblemVisibility()
        {
            bool WiFiAdapterExists = false;
            MInfraISClientInfoMain minm = GetMinMain();
            if (minm != null)
            {
                WiFiAdapterExists = minm.WlanAdapterExists();
            }
            else
            {
                // Without the service the adapter check cannot run, so an adapter is assumed and
                // the API check below still decides.
                WiFiAdapterExists = true;
            }

            System.Windows.Visibility visible = System.Windows.Visibility.Collapsed;
            if (WiFiAdapterExists)
            {
                // Queried on each call, so the button follows the current API state.
                WlanApiAvailability e = WlanApiHelper.WlanIsApiAvailable();
                switch (e)
                {
                    case WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded:
                    case WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistWlanManagerRuning:
                    case WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistWlanManagerCouldNotBeOpened:
                        {
                            visible = System.Windows.Visibility.Visible;
                            break;
                        }
                    default:
                        break;
                }
            }
            vm.CMDSolveWlanProblemVisibility.Value = visible;
        }

        /// <summary>
        /// Selects the first row of the connections list when it has any; an empty list leaves the
        /// selection unchanged.
        /// </summary>
        private void SetFirstSelection()
        {
            if (vm != null)
            {
                if (vm.Connections.Count > 0)
                {
                    vm.SelectedConnectionMyConnections.Value = vm.Connections[0];
                }
            }
        }

        /// <summary>
        /// Each list records its own selected row. FindSelectionToRestore uses this after a rebuild
        /// has replaced the row objects.
        /// </summary>
        private void SelectionSave()
        {
            bool res = vm.Connections.SaveSelection(vm.SelectedConnectionMyConnections.Value);
            vm.ConnectionsWLAN.SaveSelection(vm.SelectedConnectionWLAN.Value);
        }

        /// <summary>
        /// Each list's selection is restored only when a saved one can be found. Otherwise the
        /// current selection is left as it is.
        /// </summary>
        private void SelectionRestore()
        {
            MViewType<VMDConnection> ent = vm.Connections.FindSelectionToRestore();
            if (ent != null)
            {
                vm.SelectedConnectionMyConnections.Value = ent;
            }
            ent = null;
            ent = vm.ConnectionsWLAN.FindSelectionToRestore();
            if (ent != null)
            {
                vm.SelectedConnectionWLAN.Value = ent;
            }
        }

        /// <summary>
        /// A null state, such as a missing configuration entry, leaves the expanders as they are.
        /// Each expander is set only when its bound property exists.
        /// </summary>
        private void VisualStateRestore(VisualStateConnCnfNetw2 state)
        {
            if (state == null)
            {
                return;
            }
            if (vm.IsExpandedExp1 != null)
            {
                vm.IsExpandedExp1.Value = state.ExpanderMyConnectionsIsExpanded; //Exp1 isn't implicit in XAML-Binding
            }
            if (vm.IsExpandedExp2 != null)
            {
                vm.IsExpandedExp2.Value = state.ExpanderWLANConnectionsIsExpanded; //Exp2 isn't implicit in XAML-Binding
            }
        }
        /// <summary>
        /// Returns null without a view model. Otherwise it returns a new state object, in which an
        /// expander whose property is missing keeps its default value.
        /// </summary>
        private VisualStateConnCnfNetw2 VisualStateSave()
        {
            VisualStateConnCnfNetw2 returnVal = null;
            if (vm != null)
            {
                returnVal = new VisualStateConnCnfNetw2();
                if (vm.IsExpandedExp1 != null)
                {
                    returnVal.ExpanderMyConnectionsIsExpanded = vm.IsExpandedExp1.Value; //Exp1 isn't implicit in XAML-Binding
                }
                if (vm.IsExpandedExp2 != null)
                {
                    returnVal.ExpanderWLANConnectionsIsExpanded = vm.IsExpandedExp2.Value; //Exp2 isn't implicit in XAML-Binding
                }
            }
            return returnVal;
        }

        private VMDConnection GetHotSpotFakeEntry()
        {
            return _hotSpotFakeEntry;
        }

        /// <summary>
        /// Builds the entry only once, so repeated OnInitPage calls keep the same object and its
        /// Rssi.
        /// </summary>
        private void CreateHotSpotFakeEntry()
        {
            if (_hotSpotFakeEntry == null)
            {
                _hotSpotFakeEntry = new VMDConnection();
                _hotSpotFakeEntry.InitializeAsHotSpotFake(_hotSpotFakeEntryName);
            }
        }
        /// <summary>
        /// Called at the start of each full rebuild. It clears the network-manager flag and sets
        /// the date to the current time; the merge can then set them again.
        /// </summary>
        private void ResetHotSpotFakeEntry()
        {
            if (_hotSpotFakeEntry == null)
            {
                return;
            }
            _hotSpotFakeEntry.EstablishedFromNMDate = DateTime.Now;
            _hotSpotFakeEntry.WasEstablishedFromNM = false;
        }

        /// <summary>
        /// Wraps the shared entry in a new MViewType each time it is added, because each rebuild
        /// clears the list first.
        /// </summary>
        private void AddHotSpotFakeEntryToConnections()
        {
            if (!IsHotSpotFakeEntryAddedToConnections())
            {
                vm.Connections.Add(new MViewType<VMDConnection>(GetHotSpotFakeEntry()));
            }
        }
        /// <summary>
        /// Detects the hotspot entry by its VmType11 type, not by object identity, so any row of
        /// that type counts.
        /// </summary>
        private bool IsHotSpotFakeEntryAddedToConnections()
        {
            bool mStateOfEntry = false;
            foreach (MViewType<VMDConnection> it in vm.Connections)
            {
                // True on the first VmType11 row, and the scan stops there.
                if (it.Value.Type == VMConnectionType.VmType11) // Hot Spot fake type 
                {
                    mStateOfEntry = true;
                    break;
                }
            }
            return mStateOfEntry;
        }

        /// <summary>
        /// Reports whether a connected WLAN connection runs over a BSSID marked as a hotspot.
        /// Signaled WLAN connections are scanned in order; for each WLANCONNECTED one, its BSSID
        /// key is looked up in the BSSID list. A hotspot match ends the search with true; a
        /// non-hotspot or unknown BSSID moves on to the next connection.
        /// </summary>
        private bool IsHotSpotFakeConnected(MConnection[] establishedConnections, out bool wasEstablishedFromNM, out DateTime establishedFromNMDate)
        {
            wasEstablishedFromNM = false;
            establishedFromNMDate = new DateTime();

            bool connectSuccessful = false;
            // Without the service the result stays false and both out values stay at their
            // defaults.
            MInfraISClientInfoMain minm = GetMinMain();
            if (minm != null)
            {
                CMIOB_WLanBssid[] WLanBssidObjects = minm.GetWLanBssidObjects();
                CMIOB_Connection[] CMIOB_Connection = minm.GetConnectionObjects();
                if (CMIOB_Connection != null)
                {
                    //Search for the bssid 
                    foreach (CMIOB_Connection it in CMIOB_Connection)
                    {
                        if (it.isSignaled)
                        {
                            if (it.eConnectionType == ConnectionType.WlanDevice)
                            {
                                // Only connected WLAN connections are checked; any other
                                // connection type or state moves on to the next one.
                                if (it.WLANConnectedState == WlanConnectionState.WLANCONNECTED)
                                {
                                    //Compare Bssid with is-hot-spot-bssid-list-entry
                                    if (WLanBssidObjects != null)
                                    {
                                        foreach (CMIOB_WLanBssid wbit in WLanBssidObjects)
                                        {
                                            // Matches the connection's BSSID key against each
                                            // BSSID record using Equals.
                                            if (it.WLANBSSID_Key.Equals(wbit.Bssid))
                                            {
                                                if (wbit.IsHotspot)
                                                {
                                                    //Hot spot is connected
                                                    if (establishedConnections != null)
                                                    {
                                                        // If several established connections compare equal,
                                                        // the last one's Established time is returned.
                                                        foreach (MConnection mConn in establishedConnections)
                                                        {
                                                            if (!mConn.CompareToCMIOB_Connection(it))
                                                            {
                                                                continue;
                                                            }
                                                            wasEstablishedFromNM = true;
                                                            establishedFromNMDate = mConn.Established;
                                                        }
                                                    }
                                                    connectSuccessful = true;
                                                    break; //in wbit
                                                }
                                            }
                                        }
                                        // No hotspot BSSID matched this connection, so the outer
                                        // search goes on with the next connection.
                                        if (!connectSuccessful)
                                            continue; //in CMIOB_Connection
                                    }
                                    // Reached after a hotspot match, or when the BSSID list is
                                    // null. In the null case the first connected WLAN connection
                                    // ends the search with false.
                                    break; //in CMIOB_Connection
                                }
                            }
                        }
                    }
                }
            }
            return connectSuccessful;
        }

        /// <summary>
        /// Writes straight to the shared entry, so CreateHotSpotFakeEntry must already have run.
        /// </summary>
        private void SetHotSpotFakeSignalStrength(int rssi)
        {
            _hotSpotFakeEntry.Rssi = rssi;
        }

        /// <summary>
        /// The timer raises this handler, and the work is queued on the GUI dispatcher. If
        /// _guiDispatcher is null nothing happens, and RefreshNeeded stays set.
        /// </summary>
        void _completeListRefreshTimer_Refresh(object sender, EventArgs e)
        {
            if (_guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                           (System.Windows.Threading.DispatcherOperationCallback)delegate(object arg)
                {
                    // Save, rebuild, restore: the rebuild replaces every row object, so the
                    // selection has to be captured before it and matched again after it.
                    SelectionSave();
                    RefreshCompleteList(false);
                    SelectionRestore();
                    // Turned off so that restoring the selection after a background refresh does
                    // not scroll the list; OnKillActive turns it back on.
                    vm.IsScrollIntoViewOnSelectionChangedEnabled.Value = false;
                    // Cleared only after the rebuild, so callbacks that arrive during the queued
                    // work set the flag again.
                    _completeListRefreshTimer.RefreshNeeded = false;
                    return null;
                },
                null);
            }
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method unless DEBUG_OUT is defined. Each
        /// line is prefixed with the class's full name.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_OUT")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("<<<BELVOLIA.Pages.PageConnCnfNetw2.VMLPageConnCnfNetw2>>>: " + str);
        }
    }
}
