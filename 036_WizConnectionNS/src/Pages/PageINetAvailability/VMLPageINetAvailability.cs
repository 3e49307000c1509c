using System;
using System.Windows;
using MCommon;
using Visibility = System.Windows.Visibility;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using Welvetro.MInfraIS2.Info;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageINetAvailability
{
    /// <summary>
    /// Page logic of the first-start page that tells whether the analysis found an Internet
    /// connection, and shows the connections found. Next (or the new-connection command) goes on
    /// to the connection suggestions.
    /// </summary>
    public class VMLPageINetAvailability : VMLPageBaseEx<VMPageINetAvailability, WizConnectionParameter>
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

            if (param.pageWelcomeINetAvailable)
            {
                vm.INetAvailMessage.Value = "Die Verbindungsanalyse hat ergeben, dass Sie bereits mit dem Internet verbunden sind.";
                vm.INetAvailImageSource.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.Information48);
            }
            else
            {
                vm.INetAvailMessage.Value = "Die Verbindungsanalyse hat ergeben, dass Sie noch nicht mit dem Internet verbunden sind.";
                vm.INetAvailImageSource.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.Attention48);
            }

            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            MInfraISClientInfoMain mis = app != null ? app.GetMInfraISClientInfoMain() : null;
            if (mis != null)
            {
                CMIOB_Connection[] connections = mis.GetConnectionObjects();
                ModelMain modelMain = app.GetModelMain();
                if (connections != null && modelMain != null)
                {
                    vm.ConnCtrlLogic.AnalyzeConnectionsAndDisplay(connections, mis, modelMain.GetEstablishedConnectionsFromNM(),
                        vm.ConnCtrlApi, Environment.MachineName, null);
                }
                // The WLAN part of the page is shown when the computer has a WLAN adapter.
                vm.WLANAvailVisibility.Value = new VMLWlanHelper().IsWLANInterfaceAvailable() ? Visibility.Visible : Visibility.Collapsed;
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
