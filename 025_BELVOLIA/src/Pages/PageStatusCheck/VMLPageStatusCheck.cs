using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using Welvetro.MInfraIS2.Info;
using MCommon.Helper;
using MCommon;
using BELVOLIA.Shared;
using MVShared.Model;
using Welvetro.MSystemHlp.OS;
using System.Threading;
using WizConnectionNS.Shared.MView;

namespace BELVOLIA.Pages.PageStatusCheck
{
    /// <summary>
    /// Page logic for the status check. It keeps the router target for the wireless channel command
    /// current while the page is active.
    /// </summary>
    class VMLPageStatusCheck : VMLPageBase
    {
        #region      F i e l d s

        /// <summary>
        /// The fields are set together when a wireless connection to a TR-064 router is found. They
        /// are kept when it is lost, so they can be stale and are only used when all three are
        /// non-null.
        /// </summary>
        private CMIOB_WLanBssid _connectedWlanBssidToRouter;
        private CMIOB_Connection _routerConnection;
        private CMIOB_TR64Router _routerToConfigure;

        #endregion   F i e l d s

        #region      C o n s t r u c t o r

        public VMLPageStatusCheck()
        {
        }

        #endregion   C o n s t r u c t o r

        #region      P r o p e r t i e s

        /// <summary>
        /// Typed view model of this page. It is fetched on each access, not cached.
        /// </summary>
        public VMPageStatusCheck vm
        {
            get { return GetVM<VMPageStatusCheck>(); }
        }

        #endregion   P r o p e r t i e s

        #region      P a g e   B e h a v i o r

        /// <summary>
        /// Called when a Page has been created and initialized. 
        /// The parent class (VMLPageBase) has initalized a PageDispatcher and a InputEventListener.
        /// Note that the included page event handling code comprises of overriding OnInitPage,
        /// OnSetActive, OnKillActive, OnCancel, OnQueryCancel. Also note that there is no 
        /// corresponding INotifyPropertyChanged listener part for the event handling. 
        /// It is already implemented in the ModelView/View (VM/VL) framework as it is built
        /// into the architecture of MVShared.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage(); // do not remove this call
            PageCalledOnInitPage(this); // do not remove this call
        }

        /// <summary>
        /// Gets called when this page gets activated in any way (when jumping from one page
        /// to another). Note that this event handling also includes the possibility that the user
        /// pressed the BACK or NEXT command button! ---> careful treatment of pressing
        /// the back command button required to preserve the page history.
        /// </summary>
        /// <returns> return false if no screen update should be done in OnKillActiveCurrentPage </returns>
        public override bool OnSetActive()
        {
            // Sets the command link state before subscribing, so the page shows a correct state
            // even if no connection event ever arrives.
            UpdateCnfWlanChannelCommandLinkState();

            ITAHMAppModelMain main = Application.Current as ITAHMAppModelMain;
            if (main != null)
            {
                MInfraISClientInfoCBImpl cbImpl = main.GetMInfraISClientInfoCBImpl();
                if (cbImpl != null)
                {
                    // Subscribes to connection changes for as long as the page is active.
                    // OnKillActive removes the handler again, so each activation must be matched
                    // by a deactivation, or the handler runs more than once per event.
                    cbImpl.InfoCMIOB_Connection_Changed += new EventHandler<MISCBCustomEventArgs<CMIOB_Connection>>(CBImpl_InfoCMIOB_Connection_Changed);
                }
            }

            PageCalledOnSetActive(this); // do not remove this call
            return base.OnSetActive(); // do not remove this call
        }

        /// <summary>
        /// This code fragment is called when the OnSetActive() is terminted and everything
        /// is operational. Use it to setup the interactive elements of the page.
        /// </summary>
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this); // do not remove this call
        }

        /// <summary>
        /// Gets called when removed from the screen (when jumping from one page to
        /// another). Note that this event handling also includes the possibility that the user
        /// pressed the BACK or NEXT command button! ---> careful treatment of pressing
        /// the back command button required to preserve the page history.
        /// </summary>
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this); // do not remove this call
        }

        /// <summary>
        /// Gets called when this page gets deactivated in any way (when jumping from one page
        /// to another). Note that this event handling also includes the process in which the user
        /// pressed the BACK or NEXT command button! ---> careful treatment of pressing
        /// the back button required to preserve the page history.
        /// </summary>
        /// <returns> false if no screen update should be done</returns>
        public override bool OnKillActive()
        {
            ITAHMAppModelMain main = Application.Current as ITAHMAppModelMain;
            if (main != null)
            {
                MInfraISClientInfoCBImpl cbImpl = main.GetMInfraISClientInfoCBImpl();
                if (cbImpl != null)
                {
                    // Removing a new delegate works because delegate equality compares target and
                    // method. The handler added in OnSetActive is removed even though it is a
                    // different instance.
                    cbImpl.InfoCMIOB_Connection_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_Connection>>(CBImpl_InfoCMIOB_Connection_Changed);
                }
            }

            // The return value is not used. The base result decides whether the page may be left.
            Boolean retVal = PageCalledOnKillActive(this); // do not remove this call
            return base.OnKillActive(); // do not remove this call
        }

        /// <summary>
        /// Called when that page has been removed from the service (terminates).
        /// </summary>
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this); // do not remove this call
        }

        /// <summary>
        /// 1. This function is called when the next command is pressed or the finish command
        ///    with a with OnQueryIsModified enabled button. Here you can check the input and
        ///    return false if something is wrong to prevent leaving this page and going to the next
        ///    page until all errors specified by the user have been fixed.
        /// 2. note that there is no / missing a corresponding INotifyPropertyChanged methods,
        ///    because these methods are already included from the previous wizard discussions.
        /// </summary>
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this); // do not remove this call
        }

        /// <summary>
        /// This function is called when the user pressed the cancel button. You can check the input here and
        /// return false if something is wrong to prevent the cancel operation until all errors
        /// specified by the user have been fixed.
        /// </summary>
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this); // do not remove this call
        }

        /// <summary>
        /// This function is called when the user pressed the cancel button. Yuu may close this page
        /// e.g. saving / storingfor canceling all editings.
        /// </summary>
        public override void OnCancel()
        {
            PageCalledOnCancel(this); // do not remove this call
        }

        #endregion      P a g e   B e h a v i o r

        /// <summary>
        /// Connection events can arrive on a non-UI thread. The update touches view-model values
        /// bound to the GUI, so it is queued to the GUI dispatcher and runs asynchronously.
        /// </summary>
        void CBImpl_InfoCMIOB_Connection_Changed(object sender, MISCBCustomEventArgs<CMIOB_Connection> e)
        {
            _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(
                delegate()
                {
                    UpdateCnfWlanChannelCommandLinkState();
                }));
        }

        /// <summary>
        /// Does nothing unless a router connection has been captured at some point. The captured
        /// values may come from an earlier connection and not the current one.
        /// </summary>
        internal void CCTCnfWlanChannel_Executed()
        {
            if (_connectedWlanBssidToRouter == null
                || _routerConnection == null
                || _routerToConfigure == null)
            {
                return;
            }
            // The wizard result is not evaluated.
            WizConnectionResult wizConnResult = CallWizConn.CallCnfWLANChannel(_connectedWlanBssidToRouter, _routerConnection, _routerToConfigure);
        }

        /// <summary>
        /// Asks for the best wireless connection to a TR-064 router. If one exists, it enables the
        /// channel command and clears its tooltip. If not, it disables the command and shows a
        /// tooltip explaining why.
        /// </summary>
        private void UpdateCnfWlanChannelCommandLinkState()
        {
            CMIOB_WLanBssid connectedWlanBssid = null;
            CMIOB_Connection connection = null;
            CMIOB_TR64Router routerConfServer = null;
            ITAHMAppModelMain main = Application.Current as ITAHMAppModelMain;
            if (main != null)
            {
                MInfraISClientInfoMain mis = main.GetMInfraISClientInfoMain();
                if (mis != null)
                {
                    mis.GetFirstBestWLANConnectionToTR64Router(out connectedWlanBssid, out connection, out routerConfServer);
                }
            }

            // Only the BSSID is checked. The connection and router from the same call are assumed
            // to be set whenever the BSSID is.
            if (connectedWlanBssid != null)
            {
                // The BSSID and the connection are stored as clones, so later changes to the live
                // objects do not change the stored target. The router is kept by reference.
                _connectedWlanBssidToRouter = CMIOBObjectCopier.Clone<CMIOB_WLanBssid>(connectedWlanBssid);
                _routerConnection = CMIOBObjectCopier.Clone<CMIOB_Connection>(connection);
                _routerToConfigure = routerConfServer;

                vm.CmdLinkCnfWlanChannelIsEnabled.Value = true;
                vm.CCTCnfWlanChannel.ToolTip.Value = null;
                vm.CmdLinkCnfWlanChannelToolTipIsEnabled.Value = false;
                return;
            }

            // keep last given data of _connectedWlanBssidToRouter to give more background information in messages

            vm.CmdLinkCnfWlanChannelIsEnabled.Value = false;
            vm.CCTCnfWlanChannel.ToolTip.Value = MapDefines.msPageStatusCheckCCTCnfWlanChannelDiableInfo;
            vm.CmdLinkCnfWlanChannelToolTipIsEnabled.Value = true;
        }
    }
}
