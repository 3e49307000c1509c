/*
 * Builds the list of network shares and printers seen on other hosts, the list of this computer's
 * own shares and the mounted drives, and runs the page's commands on them. All data comes from the
 * client info object of the application model. UpdateNetworkSharesList turns its IP/MAC objects
 * into a scratch buffer, adds mounted-drive entries, merges mount state, highlighting and saved
 * group expansion, then merges the buffer into vm.NetworkShares. Change callbacks and a refresh
 * timer flag the list and rebuild it on the GUI dispatcher. OnSetActive subscribes and
 * OnKillActive unsubscribes, while visual state travels through _visualStateCache and the
 * configuration. Blocking share and sharing-state work runs in progress-dialog workers, with
 * inputs and results passed through fields.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.Generic;

using System.Windows;
using Visibility = System.Windows.Visibility;
using MessageBoxResult = System.Windows.MessageBoxResult;

using MCommon.LocalShare;
using MCommon;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro;
using Local_Share = Welvetro.MInfraIS2.Info.Local_Share;

using DlgManagerNS;
using DlgMisc;

using BELVOLIA;
using LORRAVEX.Model;
using BELVOLIA.Shared;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;

using MVShared;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using MVShared.View.Helper;

namespace BELVOLIA.Pages.PageShares
{
    /// <summary>
    /// Page logic behind VMPageShares. Each life-cycle override ends by forwarding to the matching
    /// PageCalled... method and returns its result where one is expected.
    /// </summary>
    class VMLPageShares : VMLPageBase
    {
        #region Construction, destruction, properties

        public VMLPageShares()
        {
        }


        /// <summary>
        /// Typed view model of this page, fetched from the base class on every access; all list and
        /// state updates below go through it.
        /// </summary>
        public VMPageShares vm
        {
            get
            {
                return GetVM<VMPageShares>();
            }
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Creates the refresh timer and caches the application model and its client info object.
        /// Both caches stay null when the running application is not an ITAHMAppModelMain, and the
        /// code that uses them checks for that.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            // The handler of Refresh rebuilds the network list on the GUI thread and resets
            // RefreshNeeded afterwards.
            _completeListNetworkSharesRefreshTimer = new RefreshTimer(refreshTimerInterval);
            _completeListNetworkSharesRefreshTimer.Refresh += new EventHandler(_completeListNetworkSharesRefreshTimer_Refresh);

            // When this is null, TriggerServiceScan does nothing and the own shares are not filled
            // on activation.
            _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
            {
                _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }


            PageCalledOnInitPage(this);
        }
        /// <summary>
        /// Order matters here. The sharing state is read before the own shares are built, because
        /// AddSharesFromComputerExtended copies _isShareingActive into each entry. The network list
        /// is filled before the visual state is restored, so the restored group expansion has
        /// entries to act on.
        /// </summary>
        public override bool OnSetActive()
        {
            // Dropping highlighting from an earlier visit means a page that is simply reopened
            // shows no highlighted shares; OnNotifyPage sets them again when needed.
            _networkSharesBuffer.Clear();
            _highlightedNetworkShares.Clear();

            // Opens a progress dialog while the sharing, firewall and network-category states are
            // read, then sets the hints and link texts.
            GetSharingStatesCheckSetHintsAndText();
            _completeListNetworkSharesRefreshTimer.StartRefreshTimer();

            vm.ActivateFilterOnNetworkDeviceLists();


            BELVOLIA.Shared.Model.Configuration configuration = Factory.Configuration;
            if (configuration != null)
            {
                // Removed again in OnKillActive. Removing with a new delegate instance works
                // because delegates compare equal by target and method.
                configuration.MedienCenterLoginStatusChanged += new BELVOLIA.Shared.Model.Configuration.ConfigurationMedienCenterLoginStatusHandler(Configuration_MeineDiensteLoginStatusChanged);
                vm.UpdateMediencenterLinkVisibility(configuration.MedienCenterLoginStatus);
            }
            


            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain != null)
            {
                MInfraISClientInfoCBImpl misCB = appModelMain.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    // Both subscriptions are paired with removals in OnKillActive, so a page that
                    // is not active no longer reacts to client info changes.
                    misCB.InfoCMIOB_IPMac_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>>(misCB_InfoCMIOB_IPMac_Changed);
                    misCB.InfoCMIOB_ComputerExtended_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_ComputerExtended>>(misCB_InfoCMIOB_ComputerExtended_Changed);
                }
            }


            // The change flag is not needed here; the call fills vm.NetworkShares for this visit.
            bool networkSharesListChanged = UpdateNetworkSharesList();


            if (_lorravexAppModelMain != null)
            {
                if (_misMain != null)
                {
                    // Only the first computer-extended object is used, as everywhere else on this
                    // page that reads own shares or mapped drives.
                    CMIOB_ComputerExtended[] cmiobCEs = _misMain.GetComputerExtendedObjects();
                    if (cmiobCEs != null)
                    {
                        if (cmiobCEs.Length > 0)
                        {
                            CMIOB_ComputerExtended selectedCMIOBCE = cmiobCEs[0];
                            // AddSharesFromComputerExtended appends, so the list is cleared first
                            // to avoid duplicates.
                            vm.OwnPCShares.Clear();
                            AddSharesFromComputerExtended(selectedCMIOBCE);
                        }
                    }
                }
            }


            // A null cache means the page has not been left or refreshed since it was created, so
            // the state that OnCleanupPage stored in the configuration is used instead.
            if (_visualStateCache == null)
            {
                //we restore the last backuped state...
                VisualStateRestore(configuration.VisualStateShares);
            }
            else
            {
                //it's a "back" function because we left that page

                VisualStateRestore(_visualStateCache);
            }

            // When a printer installation finishes, the list is rebuilt so the installed and
            // default flags on printer entries are current.
            PrinterHelper.PrinterInstallFinishedEvent.GenericEvent += new GenericEventHandler<PrinterInstallFinishedEventArgs>(PrinterInstallFinishedEvent_GenericEvent);
            // Passing true asks the service to scan only when it runs in medium scan mode.
            TriggerServiceScan(true);

            return PageCalledOnSetActive(this);
        }
        /// <summary>
        /// Only a list of NotifyParamNetworkShareHighlight is handled here; any other non-null
        /// payload goes straight to the base class. The list replaces the current highlighting
        /// instead of adding to it, and it stays in effect for every later rebuild until
        /// OnSetActive clears it.
        /// </summary>
        public override void OnNotifyPage(object payload)
        {
            if (payload == null)
            {
                return;
            }

            List<NotifyParamNetworkShareHighlight> highlightedNetworkShares = payload as List<NotifyParamNetworkShareHighlight>;
            if (highlightedNetworkShares != null)
            {
                //we should show this managed shares to the user...
                vm.IsExpandedExp2.Value = true;//expand the NetworkShareList

                _highlightedNetworkShares.Clear();
                _highlightedNetworkShares.AddRange(highlightedNetworkShares);


                //we need to refresh the UI even if the underlying data does not change!
                vm.NetworkShares.Clear();//otherwise the Network-Shares won't be recalculated because the underlying data didn't change...

                // MergeHighlighting runs inside this rebuild and marks the matching shares
                // together with their categories.
                bool networkSharesListChanged = UpdateNetworkSharesList();

                BELVOLIA.Shared.Model.Configuration config = Factory.Configuration;
                if (config != null)
                {
                    // Restores the stored expander and view settings. This can collapse the
                    // network expander, so it is expanded again right after.
                    VisualStateRestore(config.VisualStateShares);
                }
                vm.IsExpandedExp2.Value = true;//keep the NetworkShareList expanded after the restore
            }

            base.OnNotifyPage(payload);//PageShares-Details-Page will react on this payload as well...

        }
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        /// <summary>
        /// Undoes the subscriptions made in OnSetActive and stops the timer, so no rebuild runs
        /// while the page is inactive.
        /// </summary>
        public override bool OnKillActive()
        {
            _networkSharesBuffer.Clear();

            // Stops the view model's running animations before the lists are emptied.
            vm.StopAnimations();
            _completeListNetworkSharesRefreshTimer.StopRefreshTimer();

            BELVOLIA.Shared.Model.Configuration configuration = Factory.Configuration;
            if (configuration != null)
            {
                configuration.MedienCenterLoginStatusChanged -= new BELVOLIA.Shared.Model.Configuration.ConfigurationMedienCenterLoginStatusHandler(Configuration_MeineDiensteLoginStatusChanged);
            }


            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain != null)
            {
                MInfraISClientInfoCBImpl misCB = appModelMain.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    misCB.InfoCMIOB_ComputerExtended_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_ComputerExtended>>(misCB_InfoCMIOB_ComputerExtended_Changed);
                    misCB.InfoCMIOB_IPMac_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>>(misCB_InfoCMIOB_IPMac_Changed);
               }
            }

            PrinterHelper.PrinterInstallFinishedEvent.GenericEvent -= new GenericEventHandler<PrinterInstallFinishedEventArgs>(PrinterInstallFinishedEvent_GenericEvent);


            // Must run before the lists are cleared. VisualStateSave reads the group categories
            // from vm.NetworkShares, so clearing first would save no group expansion at all.
            _visualStateCache = VisualStateSave();


            // Both lists are rebuilt from the client info object on the next activation.
            vm.NetworkShares.Clear();
            vm.OwnPCShares.Clear();


            return PageCalledOnKillActive(this);
        }
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }
        /// <summary>
        /// Hands the last saved visual state to the configuration, so a new instance of the page
        /// restores it in OnSetActive. The cache holds what OnKillActive, a manual refresh or a
        /// timer refresh saved last; it is null if none of them ran.
        /// </summary>
        public override void OnCleanupPage()
        {
            if (vm != null)
            {
                BELVOLIA.Shared.Model.Configuration configuration = Factory.Configuration;
                configuration.VisualStateShares = _visualStateCache;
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

        #endregion

        #region Callback-, Fragment- and TimerHandlers

        /// <summary>
        /// The refresh is queued on the GUI dispatcher instead of running on the thread that raised
        /// the event. When no dispatcher is set, the event has no effect.
        /// </summary>
        private void PrinterInstallFinishedEvent_GenericEvent(PrinterInstallFinishedEventArgs t)
        {
            if (_guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
                {
                    // This also asks the service for a scan in every scan mode, not only in medium
                    // scan mode.
                    OnCMDRefreshNetworkShares();
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Mapped drives come from the computer-extended object, so the network list is flagged for
        /// the next timer refresh. The own shares are rebuilt at once from the object carried by
        /// the event.
        /// </summary>
        private void misCB_InfoCMIOB_ComputerExtended_Changed(object sender, MISCBCustomEventArgs<CMIOB_ComputerExtended> e)
        {
            // Only the flag is set here; the timer handler does the rebuild on the GUI thread.
            _completeListNetworkSharesRefreshTimer.RefreshNeeded = true;

            if (_guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
                {
                    // The list is rebuilt with new entry objects, so the selection is kept by
                    // share name and found again afterwards. The first entry with the same name is
                    // selected; with no match, the selection is not set here.
                    MViewType<MVOwnPCShareEntry> previousSelectedShare = vm.SelectedOwnPCShare.Value; //save selected item...

                    vm.OwnPCShares.Clear();
                    AddSharesFromComputerExtended(e.Data);

                    foreach (MViewType<MVOwnPCShareEntry> ownPCShare in vm.OwnPCShares)
                    {
                        if (previousSelectedShare != null)
                        {
                            if (previousSelectedShare.Value != null)
                            {
                                if (ownPCShare.Value != null)
                                {
                                    if (String.Equals(ownPCShare.Value.Name, previousSelectedShare.Value.Name))
                                    {
                                        vm.SelectedOwnPCShare.Value = ownPCShare;//restore selected item...
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    return null;
                }), null);
            }
        }
        /// <summary>
        /// Only flags the list; the next timer refresh rebuilds it from the new IP/MAC objects.
        /// </summary>
        private void misCB_InfoCMIOB_IPMac_Changed(object sender, MISCBCustomEventArgs<CMIOB_IPMac> e)
        {
            _completeListNetworkSharesRefreshTimer.RefreshNeeded = true;
        }


        #endregion
        #region Privates

        /// <summary>
        /// Caption of the message boxes shown by the own-share commands; mount and unmount read the
        /// same resource directly.
        /// </summary>
        private string MsgBoxTitle = BELVOLIA.Properties.Resources.ProductName;

        /// <summary>
        /// Marks each buffered share whose base object ID and highlighting name both equal the
        /// request, together with its category. The name comparison is ordinal and case-sensitive.
        /// For printers the highlighting name is the NetBIOS form, as noted where SetPrinter is
        /// called. A null request, a null buffer or a null share name marks nothing.
        /// </summary>
        private void MergeHighlighting(NotifyParamNetworkShareHighlight eachShareToHighlight, List<VMDNetworkShare> networkSharesBuffer)
        {
            if (eachShareToHighlight == null || networkSharesBuffer == null)
            {
                return;
            }

            Guid cmiobIpMacId = eachShareToHighlight.BaseObjID;
            string highlightShareName = eachShareToHighlight.ShareName;

            if (highlightShareName == null)
            {
                return;
            }

            foreach (VMDNetworkShare eachShareInBuffer in networkSharesBuffer)
            {
                //due to the static precalculated filter we get some items that are used nowhere, their properties may fail
                try
                {
                    // An exception from any property of one buffered share is swallowed, so the
                    // remaining shares are still checked.
                    if (!eachShareToHighlight.BaseObjID.Equals(eachShareInBuffer.BaseObID))
                    {
                        continue;
                    }

                    if (!highlightShareName.Equals(eachShareInBuffer.ShareNameForHighlighting))
                    {
                        continue;
                    }

                    // All shares built in one adapter pass share one category, so one match marks
                    // the whole group.
                    eachShareInBuffer.IsHighlighted = true;
                    if (eachShareInBuffer.Category != null)
                    {
                        eachShareInBuffer.Category.IsHighlighted = true;
                    }
                }
                catch (Exception)
                {
                }
            } //foreach (VMDNetworkShare eachShareInBuffer in networkSharesBuffer)
        }

        /// <summary>
        /// Looks up the mapped drives of the first computer-extended object and passes them on. A
        /// null application model, client info object, array, first element or drive list leaves
        /// the shares unchanged.
        /// </summary>
        private void MergeMountedSharesInfo(IList<VMDNetworkShare> shares)
        {
            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain == null)
            {
                return;
            }

            MInfraISClientInfoMain misMain = appModelMain.GetMInfraISClientInfoMain();
            if (misMain == null)
            {
                return;
            }

            CMIOB_ComputerExtended[] cmiobCEs = misMain.GetComputerExtendedObjects();
            if (cmiobCEs == null)
            {
                return;
            }

            if (cmiobCEs.Length > 0)
            {
                CMIOB_ComputerExtended selectedCMIOBCE = cmiobCEs[0];
                if (selectedCMIOBCE == null)
                {
                    return;
                }


                if (selectedCMIOBCE.LocDriveList != null)
                {
                    this.MergeMountedSharesInfo(shares, selectedCMIOBCE.LocDriveList);
                }
            }
        }
        /// <summary>
        /// For each mapped drive, copies its mount data onto network shares whose NetBIOS, DNS or
        /// IP share path equals the drive's provider name, ignoring case. It also fills the
        /// matching mounted-drive element's DeviceName with that provider name.
        /// SetStateOfMountedShares then sets the online state of the mounted elements. An empty
        /// drive array changes nothing.
        /// </summary>
        private void MergeMountedSharesInfo(IList<VMDNetworkShare> shares, Local_Mapped_Drive_List LocDriveList)
        {
            if (LocDriveList != null)
            {

                if (LocDriveList.LocalDrives != null)
                {
                    if (LocDriveList.LocalDrives.Length > 0)
                    {
                        foreach (Local_Mapped_Drive cmiobCELocDrive in LocDriveList.LocalDrives)
                        {
                            // First pass: is there already a share in the Mounted state that
                            // matches this drive? Mounted-drive elements are left out of this
                            // test.
                            bool shareExists = false;
                            foreach (VMDNetworkShare nwShare in shares)
                            {
                                if (nwShare.IsMountedShareElement)
                                {
                                    continue;
                                }

                                if (nwShare.VisibilityState != MVNetworkDeviceVisibility.Mounted)
                                {
                                    continue;
                                }

                                if (String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteNetbiosSharePath(), true) == 0
                                    || String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteDNSSharePath(), true) == 0
                                    || String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteIPSharePath(), true) == 0)
                                {
                                    shareExists = true;
                                    break;
                                }
                            }


                            // Second pass. If a Mounted share matched, only Mounted shares take
                            // the mount data. Otherwise non-Mounted shares take it until the first
                            // one matches, which sets mountedPushDone. Example: with no Mounted
                            // match and two non-Mounted entries of the same share built for two
                            // adapters, only the first entry is marked as locally mounted.
                            bool mountedPushDone = false;
                            foreach (VMDNetworkShare nwShare in shares)
                            {
                                if (nwShare.IsMountedShareElement)
                                {
                                    // Mounted-drive elements are matched by drive ID against the
                                    // LocalMountPath set in AddInitialMountedSharesInfoElements.
                                    // DeviceName receives the provider path, which
                                    // SetStateOfMountedShares later splits to find the host.
                                    if (String.Compare(cmiobCELocDrive.DeviceID, nwShare.LocalMountPath, true) == 0)
                                    {
                                        nwShare.DeviceName = cmiobCELocDrive.Providername;
                                        nwShare.LocalMountSize = cmiobCELocDrive.Size;
                                        nwShare.LocalMountFreeSpace = cmiobCELocDrive.FreeSpace;
                                        nwShare.LocalMountVolumeSerialNumber = cmiobCELocDrive.VolumeSerialNumber;
                                    }
                                    continue;
                                }


                                if (nwShare == null)
                                {
                                    continue;
                                }


                                if (shareExists)
                                {
                                    if (nwShare.VisibilityState != MVNetworkDeviceVisibility.Mounted)
                                    {
                                        continue;
                                    }
                                }


                                if (!shareExists
                                    && nwShare.VisibilityState != MVNetworkDeviceVisibility.Mounted)
                                {
                                    if (mountedPushDone)
                                    {
                                        continue;
                                    }
                                }


                                if (String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteNetbiosSharePath(), true) == 0
                                    || String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteDNSSharePath(), true) == 0
                                    || String.Compare(cmiobCELocDrive.Providername, nwShare.GetCompleteIPSharePath(), true) == 0)
                                {
                                    nwShare.IsLocallyMounted = true;
                                    nwShare.LocalMountPath = cmiobCELocDrive.DeviceID;
                                    nwShare.LocalMountSize = cmiobCELocDrive.Size;
                                    nwShare.LocalMountFreeSpace = cmiobCELocDrive.FreeSpace;
                                    nwShare.LocalMountVolumeSerialNumber = cmiobCELocDrive.VolumeSerialNumber;

                                    if (nwShare.VisibilityState != MVNetworkDeviceVisibility.Mounted)
                                    {
                                        mountedPushDone = true;
                                    }
                                }
                            } //foreach (VMDNetworkShare nwShare in shares) >> search...
                        } //foreach (Local_Mapped_Drive cmiobCELocDrive in LocDriveList.LocalDrives)



                        // Runs once, after all drives have been merged, so every matched element
                        // already has its DeviceName.
                        SetStateOfMountedShares(shares);
                    }
                }
            }
        }
        /// <summary>
        /// Sets each mounted-drive element to Mounted or MountedButUnavailable. The decision comes
        /// from the adapters of the IP/MAC objects whose IP address, DNS name or NetBIOS name
        /// equals the host part of the element's DeviceName, ignoring case. Network share entries
        /// are not touched.
        /// </summary>
        private void SetStateOfMountedShares(IList<VMDNetworkShare> shares)
        {
            CMIOB_IPMac[] ipmacs = null;
            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain != null)
            {
                MInfraISClientInfoMain misMain = appModelMain.GetMInfraISClientInfoMain();
                if (misMain != null)
                {
                    ipmacs = misMain.GetIPMacObjects();
                }
            }


            foreach (VMDNetworkShare nwShare in shares)
            {
                if (!nwShare.IsMountedShareElement)
                {
                    continue;
                }

                // Example: a DeviceName of \\host\share gives host. A null provider leaves the
                // element's state untouched.
                string provider = GetProviderFromMountedSharePath(nwShare.DeviceName);
                if (provider != null)
                {
                    // Without IP/MAC objects the current state is kept.
                    if (ipmacs == null)
                    {
                        continue;
                    }

                    bool offline = false;
                    bool online = false;
                    // Every adapter of every matching object counts. An adapter is online only if
                    // it is visible and its initial detection has been processed; any other
                    // adapter counts as offline.
                    foreach (CMIOB_IPMac ipmac in ipmacs)
                    {
                        if (String.Compare(provider, ipmac.IPAddress, true) == 0
                            || String.Compare(provider, ipmac.DNSName, true) == 0
                            || String.Compare(provider, ipmac.NBName, true) == 0)
                        {
                            if (ipmac.Adapter_RefList != null)
                            {
                                if (ipmac.Adapter_RefList.adapters != null)
                                {
                                    foreach (Adapter_Ref adapter_Ref in ipmac.Adapter_RefList.adapters)
                                    {
                                        if (adapter_Ref.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.visible
                                            && adapter_Ref.WasInitialDetectProcessed)
                                        {
                                            online = true;
                                        }
                                        else
                                        {
                                            offline = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Unavailable only when at least one adapter was offline and none was online.
                    // Example: adapters [visible and processed, not visible] give Mounted; [not
                    // visible] alone gives MountedButUnavailable; no matching host leaves both
                    // flags false and gives Mounted.
                    if (offline)
                    {
                        if (online == false)
                        {
                            nwShare.VisibilityState = MVNetworkDeviceVisibility.MountedButUnavailable;
                            continue;
                        }
                    }

                    nwShare.VisibilityState = MVNetworkDeviceVisibility.Mounted;
                }
            }
        }
        /// <summary>
        /// Returns the first non-empty segment of a backslash-separated path, or null if there is
        /// none. The path must not be null, because Split is called on it directly. Example:
        /// \\host\share splits into host and share, so host is returned; a path made only of
        /// backslashes gives null.
        /// </summary>
        private string GetProviderFromMountedSharePath(string path)
        {
            string provider = null;
            string[] tokens = path.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens != null)
            {
                if (tokens.Length > 0)
                {
                    if (tokens[0] == null)
                    {
                        return provider;
                    }

                    provider = tokens[0];
                }
            }

            return provider;
        }

        //This is the most important method to change the network shares list content!
        public bool UpdateNetworkSharesList()
        {
            // Returns true only when Buffer2ViewListMerger reports that vm.NetworkShares changed,
            // and the view is refreshed in that case. If the application model, the client info
            // object or its IP/MAC objects are null, the view list stays as it was and false is
            // returned. The saved selection is restored on every exit path.
            bool hasChange = false;

            // The selection is saved before the rebuild so it can be found again after the merge.
            SelectionSave();
            _networkSharesBuffer.Clear();

            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain != null)
            {
                MInfraISClientInfoMain misMain = appModelMain.GetMInfraISClientInfoMain();
                if (misMain != null)
                {
                    CMIOB_IPMac[] ipmacs = misMain.GetIPMacObjects();
                    if (ipmacs == null)
                    {
                        SelectionRestore();
                        return hasChange;
                    }


                    // Set once a visible adapter of a TheHapHnrMpr node has been processed. Later
                    // IP/MAC objects of that type are then skipped, while the current one still
                    // finishes all its adapters.
                    bool isEntryCMIOB_HPManagerDoneFirstAdded = false;


                    #region foreach (CMIOB_IPMac ipmac in ipmacs)

                    foreach (CMIOB_IPMac ipmac in ipmacs)
                    {
                        if (ipmac.NodeTyp == IPMacType.TheHapHnrMpr)
                        {
                            if (isEntryCMIOB_HPManagerDoneFirstAdded == true)
                            {
                                continue; //we show the list entry (for this and all other networks) only once, because the list item will query for a CompleteHpManagerList anyway..
                            }
                        }

                        if (ipmac.Adapter_RefList.adapters == null)
                        {
                            continue;
                        }



                        // With more than one adapter, these flags choose which adapters produce
                        // entries. onlineDetected means some adapter is visible, offlineDetected
                        // means none is, and firstAdapterOnlineDetected means the first adapter is
                        // visible. With a single adapter all three stay false, and that adapter
                        // always produces entries.
                        bool offlineDetected = false;
                        bool onlineDetected = false;
                        bool firstAdapterOnlineDetected = false;
                        if (ipmac.Adapter_RefList.adapters.Length > 1)
                        {
                            bool offlineOnEveryAdapterDetected = true;
                            bool onlineOnFirstAdapterDetected = true;
                            foreach (Adapter_Ref adapter_ref in ipmac.Adapter_RefList.adapters)
                            {
                                if (adapter_ref.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    offlineOnEveryAdapterDetected = false;
                                    onlineDetected = true;
                                    break;
                                }
                                else
                                {
                                    onlineOnFirstAdapterDetected = false;
                                }
                            }

                            offlineDetected = offlineOnEveryAdapterDetected;
                            firstAdapterOnlineDetected = onlineOnFirstAdapterDetected;
                        }



                        // Traces: [visible, hidden] builds the first adapter and stops through
                        // firstAdapterOnlineDetected. [hidden, visible, visible] skips the hidden
                        // one and builds both visible ones. [hidden, hidden] builds the first and
                        // stops through offlineDetected. So an unseen host still appears once, and
                        // a seen host appears once per visible adapter, or once when its first
                        // adapter is visible.
                        foreach (Adapter_Ref eachPhysicalAdapter in ipmac.Adapter_RefList.adapters)
                        {
                            if (onlineDetected)
                            { 
                                if (eachPhysicalAdapter.IPMacVisibilityOnAdapter != Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    continue;
                                }
                            }


                            if (ipmac.NodeTyp == IPMacType.TheHapHnrMpr)
                            {
                                if (eachPhysicalAdapter.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    isEntryCMIOB_HPManagerDoneFirstAdded = true;
                                }
                            }


                            #region Category

                            // One category per adapter pass, shared by every share and printer
                            // built in that pass. It starts expanded until saved group states are
                            // applied.
                            VMDNetworkShareCategory category = new VMDNetworkShareCategory();

                            category.IsExpandedGroup = true;

                            AddAdditionalImageNameInfos(category, ipmac, misMain);

                            #endregion


                            #region foreach share (in CMIOB_NBShareList), offer Share

                            if (ipmac.NBShareList != null)
                            {
                                if (ipmac.NBShareList.SharesEx != null)
                                {

                                    foreach (NBShare nbShare in ipmac.NBShareList.SharesEx)
                                    {
                                        // Hidden printer shares are left out, here and in the
                                        // own-share list.
                                        if (LocalShareHelper.IsHiddenPrinterShare(nbShare.Name))
                                        {
                                            //(printer-)share invisible!
                                            continue;
                                        }

                                        if (nbShare.IsSeen == false)
                                        {
                                            //we may get toggling IsSeen signals of CMIOB_NBShareList...
                                            continue;
                                        }


                                        // Each share first takes the host data of the IP/MAC
                                        // object and then its own share data; the category is then
                                        // filled from each share in turn.
                                        VMDNetworkShare share = new VMDNetworkShare();
                                        share.FillFromCMIOB_IPMac(ipmac);
                                        share.SetShare(nbShare, ipmac.NBShareList.SharesHash);
                                        category.SetValuesFromNetworkShare(share);
                                        share.Category = category;
                                        _networkSharesBuffer.Add(share);
                                    }
                                }
                            }

                            #endregion
                            #region foreach printer (in CMIOB_NBPrinterList), offer Printer

                            if (ipmac.NBPrinter != null)
                            {
                                if (ipmac.NBPrinter.SharesEx != null)
                                {
                                    foreach (NBShare nbPrinter in ipmac.NBPrinter.SharesEx)
                                    {
                                        if (nbPrinter.IsSeen == false)
                                        {
                                            //we may get toggling IsSeen signals of CMIOB_NBPrinterList...
                                            continue;
                                        }


                                        VMDNetworkShare share = new VMDNetworkShare();
                                        share.FillFromCMIOB_IPMac(ipmac);

                                        //important: ShareNameForHighlighting are = Netbios (not Dns and not Ip!)...
                                        share.SetPrinter(nbPrinter, ipmac.NBPrinter.SharesHash, ipmac.ID);

                                        // Checks the local printer configuration for installed and
                                        // default state, for each printer on every rebuild.
                                        AddAdditionalPrinterInfo(share);
                                        category.SetValuesFromNetworkShare(share);
                                        share.Category = category;
                                        _networkSharesBuffer.Add(share);
                                    }
                                }
                            }

                            #endregion

                            // Stops after the first hidden adapter when no adapter is visible, or
                            // after the first adapter when that one is visible, as traced above.
                            if (offlineDetected)
                            {
                                if (eachPhysicalAdapter.IPMacVisibilityOnAdapter != Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    break;
                                }
                            }

                            if (firstAdapterOnlineDetected)
                            {
                                if (eachPhysicalAdapter.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.visible)
                                {
                                    break;
                                }
                            }
                        } //foreach (Adapter_Ref adapter_ref in ipmac.Adapter_RefList.adapters)
                    } //foreach (CMIOB_IPMac ipmac in ipmacs)

                    #endregion



                    // Mounted-drive elements are added after all network entries and only then
                    // merged. MergeMountedSharesInfo matches each drive against both kinds, so
                    // both must already be in the buffer.
                    AddInitialMountedSharesInfoElements(_networkSharesBuffer);
                    MergeMountedSharesInfo(_networkSharesBuffer);


                    #region foreach (NotifyParamNetworkShareHighlight eachShareToHighlight in _highlightedNetworkShares)

                    if (_highlightedNetworkShares != null)
                    {
                        if (_highlightedNetworkShares.Count > 0)
                        {
                            foreach (NotifyParamNetworkShareHighlight eachShareToHighlight in _highlightedNetworkShares)
                            {
                                this.MergeHighlighting(eachShareToHighlight, _networkSharesBuffer);
                            }
                        }
                    }

                    #endregion

                    #region check expansion states for groups

                    // Applies group expansion saved by the latest VisualStateSave to the new
                    // categories, which start expanded. Without a cache, every group stays
                    // expanded.
                    if (_visualStateCache != null)
                    {
                        VisualStateRestoreExpandedGroupToBufferList(_visualStateCache, _networkSharesBuffer);
                    }

                    #endregion
                    #region Merge _networkSharesBuffer into vm.NetworkShares

                    // vm.NetworkShares changes only through this merge, and its view is refreshed
                    // only when the merger reports a change.
                    if (Buffer2ViewListMerger.MergeBufferList2ViewList(_networkSharesBuffer, vm.NetworkShares))
                    {
                        vm.NetworkShares.View.Refresh();
                        hasChange = true;
                    }

                    #endregion

                } //if (misMain != null)
            } //if (appModelMain != null)

            SelectionRestore();
            return hasChange;
        }

        /// <summary>
        /// Asks the client info object for the TR-064 router and the UPnP devices tied to this
        /// IP/MAC object, and builds the category's image name container from all three.
        /// </summary>
        private void AddAdditionalImageNameInfos(VMDNetworkShareCategory nwsCategory, CMIOB_IPMac ipmac, MInfraISClientInfoMain misMain)
        {
            CMIOB_UPnPDevice[] upnpDevices;
            CMIOB_TR64Router tr64Router;
            misMain.GetAdditionalObjects4IPMac(ipmac, out tr64Router, out upnpDevices);

            VMDNetworkDeviceImageNameContainer vmdImageNameContainer = new VMDNetworkDeviceImageNameContainer();
            vmdImageNameContainer.Fill(ipmac, tr64Router, upnpDevices);

            nwsCategory.ImageNameContainer = vmdImageNameContainer;
        }
        /// <summary>
        /// Adds one entry per mapped drive of the first computer-extended object, before any
        /// network matching. All entries share vm._mountedSharesCategory, start in the Mounted
        /// state and are signaled. DeviceName is not set here; MergeMountedSharesInfo fills it from
        /// the drive's provider name.
        /// </summary>
        private void AddInitialMountedSharesInfoElements(IList<VMDNetworkShare> shares)
        {
            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain == null)
            {
                return;
            }

            MInfraISClientInfoMain misMain = appModelMain.GetMInfraISClientInfoMain();
            if (misMain == null)
            {
                return;
            }

            CMIOB_ComputerExtended[] cmiobCEs = misMain.GetComputerExtendedObjects();
            if (cmiobCEs != null && cmiobCEs.Length > 0)
            {
                CMIOB_ComputerExtended selectedCMIOBCE = cmiobCEs[0];
                if (selectedCMIOBCE != null && selectedCMIOBCE.LocDriveList != null && selectedCMIOBCE.LocDriveList.LocalDrives != null)
                {
                    foreach (  Local_Mapped_Drive cmiobCELocDrive in selectedCMIOBCE.LocDriveList.LocalDrives)
                    {
                        VMDNetworkShare nwShare = new VMDNetworkShare();
                        nwShare.IsMountedShareElement = true;
                        nwShare.LocalMountPath = cmiobCELocDrive.DeviceID;
                        nwShare.LocalMountSize = cmiobCELocDrive.Size;
                        nwShare.LocalMountFreeSpace = cmiobCELocDrive.FreeSpace;
                        nwShare.ShareDescription = cmiobCELocDrive.Description;
                        nwShare.LocalMountVolumeSerialNumber = cmiobCELocDrive.VolumeSerialNumber;
                        nwShare.VisibilityState = MVNetworkDeviceVisibility.Mounted;
                        nwShare.IsSignaled = true;
                        vm._mountedSharesCategory.SetValuesFromNetworkShare(nwShare);
                        nwShare.Category = vm._mountedSharesCategory;

                        shares.Add(nwShare);
                    }
                }
            }
        }

        /// <summary>
        /// Fills IsPrinterInstalled, PrinterName4APIs and IsPrinterDefault for printer entries;
        /// other entries return unchanged.
        /// </summary>
        public void AddAdditionalPrinterInfo(VMDNetworkShare nws)
        {
            if (nws.IsPrinter == false)
            {
                return;
            }


            string testPath = null;
            bool installed = false;
            string printerName4APIs = null;

            // Entries of type Printer are looked up as local printers by name. Other printer
            // entries are tried by their NetBIOS, DNS and IP paths, in that order, stopping at the
            // first one that is installed. PrinterName4APIs receives the name the helper reports
            // for that hit.
            if (nws.Type == MVNetworkDeviceType.Printer)
            {
                testPath = nws.PrinterName;
                installed = PrinterHelper.IsLocalPrinter(testPath, ref printerName4APIs);
            }
            else
            {
                testPath = nws.GetCompleteNetbiosPrinterPath();
                installed = PrinterHelper.IsPrinterInstalled(testPath, ref printerName4APIs);
                if (installed == false)
                {
                    testPath = nws.GetCompleteDNSPrinterPath();
                    installed = PrinterHelper.IsPrinterInstalled(testPath, ref printerName4APIs);
                }
                if (installed == false)
                {
                    testPath = nws.GetCompleteIPPrinterPath();
                    installed = PrinterHelper.IsPrinterInstalled(testPath, ref printerName4APIs);
                }
            }

            nws.IsPrinterInstalled = installed;
            if (installed)
            {
                nws.PrinterName4APIs = printerName4APIs;

                //handle as a "default printer" if machine is a "local printer" that is user-defaulted...
                string defaultPrinterName = null;
                // Default only when the system default printer can be read and equals the API
                // name, ignoring case; every other branch sets the flag to false explicitly.
                if (Welvetro.MSystemHlp.PrinterHelper.GetDefaultPrinter(ref defaultPrinterName) == Welvetro.MSystemHlp.OS.SystemErrorCodes.Success)
                {
                    if (printerName4APIs != null)
                    {
                        nws.IsPrinterDefault = string.Equals(printerName4APIs, defaultPrinterName, StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        nws.IsPrinterDefault = false;
                    }
                }
                else
                {
                    nws.IsPrinterDefault = false;
                }
            }
            else
            {
                nws.IsPrinterDefault = false;
            }
        }




        /// <summary>
        /// Opens the system map-drive dialog for the share path and returns true only on Success.
        /// After success, the client info object is asked to refresh the computer's drive list so
        /// the mount shows up. A cancel does nothing. Any other code shows a message with a cause
        /// text and the raw code, and still asks for the refresh. Null or empty input returns false
        /// without a dialog.
        /// </summary>
        public bool OnCMDMountShare(string completeSharePath)
        {
            bool success = false;


            if (!String.IsNullOrEmpty(completeSharePath))
            {
                string dialogTitle;
                const bool restoreLink = false;
                IntPtr hWndParent = IntPtr.Zero;


                // No parent window is passed, and the mapping is made with restoreLink false.
                Welvetro.MSystemHlp.OS.SystemErrorCodes result = Welvetro.MSystemHlp.OS.MapDrive.MapDriveDlg(
                    completeSharePath,
                    hWndParent,
                    restoreLink,
                    out dialogTitle);


                if (result == Welvetro.MSystemHlp.OS.SystemErrorCodes.Success)
                {
                    success = true;
                    ForceComputerExtendedDrivesListRefreshCommand();
                }
                else if (result == Welvetro.MSystemHlp.OS.SystemErrorCodes.SC_CANCELED)
                {
                }
                else
                {
                    // Maps selected codes to cause texts. EXTENDED_ERROR and any code not listed
                    // get the generic text that points to the error code, which the message also
                    // contains.
                    string cause = String.Empty;
                    switch (result)
                    {
                        case Welvetro.MSystemHlp.OS.SystemErrorCodes.INVALID_ADDRESS:
                            cause = BELVOLIA.Properties.Resources.WindowsXPMountFailure;
                            break;
                        case Welvetro.MSystemHlp.OS.SystemErrorCodes.BUSY:
                            cause = BELVOLIA.Properties.Resources.DeviceInUse;
                            break;
                        case Welvetro.MSystemHlp.OS.SystemErrorCodes.NO_NETWORK:
                            cause = BELVOLIA.Properties.Resources.Check_if_the_source_host_is_online;
                            break;
                        case Welvetro.MSystemHlp.OS.SystemErrorCodes.NOT_ENOUGH_MEMORY:
                            cause = BELVOLIA.Properties.Resources.Please_check_your_UAC_settings;
                            break;
                        case Welvetro.MSystemHlp.OS.SystemErrorCodes.EXTENDED_ERROR:
                        default:
                            cause = BELVOLIA.Properties.Resources.Please_check_the_following_error_code;
                            break;
                    }

                    string msgText = String.Format(BELVOLIA.Properties.Resources.MsgBoxTextMountFailure, cause, result);

                    MessageBoxResult messageBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, BELVOLIA.Properties.Resources.ProductName, msgText, MessageBoxButton.OK, MessageBoxImage.Error);
                    ForceComputerExtendedDrivesListRefreshCommand();
                }
            }

            return success;
        }

        /// <summary>
        /// Asks for confirmation, then disconnects the drive with forceDisconnect set. Returns true
        /// only on Success; No, cancel and errors return false. Errors are reported as in
        /// OnCMDMountShare, with NOT_CONNECTED and OPEN_FILES added to the cause table. Both
        /// success and failure ask for a drive list refresh.
        /// </summary>
        public bool OnCMDUnmountShare(string drive)
        {
            bool success = false;


            if (!String.IsNullOrEmpty(drive))
            {
                string msgBoxText = String.Format(BELVOLIA.Properties.Resources.MsgBoxTextUnMountConfirm, drive);
                MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, BELVOLIA.Properties.Resources.ProductName, msgBoxText, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgBoxResult == MessageBoxResult.Yes)
                {
                    bool restoreLink = false;
                    bool forceDisconnect = true;
                    IntPtr hWndParent = IntPtr.Zero;
                    Welvetro.MSystemHlp.OS.SystemErrorCodes result = Welvetro.MSystemHlp.OS.MapDrive.UnmapDrive(
                        drive,
                        hWndParent,
                        restoreLink,
                        forceDisconnect);

                    if (result == Welvetro.MSystemHlp.OS.SystemErrorCodes.Success)
                    {
                        success = true;
                        ForceComputerExtendedDrivesListRefreshCommand();
                    }
                    else if (result == Welvetro.MSystemHlp.OS.SystemErrorCodes.SC_CANCELED)
                    {
                    }
                    else
                    {
                        string cause = String.Empty;
                        switch (result)
                        {
                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.BUSY:
                                cause = BELVOLIA.Properties.Resources.DeviceInUse;
                                break;
                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.NO_NETWORK:
                                cause = BELVOLIA.Properties.Resources.Check_if_the_source_host_is_online;
                                break;
                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.NOT_ENOUGH_MEMORY:
                                cause = BELVOLIA.Properties.Resources.Please_check_your_UAC_settings;
                                break;
                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.NOT_CONNECTED:
                                cause = BELVOLIA.Properties.Resources.CanNotComplete;
                                break;
                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.OPEN_FILES:
                                cause = BELVOLIA.Properties.Resources.OpenFiles;
                                break;

                            case Welvetro.MSystemHlp.OS.SystemErrorCodes.EXTENDED_ERROR:
                            default:
                                cause = BELVOLIA.Properties.Resources.Please_check_the_following_error_code;
                                break;
                        }

                        string msgText = String.Format(BELVOLIA.Properties.Resources.MsgBoxTextUnMountFailure, cause, result);

                        MessageBoxResult messageBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, BELVOLIA.Properties.Resources.ProductName, msgText, MessageBoxButton.OK, MessageBoxImage.Error);
                        ForceComputerExtendedDrivesListRefreshCommand();
                    }
                }
            }

            return success;
        }




        /// <summary>
        /// Fetches the client info object from the application model on each call. Returns null
        /// when the application is not an ITAHMAppModelMain or has no such object.
        /// </summary>
        private MInfraISClientInfoMain GetMinMain()
        {
            MInfraISClientInfoMain misMain = null;
            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModelMain != null)
            {
                misMain = appModelMain.GetMInfraISClientInfoMain();
            }
            return misMain;
        }


        /// <summary>
        /// Asks the client info object to read the mapped drives again; without a client info
        /// object nothing happens.
        /// </summary>
        private void ForceComputerExtendedDrivesListRefreshCommand()
        {
            MInfraISClientInfoMain misMain = GetMinMain();
            if (misMain != null)
            {
                misMain.ForceComputerExtendedDrivesListRefreshCommand();
            }
        }




        /// <summary>
        /// The event is handed to the GUI dispatcher before the media center link visibility is
        /// updated; a null argument is ignored.
        /// </summary>
        private void Configuration_MeineDiensteLoginStatusChanged(object sender, ConfigurationChangedEventArgs<SELROLIAServicesLoginVerificationStatus> e)
        {
            if (e == null)
            {
                return;
            }

            DispatcherOperation op = this._guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            { 
                vm.UpdateMediencenterLinkVisibility(e.Value);
            }));
        }





        /// <summary>
        /// Appends one entry per local share of the given object, so callers clear vm.OwnPCShares
        /// first. Hidden printer shares are skipped. Each entry takes the cached _isShareingActive,
        /// which must have been read before. A null object or share list adds nothing.
        /// </summary>
        private void AddSharesFromComputerExtended(CMIOB_ComputerExtended computerExtended)
        {
            #region fill Shares

            if (computerExtended != null)
            {
                if (computerExtended.LocShareList != null)
                {
                    if (computerExtended.LocShareList.LocalShares != null)
                    {
                        MVOwnPCShareEntry wm;
                        foreach (Local_Share itemLocShare in computerExtended.LocShareList.LocalShares)
                        {
                            if (LocalShareHelper.IsHiddenPrinterShare(itemLocShare.Name))
                            {
                                continue;
                            }


                            wm = new MVOwnPCShareEntry();
                            wm.FillFromLocal_Share(itemLocShare);

                            wm.IsSharingActive = _isShareingActive;

                            // For printer shares, IsLocalPrinter writes the name it resolves into
                            // defaultPrinter, which is then compared with the system default,
                            // ignoring case. If the system default cannot be read, the flag is
                            // false.
                            if (wm.IsPrinter)
                            {
                                string defaultPrinter = null;
                                bool printerexists = Welvetro.MSystemHlp.PrinterHelper.IsLocalPrinter(wm.Name, ref defaultPrinter);

                                string defaultPrinterName = null;
                                if (Welvetro.MSystemHlp.PrinterHelper.GetDefaultPrinter(ref defaultPrinterName) == Welvetro.MSystemHlp.OS.SystemErrorCodes.Success)
                                {
                                    wm.IsPrinterDefault = string.Equals(defaultPrinter, defaultPrinterName, StringComparison.OrdinalIgnoreCase);
                                }
                                else
                                {
                                    wm.IsPrinterDefault = false;
                                }
                            } //if (wm.IsPrinter)

                            // Entries are wrapped in MViewType, the element type of
                            // vm.OwnPCShares.
                            vm.OwnPCShares.Add(new MViewType<MVOwnPCShareEntry>(wm));
                        } //foreach (Local_Share itemLocShare in computerExtended.LocShareList.LocalShares)
                    }
                }
            }

            #endregion
        }


        private void ForceComputerExtendedShareListRefreshCommand()
        {
            MInfraISClientInfoMain misMain = GetMinMain();
            if (misMain != null)
            {
                misMain.ForceComputerExtendedShareListRefreshCommand();
            }
        }
        /// <summary>
        /// Reads the sharing state through a progress dialog, then sets the link text, the tooltip
        /// and three visibilities. The activate/deactivate banner is hidden when a hint takes its
        /// place: on 32-bit XP with the default share disabled, or when a public connection was
        /// found. Example: a non-XP system with a public TR-064 connection shows the
        /// change-network-type hint and hides the banner.
        /// </summary>
        private void GetSharingStatesCheckSetHintsAndText()
        {
            _isShareingActive = GetSharingStates();

            Visibility bannerVisibility = Visibility.Visible;
            if (_isShareingActive)
            {
                vm.TextLinkCMDActivateDeactivateOwnSharing.Value = BELVOLIA.Properties.Resources.StopOwnShare;
                vm.ToolTipCMDActivateDeactivateOwnSharing.Value = BELVOLIA.Properties.Resources.StopOwnShareTooltip;
            }
            else
            {
                vm.TextLinkCMDActivateDeactivateOwnSharing.Value = BELVOLIA.Properties.Resources.StartOwnShare;
                vm.ToolTipCMDActivateDeactivateOwnSharing.Value = BELVOLIA.Properties.Resources.StartOwnShareTooltip;
            }

            if (Welvetro.MSystemHlp.OS.OSInfo.IsOsWinXP32())
            {
                if (!_isXPDefaultShareEnabled)
                {
                    vm.CMDHintXPDefaultShareEnableVisibility.Value = Visibility.Visible;
                    bannerVisibility = Visibility.Collapsed;
                }
                else
                {
                    vm.CMDHintXPDefaultShareEnableVisibility.Value = Visibility.Collapsed;
                }
            }
            else
            {
                vm.CMDHintXPDefaultShareEnableVisibility.Value = Visibility.Collapsed;
            }

            if (_haveMinOnePublicConnection)
            {
                vm.CMDChangeNetworkTypeVisibility.Value = Visibility.Visible;
                bannerVisibility = Visibility.Collapsed;
            }
            else
            {
                vm.CMDChangeNetworkTypeVisibility.Value = Visibility.Collapsed;
            }

            vm.CMDActivateDeactivateOwnSharingVisibility.Value = bannerVisibility;
        }
        /// <summary>
        /// Runs DlgProgressWorkerThread_GetSharingStates in a progress dialog that cannot be
        /// canceled. The worker reports only through fields, so the sharing flag is read back after
        /// RunWorkerThread returns.
        /// </summary>
        private bool GetSharingStates()
        {
            DlgTProgress dlgProgress = new DlgTProgress();
            bool setOwnerSuccessful = dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
            dlgProgress.DialogText = BELVOLIA.Properties.Resources.GettingSharingState;
            dlgProgress.CancelAllowed = false;
            DlgProgressSettings par = new DlgProgressSettings();
            dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThread_GetSharingStates));


            return _isShareingActive;
        }

        /// <summary>
        /// Runs as the DoWork handler of a BackgroundWorker, off the GUI thread, and only writes
        /// fields. Null answers from the helper count as false.
        /// </summary>
        private void DlgProgressWorkerThread_GetSharingStates(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker workerThread = (BackgroundWorker)sender;
            DlgProgressSettings args = (DlgProgressSettings)e.Argument;


            if (Welvetro.MSystemHlp.OS.OSInfo.IsOsWinXP32())
            {
                // On XP the public-connection flag is not touched.
                this._isShareingActive = LocalShareHelper.GetSharingStateXP() ?? false;

                this._isFirewallActive = LocalShareHelper.IsWindowsFirewallEnabledXP() ?? false;

                this._isXPDefaultShareEnabled = false;
                // The default-share flag is set through the out argument; it starts false before
                // the call.
                LocalShareHelper_ReturnValues returncode = LocalShareHelper.IsXPDefaultShareEnabled(out _isXPDefaultShareEnabled);
            }
            else
            {
                // On other systems, sharing and firewall are read for the private network
                // category.
                this._isShareingActive = LocalShareHelper.GetSharingStateOtherXP(LocalShareHelper_Network_Category.Private) ?? false;

                this._isFirewallActive = LocalShareHelper.IsWindowsFirewallEnabledNonXP(LocalShareHelper_Network_Category.Private) ?? false;


                if (_misMain != null)
                {
                    CMIOB_Connection[] cmiobConnections = _misMain.GetConnectionObjects();
                    if (cmiobConnections != null)
                    {
                        // The first signaled TR064 connection whose serial key equals
                        // LORRAVEXConstants.tam decides the public-network flag, and the worker then
                        // stops. If no connection matches, the flag keeps its value from the
                        // previous check.
                        foreach (CMIOB_Connection cmiobConnection in cmiobConnections)
                        {
                            if (cmiobConnection.isSignaled)
                            {
                                if (cmiobConnection.eConnectionType == ConnectionType.TR064 && cmiobConnection.RtrSerialnumber_Key == LORRAVEX.Model.LORRAVEXConstants.tam)
                                {
                                    if (cmiobConnection.Category == NetworkCategory.Public)
                                    {
                                        _haveMinOnePublicConnection = true;
                                        return;
                                    }
                                    else
                                    {
                                        _haveMinOnePublicConnection = false;
                                        return;
                                    }
                                }
                            }
                        } // foreach (CMIOB_Connection cmiobConnection in cmiobConnections)
                    } //if (cmiobConnections != null)
                } //if (_misMain != null)
            }
        }








        /// <summary>
        /// The worker cannot take the target state as an argument. It receives it in
        /// _setSharingStateShareingStateToSet, and the result is read from
        /// _setSharingStateReturnValue once the dialog has run. The dialog result itself is
        /// ignored.
        /// </summary>
        private LocalShareHelper_ReturnValues SetSharingActive(bool activate)
        {
            this._setSharingStateShareingStateToSet = activate;

            LocalShareHelper_ReturnValues returncode;

            DlgTProgress dlgProgress = new DlgTProgress();
            dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
            dlgProgress.DialogText = BELVOLIA.Properties.Resources.Setting;
            dlgProgress.CancelAllowed = false;
            DlgProgressSettings par = new DlgProgressSettings();
            bool? dialogResultToIgnore;

            dialogResultToIgnore = dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThreadSetSharingState));
            returncode = this._setSharingStateReturnValue;


            return returncode;
        }
        /// <summary>
        /// Input and output of DlgProgressWorkerThreadSetSharingState; only SetSharingActive writes
        /// the input and reads the output.
        /// </summary>
        private bool _setSharingStateShareingStateToSet;
        private LocalShareHelper_ReturnValues _setSharingStateReturnValue;
        /// <summary>
        /// Deactivation also passes turnOffFirewall as true, while activation passes false; both
        /// use the private network category. The XP and non-XP helpers receive the same target
        /// state.
        /// </summary>
        private void DlgProgressWorkerThreadSetSharingState(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker workerThread = (BackgroundWorker)sender;
            DlgProgressSettings args = (DlgProgressSettings)e.Argument;


            bool turnOffFirewall;
            LocalShareHelper_Network_Category network;
            if (this._setSharingStateShareingStateToSet)
            {
                turnOffFirewall = false;
                network = LocalShareHelper_Network_Category.Private;
            }
            else
            {
                turnOffFirewall = true;
                network = LocalShareHelper_Network_Category.Private;
            }


            if (Welvetro.MSystemHlp.OS.OSInfo.IsOsWinXP32())
            {
                this._setSharingStateReturnValue = LocalShareHelper.SetSharingActiveXP(this._setSharingStateShareingStateToSet, turnOffFirewall);
            }
            else
            {
                this._setSharingStateReturnValue = LocalShareHelper.SetSharingActiveOtherXP(this._setSharingStateShareingStateToSet, turnOffFirewall, network);
            }
        }




        /// <summary>
        /// Reads the sharing state again, pushes it into every own-share entry and refreshes the
        /// view so the changed flags are shown.
        /// </summary>
        private void UpdateSharingStateForAllEntries()
        {
            GetSharingStatesCheckSetHintsAndText();


            foreach (MViewType<MVOwnPCShareEntry> item in vm.OwnPCShares)
            {
                if (item.Value != null)
                {
                    item.Value.IsSharingActive = _isShareingActive;
                }
            }


            vm.OwnPCShares.View.Refresh();
        }


        /// <summary>
        /// Any outcome other than Aborted reads the sharing state again, so hints and entries match
        /// the state after the dialog.
        /// </summary>
        internal void OnCMDCreateNewOwnShare()
        {
            CreateOwnShareResult result = DlgCreateOwnShare.Show(SafeOwner());
            if (result != CreateOwnShareResult.Aborted)
            {
                UpdateSharingStateForAllEntries();
            }
        }
        /// <summary>
        /// Toggles the rights of a share. Read-only becomes read, write, execute and delete;
        /// read/write becomes read and execute. Each change is confirmed, runs in a progress dialog
        /// with name and rights passed through fields, and then asks for a share list refresh. Any
        /// other right changes nothing, but the sharing state is read again in every case.
        /// </summary>
        internal void OnCMDChangeRightsForSelectedOwnShare(MVOwnPCShareEntry selectedOwnPCShare)
        {
            if (selectedOwnPCShare != null)
            {
                if (selectedOwnPCShare.Right == OwnPCShareRights.R)
                {
                    string msgBoxText = String.Format(BELVOLIA.Properties.Resources.ChangeShareAccessRightsToReadWrite, selectedOwnPCShare.Name);
                    MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgBoxText, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgBoxResult == MessageBoxResult.Yes)
                    {
                        DlgTProgress dlgProgress = new DlgTProgress();
                        dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
                        dlgProgress.DialogText = BELVOLIA.Properties.Resources.Changing_ACL;// "Changing PC-share's ACL... please wait";
                        dlgProgress.CancelAllowed = false;
                        DlgProgressSettings par = new DlgProgressSettings();
                        _modifyShareRightName = selectedOwnPCShare.Name;
                        _modifyShareRightRight = AccessControlEntryPermissions.FilePermission_READ | AccessControlEntryPermissions.FilePermission_WRITE | AccessControlEntryPermissions.FilePermission_EXECUTE | AccessControlEntryPermissions.FilePermission_DELETE;
                        bool? dialogResultToIgnore = dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThreadModifyShareRight));

                        ForceComputerExtendedShareListRefreshCommand();
                    }
                }
                else if (selectedOwnPCShare.Right == OwnPCShareRights.RW)
                {
                    string msgBoxText = String.Format(BELVOLIA.Properties.Resources.ChangeShareAccessRightsToRead, selectedOwnPCShare.Name);
                    MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgBoxText, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgBoxResult == MessageBoxResult.Yes)
                    {
                        DlgTProgress dlgProgress = new DlgTProgress();
                        dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
                        dlgProgress.DialogText = BELVOLIA.Properties.Resources.Changing_ACL; // "Changing PC-share's ACL... please wait";
                        dlgProgress.CancelAllowed = false;
                        DlgProgressSettings par = new DlgProgressSettings();
                        _modifyShareRightName = selectedOwnPCShare.Name;
                        _modifyShareRightRight = AccessControlEntryPermissions.FilePermission_READ | AccessControlEntryPermissions.FilePermission_EXECUTE;
                        bool? dialogResultToIgnore = dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThreadModifyShareRight));

                        ForceComputerExtendedShareListRefreshCommand();
                    }
                }
                UpdateSharingStateForAllEntries();
            }
        }
        /// <summary>
        /// Inputs of DlgProgressWorkerThreadModifyShareRight, written just before the dialog
        /// starts.
        /// </summary>
        private string _modifyShareRightName;
        private AccessControlEntryPermissions _modifyShareRightRight;
        private void DlgProgressWorkerThreadModifyShareRight(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker workerThread = (BackgroundWorker)sender;
            DlgProgressSettings args = (DlgProgressSettings)e.Argument;


            LocalShareHelper_ReturnValues result = LocalShareHelper.ModifyRights_DISK_DRIVEShare(
                this._modifyShareRightName,
                this._modifyShareRightRight);
        }

        /// <summary>
        /// Deletes a disk share or a printer share after confirmation, through a progress dialog
        /// whose worker writes _deleteShareOrPrinterReturnValue. The share list refresh is
        /// requested before any error message. SC_CANCELED shows no message; other failures show
        /// the helper's verbose text. Other share types do nothing.
        /// </summary>
        internal void CMDDeleteSelectedOwnShare(MVOwnPCShareEntry selectedOwnPCShare)
        {
            if (selectedOwnPCShare != null)
            {
                // Starts as SYSTEM_ERROR and is replaced by the worker's result before it is
                // checked.
                LocalShareHelper_ReturnValues returncode = LocalShareHelper_ReturnValues.SYSTEM_ERROR;
                MessageBoxResult msgBoxResult = MessageBoxResult.None;
                string msgText;
                switch (selectedOwnPCShare.Type)
                {
                    case OwnPCShareType.Disk:
                        msgText = String.Format(BELVOLIA.Properties.Resources.DeleteShareConfirm, selectedOwnPCShare.Name);
                        msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgText, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (msgBoxResult == MessageBoxResult.Yes)
                        {
                            DlgTProgress dlgProgress = new DlgTProgress();
                            dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
                            dlgProgress.DialogText = BELVOLIA.Properties.Resources.Deleting_share;
                            dlgProgress.CancelAllowed = false;
                            DlgProgressSettings par = new DlgProgressSettings();
                            this._deleteShareOrPrinterName = selectedOwnPCShare.Name;
                            bool? dialogResultToIgnore;
                            dialogResultToIgnore = dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThreadDeleteShare));
                            returncode = _deleteShareOrPrinterReturnValue;

                            ForceComputerExtendedShareListRefreshCommand();

                            if (returncode != LocalShareHelper_ReturnValues.SUCCESS)
                            {
                                if (returncode != LocalShareHelper_ReturnValues.SC_CANCELED)
                                {
                                    msgText = String.Format(BELVOLIA.Properties.Resources.GeneralErrorMsg, LocalShareHelper.VerboseLocalShareHelper_ReturnValues(returncode));
                                    msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgText, MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                        break;

                    case OwnPCShareType.Print:
                        msgText = String.Format(BELVOLIA.Properties.Resources.DeletePrinterConfirm, selectedOwnPCShare.Name);
                        msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgText, MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (msgBoxResult == MessageBoxResult.Yes)
                        {
                            DlgTProgress dlgProgress = new DlgTProgress();
                            dlgProgress.SetWndOwnerSafe(_PM.wndOwnable);
                            dlgProgress.DialogText = BELVOLIA.Properties.Resources.Deleting_printer; //"Deleting printer... please wait";
                            dlgProgress.CancelAllowed = false;
                            DlgProgressSettings par = new DlgProgressSettings();
                            this._deleteShareOrPrinterName = selectedOwnPCShare.Name;
                            bool? dialogResultToIgnore;
                            dialogResultToIgnore = dlgProgress.RunWorkerThread(par, new DoWorkEventHandler(DlgProgressWorkerThreadDeletePrinter));
                            returncode = _deleteShareOrPrinterReturnValue;


                            ForceComputerExtendedShareListRefreshCommand();

                            if (returncode != LocalShareHelper_ReturnValues.SUCCESS)
                            {
                                if (returncode != LocalShareHelper_ReturnValues.SC_CANCELED)
                                {
                                    msgText = String.Format(BELVOLIA.Properties.Resources.GeneralErrorMsg, LocalShareHelper.VerboseLocalShareHelper_ReturnValues(returncode));
                                    msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgText, MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Input and result shared by both delete workers; each caller sets the name just before
        /// starting the dialog.
        /// </summary>
        private string _deleteShareOrPrinterName;
        private LocalShareHelper_ReturnValues _deleteShareOrPrinterReturnValue;
        /// <summary>
        /// Disk shares and print queues need different helper calls, so each has its own worker.
        /// </summary>
        private void DlgProgressWorkerThreadDeleteShare(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker workerThread = (BackgroundWorker)sender;
            DlgProgressSettings args = (DlgProgressSettings)e.Argument;


            this._deleteShareOrPrinterReturnValue = LocalShareHelper.DeleteDISK_DRIVEShare(this._deleteShareOrPrinterName);
        }
        private void DlgProgressWorkerThreadDeletePrinter(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker workerThread = (BackgroundWorker)sender;
            DlgProgressSettings args = (DlgProgressSettings)e.Argument;


            this._deleteShareOrPrinterReturnValue = LocalShareHelper.DeletePRINT_QUEUEShare(this._deleteShareOrPrinterName);
        }



        /// <summary>
        /// Reads the state first, so the toggle acts on the system's current state rather than on
        /// what was last shown. Turning sharing off asks for confirmation only when the firewall is
        /// off; turning it on always asks and reports success. Failures other than SC_CANCELED show
        /// the helper's verbose text. Every path ends by reading the state again for all entries.
        /// </summary>
        internal void OnCMDActivateDeactivateOwnSharing()
        {
            GetSharingStatesCheckSetHintsAndText();
            if (_isShareingActive)
            {
                if (!this._isFirewallActive)
                {
                    MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, BELVOLIA.Properties.Resources.StopFileSharingAndFirewallOpeningConfirm, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgBoxResult != MessageBoxResult.Yes)
                    {
                        UpdateSharingStateForAllEntries();
                        return;
                    }
                }

                // The worker also passes turnOffFirewall when deactivating; see
                // DlgProgressWorkerThreadSetSharingState.
                LocalShareHelper_ReturnValues returncode = SetSharingActive(false);

                ForceComputerExtendedShareListRefreshCommand();

                if (returncode != LocalShareHelper_ReturnValues.SUCCESS)
                {
                    if (returncode != LocalShareHelper_ReturnValues.SC_CANCELED)
                    {
                        string msgTextErr = String.Format(BELVOLIA.Properties.Resources.GeneralErrorMsg, LocalShareHelper.VerboseLocalShareHelper_ReturnValues(returncode));
                        MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgTextErr, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else
            {
                if (_isShareingActive == false)
                {
                    MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, BELVOLIA.Properties.Resources.StartFileSharingAndFirewallClosingConfirm, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgBoxResult == MessageBoxResult.Yes)
                    {
                        LocalShareHelper_ReturnValues returncode = SetSharingActive(true);

                        ForceComputerExtendedShareListRefreshCommand();

                        if (returncode == LocalShareHelper_ReturnValues.SUCCESS)
                        {
                            MessageBoxResult msgBoxResult2 = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, BELVOLIA.Properties.Resources.FileSharingAndFirewallSettingDone, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            if (returncode != LocalShareHelper_ReturnValues.SC_CANCELED)
                            {
                                string msgTextErr = String.Format(BELVOLIA.Properties.Resources.GeneralErrorMsg, LocalShareHelper.VerboseLocalShareHelper_ReturnValues(returncode));
                                MessageBoxResult msgBoxResult2 = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgTextErr, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
            }

            UpdateSharingStateForAllEntries();
        }




        /// <summary>
        /// Printers open the system print queue dialog. Other shares open the folder dialog on the
        /// share's path, with the path shown in the dialog text.
        /// </summary>
        internal void OnCMDOpenSelectedOwnShare(MVOwnPCShareEntry selectedOwnPCShare)
        {
            if (selectedOwnPCShare == null)
            {
                return;
            }

            if (selectedOwnPCShare.IsPrinter)
            {
                Welvetro.MSystemHlp.OS.SystemErrorCodes returncode = Welvetro.MSystemHlp.PrinterHelper.PrintJobQueueDlg(IntPtr.Zero, selectedOwnPCShare.Name);
            }
            else
            {
                ExploreFolderDlgParams parms = ExploreFolderDlgParams.Params(selectedOwnPCShare.Path, 7);
                parms.DlgTitle = BELVOLIA.Properties.Resources.Own_Share;
                parms.DlgText = BELVOLIA.Properties.Resources.URL + selectedOwnPCShare.Path.ToString();
                ExploreFolderDlg.ExploreFolder(SafeOwner(), parms);
            }
        }
        /// <summary>
        /// After confirmation, enables the XP default share on the GUI thread, without a progress
        /// dialog. The state is then read again so the hint can disappear.
        /// </summary>
        internal void OnCMDHintXPDefaultShareEnable()
        {
            MessageBoxResult msgBoxResult = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, BELVOLIA.Properties.Resources.XpDefaultSharingEnableHappening, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msgBoxResult == MessageBoxResult.Yes)
            {
                LocalShareHelper_ReturnValues result = LocalShareHelper.XPDefaultShareEnable();

                if (result != LocalShareHelper_ReturnValues.SUCCESS)
                {
                    if (result != LocalShareHelper_ReturnValues.SC_CANCELED)
                    {
                        string msgText = String.Format(BELVOLIA.Properties.Resources.GeneralErrorMsg, LocalShareHelper.VerboseLocalShareHelper_ReturnValues(result));
                        MessageBoxResult msgBoxResult2 = DlgManagerNS.MessageBox.Show(TAHMVMStatic.ViewModelFactory.MainWnd, MsgBoxTitle, msgText, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }

            GetSharingStatesCheckSetHintsAndText();
        }

        /// <summary>
        /// Applies the saved expander states and view choices. A view selector of 0 selects Kachel,
        /// 1 selects Detail, and any other value keeps the current view. A null state changes
        /// nothing.
        /// </summary>
        private void VisualStateRestore(VisualStateShares state)
        {
            if (state == null)
            {
                return;
            }

            if (vm.IsExpandedExp1 != null)
            {
                vm.IsExpandedExp1.Value = state.ExpanderOwnSharesIsExpanded;
            }

            if (vm.IsExpandedExp2 != null)
            {
                vm.IsExpandedExp2.Value = state.ExpanderNetworkSharesIsExpanded;
            }

            if (state.ViewSelectorNetworkShares == 0)
            {
                vm.ChangeViewNetworkShares2Kachel();
            }
            else if (state.ViewSelectorNetworkShares == 1)
            {
                vm.ChangeViewNetworkShares2Detail();
            }

            if (state.ViewSelectorOwnShares == 0)
            {
                vm.ChangeViewOwnShares2Kachel();
            }
            else if (state.ViewSelectorOwnShares == 1)
            {
                vm.ChangeViewOwnShares2Detail();
            }


            #region check expansion states for groups

            // Group expansion is copied onto the categories now in vm.NetworkShares. A saved
            // category with a base object ID passes its flag to the category with the same ID, and
            // a saved mounted-shares category passes it to the mounted category. Every saved entry
            // is checked, so with several matches the last one wins.
            if (vm.NetworkShares != null)
            {
                if (vm.NetworkShares.Count > 0)
                {
                    if (state.VMDNetworkShareCategorys != null)
                    {
                        if (state.VMDNetworkShareCategorys.Count > 0)
                        {
                            foreach (MViewType<VMDNetworkShare> eachNetworkShare in vm.NetworkShares)
                            {
                                #region IsExpandedGroup

                                if (eachNetworkShare.Value != null)
                                {
                                    if (eachNetworkShare.Value.Category != null)
                                    {
                                        foreach (VMDNetworkShareCategory eachNetworkShareCategory in state.VMDNetworkShareCategorys)
                                        {
                                            if (eachNetworkShareCategory.BaseObID.HasValue)
                                            {
                                                if (eachNetworkShareCategory.BaseObID.Equals(eachNetworkShare.Value.Category.BaseObID))
                                                {
                                                    eachNetworkShare.Value.Category.IsExpandedGroup = eachNetworkShareCategory.IsExpandedGroup;
                                                    continue;
                                                }
                                            }
                                            if (eachNetworkShareCategory.IsMountedSharedElement)
                                            {
                                                if (eachNetworkShare.Value.Category.IsMountedSharedElement)
                                                {
                                                    eachNetworkShare.Value.Category.IsExpandedGroup = eachNetworkShareCategory.IsExpandedGroup;
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion

                            } //foreach (MViewType<VMDNetworkShare> eachNetworkShare in vm.NetworkShares)
                        } //if (state.VMDNetworkShareCategorys.Count > 0)
                    } //if (state.VMDNetworkShareCategorys != null)
                } //if (vm.NetworkShares.Count > 0)
            } //if (vm.NetworkShares != null)

            #endregion
        }
        /// <summary>
        /// Uses the same matching as the group part of VisualStateRestore, but on the buffer before
        /// the merge, so rebuilt categories, which start expanded, take their saved state.
        /// </summary>
        private void VisualStateRestoreExpandedGroupToBufferList(VisualStateShares state, IList<VMDNetworkShare> networkSharesBuffer)
        {
            if (state == null || networkSharesBuffer == null)
            {
                return;
            }

            if (networkSharesBuffer != null)
            {
                if (networkSharesBuffer.Count > 0)
                {
                    if (state.VMDNetworkShareCategorys != null)
                    {
                        if (state.VMDNetworkShareCategorys.Count > 0)
                        {
                            foreach (VMDNetworkShare eachNetworkShare in networkSharesBuffer)
                            {
                                #region IsExpandedGroup

                                if (eachNetworkShare != null)
                                {
                                    if (eachNetworkShare.Category != null)
                                    {
                                        foreach (VMDNetworkShareCategory eachNetworkShareCategory in state.VMDNetworkShareCategorys)
                                        {
                                            if (eachNetworkShareCategory.BaseObID.HasValue)
                                            {
                                                if (eachNetworkShareCategory.BaseObID.Equals(eachNetworkShare.Category.BaseObID))
                                                {
                                                    eachNetworkShare.Category.IsExpandedGroup = eachNetworkShareCategory.IsExpandedGroup;
                                                    continue;
                                                }
                                            }
                                            if (eachNetworkShareCategory.IsMountedSharedElement)
                                            {
                                                if (eachNetworkShare.Category.IsMountedSharedElement)
                                                {
                                                    eachNetworkShare.Category.IsExpandedGroup = eachNetworkShareCategory.IsExpandedGroup;
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion

                            } //foreach (VMDNetworkShare eachNetworkShare in networkSharesBuffer)
                        } //if (state.VMDNetworkShareCategorys.Count > 0)
                    } //if (state.VMDNetworkShareCategorys != null)
                } //if (networkSharesBuffer.Count > 0)
            } //if (networkSharesBuffer != null)
        }
        /// <summary>
        /// Captures both expanders, both view selectors and the category of every network share; a
        /// category shared by several shares is listed once per share. Returns null without a view
        /// model, and leaves the category list null when there are no network shares.
        /// </summary>
        private VisualStateShares VisualStateSave()
        {
            VisualStateShares states = null;

            if (vm != null)
            {
                states = new VisualStateShares();
                if (vm.IsExpandedExp1 != null)
                    states.ExpanderOwnSharesIsExpanded = vm.IsExpandedExp1.Value;
                if (vm.IsExpandedExp2 != null)
                states.ExpanderNetworkSharesIsExpanded = vm.IsExpandedExp2.Value;

                if (vm.ViewSelectorNetworkShares != null)
                    states.ViewSelectorNetworkShares = vm.ViewSelectorNetworkShares.Value;

                if (vm.ViewSelectorOwnShares != null)
                    states.ViewSelectorOwnShares = vm.ViewSelectorOwnShares.Value;


                if (vm.NetworkShares != null)
                {
                    if (vm.NetworkShares.Count > 0)
                    {
                        states.VMDNetworkShareCategorys = new List<VMDNetworkShareCategory>();
                        foreach (MViewType<VMDNetworkShare> mViewTypeShare in vm.NetworkShares)
                        {
                            if (mViewTypeShare.Value != null)
                            {
                                if (mViewTypeShare.Value.Category != null)
                                {
                                    states.VMDNetworkShareCategorys.Add(mViewTypeShare.Value.Category);
                                }
                            }
                        }
                    }
                }
            }

            return states;
        }

        /// <summary>
        /// Unlike activation, asks for a scan in every scan mode. The state is saved first so the
        /// rebuild keeps the current group expansion.
        /// </summary>
        internal void OnCMDRefreshNetworkShares()
        {
            TriggerServiceScan(false);
            _visualStateCache = VisualStateSave();

            bool networkSharesListChanged = UpdateNetworkSharesList();
        }
        /// <summary>
        /// Rebuilds the own shares from the first computer-extended object of the cached client
        /// info object. It then selects the entry with the previous selection's name, in the same
        /// way misCB_InfoCMIOB_ComputerExtended_Changed does.
        /// </summary>
        internal void RefreshOwnPCShares()
        {
            CMIOB_ComputerExtended[] cmiobCEs = _misMain.GetComputerExtendedObjects();
            if (cmiobCEs != null)
            {
                if (cmiobCEs.Length > 0)
                {
                    CMIOB_ComputerExtended selectedCMIOBCE = cmiobCEs[0];
                    MViewType<MVOwnPCShareEntry> previousSelectedShare = vm.SelectedOwnPCShare.Value; //save selected item...

                    vm.OwnPCShares.Clear();
                    AddSharesFromComputerExtended(selectedCMIOBCE);

                    foreach (MViewType<MVOwnPCShareEntry> ownPCShare in vm.OwnPCShares)
                    {
                        if (previousSelectedShare != null)
                        {
                            if (previousSelectedShare.Value != null)
                            {
                                if (ownPCShare.Value != null)
                                {
                                    if (String.Equals(ownPCShare.Value.Name, previousSelectedShare.Value.Name))
                                    {
                                        vm.SelectedOwnPCShare.Value = ownPCShare;//restore selected item...
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Actively asking the service for refreshing of device lists.
        /// If onlyTriggerForMediumScanMode is "true", the scan is only triggered when the service runs in medium scan mode.
        /// </summary>
        /// <param name="onlyTriggerForMediumScanMode"></param>
        internal void TriggerServiceScan(bool onlyTriggerForMediumScanMode)
        {
            if (_lorravexAppModelMain == null)
            {
                return;
            }

            // Without an application model or a scan mode interface, nothing is triggered.
            IServiceScanMode iServiceScanMode = _lorravexAppModelMain.GetServiceScanMode();
            if (iServiceScanMode == null)
            {
                return;
            }


            if (onlyTriggerForMediumScanMode)
            {
                if (iServiceScanMode.GetScanMode() == ScanMode.MediumScanMode)
                {
                    iServiceScanMode.TriggerScan();
                }
            }
            else
            {
                iServiceScanMode.TriggerScan();
            }
        }





        /// <summary>
        /// Stores the current selection inside vm.NetworkShares, so FindSelectionToRestore can look
        /// it up after the merge.
        /// </summary>
        private void SelectionSave()
        {
            vm.NetworkShares.SaveSelection(vm.SelectedNetworkShare.Value);
        }
        private void SelectionRestore()
        {
            MViewType<VMDNetworkShare> selection = vm.NetworkShares.FindSelectionToRestore();

            if (selection != null)
            {
                vm.SelectedNetworkShare.Value = selection;
            }
        }

        /// <summary>
        /// Queued on the GUI dispatcher: saves the visual state, rebuilds the list and resets
        /// RefreshNeeded, which the change callbacks set.
        /// </summary>
        private void _completeListNetworkSharesRefreshTimer_Refresh(object sender, EventArgs e)
        {
            if (this._guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
                {
                    _visualStateCache = VisualStateSave();

                    bool networkSharesListChanged = UpdateNetworkSharesList();


                    _completeListNetworkSharesRefreshTimer.RefreshNeeded = false;

                    return null;
                }), null);
            }
        }
        /// <summary>
        /// Passed to the RefreshTimer constructor in OnInitPage.
        /// </summary>
        private const int refreshTimerInterval = 4000;
        /// <summary>
        /// Visual state of the last save; null until the page is left or refreshed. OnSetActive
        /// restores from it when it is set, and OnCleanupPage stores it in the configuration.
        /// </summary>
        private VisualStateShares _visualStateCache;
        /// <summary>
        /// These flags are written by DlgProgressWorkerThread_GetSharingStates on the worker thread
        /// and read on the GUI thread after the dialog.
        /// </summary>
        private bool _isXPDefaultShareEnabled;
        private bool _isShareingActive;
        private bool _isFirewallActive;
        /// <summary>
        /// Decides the change-network-type hint in GetSharingStatesCheckSetHintsAndText.
        /// </summary>
        private bool _haveMinOnePublicConnection;


        /// <summary>
        /// Scratch list refilled by each UpdateNetworkSharesList and then merged into
        /// vm.NetworkShares.
        /// </summary>
        private List<VMDNetworkShare> _networkSharesBuffer = new List<VMDNetworkShare>();
        /// <summary>
        /// Highlight requests from OnNotifyPage, applied on every rebuild until OnSetActive clears
        /// them.
        /// </summary>
        private List<NotifyParamNetworkShareHighlight> _highlightedNetworkShares = new List<NotifyParamNetworkShareHighlight>();
        /// <summary>
        /// Cached in OnInitPage. Most other methods fetch the application model again, while
        /// RefreshOwnPCShares and the sharing-state worker use _misMain.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain;
        private MInfraISClientInfoMain _misMain;
        private RefreshTimer _completeListNetworkSharesRefreshTimer;

        #endregion
    }
}
