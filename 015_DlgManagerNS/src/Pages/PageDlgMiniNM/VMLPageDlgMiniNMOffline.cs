/*
 * Logic side of the offline mini page. It tracks internet availability, drives the view model into
 * a yellow or offline state, and carries out the page's commands through the app model. OnInitPage
 * caches the app model and its ModelMain, which most later calls use, so it must run first. While
 * the page is active it listens to INetAvailableStateChanged, and OnKillActive removes that
 * subscription. The remaining page calls forward to the base PageCalled methods.
 */
using System;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MCommon;
using System.Windows;
using System.Windows.Threading;
using MVShared.MView.Helper;
using MVShared.Model;
using NotificationSystem;
using Common;
using MWindowsFormsHlp;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    public class VMLPageDlgMiniNMOffline : VMLPageBase
    {
        #region Accessors
        public DlgMiniNMParameter param { get { return base.GetParam<DlgMiniNMParameter>(); } }
        public VMPageDlgMiniNMOffline vm { get { return base.GetVM<VMPageDlgMiniNMOffline>(); } }
        #endregion
        #region Fields
        private ModelMain _modelMain;
        /// <summary>
        /// App model cached from Application.Current. It is also cast to IAppXWindowHandling for
        /// window switching.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain;
        #endregion
        #region PageCalls
        public override void OnInitPage()
        {
            // Assumes the application implements ITAHMAppModelMain, because GetModelMain is called
            // on it directly.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            _modelMain = _lorravexAppModelMain.GetModelMain();

            base.OnInitPage();
            PageCalledOnInitPage(this);
        }
        public override bool OnSetActive()
        {
            // The state is checked at once and again after queued dispatcher work at Normal
            // priority. The view is therefore set now and again after pending UI updates have run.
            CheckAndSeobleNorState();
            _guiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new DispatcherOperationCallback(delegate
                        {
                            CheckAndSeobleNorState();
                            return null;
                        }), null);

            // Paired with the removal in OnKillActive. Delegates to the same instance method
            // compare equal, so the new delegate there removes this one.
            _modelMain.INetAvailableStateChanged += new EventHandler<MISCBCustomEventArgs<bool?>>(_modelMain_INetAvailableStateChanged);
            return PageCalledOnSetActive(this);
        }
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        public override bool OnKillActive()
        {
            _modelMain.INetAvailableStateChanged -= new EventHandler<MISCBCustomEventArgs<bool?>>(_modelMain_INetAvailableStateChanged);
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
        #region ModelMain Event Handling
        private void _modelMain_INetAvailableStateChanged(object sender, MISCBCustomEventArgs<bool?> e)
        {
            // The update is marshalled onto the GUI dispatcher before the view model is touched.
            // null means unknown and gives yellow, false gives offline, and true changes nothing
            // here.
            _guiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new DispatcherOperationCallback(delegate
                        {
                            if (e.Data == null)
                                vm.SetStateYellow();
                            else if (!e.Data.Value)
                                vm.SetStateOffline();
                            return null;
                        }), null);
        }
        #endregion
        #region Methods
        internal void StartWizAcc()
        {
            // Passes MiniNM as the calling window type.
            _lorravexAppModelMain.WizAccCall(MainWindowType.MiniNM);
        }
        internal void NewConnection()
        {
            // Opens the browser through the dialing path with a fixed address and no second
            // argument.
            _lorravexAppModelMain.BrowserStarterWithDialing("http://www.portal.example/service/redir/netzmanager_internet_button_1_201.htm", null);
        }
        internal void OpenNM()
        {
            ((IAppXWindowHandling)_lorravexAppModelMain).TryToSwitchToMainView(true);
        }
        internal void OpenSettings()
        {
            // Switches the page manager to this dialog's settings page.
            _PM.SetActivePage((int)PageIDDlgManager.PageDlgMiniNMSettings, false, true);
        }
        internal void CloseMiniNM()
        {
            ((IAppXWindowHandling)_lorravexAppModelMain).MiniNMCloseClicked();
        }
        internal void CMDSwitchToMainView()
        {
            // Same switch as OpenNM, but resolved from Application.Current instead of the cached
            // model.
            var appXWindowHandling = Application.Current as IAppXWindowHandling;
            appXWindowHandling.TryToSwitchToMainView(true);
        }
        #endregion
        #region Private
        private void CheckAndSeobleNorState()
        {
            // Polled directly, so the state is correct even before any change event arrives.
            var isAvailable = _lorravexAppModelMain.IsINetAvailable();
            if (isAvailable == null)
                vm.SetStateYellow();
            else if (isAvailable == false)
                vm.SetStateOffline();
        }
        #endregion

    }
}
