using System;
using System.ComponentModel;
using System.Windows;
using DlgMisc;
using FENLENOR;
using MCommon;
using MCommon.Router;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using Welvetro.MInfraIS2.Info;
using Welvetro.RtrAgent;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterPwd
{
    /// <summary>
    /// Page logic of the router password page. The password is checked at the router over TR-064;
    /// in the router WLAN mode it is kept for the transfer and the wizard goes on, in the WLAN
    /// channel mode the new channel is set with it (RouterWLANChannelManager) and the wizard ends.
    /// </summary>
    public class VMLPageCnfRouterPwd : VMLPageBaseEx<VMPageCnfRouterPwd, WizConnectionParameter>
    {
        private MInfraISClientInfoMain _misMain;
        private CMIOB_TR64Router _router;
        private TRtrAgentDoXXXEventArgs _checkResult;

        private bool ChannelMode
        {
            get { return param._startMode == WizConnectionStartMode.CnfWlanChannel; }
        }

        public override void OnInitPage()
        {
            base.OnInitPage();
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app != null)
            {
                _misMain = app.GetMInfraISClientInfoMain();
            }
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            if (ChannelMode)
            {
                vm.SetCnfWlanChannelMode();
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
            }
            else
            {
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
            }
            PageStackTitle = GetResourceString("StackTitle");
            vm.Error.Value = CnfRouterPwdDialogueNotifications._NoError;

            _router = _misMain != null ? _misMain.GetTR64Router4SerialNumber(param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key) : null;
            if (_router == null)
            {
                vm.Error.Value = CnfRouterPwdDialogueNotifications._TR64RouterNotAvailable;
            }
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
            if (!CheckPassword())
            {
                return false;
            }
            param.VMDPageCnfRouterWLAN.rtrConfigPwd = vm.PasswordBoxDB.Passwd.Value;
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        /// <summary>
        /// WLAN channel mode: sets the chosen channel with the checked password and tells the
        /// caller the outcome; the wizard ends either way once the password was accepted.
        /// </summary>
        public override bool OnFinish()
        {
            if (!CheckPassword())
            {
                return false;
            }
            if (ChannelMode)
            {
                SetWlanChannel();
            }
            return base.PageCalledOnFinish(this);
        }

        private void SetWlanChannel()
        {
            VMDPageCnfWLANChannel channelData = param.VMDPageCnfWLANChannel;
            RouterWLANChannelManager manager = new RouterWLANChannelManager();
            TRtrAgentDoXXXEventArgs routerActionResult;
            WLANChannelSetError error = manager.SetWlanChannel(SafeOwner(), channelData.WLANChannelToSet, _router,
                channelData.WLANBssidOfRouter, vm.PasswordBoxDB.Passwd.Value, out routerActionResult);
            switch (error)
            {
                case WLANChannelSetError.Success:
                    manager.ShowSuccessMessageBox(SafeOwner(), channelData.WLANChannelToSet);
                    channelData.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.Success;
                    break;
                case WLANChannelSetError.CouldNotReconnectToWlan:
                    manager.ShowErrorMessageCouldNotReconnect(SafeOwner());
                    channelData.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.ret_failed_SetChannelStatusFailed_more;
                    break;
                case WLANChannelSetError.AbortedBeforeReconnect:
                    channelData.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.AbortedBeforeReconnect;
                    break;
                default:
                    manager.ShowErrorMessageCouldNotSetChannel(SafeOwner());
                    channelData.Result = VMDPageCnfWLANChannel.CnfWLANChannelResult.ret_failed_RouterConfigFailed_more;
                    break;
            }
        }

        /// <summary>
        /// Checks the entered password at the router (behind a progress window); a refusal or
        /// another problem is shown on the page and false is returned.
        /// </summary>
        private bool CheckPassword()
        {
            string pwd = vm.PasswordBoxDB.Passwd.Value;
            if (string.IsNullOrEmpty(pwd))
            {
                vm.Error.Value = CnfRouterPwdDialogueNotifications._WrongPassword;
                return false;
            }
            foreach (char c in pwd)
            {
                if (c < 0x20 || c > 0x7E)
                {
                    vm.Error.Value = CnfRouterPwdDialogueNotifications._WrongCharacterInput;
                    return false;
                }
            }
            if (_router == null || string.IsNullOrEmpty(_router.LocalIPAddr))
            {
                vm.Error.Value = CnfRouterPwdDialogueNotifications._TR64RouterNotAvailable;
                return false;
            }

            _checkResult = null;
            DlgTProgress dlg = new DlgTProgress("Das Gerätepasswort wird geprüft ...");
            dlg.SetWndOwnerSafe(SafeOwner());
            dlg.CancelAllowed = false;
            dlg.RunWorkerThread(pwd, DlgProgressWorkerThreadCheckPwd);
            dlg.SetWndOwnerSafe(null);

            NewErrorDescription error = Match4(_checkResult);
            vm.Error.Value = error;
            return error == CnfRouterPwdDialogueNotifications._NoError;
        }

        private void DlgProgressWorkerThreadCheckPwd(object sender, DoWorkEventArgs e)
        {
            TRtrProxy proxy = new TRtrProxy();
            if (proxy.Init())
            {
                _checkResult = proxy.CheckRouterPWD(_router.MacAddressRtr, _router.LocalIPAddr, (string)e.Argument);
            }
        }

        /// <summary>
        /// The note for the router's answer: none for success, the refused password, or the
        /// configuration the router reports as busy (TR-064 errors 800, 804, 805).
        /// </summary>
        private static NewErrorDescription Match4(TRtrAgentDoXXXEventArgs result)
        {
            // Without an answer from the router the agent hands on empty event data (no action
            // name).
            if (result == null || result.m_Actionname == null)
            {
                return CnfRouterPwdDialogueNotifications._TR64RouterNotAvailable;
            }
            switch (result.m_eResult)
            {
                case E_ACTIONRESULT.OK:
                    return CnfRouterPwdDialogueNotifications._NoError;
                case E_ACTIONRESULT.AUTHORIZATION_ERROR:
                    return CnfRouterPwdDialogueNotifications._WrongPassword;
                case E_ACTIONRESULT.CPEERROR:
                    switch (result.m_ulTR64Errorcode)
                    {
                        case 800: return CnfRouterPwdDialogueNotifications._OtherWebConfigurationActive;
                        case 804: return CnfRouterPwdDialogueNotifications._AAKConfigurationActive;
                        case 805: return CnfRouterPwdDialogueNotifications._OtherTR64ConfigurationActive;
                    }
                    return CnfRouterPwdDialogueNotifications._TR64RouterUnknownError;
                case E_ACTIONRESULT.CLIENTERROR:
                case E_ACTIONRESULT.CLIENTEXCEPTION:
                case E_ACTIONRESULT.WEBEXCEPTIONNOSOAPFAULTPACKET:
                    return CnfRouterPwdDialogueNotifications._TR64RouterNotAvailable;
                default:
                    return CnfRouterPwdDialogueNotifications._TR64RouterUnknownError;
            }
        }
    }
}
