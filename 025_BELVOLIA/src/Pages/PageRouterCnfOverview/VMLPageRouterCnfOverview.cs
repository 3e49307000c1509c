/*
 * Builds and maintains the page's list of network routers and acts on the one the user selects.
 * OnSetActive subscribes to two change events on misCB and fills vm.Router from the active TR64
 * router objects, adding adapter data from the adapter they were last seen on.
 * SetPageTitleAndSelection then adds a default-gateway entry when no listed router matches the
 * gateway, picks a selection, and sets the title, the visibility flags and the connect button
 * text. The event handlers pass their work to the GUI dispatcher, where they update, add or remove
 * entries and run SetPageTitleAndSelection again. The commands open a browser, start a
 * configuration wizard, or connect or disconnect the router on a worker thread after a password
 * prompt.
 */
using Visibility = System.Windows.Visibility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DlgManagerNS;
using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

//custom namespaces start
using Welvetro.MSystemHlp.Container;
using MCommon;
using Welvetro.MSystemHlp.OS;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using System.ComponentModel;
using DlgMisc;
using Welvetro.RtrAgent;
using System.Windows.Forms;
using Welvetro.MInfraIS2;
using MCommon.Router;
using MVShared.MView.DatabindingHelper;
using BELVOLIA.Shared;
using MCommon.Helper;
using System.Windows.Controls;

namespace BELVOLIA.Pages.PageRouterCnfOverview
{
    /// <summary>
    /// View-model logic for the router overview page. Its fields hold state between the lifecycle
    /// calls, the dispatcher callbacks and the command methods, so they must be read in that light.
    /// </summary>
    internal class VMLPageRouterCnfOverview : VMLPageBase
    {
        /// <summary>
        /// Set in OnSetActive and set to null in OnKillActive. Connect_DisconnectTR64Router uses it
        /// without a null check when it shows error messages, while OnCMDBtn_Connect_Disconnect
        /// checks it first.
        /// </summary>
        private ITAHMAppModelMain lorravexAppModelMain;

        /// <summary>
        /// Source of the router and adapter change events. It is held only so OnKillActive can
        /// remove the same handlers it added.
        /// </summary>
        MInfraISClientInfoCBImpl misCB;
        /// <summary>
        /// Queried for router objects, adapters and data refreshes. The handlers and
        /// UpdateAdditionalInformation check it for null, because it is null before OnSetActive and
        /// after OnKillActive.
        /// </summary>
        MInfraISClientInfoMain misMain;

        /// <summary>
        /// Set to true when no active device is found. The next TR64 change event for a detected
        /// router then selects that router and sets this back to false.
        /// </summary>
        private bool ShowActiveOnce { get; set; }

        /// <summary>
        /// return the Viewmodel for this page. It must cast the vm property
        /// to the type of the viewmodel
        /// </summary>
        public VMPageRouterCnfOverview vm
        {
            // Every access goes through GetVM, so the cast to VMPageRouterCnfOverview happens on
            // each read.
            get { return GetVM<VMPageRouterCnfOverview>(); }
        }

        //----------------------------------------------- start extra code

        //----------------------------------------------- end   extra code
        private bool _ConnectDisconnectInProgress = false;

        /// <summary>
        /// Password from the last password dialog. WrongRouterPWD and OnCMDBtn_Connect_Disconnect
        /// set it, and the worker thread sends it to the router proxy.
        /// </summary>
        string _RouterConfigPwd = string.Empty;
        /// <summary>
        /// Written by the worker thread. Connect_DisconnectTR64Router reads it after
        /// RunWorkerThread returns. The field is not cleared before each run.
        /// </summary>
        TRtrAgentDoXXXEventArgs RouterResultArgs;
        /// <summary>
        /// Records which direction the last request took. It only picks the warning text and the
        /// icon shown after a fatal error.
        /// </summary>
        private bool _RequestConnect = true;
        /// <summary>
        /// Default gateway address from the previous call to SetPageTitleAndSelection. It is
        /// compared with the new address to detect a change.
        /// </summary>
        string strDefaultIPGatewayOld = string.Empty;
        /// <summary>
        /// List entry whose LocalIP matches the default gateway, whether a TR64 router or a gateway
        /// entry built by SetPageTitleAndSelection. It stays null until the first match.
        /// </summary>
        MViewType<VMDRouter> mvRouterActiveGateway = null;

        //----------------------------------------------- start extra code
        //----------------------------------------------- end   extra code

        public override bool OnSetActive()
        {
            //----------------------------------------------- start extra code
            vm.Router.Clear();
            // If the application object does not implement ITAHMAppModelMain, the list stays empty
            // after the Clear above. No handlers are attached, but the page is still reported
            // active.
            lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (lorravexAppModelMain != null)
            {
                misCB = lorravexAppModelMain.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    // OnSetActive adds these handlers each time it runs. Each activation must be
                    // paired with OnKillActive, or every event would be handled once per unpaired
                    // activation.
                    misCB.InfoCMIOB_TR64Router_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_TR64Router>>(misCB_InfoCMIOB_TR64Router_Changed);
                    misCB.InfoCMIOB_Adapter_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);
                }

                misMain = lorravexAppModelMain.GetMInfraISClientInfoMain();
                if (misMain != null)
                {
                    misMain.ForceRtrDeviceInfoDataForAllActiveRouter();
                    // One timestamp for every entry built here. It becomes each router's
                    // AAKProvisioningHelperTimeStamp, the point the AAK check in the TR64 handler
                    // measures later data reads against.
                    DateTime dt = System.DateTime.Now;

                    var trouter = misMain.GetTR64RouterObjects();
                    if (trouter != null)
                    {
                        foreach (CMIOB_TR64Router rtr in trouter)
                        {
                            // Only routers with Active visibility get a list entry. The others are
                            // skipped without being counted.
                            if (rtr._Visibility != Welvetro.MInfraIS2.Info.Visibility.Active)
                            {
                                continue;
                            }

                            VMDRouter r = new VMDRouter();
                            r.FillFromCMIOB_TR64Router(rtr);

                            // Looks for the first operational adapter whose DeviceID equals the
                            // router's DeviceIDAdapterLastSeen_Ref and copies its data into the
                            // entry. If no adapter matches, the entry holds only the TR64 router
                            // data.
                            var adapters = misMain.GetAdapterList();
                            if (adapters != null)
                            {
                                foreach (var adp in adapters)
                                {
                                    if (adp.AdapterState != AdapterStateValues.Operational)
                                    {
                                        continue;
                                    }

                                    if (adp.DeviceID == rtr.DeviceIDAdapterLastSeen_Ref)
                                    {
                                        r.FillFromCMIOB_Adapter(adp);
                                        break;
                                    }
                                }
                            }
                            r.AAKProvisioningHelperTimeStamp = dt;
                            MViewType<VMDRouter> type = new MViewType<VMDRouter>(r);
                            vm.Router.Add(type);
                            // The flags are set per router, so with several routers the last one
                            // decides VisibilityActiveRouterNotHybrid. Nothing here sets
                            // VisibilityHybridTR64Router back to hidden once any router has made
                            // it visible. SetPageTitleAndSelection sets these flags again from the
                            // selection.
                            vm.VisibilityActiveRouter.Value = Visibility.Visible;

                            if (r.IsHybridTR64Router == true)
                            {
                                vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                                vm.VisibilityHybridTR64Router.Value = Visibility.Visible;
                            }
                            else
                            {
                                vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Visible;
                            }
                        }
                    }

                    // Runs only when misMain is available. Without it the list stays empty and no
                    // title is set.
                    SetPageTitleAndSelection();
                }

                // Refreshes data only when a TR64 router with a DeviceID is already selected.
                // vm.Router was cleared above, but SelectedNetworkDevice was not.
                UpdateAdditionalInformation();
            }

            //----------------------------------------------- end   extra code
            return PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Undoes OnSetActive. After it runs, no new change events arrive, and the fields the
        /// handlers depend on are null.
        /// </summary>
        public override bool OnKillActive()
        {
            //----------------------------------------------- start extra code

            if (misCB != null)
            {
                misCB.InfoCMIOB_TR64Router_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_TR64Router>>(misCB_InfoCMIOB_TR64Router_Changed);
                misCB.InfoCMIOB_Adapter_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);
            }

            // Dispatcher callbacks queued before this point can still run. They check misMain for
            // null before they use it.
            vm.Router.Clear();
            lorravexAppModelMain = null;
            misCB = null;
            misMain = null;
            //----------------------------------------------- end   extra code               

            return PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Runs the base initialization before PageCalledOnInitPage. The other lifecycle overrides
        /// below only forward to their PageCalledOn counterpart.
        /// </summary>
        public override void OnInitPage()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override void OnShowPage()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code
            PageCalledOnShowPage(this);
        }

        public override void OnHidePage()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code          
            PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// This page keeps no editable state of its own, so the answer comes only from
        /// PageCalledOnQueryIsModified.
        /// </summary>
        public override bool OnQueryIsModified()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code     
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            //----------------------------------------------- start extra code
            //----------------------------------------------- end   extra code
            PageCalledOnCancel(this);  // Call the Function After Base Gates Navigate
        }

        //----------------------------------------------- start extra code

        void SetPageTitleAndSelection()
        {
            // Counts only entries that are signaled and in the Active visibility state. The count
            // decides whether the selection combo is shown and which title is used.
            int networkCount = 0;
            string firstName = null;
            MViewType<VMDRouter> firstNetworkDevice = null;

            CMIOB_Adapter eAdapter = null;
            CMIOB_IPMac eIPMac = null;
            CMIOB_Connection eConnection = null;
            bool defaultGWRouter = false;

            bool hasActiveGatewayInfo = false;
            string defaultGateway = string.Empty;

            // A local lookup, so this method works even when the field of the same name has not
            // been set yet.
            ITAHMAppModelMain lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (lorravexAppModelMain != null)
            {
                MInfraISClientInfoMain misMain = lorravexAppModelMain.GetMInfraISClientInfoMain();
                // Fills the gateway address together with the adapter, connection and IP/MAC
                // objects behind it. defaultGWRouter picks the model name further down.
                hasActiveGatewayInfo = misMain.GetActiveDefaultGatewayInfo(out defaultGateway, out eAdapter, out eConnection, out eIPMac, out defaultGWRouter);
                if(hasActiveGatewayInfo)
                {
                    // On the first run after an entry is known, the address is only remembered.
                    // Later, when the address changes, a gateway entry that is not a TR64 router
                    // is removed, because its LocalIP no longer matches. If no other entry
                    // matches, the block below builds a new one with the new address.
                    if (mvRouterActiveGateway == null)
                    {
                        strDefaultIPGatewayOld = defaultGateway;
                    }
                    else if(!defaultGateway.Equals(strDefaultIPGatewayOld))
                    {
                        strDefaultIPGatewayOld = defaultGateway;
                        if (!mvRouterActiveGateway.Value.IsTR64Router)
                        {
                            //remove router object, if ip address has changed
                            vm.Router.Remove(mvRouterActiveGateway);
                        }
                    }

                }
            }

            bool activeGatewayInCMIOBList = false;
            // Taken because both change handlers also lock vm.Router while they walk or change it.
            lock (vm.Router)
            {
                foreach (var item in vm.Router)
                {
                    // Entries without a value, unsignaled entries and entries that are not Active
                    // are skipped. They are neither counted nor considered as the gateway.
                    if(item.Value == null)
                    {
                        continue;
                    }
                    if (item.Value.IsSignaled == false)
                    {
                        continue;
                    }
                    if (item.Value.VisibilityState != MVRouterVisibility.Active)
                    {
                        continue;
                    }
                    networkCount++;
                    // The first counted entry becomes the default selection and gives the name
                    // used in the single-device title.
                    if (firstNetworkDevice == null)
                    {
                        firstName = item.Value.ModelName;
                        firstNetworkDevice = item;
                    }

                    if (hasActiveGatewayInfo == false)
                    {
                        continue;
                    }

                    // Exact string comparison of the entry's LocalIP with the gateway address. If
                    // several entries match, the last one becomes mvRouterActiveGateway.
                    if (item.Value.LocalIP.Equals(defaultGateway) == false)
                    {
                        continue;
                    }

                    mvRouterActiveGateway = item;
                    activeGatewayInCMIOBList = true;
                }
            }

            if (hasActiveGatewayInfo)
            {
                // A gateway entry is built only when the gateway address is known, no listed entry
                // has that LocalIP, and the IP/MAC object exists and is Active. Otherwise the
                // gateway does not appear in the list.
                if (activeGatewayInCMIOBList == false)
                {
                    if (eIPMac != null)
                    {
                        if (eIPMac.Visibility == Welvetro.MInfraIS2.Info.Visibility.Active)
                        {
                            // The entry is marked signaled and Active so that later calls of this
                            // method count it like the others. Its address comes from the gateway
                            // and its MAC from eIPMac.
                            VMDRouter r = new VMDRouter();
                            r.IsSignaled = true;
                            r.IsTR64Router = false;
                            r.IsDetected = true;
                            r.FillFromCMIOB_Adapter(eAdapter);
                            r.VisibilityState = MVRouterVisibility.Active;
                            r.IsLTERouter = false;
                            r.DeviceID = eAdapter.DeviceID;
                            r.LocalIP = defaultGateway;
                            r.MAC = eIPMac.MacAddress.ToString();
                            r.FillFromCMIOB_IPMAC(eIPMac);

                            // Picks the model name. defaultGWRouter takes precedence over the two
                            // IPMacHelper checks, which are tried in order. The final branch
                            // stores the DefaultGatewayTitleUnknownType value, which
                            // WrongRouterPWD compares against to refuse the password dialog.
                            if (defaultGWRouter == true)
                            {
                                r.RealModelName = A.Q.B(SID.SpeedPortW724VType_W_V_New);
                                r.ModelName = A.Q.B(SID.SpeedPortW724VType_W_V_New);
                                r.IsFritzbox = true;
                            }
                            else if (IPMacHelper.IsSpeedportLTERouter(eIPMac))
                            {
                                r.IsFritzbox = false;
                                r.IsLTERouter = true;
                                r.RealModelName = IPMacHelper.SpeedportLTERouterName;
                                r.ModelName = IPMacHelper.SpeedportLTERouterName;
                            }
                            else if (IPMacHelper.IsSpeedportLTE2_Router(eIPMac))
                            {
                                r.IsFritzbox = false;
                                r.IsLTERouter = true;
                                r.RealModelName = IPMacHelper.SpeedportLTE2_RouterName;
                                r.ModelName = IPMacHelper.SpeedportLTE2_RouterName;
                            }
                            else
                            {
                                r.IsFritzbox = false;
                                r.RealModelName = A.Q.B(SID.DefaultGatewayTitleUnknownType); // "Unknown";
                                r.ModelName = A.Q.B(SID.DefaultGatewayTitleUnknownType); // "Unknown";
                            }

                            MViewType<VMDRouter> type = new MViewType<VMDRouter>(r);
                            vm.Router.Add(type);
                            // Stored so the next change of gateway address can find and remove
                            // this entry.
                            mvRouterActiveGateway = type;
                            networkCount++;
                            if (firstNetworkDevice == null)
                            {
                                firstName = type.Value.RealModelName;
                                firstNetworkDevice = type;
                            }
                        }
                    }
                }
            }

            // With no selection, the first counted entry is selected and the flags follow its TR64
            // state. With nothing counted, the active router parts are hidden and nothing is
            // selected.
            if (vm.SelectedNetworkDevice.Value == null)
            {
                if (firstNetworkDevice != null)
                {
                    // A TR64 router shows the active router area and the TR64 hint. Any other
                    // device shows the VisibilityNotTR64Router part and collapses the hint.
                    if (firstNetworkDevice.Value.IsTR64Router)
                    {
                        vm.VisibilityActiveRouter.Value = Visibility.Visible;
                        if (firstNetworkDevice.Value.IsHybridTR64Router)
                        {
                            vm.VisibilityHybridTR64Router.Value = Visibility.Visible;
                            vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                        }
                        else
                        {
                            vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Visible;
                        }
                        vm.VisibilityNotTR64Router.Value = Visibility.Hidden;
                        vm.VisibilityTR64Routerhint.Value = Visibility.Visible;
                    }
                    else
                    {
                        vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                        vm.VisibilityActiveRouter.Value = Visibility.Hidden;
                        vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                        vm.VisibilityNotTR64Router.Value = Visibility.Visible;
                        vm.VisibilityTR64Routerhint.Value = Visibility.Collapsed;
                    }


                    vm.SelectedNetworkDevice.Value = firstNetworkDevice;
                }
                else
                {
                    vm.VisibilityActiveRouter.Value = Visibility.Hidden;
                    vm.VisibilityTR64Routerhint.Value = Visibility.Collapsed;
                    vm.VisibilityNotTR64Router.Value = Visibility.Hidden;
                }
            }
            else
            {
                // An existing selection is kept, even if it was not counted above. Only the flags
                // and the button text are brought up to date from it.
                if (vm.SelectedNetworkDevice.Value.Value.IsTR64Router)
                {
                    vm.VisibilityActiveRouter.Value = Visibility.Visible;
                    if (vm.SelectedNetworkDevice.Value.Value.IsHybridTR64Router)
                    {
                        vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                        vm.VisibilityHybridTR64Router.Value = Visibility.Visible;
                    }
                    else
                    {
                        vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Visible;
                    }
                    vm.VisibilityNotTR64Router.Value = Visibility.Hidden;
                    vm.VisibilityTR64Routerhint.Value = Visibility.Visible;

                    // Only set true around the call to Connect_DisconnectTR64Router, so the button
                    // text is not changed while a connect or disconnect is under way.
                    if (_ConnectDisconnectInProgress == false)
                    {
                        // Connected gives the disconnect label and Connecting gives the connecting
                        // label. Every other status gives the connect label.
                        if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus == RTR_CONNECTION_STATUS.Connected)
                        {
                            vm.BtnConnect_Disconnect_Content.Value = A.Q.B(SID.Router_Btn_Disconnect); // "Trennen";
                        }
                        else if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus == RTR_CONNECTION_STATUS.Connecting)
                        {
                            vm.BtnConnect_Disconnect_Content.Value = A.Q.B(SID.Router_Btn_Connecting); // "Verbinde ...";
                        }
                        else
                        {
                            vm.BtnConnect_Disconnect_Content.Value = A.Q.B(SID.Router_Btn_Connect); // "Verbinden";
                        }
                    }
                }
                else
                {
                    vm.VisibilityActiveRouter.Value = Visibility.Hidden;
                    vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                    vm.VisibilityNotTR64Router.Value = Visibility.Visible;
                    vm.VisibilityTR64Routerhint.Value = Visibility.Collapsed;
                }
            }
            // The selection combo is enabled and visible only with two or more counted devices.
            // With zero or one there is nothing to choose.
            if (networkCount < 2)
            {
                // no activate routerlist
                vm.IsEnabledRouterSelection.Value = false;
                vm.VisibilityRouterCombo.Value = Visibility.Hidden;
            }
            else
            {
                vm.IsEnabledRouterSelection.Value = true;
                vm.VisibilityRouterCombo.Value = Visibility.Visible;
            }

            // With no counted device, the selection is removed and ShowActiveOnce is set, so the
            // next detected TR64 router is selected when its change event arrives.
            if (networkCount == 0)
            {
                // no activate routerlist
                vm.VisibilityTR64Routerhint.Value = Visibility.Collapsed;
                vm.Title.Value = A.Q.B(SID.Router_No_Router_Active); // "Kein aktives Modem oder Router";
                vm.VisibilityActiveRouter.Value = Visibility.Hidden;
                vm.VisibilityActiveRouterNotHybrid.Value = Visibility.Hidden;
                vm.SelectedNetworkDevice.Value = null;
                ShowActiveOnce = true;
            }
            else if (networkCount == 1)
            {
                // With one device, a TR64 router gets a title that puts firstName between two
                // A.Q.B values. The selection is not changed here because the block above already
                // set it when it was empty. A non-TR64 device is always selected.
                if (firstNetworkDevice.Value.IsTR64Router)
                {
                    vm.Title.Value = A.Q.B(SID.DefaultGatewayTitleTR64RouterType_Start) + firstName + A.Q.B(SID.DefaultGatewayTitleTR64RouterType_End);
                    vm.VisibilityTR64Routerhint.Value = Visibility.Visible;
                }
                else
                {
                    vm.VisibilityTR64Routerhint.Value = Visibility.Collapsed;
                    // Non-TR64 titles are checked in order: IsFritzbox, then IsLTERouter with the
                    // model name inserted, then the unknown-router title.
                    if (firstNetworkDevice.Value.IsFritzbox)
                    {
                        vm.Title.Value = A.Q.B(SID.DefaultGatewayTitleFRITZType); // "FRITZ!Box ...";
                    }
                    else if (firstNetworkDevice.Value.IsLTERouter)
                    {
                        vm.Title.Value = A.Q.B(SID.DefaultGatewayTitleNotTR64Router_Start) + firstName + A.Q.B(SID.DefaultGatewayTitleTR64RouterType_End);
                    }
                    else
                    {
                        vm.Title.Value = A.Q.B(SID.DefaultGatewayTitleUnknownRouter); // "Unbekanntes Modem oder Router";
                    }
                    vm.SelectedNetworkDevice.Value = firstNetworkDevice;
                }
            }
            else if (networkCount > 0)
            {
                vm.Title.Value = A.Q.B(SID.DefaultGatewayTitleMultiType); // "Mehrere Netzwerkadapter aktiv";
            }
        }

        /// <summary>
        /// Change events can arrive on another thread, so the work is queued on _guiDispatcher. If
        /// _guiDispatcher is null, the event is dropped.
        /// </summary>
        private void misCB_InfoCMIOB_Adaper_Changed(object sender, MISCBCustomEventArgs<CMIOB_Adapter> e)
        {
            if (_guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        // Only transitions count. A change into Operational runs the
                        // recalculation, a change out of Operational removes entries, and any
                        // other change does nothing.
                        if (e.Data._AdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Operational
                            && e.Data._LastAdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Operational)
                        {
                            //new adapter link up state happens in another VM event
                            SetPageTitleAndSelection();
                        }
                        else if (vm.Router.Count > 0 &&
                            e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Operational &&
                            e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Operational)
                        {
                            //adapter link down state happens in this vm event

                            bool fndR = false;
                            // Repeats the Count check from the condition above, so an empty list
                            // skips the loop and the second recalculation.
                            if (vm.Router.Count > 0)
                            {
                                lock (vm.Router)
                                {
                                    foreach (var rouItem in vm.Router)
                                    {
                                        // A match on the selected device's DeviceID marks the list
                                        // as changed, even if no entry is removed.
                                        if (this.vm.SelectedNetworkDevice != null &&
                                             this.vm.SelectedNetworkDevice.Value != null &&
                                             this.vm.SelectedNetworkDevice.Value.Value != null &&
                                             this.vm.SelectedNetworkDevice.Value.Value.DeviceID != null &&
                                             this.vm.SelectedNetworkDevice.Value.Value.DeviceID.Equals(e.Data.DeviceID))
                                        {
                                            fndR = true;
                                        }

                                        // Only the first entry with this DeviceID is removed. The
                                        // loop stops right after Remove because the collection has
                                        // changed under the foreach.
                                        if (rouItem.Value.DeviceID.Equals(e.Data.DeviceID))
                                        {
                                            //remove only this adapter config
                                            fndR = true;

                                            vm.Router.Remove(rouItem);
                                            SetPageTitleAndSelection();
                                            break;
                                        }
                                    }
                                }

                                // Runs the recalculation again after the lock is released. When an
                                // entry was removed it runs twice, once inside the lock and once
                                // here.
                                if (fndR)
                                {
                                    SetPageTitleAndSelection();
                                }
                            }
                        }

                        return null;
                    }), null);
            }
        }

        private void misCB_InfoCMIOB_TR64Router_Changed(object sender, MISCBCustomEventArgs<CMIOB_TR64Router> e)
        {
            if (_guiDispatcher != null)
            {
                // Queued on the GUI dispatcher like the adapter handler. The return values of the
                // delegate are not used.
                _guiDispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        MViewType<VMDRouter> type = null;
                        lock (vm.Router)
                        {
                            // An entry is found by BaseObID equal to the event's ID. object.Equals
                            // also handles null on either side. Entries without a BaseObID are
                            // matched by the router's MAC string instead.
                            foreach (var item in vm.Router)
                            {
                                if (object.Equals(item.Value.BaseObID, e.Data.ID))
                                {
                                    type = item;
                                    break;
                                }
                                else if (item.Value.BaseObID == null)
                                {
                                    if (item.Value.MAC.Equals(e.Data.MacAddressRtr.ToString()))
                                    {
                                        type = item;
                                        break;
                                    }
                                }
                            }
                        }
                        // Events of type DisconnectedModel change nothing, whether or not an entry
                        // matches.
                        if (e.SignalTyp == Welvetro.MInfraIS2.SignalTyp.DisconnectedModel)
                        {
                            //ignore
                        }
                        else if (type != null)
                        {
                            // Updates the existing entry, then adds adapter data from the first
                            // operational adapter the router was last seen on. This is the same
                            // matching OnSetActive uses.
                            type.Value.FillFromCMIOB_TR64Router(e.Data);

                            if (misMain != null)
                            {
                                var adapters = misMain.GetAdapterList();
                                if (adapters != null)
                                {
                                    foreach (var adp in adapters)
                                    {
                                        if (adp.AdapterState != AdapterStateValues.Operational)
                                        {
                                            continue;
                                        }

                                        if (adp.DeviceID == e.Data.DeviceIDAdapterLastSeen_Ref)
                                        {
                                            type.Value.FillFromCMIOB_Adapter(adp);
                                            break;
                                        }
                                    }
                                }
                            }

                            // A detected router becomes the selection only while ShowActiveOnce is
                            // set, which happens when no active device was found earlier.
                            if (type.Value.IsDetected == true)
                            {
                                if (ShowActiveOnce == true)
                                {
                                    // RouterOverview selected at start/or changed by internal/external interface
                                    vm.SelectedNetworkDevice.Value = type;
                                    ShowActiveOnce = false;
                                }
                            }

                            // A router no longer detected is removed from the list. The steps
                            // below still run on the removed entry.
                            if (type.Value.IsDetected == false)
                            {
                                //remove device, if it is absent from network
                                vm.Router.Remove(type);
                            }
                            type.ForcePropertyUpdate();
                            SetPageTitleAndSelection();

                            //-------------------------------------------------------------------- patch
                            if (type.Value.AAK_MessageShown == false)
                            {
                                if (TR064RouterHelper.IsRouterActiveAndInAAKMode(e.Data))
                                {
                                    DateTime lastDataRead = e.Data.DeviceInfo.LastDataRead;
                                    TimeSpan timeMin = lastDataRead - type.Value.AAKProvisioningHelperTimeStamp;

                                    // A data read older than the entry's timestamp moves the
                                    // timestamp to now and asks nothing. For example, with the
                                    // timestamp at T and LastDataRead at T minus 2 s, the
                                    // timestamp moves. A later event with LastDataRead after the
                                    // new timestamp shows the question.
                                    if (lastDataRead < type.Value.AAKProvisioningHelperTimeStamp)
                                    {
                                        //Router Boot/reconnect
                                        type.Value.AAKProvisioningHelperTimeStamp = System.DateTime.Now;
                                        return null;
                                    }

                                    {
                                        type.Value.AAK_MessageShown = true;

                                        if (TR064RouterHelper.IsRouterActiveAndInAAKMode(e.Data))
                                        {
                                            string Test =
                                                A.Q.B(SID.Router_AAK_regkey_found_Part1) + e.Data.Modelname + A.Q.B(SID.Router_AAK_regkey_found_Part2) +
                                                A.Q.B(SID.Router_AAK_regkey_found_Part3);

                                            // Modal Yes/No question. Only Yes calls AAKBrowserCall
                                            // with the router's LocalIPAddr.
                                            MessageBoxResult result = DlgManagerNS.MessageBox.Show(SafeOwner(), A.Q.B(SID.MsgBoxMesage), Test,
                                                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);

                                            if (result == MessageBoxResult.Yes)
                                            {
                                                bool browserStatus = AAKBrowserCall.AAKActiveCheckRedirectStartBrowser(e.Data.LocalIPAddr);
                                            }
                                        }
                                    }
                                }
                            }
                            //-------------------------------------------------------------------- patch
                        }
                        else
                        {
                            // An unknown router is added only if it is Active. Other unknown
                            // routers are ignored without a recalculation.
                            if (e.Data.Visibility != Welvetro.MInfraIS2.Info.Visibility.Active)
                            {
                                return null;
                            }

                            VMDRouter r = new VMDRouter();
                            r.FillFromCMIOB_TR64Router(e.Data);

                            if (misMain != null)
                            {
                                var adapters = misMain.GetAdapterList();
                                if (adapters != null)
                                {
                                    foreach (var adp in adapters)
                                    {
                                        if (adp.AdapterState != AdapterStateValues.Operational)
                                        {
                                            continue;
                                        }

                                        if (adp.DeviceID == e.Data.DeviceIDAdapterLastSeen_Ref)
                                        {
                                            r.FillFromCMIOB_Adapter(adp);
                                            misMain.ForceRtrExtData(adp.DeviceID); // force rtr ext timestamp update for correct mask Setup Mode
                                            break;
                                        }
                                    }
                                }
                            }

                            // The new entry is not marked for selection here.
                            // SetPageTitleAndSelection decides whether it is selected and counted.
                            MViewType<VMDRouter> r1 = new MViewType<VMDRouter>(r);

                            vm.Router.Add(r1);
                            SetPageTitleAndSelection();
                        }

                        return null;
                    }), null);
            }
        }

        #region if VisibilityState == MVRouterVisibility.Active then its in CMIOBList
        /// <summary>
        /// Opens the browser only after ValidateSelection has passed. The address is the A.Q.B
        /// format value with the selected entry's LocalIP inserted.
        /// </summary>
        internal void OnCMDOpenSelectedRouter()
        {
            if (ValidateSelection() == true)
            {
                string startpath = string.Format(A.Q.B(SID.BrowserUrlToRouter), vm.SelectedNetworkDevice.Value.Value.LocalIP);
                Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(startpath, true);
            }
        }

        /// <summary>
        /// Starts the configuration wizard with the selected router's SerialNumber. The returned
        /// result is not examined.
        /// </summary>
        internal void OnCMDConfSelectedRouter()
        {
            if (ValidateSelection() == true)
            {
                WizConnectionResult wizRes;
                wizRes = BELVOLIA.Shared.CallWizConn.CallCnfRouterWLAN(vm.SelectedNetworkDevice.Value.Value.SerialNumber);
            }
        }

        /// <summary>
        /// Called directly and after a failed connect or disconnect. A device whose ModelName
        /// equals the unknown-type value gets an information box instead of a password prompt.
        /// </summary>
        internal void WrongRouterPWD()
        {
            if (ValidateSelection() == true)
            {
                if (!vm.SelectedNetworkDevice.Value.Value.ModelName.Equals(A.Q.B(SID.DefaultGatewayTitleUnknownType)))
                {
                   
                    string errMSG = string.Format(A.Q.B(SID.Router_Input_If_configured), vm.SelectedNetworkDevice.Value.Value.ModelName);

                    DlgManagerNS.DlgPasswordResult res = 
                        DlgManagerNS.DlgPassword.Show(SafeOwner(), A.Q.B(SID.Router_Please_Input_Password), errMSG, out string pwd);

                    // The password is kept only when the dialog returns OK. The in-progress flag
                    // wraps the call, so SetPageTitleAndSelection leaves the button text alone in
                    // the meantime.
                    if (res == DlgPasswordResult.OK)
                    {
                        _ConnectDisconnectInProgress = true;
                        _RouterConfigPwd = pwd;
                        this.Connect_DisconnectTR64Router();
                        _ConnectDisconnectInProgress = false;
                    }
                }
                else
                {
                    string errMSG = string.Format(A.Q.B(SID.Router_Details_Pwd_not_supported));
                    DlgManagerNS.MessageBox.Show(SafeOwner(), A.Q.B(SID.MsgBoxMesage), errMSG,
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Needs a stored password and a valid selection. It runs the request on the progress
        /// dialog's worker, then reacts to RouterResultArgs.
        /// </summary>
        internal void Connect_DisconnectTR64Router()
        {
            if (_RouterConfigPwd == null)
            {
                this.WrongRouterPWD();
                return;
            }

            if (ValidateSelection() == false)
            {
                return;
            }

            DlgTProgress dlgProgressConnect_Disconnect = new DlgTProgress();
            // The request direction follows the status at this moment. Connected leads to a
            // disconnect, and any other status leads to a connect.
            if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus == RTR_CONNECTION_STATUS.Connected)
            {
                dlgProgressConnect_Disconnect.DialogText = A.Q.B(SID.Router_Please_DisconnectRouter); // "Bitte warten...\nSie werden getrennt!";
                _RequestConnect = false;
            }
            else
            {
                dlgProgressConnect_Disconnect.DialogText = A.Q.B(SID.Router_Please_ConnectRouter); // "Bitte warten...\nSie werden verbunden!";
                _RequestConnect = true;
            }

            dlgProgressConnect_Disconnect.CancelAllowed = true;

            DlgProgressSettings dlgProgressSettings = new DlgProgressSettings();
            dlgProgressSettings.StartIncValue = 0;
            dlgProgressSettings.EndIncValue = 100;

            dlgProgressConnect_Disconnect.RunWorkerThread(dlgProgressSettings, new DoWorkEventHandler(DlgProgressConnect_DisconnectWorkerThread));

            // A cancelled dialog or a missing result leads to no reaction at all.
            if (!dlgProgressConnect_Disconnect.Cancelled && RouterResultArgs != null)
            {
                switch (RouterResultArgs.m_eResult)
                {
                    // A configuration manager error opens the password prompt again. A new OK
                    // there calls this method again, so repeated failures keep prompting until the
                    // user leaves the dialog without OK.
                    case E_ACTIONRESULT.CFGMANAGER_ERROR:
                        WrongRouterPWD();
                        break;
                    case E_ACTIONRESULT.E_FATAL_ERROR:
                        // Fatal errors with TR64 codes 707 or 711 end here without a message.
                        if (RouterResultArgs.m_ulTR64Errorcode == 707)
                        {
                            break;
                        }
                        if (RouterResultArgs.m_ulTR64Errorcode == 711)
                        {
                            break;
                        }
                        // Other fatal errors show the action result, the TR64 code and its
                        // description. A failed connect and a failed disconnect use different
                        // texts, but a Yes to either starts the same MainWindowKV_Rep_Wl window.
                        if (_RequestConnect == true)
                        {
                            if (lorravexAppModelMain.MessageBox(
                                     BELVOLIA.Shared.MView.TAHMVMStatic.ViewModelFactory.MainWnd,
                                     A.Q.B(SID.MsgBoxWarning),
                                     A.Q.B(SID.Router_RepairWirelessConnection) + $" {RouterResultArgs.m_eResult} / {RouterResultArgs.m_ulTR64Errorcode}: {RouterResultArgs.m_strTR64Errordescription}",
                                     System.Windows.MessageBoxButton.YesNo,
                                     System.Windows.MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                            {
                                lorravexAppModelMain.WizAccCall(MVShared.Model.MainWindowType.MainWindowKV_Rep_Wl);
                            }
                        }
                        else if (lorravexAppModelMain.MessageBox(
                                     BELVOLIA.Shared.MView.TAHMVMStatic.ViewModelFactory.MainWnd,
                                     A.Q.B(SID.MsgBoxWarning),
                                     A.Q.B(SID.Router_RebootRouter) + $" {RouterResultArgs.m_eResult} / {RouterResultArgs.m_ulTR64Errorcode}: {RouterResultArgs.m_strTR64Errordescription}",
                                     System.Windows.MessageBoxButton.YesNo,
                                     System.Windows.MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                        {
                            lorravexAppModelMain.WizAccCall(MVShared.Model.MainWindowType.MainWindowKV_Rep_Wl);
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Neither Connected nor Connecting opens the MainWindowKV_Rep_Wl window without a
        /// password. Connected or Connecting goes through the password prompt, and
        /// Connect_DisconnectTR64Router then requests a connect for Connecting and a disconnect for
        /// Connected.
        /// </summary>
        internal void OnCMDBtn_Connect_Disconnect()
        {
            if (ValidateSelection() == true)
            {
                if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus != RTR_CONNECTION_STATUS.Connecting)
                {
                    if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus != RTR_CONNECTION_STATUS.Connected)
                    { 
                        if(lorravexAppModelMain != null)
                        {
                            lorravexAppModelMain.WizAccCall(MVShared.Model.MainWindowType.MainWindowKV_Rep_Wl);
                        }
                        return;
                    }
                }

                string errMSG = string.Format(A.Q.B(SID.Router_Please_Input_Password2), vm.SelectedNetworkDevice.Value.Value.ModelName);

                DlgManagerNS.DlgPasswordResult res = 
                    DlgManagerNS.DlgPassword.Show(SafeOwner(), A.Q.B(SID.Router_Please_Input_Password), errMSG, out string pwd);

                if (res == DlgPasswordResult.OK)
                {
                    _ConnectDisconnectInProgress = true;
                    _RouterConfigPwd = pwd;
                    this.Connect_DisconnectTR64Router();
                    _ConnectDisconnectInProgress = false;
                }
            }
        }

        /// <summary>
        /// Runs on the progress dialog's BackgroundWorker thread and reads the selection from the
        /// view model there. Its only output is RouterResultArgs, which the calling method reads.
        /// </summary>
        private void DlgProgressConnect_DisconnectWorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            var args = (DlgProgressSettings)e.Argument;
            TRtrProxy RTRProxy;
            RTRProxy = new TRtrProxy();
            // The proxy is created and initialized on every run. The request below is sent
            // whatever Init returns.
            bool bRes = RTRProxy.Init();

            if (vm.SelectedNetworkDevice.Value.Value != null)
            {

                MACAddress mMACAddress = null;
                try
                {
                    // If the stored MAC cannot be parsed, a progress message is reported and no
                    // request is sent.
                    mMACAddress = MACAddress.Parse(vm.SelectedNetworkDevice.Value.Value.MAC);
                }
                catch (ArgumentException)
                {
                    worker.ReportProgress(20, (object)A.Q.B(SID.Router_Progress_Prepare_Message));
                }
                if (mMACAddress != null)
                {
                    // The selected entry's LocalIP is the fallback address. When misMain knows the
                    // adapter for the entry's DeviceID, the first IPv4 default gateway of that
                    // adapter is used instead.
                    string defaultGateway = vm.SelectedNetworkDevice.Value.Value.LocalIP;
                    ITAHMAppModelMain TAHMAPPModel = System.Windows.Application.Current as ITAHMAppModelMain;
                    MInfraISClientInfoMain misMain = null;
                    if (TAHMAPPModel != null)
                    {
                        misMain = TAHMAPPModel.GetMInfraISClientInfoMain();
                    }

                    if (misMain != null)
                    {
                        var adp = misMain.GetAdapter4ID(vm.SelectedNetworkDevice.Value.Value.DeviceID, true);
                        if (adp != null)
                        {
                            defaultGateway = adp.DefaultIPGatewayIPv4[0];
                        }
                    }

                    // Checks the status again at the time the worker runs and sends either
                    // ForceTermination or RequestConnection with the stored password.
                    if (vm.SelectedNetworkDevice.Value.Value.ConnectionStatus == RTR_CONNECTION_STATUS.Connected)
                    {
                        worker.ReportProgress(20, (object)A.Q.B(SID.Router_Progress_Prepare_Request_Disconnect));
                        RouterResultArgs = RTRProxy.ForceTermination(mMACAddress, defaultGateway, _RouterConfigPwd);
                    }
                    else
                    {
                        worker.ReportProgress(20, (object)A.Q.B(SID.Router_Progress_Prepare_Request_Connect));
                        RouterResultArgs = RTRProxy.RequestConnection(mMACAddress, defaultGateway, _RouterConfigPwd);
                    }
                }
            }
        }

        /// <summary>
        /// Fails, with a message box, when there is no view model, no selected entry, or a null or
        /// empty LocalIP. Every command checks this before it uses the selection.
        /// </summary>
        internal bool ValidateSelection()
        {
            if (vm == null ||
                vm.SelectedNetworkDevice == null ||
                vm.SelectedNetworkDevice.Value == null ||
                vm.SelectedNetworkDevice.Value.Value == null ||
                vm.SelectedNetworkDevice.Value.Value.LocalIP == null ||
                vm.SelectedNetworkDevice.Value.Value.LocalIP.Length == 0)
            {
                string errMSG = string.Format(A.Q.B(SID.Router_Warning_Select_Router));
                DlgManagerNS.MessageBox.Show(SafeOwner(), A.Q.B(SID.MsgBoxMesage), errMSG,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts only for a selected TR64 router with a non-empty DeviceID while misMain is set. It
        /// asks for new extended and device info data, then sets the AAK timestamp to now, so the
        /// AAK check in the TR64 handler measures from this refresh.
        /// </summary>
        internal void UpdateAdditionalInformation()
        {
            if (vm != null &&
                vm.SelectedNetworkDevice != null &&
                vm.SelectedNetworkDevice.Value != null &&
                vm.SelectedNetworkDevice.Value.Value != null &&
                vm.SelectedNetworkDevice.Value.Value.DeviceID != null &&
                vm.SelectedNetworkDevice.Value.Value.DeviceID != string.Empty)
            {
                if (vm.SelectedNetworkDevice.Value.Value.IsTR64Router == true)
                {
                    {
                        if (misMain != null)
                        {
                            misMain.ForceRtrExtData(vm.SelectedNetworkDevice.Value.Value.DeviceID);
                            misMain.ForceRtrDeviceInfoData(vm.SelectedNetworkDevice.Value.Value.DeviceID);

                            vm.SelectedNetworkDevice.Value.Value.AAKProvisioningHelperTimeStamp = System.DateTime.Now;
                        }
                    }
                }
            }
        }

        //----------------------------------------------- end   extra code
        #endregion
    }
}
