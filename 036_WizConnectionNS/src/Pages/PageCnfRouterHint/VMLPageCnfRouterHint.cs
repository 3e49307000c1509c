using System.Windows;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MCommon;
using Visibility = System.Windows.Visibility;
using Welvetro.MInfraIS2.Info;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterHint
{
    /// <summary>
    /// Page logic of the hint shown before the router WLAN settings are transferred: what happens
    /// to the WLAN connection, and (when the settings change) that other devices need the new
    /// settings too.
    /// </summary>
    public class VMLPageCnfRouterHint : VMLPageBaseEx<VMPageCnfRouterHint, WizConnectionParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
            PageStackTitle = GetResourceString("StackTitle");

            bool edit = param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.Edit;
            if (edit)
                vm.HeaderTxtMVT.Value = vm._ResultHeaderChange;
            else if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.SwitchON)
                vm.HeaderTxtMVT.Value = vm._ResultHeaderON;
            else
                vm.HeaderTxtMVT.Value = vm._ResultHeaderOFF;

            vm.HintMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ExclamationMark32x32);
            if (IsRouterConnectedViaWLAN())
            {
                vm.HintMessage1TextMvT.Value = "Die neuen Einstellungen werden nun im Router gespeichert und auf diesem Computer übernommen. " +
                    "Während des Vorganges wird es zu einem Verbindungsabbruch kommen, die Verbindung wird danach automatisch wieder hergestellt.";
            }
            else
            {
                vm.HintMessage1TextMvT.Value = "Die neuen Einstellungen werden nun im Router gespeichert und auf diesem Computer übernommen.";
            }

            // Only changed settings concern the other devices of this WLAN.
            vm.HintMessage2ImageMvT.Value = edit ? ImageLoaderExt.GetImageFromEnum(ImagesEnum.Attention24x24) : null;
            vm.HintMessage2TextMvT.Value = edit
                ? "Achtung: Wenn Sie Einstellungen Ihres Routers ändern, müssen Sie alle Geräte, die dieses Funknetzwerk (WLAN) benutzen ebenfalls neu konfigurieren.\n\n" +
                  "Am Ende dieses Assistenten werden Ihnen dazu nochmals die Zugangsdaten angezeigt und die Export-Funktion des Netzmanagers angeboten."
                : "";
            vm.VisibilityHintMessage2.Value = edit ? Visibility.Visible : Visibility.Collapsed;
            vm.VisibilityWLANDataImpExp.Value = edit ? Visibility.Visible : Visibility.Collapsed;

            return base.PageCalledOnSetActive(this);
        }

        private bool IsRouterConnectedViaWLAN()
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            MInfraISClientInfoMain mis = app != null ? app.GetMInfraISClientInfoMain() : null;
            if (mis == null)
            {
                return false;
            }
            CMIOB_TR64Router router = mis.GetTR64Router4SerialNumber(param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key);
            return router != null && mis.IsTR64RouterConnectedViaWLAN(router);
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
    }
}
