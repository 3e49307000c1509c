/*
 * Lifecycle handler for the manual new-connection page, plus one command method for each
 * connection type the user can pick. Each command records the chosen type in the shared wizard
 * parameter, then asks the page manager _PM to navigate directly from this page. The WLAN commands
 * close the wizard afterwards if navigation left an error-assistance result. The router command
 * looks for a signaled TR64 router first, then falls back to the active default gateway, and shows
 * an error box if neither exists.
 */
using System;
using Welvetro.MInfraIS2.Info;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using System.Windows;
using MCommon;
using MCommon.Helper;
using DlgManagerNS;

namespace WizConnectionNS.Pages.PageConnNewManual
{
    public class VMLPageConnNewManual : VMLPageBaseEx<VMPageConnNewManual, WizConnectionParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }


        public override bool OnSetActive()
        {
            // The choice is reset to undefined and the cached router cleared each time the page
            // becomes active, so a later command starts from a clean state. The buttons are set to
            // 0 after that.
            this.GetParam<WizConnectionParameter>().pageConnNewManualCMDType = PageConnNewManualCMDType.undefined;
            this.param.Tr64RouterFound = null;
            _PM.SetWizardButtons(0);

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



        /// <summary>
        ///  Realisiert die Aktion des WLAN-Profilmanagers
        /// </summary>
        internal void OnCMDConnTypeWLAN()
        {
            // Without a page manager the command does nothing. The type is set before the
            // navigation call, so it is already on param while that call runs, and Result is read
            // only after the call returns.
            if (_PM != null)
            {
                this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.WLAN;
                _PM.OnRealizePageCMDDirectNavig(this);
                if (this.param.Result == WizConnectionResult.StartErrorAssistanceOnWLANError)
                    _PM.CloseWizWithCleanup();
            }
        }

        internal void OnCMDConnTypeTalvoZoHS()
        {
            if (_PM != null)
            {
                // Prepares the hotspot page data for a new profile: encryption
                // NONE_NoEncrypt_OR_WEP, CreateNewProfile true, and no device, SSID or profile
                // name left over from before.
                this.param.VMDPageCnfTalvoZoHS.EncType = WlanHelper.WLanBssidFlatEncType.NONE_NoEncrypt_OR_WEP;
                this.param.VMDPageCnfTalvoZoHS.CreateNewProfile = true;
                this.param.VMDPageCnfTalvoZoHS.DeviceGuidString = null;
                this.param.VMDPageCnfTalvoZoHS.Ssid.Value = null;
                this.param.VMDPageCnfTalvoZoHS.ProfileName.Value = null;
                this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.TalvoZoHS;
                _PM.OnRealizePageCMDDirectNavig(this);
                if (this.param.Result == WizConnectionResult.StartErrorAssistanceOnWLANError)
                    _PM.CloseWizWithCleanup();
            }
        }

        /// <summary>
        /// Unlike the WLAN commands, no Result check follows the navigation here.
        /// </summary>
        internal void OnCMDConnTypeISDNModem()
        {
            if (_PM != null)
            {
                this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.ISDNModem;
                _PM.OnRealizePageCMDDirectNavig(this);
            }
        }



        internal void OnCMDConnTypeLANDSLPPPoE()
        {
            if (_PM != null)
            {

                this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.LANDSLPPPoE;
                _PM.OnRealizePageCMDDirectNavig(this);
            }
        }

        /// <summary>
        /// Works in two stages: a TR64 router if one is found, otherwise the active default
        /// gateway. If there is neither, it shows an error box and does not navigate.
        /// </summary>
        internal void OnCMDConnTypeLANDSLRouter()
        {
            //TR64-Routerobjekt holen
            this.param.Tr64RouterFound = null; //standard
            MInfraISClientInfoMain myTheISMain = null;
            // If the running application is not an ITAHMAppModelMain, myTheISMain stays null, no
            // router or gateway can be found, and the error box is shown.
            var myApp = Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (myApp != null)
                myTheISMain = myApp.GetMInfraISClientInfoMain();

            if (myTheISMain != null)
            {
                var arrTR64Router = myTheISMain.GetTR64RouterObjects();
                if (arrTR64Router != null && arrTR64Router.Length > 0)
                {
                    // Takes the first entry in array order that is both signaled and Found. For [A
                    // unsignaled, B signaled and Found, C signaled and Found], B is taken and C is
                    // never checked.
                    foreach(var itemTR64Router in arrTR64Router)
                    {
                        if (itemTR64Router.isSignaled && itemTR64Router.Visibility == Welvetro.MInfraIS2.Info.Visibility.Found)
                        {
                            this.param.Tr64RouterFound = itemTR64Router;
                            break; //gefunden nehmen wir den ersten passenden Router
                        }
                    }
                }
            }

            // Reset on every call, so a gateway string from an earlier call is not left on param
            // when a TR64 router is found.
            this.param.pageConnNewUnknownDefaultGW = String.Empty; //standard
            //Kein TR64-Router gefunden: Fallback auf das aktive Default-Gateway
            if (this.param.Tr64RouterFound == null)
            {
                string defaultGWFullString = null;
                CMIOB_Connection gatewayConnection = null;
                CMIOB_IPMac gatewayIpMac = null;
                CMIOB_Adapter gatewayAdapter = null;
                bool isWLan = false;
                bool success = false;

                // Of the query's outputs, only the gateway string is kept on param. success stays
                // false when there is no info object.
                if (myTheISMain != null)
                    success = myTheISMain.GetActiveDefaultGatewayInfo(out defaultGWFullString, out gatewayAdapter, out gatewayConnection, out gatewayIpMac, out isWLan);

                if (success)
                {
                    //TR64-Obj nicht da, MInfraIS meldet Defaultgateway, Fallback-Aufruf-Szenario
                    this.param.pageConnNewUnknownDefaultGW = defaultGWFullString;
                    this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.LANDSLRouter;
                    _PM.OnRealizePageCMDDirectNavig(this);
                    return;
                }
                else
                {
                    //nichts gefunden: Meldung anzeigen, Abbruch
                    string message = String.Format("Es wurde kein Router erkannt.\n\n" + "Schliessen Sie einen Speedport Router an und schalten Sie ihn ein. " 
                    + "Warten Sie ein bis zwei Minuten und versuchen Sie diese Auswahl noch einmal.");
                    // After the box the method returns without navigating, so the page stays
                    // current and the user can try the choice again.
                    DlgManagerNS.MessageBox.Show(SafeOwner(), "Verbindungsassistent", message, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            else
            {
                //TR64-Obj da, ist jetzt in this.param.Tr64RouterFound gecached
                //dann hier nun die Aktion für TR64 aufrufen
                if (_PM != null)
                {
                    // Both branches use the LANDSLRouter type. What tells them apart is whether
                    // Tr64RouterFound is set or pageConnNewUnknownDefaultGW holds the gateway
                    // string.
                    this.param.pageConnNewManualCMDType = PageConnNewManualCMDType.LANDSLRouter;
                    _PM.OnRealizePageCMDDirectNavig(this);
                    return;
                }
            }
        }

    }
}
