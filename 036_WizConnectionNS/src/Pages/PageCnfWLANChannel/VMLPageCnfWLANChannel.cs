/*
 * Runs the wizard page where the user picks a WLAN channel for the router, or asks for a router
 * reset instead. It also shows how many other visible networks use each channel, and it checks the
 * choice against the channel list of the router connection's band (2.4 or 5 GHz). On activation it
 * resets the view model, picks the band, fills the coverage list, starts a 10-second refresh timer
 * and subscribes to BSSID and connection change callbacks; deactivation undoes the timer and the
 * subscriptions. The change callbacks only set a flag on the timer, while each refresh tick on the
 * GUI thread rechecks the router connection and rebuilds coverage. OnNext turns the choice into a
 * channel number (0 for reset) and stores it in the shared wizard parameter.
 */
using System;
using MCommon;
using MCommon.Helper;
using MCommon.Utils;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using System.Windows;
using System.Linq;
using DlgManagerNS;
using System.Text;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfWLANChannel
{
    public class VMLPageCnfWLANChannel : VMLPageBaseEx<VMPageCnfWLANChannel, WizConnectionParameter>
    {
        /// <summary>
        /// Interval in milliseconds handed to RefreshTimer: 10 * 1000 = 10000.
        /// </summary>
        private const int refreshTimerInterval = 10 * 1000; //10 seconds

        /// <summary>
        /// Assigned only when the application implements ITAHMAppModelMain; UpdateWlanCoverage
        /// returns early while it is null.
        /// </summary>
        private MInfraISClientInfoMain _misMain;
        
        /// <summary>
        /// Created once in OnInitPage, started in OnSetActive and stopped in OnKillActive, so it
        /// only ticks while the page is active.
        /// </summary>
        private RefreshTimer _completeListRefreshTimer;


        public override void OnInitPage()
        {
            var app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                _misMain = app.GetMInfraISClientInfoMain();
            }
            
            // The timer and its Refresh handler are set up before base.OnInitPage, so they already
            // exist when any later activation starts the timer.
            _completeListRefreshTimer = new RefreshTimer(refreshTimerInterval);
            _completeListRefreshTimer.Refresh += this._completeListRefreshTimer_Refresh;

            base.OnInitPage();

            PageCalledOnInitPage(this);


        }

        public override bool OnSetActive()
        {
            this.SendInpixCnfWlanChannelCalled();

            //init
            this.vm.ResetRouter.Value = false;
            // An empty string never parses as a uint, so OnNext refuses to continue until a
            // channel is entered or ResetRouter is set.
            this.vm.SelectedWlanChannel.Value = "";
            // Next starts disabled on each activation and is enabled again only through
            // ActivateNextButton.
            this.DeactivateNextButton();

            // The band of the BSSID the router is reached through decides which channel list
            // applies in validation and in the error message.
            var wlanConnectionToRouter = this.param.VMDPageCnfWLANChannel.WLANBssidOfRouter;

            //check ghz of connection to router
            if (WLANBssidHelper.Is24GHz(wlanConnectionToRouter))
            {
                this.vm.GHzMode.Value = VMDGHzMode.GHz24;
            }
            else if (WLANBssidHelper.Is5GHz(wlanConnectionToRouter))
            {
                this.vm.GHzMode.Value = VMDGHzMode.GHz5;
            }
            else
            {
                // When the BSSID is neither 2.4 nor 5 GHz, the error result is recorded in the
                // parameter before the wizard is closed as canceled, so the caller can tell why it
                // ended.
                this.param.VMDPageCnfWLANChannel.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.Error_WlanCtrlNotInitializedGhz;
                this._PM.CloseWizWithCleanup(WizCloseState.Canceled);
            }

            //init
            this.UpdateWlanCoverage(wlanConnectionToRouter);
            this.UpdateWlanConnectionToRouter(wlanConnectionToRouter);
            this._completeListRefreshTimer.StartRefreshTimer();

            //set cb event
            var app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                var misCB = app.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    // These subscriptions are removed in OnKillActive; the add and remove must
                    // stay paired, or every reactivation would attach the handlers once more.
                    misCB.InfoCMIOB_WLanBssid_Changed += this.misCB_InfoCMIOB_WLanBssid_Changed;
                    misCB.InfoCMIOB_Connection_Changed += this.misCB_InfoCMIOB_Connection_Changed;
                }
            }

            //update page state
            return base.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Reports that the page was opened; it is skipped without error when the application or
        /// its reporting service is missing.
        /// </summary>
        private void SendInpixCnfWlanChannelCalled()
        {
            var app = Application.Current as ITAHMAppModelMain;
            if (app == null)
            {
                return;
            }
            var inPixReporting = app.GetIInPixReporting();
            if (inPixReporting == null)
            {
                return;
            }

            inPixReporting.EnqueueInPixCnfWLANChannelCalled();
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            // Stopping the timer here ends the periodic coverage rebuild and connection check
            // while the page is not active.
            this._completeListRefreshTimer.StopRefreshTimer();

            //remove cb event
            var app = Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (app != null)
            {
                var misCB = app.GetMInfraISClientInfoCBImpl();
                if (misCB != null)
                {
                    misCB.InfoCMIOB_WLanBssid_Changed -= this.misCB_InfoCMIOB_WLanBssid_Changed;
                    misCB.InfoCMIOB_Connection_Changed -= this.misCB_InfoCMIOB_Connection_Changed;
                }
            }
            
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

        /// <summary>
        /// Returns false to keep the user on the page. For example, with ResetRouter set the
        /// channel is 0 and no parsing or validation runs; with "6" in 2.4 GHz mode, 6 is checked
        /// against Get24GHzChannels; with "abc" parsing fails and the allowed list is shown.
        /// </summary>
        public override bool OnNext()
        {
            uint resultantWlanChannel;

            //reset router && no wlan channel selected
            if (this.vm.ResetRouter.Value)
            {
                resultantWlanChannel = 0;
            }
            //user have to select a channel (conditional)
            else
            {
                // TryParse fails for empty, negative, non-numeric and too-large input (above
                // uint.MaxValue), and each of these shows the error message.
                var parseResult = uint.TryParse(this.vm.SelectedWlanChannel.Value, out resultantWlanChannel);
                                
                if (!parseResult)
                {
                    this.ShowSelectedChannelErrorMessage();
                    return false;
                }
            }


            //check if the channel is correct
            if (resultantWlanChannel != 0)
            {
                if (!ValidateSelectedChannel(resultantWlanChannel))
                {
                    this.ShowSelectedChannelErrorMessage();
                    return false;
                }
            }

            //fill parameter
            this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key = this.param.VMDPageCnfWLANChannel.RouterToConfigure.Serialnumber;
            this.param.VMDPageCnfWLANChannel.WLANChannelToSet = resultantWlanChannel;

            //goto config page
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

        /// <summary>
        /// Builds a German message that lists the allowed channels of the current band; when
        /// GHzMode is neither band, it only states that the channel is not valid.
        /// </summary>
        private void ShowSelectedChannelErrorMessage()
        {
            var sb = new StringBuilder();

            if (this.vm.GHzMode.Value == VMDGHzMode.GHz5)
            {
                var channels = WLANBssidHelper.Get5GHzChannels();

                sb.Append("Der gewählte WLAN-Kanal muss einem der folgenden möglichen WLAN-Kanäle entsprechen: ");
                sb.Append(UIntArrayToString(channels));
            }
            else if (this.vm.GHzMode.Value == VMDGHzMode.GHz24)
            {
                var channels = WLANBssidHelper.Get24GHzChannels();

                sb.Append("Der gewählte WLAN-Kanal muss einem der folgenden möglichen WLAN-Kanäle entsprechen: ");
                sb.Append(UIntArrayToString(channels));
            }
            else
            {
                sb.Append("Der gewählte WLAN-Kanal entspricht keinem gültigen Kanal.");
            }

            DlgManagerNS.MessageBox.Show(this._PM.wndOwnable,
                "Netzmanager",
                sb.ToString(),
                MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Joins the numbers with ", ", for example {1, 6, 11} gives "1, 6, 11"; an empty array
        /// gives an empty string.
        /// </summary>
        private string UIntArrayToString(uint[] array)
        {
            var sb = new StringBuilder();

            for (int i = 0; i < array.Length; i++)
            {
                sb.Append(array[i]);
                if (i < (array.Length-1))
                {
                    sb.Append(", ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks membership in the channel list of the current band with LINQ Contains; any other
        /// GHzMode rejects every channel.
        /// </summary>
        private bool ValidateSelectedChannel(uint selectedChannel)
        {
            if (this.vm.GHzMode.Value == VMDGHzMode.GHz5)
            {
                var result = WLANBssidHelper.Get5GHzChannels();
                return result.Contains(selectedChannel);
            }
            else if (this.vm.GHzMode.Value == VMDGHzMode.GHz24)
            {
                var result = WLANBssidHelper.Get24GHzChannels();
                return result.Contains(selectedChannel);
            }
            return false;
        }

        public void ActivateNextButton()
        {
            this._PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.NextButtonEnabled);
        }

        public void DeactivateNextButton()
        {
            this._PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.NextButtonDisabled);
        }

        #region Events

        /// <summary>
        /// Both change handlers only set RefreshNeeded on the timer; the coverage rebuild and the
        /// connection check run in _completeListRefreshTimer_Refresh.
        /// </summary>
        private void misCB_InfoCMIOB_WLanBssid_Changed(object sender, MISCBCustomEventArgs<CMIOB_WLanBssid> e)
        {
            this._completeListRefreshTimer.RefreshNeeded = true;
        }

        private void misCB_InfoCMIOB_Connection_Changed(object sender, MISCBCustomEventArgs<CMIOB_Connection> e)
        {            
            this._completeListRefreshTimer.RefreshNeeded = true;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Counts other networks per channel, using only visible and signaled BSSIDs with a
        /// non-empty channel list and skipping the router's own BSSID. Example: two other BSSIDs on
        /// channel 6 and one on channels 1 and 2 give the items (6, 2), (1, 1) and (2, 1), in the
        /// order they are met.
        /// </summary>
        private void UpdateWlanCoverage(CMIOB_WLanBssid wlanConnectionToRouter)
        {
            if (this._misMain == null)
            {
                return;
            }

            var allWLANBssids = _misMain.GetWLanBssidObjects();

            var completeWLANBssids = from c in allWLANBssids
                                     where c.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible && c.isSignaled && c.ChannelList != null && c.ChannelList.Length > 0
                                     select c;

            //set heavy databinding changes
            this.vm.ChannelCoverageItems.DisableCollectionChangedEvents();
            this.vm.ChannelCoverageItems.Clear();

            foreach (var eachWLanBssid in completeWLANBssids)
            {
                //omit connection to router
                if (eachWLanBssid.ID.Equals(wlanConnectionToRouter.ID))
                {
                    continue;
                }

                //update channel coverage
                foreach (var eachChannel in eachWLanBssid.ChannelList)
                {
                    this.AddChannelCoverage(eachChannel);
                }
            }

            this.vm.ChannelCoverageItems.EnableCollectionChangedEvents();
            this.vm.ChannelCoverageItems.FireCollectionChanged();
        }

        /// <summary>
        /// Searches linearly for an item with this channel and adds 1 to its WLANCount, or else
        /// adds a new item with count 1, so each channel appears at most once in the list.
        /// </summary>
        private void AddChannelCoverage(int eachChannel)
        {
            VMDChannelCoverageItem existingChannelCoverage = null;

            foreach (var eachChannelCoverage in this.vm.ChannelCoverageItems)
            {
                if (eachChannelCoverage.Channel == eachChannel)
                {
                    existingChannelCoverage = eachChannelCoverage;
                    break;
                }
            }

            if (existingChannelCoverage == null)
            {
                this.vm.ChannelCoverageItems.Add(new VMDChannelCoverageItem(eachChannel, 1));
            }
            else
            {
                existingChannelCoverage.WLANCount += 1;
            }
        }

        /// <summary>
        /// Builds the comma-separated text of the router connection's channels, for example 36 and
        /// 40 give "36, 40", and adds each channel to ConnectedWlanChannels along the way.
        /// </summary>
        private void UpdateWlanConnectionToRouter(CMIOB_WLanBssid wlanConnectionToRouter)
        {
            if (wlanConnectionToRouter == null || wlanConnectionToRouter.ChannelList == null || wlanConnectionToRouter.ChannelList.Length < 0)
            {
                return;
            }

            var sb = new StringBuilder();

            foreach (var eachChannel in wlanConnectionToRouter.ChannelList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(eachChannel);

                this.vm.ConnectedWlanChannels.Add(eachChannel);
                
            }

            this.vm.ConnectedWlanChannels4TextBlock.Value = sb.ToString();
        }

        /// <summary>
        /// Looks for a currently connected WLAN connection with the same ID as the given one; a
        /// null or empty list counts as not connected.
        /// </summary>
        private bool IsConnectionToRouterStillEstablished(CMIOB_Connection wlanConnection2Router)
        {
            var connectedWLANConnections = this._misMain.GetConnectedWLANConnections();

            if (connectedWLANConnections == null || connectedWLANConnections.Count <= 0)
            {
                return false;
            }


            bool isFound = false;

            foreach (var eachConnectedWLANConnection in connectedWLANConnections)
            {
                if (eachConnectedWLANConnection.ID.Equals(wlanConnection2Router.ID))
                {
                    isFound = true;
                    break;
                }
            }

            return isFound;
        }

        #endregion

        /// <summary>
        /// The work is queued to the GUI dispatcher with BeginInvoke, because it changes view-model
        /// collections and may close the wizard; with no dispatcher set, the tick does nothing.
        /// </summary>
        private void _completeListRefreshTimer_Refresh(object sender, EventArgs e)
        {
            if (this._guiDispatcher != null)
            {
                this._guiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate()
                {
                    //ensure that user got disconnected - if no WlanConnection to router is available, terminate wlan wizard
                    if (!IsConnectionToRouterStillEstablished(this.param.VMDPageCnfWLANChannel.WLANConnection))
                    {
                        this.param.VMDPageCnfWLANChannel.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.Error_RouterConnectionMissing;
                        this._PM.CloseWizWithCleanup(WizCloseState.Canceled);
                        return;
                    }

                    //update wlan coverage
                    this.UpdateWlanCoverage(this.param.VMDPageCnfWLANChannel.WLANBssidOfRouter);
                });
            }
        }

    }
}
