/*
 * Shows the access-error wizard as a modal dialog, reads its result parameter and dispatches on
 * the returned result. Each branch queues a report line through the application's reporting
 * interface and then starts the matching follow-up: a connection wizard, a dial, a browser page or
 * a portal page. Report calls reach the application through the static field and follow-up actions
 * through the property, and both read Application.Current. The method returns the wizard's result,
 * or WNCancel when the wizard could not be initialized or gave no result parameter.
 */
using System.Windows;
using Common;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using MCommon;
using MCommon.Dialer;
using MVShared.Model;
using DlgManagerNS;
using MVShared.MView.Helper;
using WizAccessErrorNS.Main;
using WizAccessErrorNS.Shared.MView;
using MVShared.MView;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;

namespace BELVOLIA.Shared
{
    public class CallWizAccErr
    {
        #region variables
        static private ITAHMAppModelMain _lorravexAppModelMain;

        #endregion

        static CallWizAccErr()
        {
        }

        /// <summary>
        /// Reads Application.Current on every access and yields null when the application object
        /// does not implement ITAHMAppModelMain.
        /// </summary>
        private static ITAHMAppModelMain LorravexAppModelMain
        {
            get { return (Application.Current as ITAHMAppModelMain); }
        }

        public static WizAccessErrorResult CallWizAccessError()
        {
            // Uses the view model factory's main window as the wizard's owner.
            return ( CallWizAccessError(TAHMVMStatic.ViewModelFactory.MainWnd) );
        }

        public static WizAccessErrorResult CallWizAccessError(System.Windows.Window owner)
        {
            WizAccessErrorParameter retWAErrParam = null;
            // Returned unchanged when Init fails or the wizard leaves no result parameter.
            WizAccessErrorResult retWAErr = WizAccessErrorResult.WNCancel;
            // Prefix of every report line. Each line is this prefix, the error code as an integer,
            // "%N", then a fixed description; for example, error code 7 gives "WizAccErr_7%N"
            // followed by the text.
            string InpixStart = "WizAccErr_";

            // Assigned on every call, because the branches below call reporting through this field
            // while the actions go through the LorravexAppModelMain property; both read
            // Application.Current.
            _lorravexAppModelMain = (Application.Current as ITAHMAppModelMain);

            WizAccessError klWAE = new WizAccessError(owner);

            // The dialog is shown and the result read only when Init returns true; otherwise
            // retWAErrParam stays null and none of the branches below run.
            if (klWAE.Init() == true)
            {
                bool? res = klWAE.ShowDialog();

                klWAE.GetResultParameter(out retWAErrParam);
            }

            if(retWAErrParam != null)
            {
                // The wizard's result is returned as is, whichever follow-up branch below runs.
                retWAErr = retWAErrParam._WizAccessErrorResult;

                if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_LTEUSB)
                {
                    // Each connection-wizard branch passes MainWindowType.Invalid to the
                    // application call that starts the follow-up.
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1; Aufruf des Erfassungsassistent und Update-Anzeige Wizard LTE/USB", Langu.GetLangLogCode());
                    LorravexAppModelMain.WizConnCallCnfNew(MainWindowType.Invalid);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_DSL)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1; Aufruf des Erfassungsassistent und Update-Anzeige Wizard DSL", Langu.GetLangLogCode());
                    LorravexAppModelMain.WizConnCallCnfNewDSL(MainWindowType.Invalid);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_AAK)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1; Aufruf des AAK", Langu.GetLangLogCode());
                    LorravexAppModelMain.AAKBrowserCall(retWAErrParam._Current_GatewayIP, MainWindowType.Invalid);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_PPPoE)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1; DFÜ Rechner-Splitter mit Trennung bestätigt", Langu.GetLangLogCode());

                    // With exactly one PPPoE/DSL connection it is dialed directly, with more than
                    // one the user picks one in a selector, and with zero only the report is
                    // written.
                    if (retWAErrParam._icountPPPoE_DSL_Connection == 1)
                    {
                        DialResult retDialRes = DialerWithDlg.Dial(TAHMVMStatic.ViewModelFactory.MainWnd, VMConnectionType.RasPhone, retWAErrParam._PPPoE_DSL_Connection, true);
                    }
                    else if (retWAErrParam._icountPPPoE_DSL_Connection > 1)
                    {
                        VMDConnection conSelect = null;
                        DialConnection dcCon = new DialConnection();
                        DlgDialConnectionResult dcRes = DlgDialConnection.Show(null, DlgDialConnectionType.APSelectorDSL, out conSelect);

                        // Dialing starts only when the user chose Connect and the dialog returned
                        // a connection.
                        if (dcRes == DlgDialConnectionResult.Connect)
                        {
                            if (conSelect != null)
                            {
                                bool diapStart = dcCon.StartDial(LorravexAppModelMain, conSelect);
                            }
                        }
                    }
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_CPL)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Aufruf des Browsers", Langu.GetLangLogCode());
                    bool browserStart = Browser.StartDefaultBrowser(@"http://" + retWAErrParam._Current_GatewayIP.ToString(), true);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_WLANHS)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Aufruf des Erfassungsassistenten", Langu.GetLangLogCode());
                    LorravexAppModelMain.WizConnCallCnfNewWLANHS(MainWindowType.Invalid);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.WNUpdate_WLAN)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Versuch der Einwahl mit prifiliertem WLAN", Langu.GetLangLogCode());
                    // Same count rule as for PPPoE: one WLAN profile dials the best available
                    // profile directly, several open the WLAN selector, and zero only reports.
                    if (retWAErrParam._icountWLANProflile == 1)
                    {
                        MInfraISClientInfoMain infisc_main = LorravexAppModelMain.GetMInfraISClientInfoMain();
                        if (infisc_main != null)
                        {
                            // The adapter is looked up by the wizard's current device ID so that
                            // its wmiGUID and NetConnectionID can be passed to the dialer.
                            CMIOB_Adapter adapterDiaEntry = infisc_main.GetAdapter4ID(retWAErrParam._Current_DeviceID);

                            DialResult retDialRes = DialerWithDlg.Dial(TAHMVMStatic.ViewModelFactory.MainWnd, VMConnectionType.Windows7WLAN, VMWLanBssidType.Normal,
                                retWAErrParam._bestAvailableWLANProflileName, adapterDiaEntry.wmiGUID, adapterDiaEntry.NetConnectionID, true);
                        }
                    }
                    else if (retWAErrParam._icountWLANProflile > 1)
                    {
                        VMDConnection conSelect = null;
                        DialConnection dcCon = new DialConnection();
                        DlgDialConnectionResult dcRes = DlgDialConnection.Show(TAHMVMStatic.ViewModelFactory.MainWnd, DlgDialConnectionType.APSelectorWLAN, out conSelect);

                        if (dcRes == DlgDialConnectionResult.Connect)
                        {
                            if (conSelect != null)
                                dcCon.StartDial(LorravexAppModelMain, conSelect);
                        }
                    }
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.InpixLorravex)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Öffne k-Portal", Langu.GetLangLogCode());
                    // The page path is relative and language-specific, built the same way as the
                    // help paths in VMLPageFAQ.
                    BrowserStartCodes startResult = LorravexAppModelMain.BrowserStarterWithDialing(@"netz_html/" + Langu.GetLangCode() + @"/_Support/LORRAVEX.inpix", null, false);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.StartEasySupport)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Option ""EasySupport"" wird gestartet", Langu.GetLangLogCode());
                    // The EasySupport start and not-installed results only open a
                    // language-specific page through BrowserStarterWithDialing.
                    BrowserStartCodes startResult = LorravexAppModelMain.BrowserStarterWithDialing(@"netz_html/" + Langu.GetLangCode() + @"/LORRAVEX/EasySupportInitMsg.inpix", null, false);
                }
                else if (retWAErrParam._WizAccessErrorResult == WizAccessErrorResult.EasySupportNotInstalled)
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1, Option ""EasySupport"" ist nicht installiert", Langu.GetLangLogCode());
                    BrowserStartCodes startResult = LorravexAppModelMain.BrowserStarterWithDialing(@"netz_html/" + Langu.GetLangCode() + @"/LORRAVEX/EasySupportNotInstalledMsg.inpix", null, false);
                } 
                else if ((retWAErrParam._InpixErrorCode != ErrorCode.InstallDrivers) &&
                    (retWAErrParam._InpixErrorCode != ErrorCode.DiaLoginNoModemParam) &&
                    (retWAErrParam._InpixErrorCode != ErrorCode.EasySupportNotInstalled))
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixStart + ((int)retWAErrParam._InpixErrorCode).ToString() + "%N" + @"LORRAVEX_1; unbehandelter Fehler im Erfassungsassistentenaufruf", Langu.GetLangLogCode());
                }

            }

            // Cleanup is called whether or not Init succeeded and the dialog was shown.
            klWAE.Cleanup();
            klWAE = null;

            return (retWAErr);
        }
   
        }

}
