/*
 * Fills a connection-picker page with connections of one type taken from the application's
 * MInfraIS client info, and writes the user's choice into the dialog parameter. Each activation
 * runs UpdateConnections, which saves the selection, rebuilds vm.Connections from WLAN profiles or
 * RAS entries according to param.ConnectionType, overlays live state from the current connection
 * objects through MergeSingleConnection, and restores the selection. OnApply copies the chosen
 * connection and the Dial result into param, and OnCancel sets Cancel. The other lifecycle
 * callbacks defer to the page manager through the base PageCalled methods.
 */
using DlgManagerNS.Shared.View.Helper;
using MCommon;
using Welvetro.MInfraIS2.Info;
using MVShared.MView.BaseClasses;
using Welvetro.MSystemHlp.Ras;
using MVShared;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System;
using System.Windows;
using DlgManagerNS.Pages.PageDlgDialConnection;

namespace DlgManagerNS.Pages.PageDlgDialConnection
{
    public class VMLPageDlgDialConnection : VMLPageBase
    {
        #region Members

        #endregion

        #region Properties

        /// <summary>
        /// Typed view of the dialog parameter shared with the page manager, fetched again on every
        /// access.
        /// </summary>
        public DlgDialConnectionParameter param
        {
            get
            {
                return GetParam<DlgDialConnectionParameter>();
            }
        }

        public VMPageDlgDialConnection vm
        {
            get
            {
                return GetVM<VMPageDlgDialConnection>();
            }
        }


        #endregion

        #region Page Events

        /// <summary>
        /// The entry argument is not used; the connection to dial is read from
        /// vm.SelectedConnection in OnApply.
        /// </summary>
        internal void CMDConnectSelectedConn(VMDConnection selectedConnEntry)
        {
            _PM.ImformCmdReqApplyOK();
        }

        internal void CMDConnectionCategory(VMDConnection selectedConnEntry)
        {

        }

        #endregion

        #region Callbacks From Page Events

        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);

        }

        /// <summary>
        /// Wird automatisch aufgerufen wenn die Page angezeigt wird.
        /// Wir doing UI und Daten aktualisiert (Source=MCommon.MInfraISClientInfoMain)
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            // The list is rebuilt before the manager is told the page is active, so the page shows
            // connection state as of this activation.
            UpdateConnections();

            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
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
            // The Cancel result is recorded before the manager handles the cancel.
            param.dlgDialConnectionResult = DlgDialConnectionResult.Cancel;
            base.PageCalledOnCancel(this);
        }

        /// <summary>
        /// Dies wird aufgruefen wenn der Nugtzer auf das Commit-Butten drückt.
        /// Ist der Wert von OnApply =>true wird auch OnOK auf der Page gerufen
        /// </summary>
        /// <returns></returns>
        public override bool OnApply()
        {
            // All three levels must be non-null. With nothing selected, param is left unchanged
            // and the result keeps its previous value, but the base apply still runs.
            if (vm != null && vm.SelectedConnection != null && vm.SelectedConnection.Value != null)
            {
                // The first Value is the selected MViewType wrapper, the second is the
                // VMDConnection it holds.
                param.ConnectionToDial = vm.SelectedConnection.Value.Value;
                param.dlgDialConnectionResult = DlgDialConnectionResult.Dial;
            }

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

        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Returns with an empty list when the application model, the client info or param is
        /// missing; SelectionRestore still runs in that case.
        /// </summary>
        public void UpdateConnections()
        {
            // Selection sichern
            this.SelectionSave();

            // The selection is saved before Clear because clearing removes the selected item;
            // SelectionRestore looks for it again among the rebuilt entries.
            this.vm.Connections.Clear();

            // If the running application does not implement ITAHMAppModelMain, the cast yields
            // null and no entries are loaded.
            ITAHMAppModelMain model = Application.Current as ITAHMAppModelMain;
            if (model != null)
            {
                MInfraISClientInfoMain mInfraIS2ClientMain = model.GetMInfraISClientInfoMain();
                if (mInfraIS2ClientMain != null && param != null)
                {
                    switch (param.ConnectionType)
                    {
                        case DlgDialConnectionType.WLAN:

                            CMIOB_WLanProfile[] wLanProfileObjects = mInfraIS2ClientMain.GetWLanProfileObjects();

                            if (wLanProfileObjects != null)
                            {
                                foreach (CMIOB_WLanProfile wLanProfileOb in wLanProfileObjects)
                                {
                                    // A WLAN profile is listed only if it is signaled, Visible,
                                    // available and not a hotspot, so a visible, signaled hotspot
                                    // profile is skipped.
                                    if (wLanProfileOb.isSignaled &&
                                        wLanProfileOb.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible
                                        && wLanProfileOb.IsHotspot == false
                                        && wLanProfileOb.Availability)
                                    {
                                        VMDConnection entry = new VMDConnection();
                                        entry.FillFromCMIOB_WLanProfile(wLanProfileOb);
                                        this.vm.Connections.Add
                                            (
                                            new MViewType<VMDConnection>(entry));

                                    }
                                }
                            }


                            break;
                        // The PPPoE and ISDN/modem cases read the same RAS entry list and differ
                        // only in the dwType they keep.
                        case DlgDialConnectionType.RASPPPoE:


                            CMIOB_RASEntry[] rasPPPoEEntryObjects = mInfraIS2ClientMain.GetRASEntryObjects();

                            if (rasPPPoEEntryObjects != null)
                            {
                                foreach (CMIOB_RASEntry rasEntryOb in rasPPPoEEntryObjects)
                                {
                                    if (rasEntryOb.isSignaled &&
                                        rasEntryOb.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible &&
                                        rasEntryOb.dwType == RasEntryTypes.PPPoE)
                                    {
                                        VMDConnection entry = new VMDConnection();
                                        entry.FillFromCMIOB_RASEntry(rasEntryOb);
                                        this.vm.Connections.Add
                                            (
                                            new MViewType<VMDConnection>(entry));

                                    }
                                }
                            }



                            break;
                        case DlgDialConnectionType.RASISDNMODEM:


                            CMIOB_RASEntry[] rasISDNEntryObjects = mInfraIS2ClientMain.GetRASEntryObjects();

                            if (rasISDNEntryObjects != null)
                            {
                                foreach (CMIOB_RASEntry rasEntryOb in rasISDNEntryObjects)
                                {
                                    if (rasEntryOb.isSignaled &&
                                        rasEntryOb.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible &&
                                        rasEntryOb.dwType == RasEntryTypes.ISDNMODEM)
                                    {
                                        VMDConnection entry = new VMDConnection();
                                        entry.FillFromCMIOB_RASEntry(rasEntryOb);
                                        this.vm.Connections.Add
                                            (
                                            new MViewType<VMDConnection>(entry));

                                    }
                                }
                            }

                            break;
                        // No entries are added for UMTS, so the list stays empty for that type.
                        case DlgDialConnectionType.UMTS:

                            break;

                    }


                    //Alle Connections durchgehen und falls es schon eine "Entry" gibt,
                    //UI-Status hinterlegen
                    CMIOB_Connection[] connectionObjects = mInfraIS2ClientMain.GetConnectionObjects();
                    // Skipped when the list is empty, since there is no entry to merge into.
                    if (connectionObjects != null && vm.Connections.Count > 0)
                        foreach (CMIOB_Connection conn in connectionObjects)
                        {
                            if (conn.isSignaled)
                            {
                                // Each signaled connection is offered to every entry;
                                // MergeSingleConnection changes only matching entries, and a later
                                // matching connection overwrites the state set by an earlier one.
                                foreach (MViewType<VMDConnection> connEntryMVType in vm.Connections)
                                {
                                    var connEntry = connEntryMVType.Value;
                                    //Find It
                                    MergeSingleConnection(conn, ref connEntry);
                                }

                                // The view is refreshed after each signaled connection so that
                                // changed ConnState values appear in the list.
                                vm.Connections.View.Refresh();
                            }
                        }



                }
            }

            // Restore
            this.SelectionRestore();
        }


        /// <summary>
        /// Copies the live state of one connection into an entry only when both the connection type
        /// and the identity match; any other entry is left untouched.
        /// </summary>
        public void MergeSingleConnection(CMIOB_Connection conn, ref VMDConnection entry)
        {
            if (conn.eConnectionType == ConnectionType.WLan)
            {
                if (entry.Type == VMConnectionType.WLan ||
                    entry.Type == VMConnectionType.WLAN_Hotspot)
                {
                    // The WLAN identity is the profile name, falling back to the SSID when the
                    // profile is empty: with profile "" and SSID "Office", entry.Name is compared
                    // with "Office".
                    string strConnNameToSearch =
                        String.IsNullOrEmpty(conn.WLANProfile)
                            ? conn.WLANSSID
                            : conn.WLANProfile;

                    if ((entry.Name == strConnNameToSearch)
                        &&
                        (entry.DeviceID == conn.WLANorRtrDeviceID))
                    {
                        // WLAN states other than these three leave ConnState as it was.
                        if (conn.WLANConnectedState == WlanConnectionState.Connecting)
                            entry.ConnState = VMConnectionState.Connecting;
                        else if (conn.WLANConnectedState == WlanConnectionState.Connected)
                            entry.ConnState = VMConnectionState.Connected;
                        else if (conn.WLANConnectedState == WlanConnectionState.Disconnected)
                            entry.ConnState = VMConnectionState.Disconnected;
                    }
                }
            }
            else if (conn.eConnectionType == ConnectionType.RAS)
            {
                // RAS connections match only WAN entries, and only by RAS GUID.
                if (entry.Type == VMConnectionType.WAN)
                {
                    if (entry.RASGuid == conn.RASGuidEntry_Key)
                    {
                        if (conn.RASConnected)
                            entry.ConnState = VMConnectionState.Connected;
                        else
                            entry.ConnState = VMConnectionState.Disconnected;
                    }
                }
            }
        }


        #region Selection-Handling

        private void SelectionSave()
        {
            // Hands the current selection to the collection, which SelectionRestore queries after
            // the rebuild.
            this.vm.Connections.SaveSelection(this.vm.SelectedConnection.Value);
        }

        private void SelectionRestore()
        {
            // When nothing is found, the selection property keeps its value.
            var newSelectedConnection = this.vm.Connections.FindSelectionToRestore();
            if (newSelectedConnection != null)
                this.vm.SelectedConnection.Value = newSelectedConnection;
        }
        #endregion

        #endregion

        #region Methods

        internal void EnableDialButton()
        {
            // Only a VMLPageDlgDialConnectionManag offers the commit-button methods; with any
            // other manager type this call, and the one in DisableDialButton, does nothing.
            VMLPageDlgDialConnectionManag pageManagement = _PM as VMLPageDlgDialConnectionManag;
            if (pageManagement != null)
            {
                pageManagement.EnableCommitButton();
            }
        }


        internal void DisableDialButton()
        {
            VMLPageDlgDialConnectionManag pageManagement = _PM as VMLPageDlgDialConnectionManag;
            if (pageManagement != null)
            {
                pageManagement.DisableCommitButton();
            }
        }

        #endregion

    }
}
