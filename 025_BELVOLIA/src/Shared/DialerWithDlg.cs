/*
 * Runs dial and hangup requests for RAS, WLAN and hotspot profiles behind a progress dialog, then
 * turns their results into error dialogs and application signals. Dial and ConnectTalvoZoHS each
 * pick an engine type and progress text. They build a DialParameter with a fresh protocol file
 * path and the next value of the shared static request counter, then hand off to subDial. subDial
 * runs a DialProgressWorker on the dialog's background thread and reads its last result. It
 * interprets that result per engine, stops the worker, and notifies the application through
 * ITAHMDialerSignals when Application.Current implements it. HangUp ends RAS and plain WLAN
 * connections directly and routes hotspot hangups through progressHangup, which drives a
 * HangupProgressWorker the same way.
 */
#define DEBUGOUT

using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.ComponentModel;

using DlgManagerNS;
using DlgMisc;

using BELVOLIA.Shared.Settings;

using MCommon;
using MCommon.Dialer;

using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.OS;

using MVShared.MView;
using MVShared.MView.Helper;

namespace BELVOLIA.Shared
{

	/// <summary>
	/// Every member is static; the only state shared between calls is the request counter below.
	/// </summary>
	internal class DialerWithDlg
    {

        #region - constructor, members -
        /// <summary>
        /// Counter shared by all dial and hangup requests. Each request increments it before
        /// building its DialParameter, so the first request gets 1. PreCheckDialParams and
        /// SetHangupParams also receive it straight from this field rather than from the parameter
        /// object.
        /// </summary>
        private static uint DialRequestReferer = 0;
        #endregion - constructor, members -

        #region - DialWithDlg -
        /// <summary>
        /// Shortcut overload: any BSSID, no WLAN GUID and an empty device name. Suited to RAS
        /// profiles; a WLAN type passed here reaches the success path with a null WLanGuid, which
        /// is signalled there as an empty Guid.
        /// </summary>
        public static DialResult Dial(Window Owner, VMConnectionType Type, string RasProfile, bool triggerAfterdialActions)
        {
            // The full overload does not use bssidType when choosing an engine, so defaultAny here
            // has no effect on which engine dials.
            return Dial(Owner, Type, VMWLanBssidType.defaultAny, RasProfile, null, string.Empty, triggerAfterdialActions);
        } // end function RasDialWithDlg

        /// <summary>
        /// Runs on the progress dialog's BackgroundWorker thread. The DialResult returned here is
        /// dropped; subDial reads the outcome afterwards through GetLastResult on the same
        /// DialProgressWorker.
        /// </summary>
        private static void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // The worker object arrives as the DoWork argument; if it is not a DialProgressWorker,
            // nothing is dialed.
            DialProgressWorker dpg = e.Argument as DialProgressWorker;
            if (null != dpg)
            {
                DialResult result = dpg.Dial(worker);
            }
            dpg = null;
        } // end function RasDialWorkerThread

        /// <summary>
        /// Only RasToss and the two WLAN types lead to a dial here; any other type returns a
        /// NoDialer result at once. bssidType is accepted but not read.
        /// </summary>
        public static DialResult Dial(Window Owner,
                                      VMConnectionType Type,
                                      VMWLanBssidType bssidType,
                                      string ProfileName,
                                      Guid? WLanGuid,
                                      string DeviceName,
                                      bool triggerAfterdialActions)
        {

            string Message;
            DialerEngineType engineType;
            switch (Type)
            {
                case VMConnectionType.RasToss:
                    {
                        // Each dialing type fixes both the progress text and the engine type
                        // passed on to subDial.
                        Message = (string)(A.Q.B(36352));//"Verbindung wird aufgebaut";
                        engineType = DialerEngineType.RasDialer;
                    }
                    break;

                // Both WLAN types use the WLAN engine here; only ConnectTalvoZoHS selects the
                // WelcomeDialer engine.
                case VMConnectionType.WLanNonTalvoZo:
                case VMConnectionType.WLanTalvoZo:
                    {
                        Message = (string)(A.Q.B(36429));//"WLAN-Verbindung wird aufgebaut";
                        engineType = DialerEngineType.WLanDialer;
                    }
                    break;

                // Returns before the counter is incremented and before
                // CreateUniqueProtocolFilename runs, so unsupported types prune no protocol files.
                default:
                    // keine weiteren Aktionen
                    return new DialResult(DialerEngineType.NoDialer);
            }

            DialRequestReferer++;
            DialParameter dp = new DialParameter();
            // Creating the path also prunes old protocol files. If that fails, an empty string
            // comes back and the dial still proceeds with it.
            dp.DialProtocolFileName = CreateUniqueProtocolFilename();
            dp.ProfileName = ProfileName;
            dp.WLanGuid = WLanGuid; // kann null sein
            dp.DeviceName = DeviceName;
            dp.DialRequestReferer = DialRequestReferer;

            return subDial(Owner, engineType, Message, dp, triggerAfterdialActions);
        }

        /// <summary>
        /// Shared by Dial and ConnectTalvoZoHS. The order is: precheck, run the worker in the
        /// progress dialog, read the last result, show any error dialogs, stop the worker, then
        /// signal the application. Signals and after-dial actions therefore come only after Stop.
        /// </summary>
        private static DialResult subDial(Window Owner,
                                      DialerEngineType engineType,
                                      string Message,
                                      DialParameter param,
                                      bool triggerAfterdialActions)
        {
            DialResult result;
            // This worker receives the protocol path, later supplies the result through
            // GetLastResult and is stopped near the end of this method.
            DialProgressWorker dpo = new DialProgressWorker(param.DialProtocolFileName);
            DlgTProgress dlgTP = new DlgTProgress();
            dlgTP.DialogText = Message;
            dlgTP.CancelAllowed = true;

            // update 2010-12-14: Falls es einen Owner gibt, gesondert behandelt anzeigen!
            IntPtr OwnerHwnd = IntPtr.Zero;
            if (null != dlgTP.Owner)
            {
                OwnerHwnd = (new WindowInteropHelper(dlgTP.Owner)).Handle;
            } // Ende if
            // Automat zur Prüfung der Parameter anstoßen, da der Controller nicht erst aktiviert wird
            bool PreCheckResult = dpo.PreCheckDialParams(engineType, param, DialRequestReferer, OwnerHwnd);
            // When the precheck fails, the dialog and worker thread are skipped. GetLastResult is
            // still read below, so the failure passes through the same error handling as a failed
            // dial.
            if (PreCheckResult == true)
            {
                bool OwnerSet = HelperWindow.SetWndOwnerSafe(dlgTP, Owner);
                // RunWorkerThread starts DlgProgressWorkerThread with dpo as its argument. The
                // dial outcome is read from dpo after this call returns, not from this bool.
                bool DialWorkerResult = dlgTP.RunWorkerThread(dpo, new DoWorkEventHandler(DlgProgressWorkerThread));
            } // Ende if
            result = dpo.GetLastResult();
            // Becomes true only when the user agrees to open the browser after a WISPr error; it
            // then suppresses the hotspot hangup at the end.
            bool doOpenBrowser = false;
            // A nonzero general error code is shown with the profile name and code and skips every
            // engine-specific branch. HasDialError and IsDialFinished keep whatever the worker
            // set.
            if (0 != result.error)
            {
                string StrVar = string.Format(A.Q.B(36508), param.ProfileName, result.error);
                ShowErrorDialog(Owner, StrVar, ErrorActionFlags.no_action);
            }
            else // kein error
            {
                // Prüfe auf spezielle Behandlung
                switch (engineType)
                {
                    case DialerEngineType.RasDialer: // -> RasDialer.DLL
                        // An alreadyConnected DialError from the RAS engine skips all handling
                        // here, leaving the flags as the worker set them.
                        if (DialError.DialError_alreadyConnected != result.DialError)
                        {
                            // RasResult 0 is treated as success and marks the dial finished
                            // without error. Any other value except 160 is expanded by
                            // VerboseDialErrorEx for the error dialog.
                            if (160 != (UInt16)result.RasResult)
                            {
                                if (0 == (UInt16)result.RasResult)
                                {
                                    result.HasDialError = false;
                                    result.IsDialFinished = true;
                                }
                                else
                                {
                                    string strEventId, strEventMessage;
                                    long lExtStatus;
                                    ErrorType eErrTypeCode;
                                    ErrorActionFlags eErrActionBitFlags;

                                    // Out parameters are always assigned, so the action flags are
                                    // valid in both branches below and may make ShowErrorDialog
                                    // offer the access-error wizard.
                                    bool retVal = dpo.VerboseDialErrorEx(result.DialError, param, result, out strEventId, out strEventMessage, out lExtStatus, out eErrTypeCode, out eErrActionBitFlags);
                                    if (retVal == true)
                                    {
                                        string errStr = string.Format(A.Q.B(36611), param.ProfileName, strEventId, strEventMessage);
                                        ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                                    }
                                    else
                                    {
                                        // Used when no verbose text is available: the dialog shows
                                        // the profile name and the raw RasResult.
                                        string errStr = string.Format(A.Q.B(36704), param.ProfileName, result.RasResult);
                                        ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                                    }
                                }
                            }
                            else
                            {
                                // hier ist "Verbindung bereits vorhanden" nachzuberechnen
                                result.IsDialFinished = false;

                                RasError error;
                                RasConn[] rasConn;
                                // For RasResult 160 the outcome depends on the active connections.
                                // IsDialFinished is reset first and set again, with HasDialError
                                // cleared, only if an entry name equals the profile name exactly
                                // (ordinal, case-sensitive). If enumeration fails or nothing
                                // matches, the dial stays unfinished.
                                error = RasHelper.RasEnumConnections(out rasConn);
                                if (0 == (UInt16)error)
                                {
                                    if (rasConn.Length > 0)
                                    {
                                        foreach (RasConn conn in rasConn)
                                        {
                                            if (conn.szEntryname.Equals(param.ProfileName))
                                            {
                                                result.HasDialError = false;
                                                result.IsDialFinished = true;
                                                break;
                                            } // Ende if profilname equals param.ProfileName
                                        } // Ende for
                                    } // Ende if ret.Length > 0
                                } // Ende if disponiert
                            }
                        } // end if result.DialError != DialError.DialError_alreadyConnected
                        break;
                    // End Case RasDialer.DLL

                    case DialerEngineType.WLanDialer:
                        // For the WLAN engine an alreadyConnected DialError leaves the result
                        // untouched and triggers no dialog.
                        if (DialError.DialError_alreadyConnected == result.DialError)
                        {
                            break;
                        } // end if is already connected

                        // WLanResult is compared as an unsigned 32-bit code. Zero counts as
                        // success, and the connected BSSID is copied from a fresh GetLastResult
                        // call so the success signal can pass it on.
                        if (0 != (UInt32)result.WLanResult)
                        {
                            string strEventId, strEventMessage;
                            long lExtStatus;
                            ErrorType eErrTypeCode;
                            ErrorActionFlags eErrActionBitFlags;

                            bool retVal = dpo.VerboseDialErrorEx(result.DialError, param, result, out strEventId, out strEventMessage, out lExtStatus, out eErrTypeCode, out eErrActionBitFlags);
                            if (retVal == true)
                            {
                                // Same pattern as the RAS branch: verbose event id and message
                                // when available, otherwise the raw WLanResult below.
                                string errStr = string.Format(A.Q.B(36815), param.ProfileName, strEventId, strEventMessage);
                                ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                            }
                            else
                            {
                                string errStr = string.Format(A.Q.B(36910), param.ProfileName, result.WLanResult);
                                ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                            }
                            // keep as it is
                        }
                        else
                        {
                            // should set in any case!
                            result.HasDialError = false;
                            result.IsDialFinished = true;
                            result.ConnectedWLanBssid = dpo.GetLastResult().ConnectedWLanBssid;
                        } // end if 0 != result.WLanResult
                        break;
                    // End Case WLanDialer

                    case DialerEngineType.WelcomeDialer:
                        // An alreadyConnected hotspot result is flagged as finished with an error.
                        // The closing section therefore reports a failed attempt and hangs the
                        // hotspot up.
                        if (DialError.DialError_alreadyConnected == result.DialError)
                        {
                            result.HasDialError = true;
                            result.IsDialFinished = true;
                            break;
                        }

                        // Any DialError other than none is reported here. WISPr errors get a
                        // Yes/No prompt offering the browser; all others get the usual error
                        // dialog.
                        if (DialError.DialError_none != result.DialError)
                        {
                            // IsWhisprError picks out the 13 WISPr-specific DialError values.
                            bool WhipserDetected = IsWhisprError(result.DialError);
                            if (WhipserDetected == true)
                            {
                                // The prompt is assembled from a lead text, the error code, an
                                // optional error message and a trailing text.
                                StringBuilder MessageBuilder = new StringBuilder();
                                MessageBuilder.Append(A.Q.B(37023));
                                string strEventUserId, strEventUserMessage;
                                long lExtStatus;
                                ErrorType eErrTypeCode = 0;
                                ErrorActionFlags eErrActionBitFlags = ErrorActionFlags.no_action;

                                bool retVal = dpo.VerboseDialErrorEx(result.DialError, param, result, out strEventUserId, out strEventUserMessage, out lExtStatus, out eErrTypeCode, out eErrActionBitFlags);
                                if (retVal == true)
                                {
                                    MessageBuilder.AppendFormat(A.Q.B(37134), //"\n\n Fehlercode: {0}"
                                                                              strEventUserId);
                                    if (!string.IsNullOrEmpty(strEventUserMessage))
                                    {
                                        // Messages of three characters or fewer are left out. For
                                        // example, a message of length 3 is dropped, while one of
                                        // length 4 is appended.
                                        if (strEventUserMessage.Length > 3)
                                        {
                                            MessageBuilder.AppendFormat(A.Q.B(37159), //"\n\n Fehlermeldung: {0}"
                                                                                      strEventUserMessage);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without verbose details, the raw TalvoZoHSResult stands in
                                    // as the error code.
                                    MessageBuilder.AppendFormat(A.Q.B(37134),//"\n\n Fehlercode: {0}"
                                                                             result.TalvoZoHSResult);
                                }

                                MessageBuilder.Append(A.Q.B(37170));

                                MessageBoxResult TheResult = DlgManagerNS.MessageBox.Show(Owner, A.Q.B(189), MessageBuilder.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                                // Yes opens the default browser and sets doOpenBrowser, which
                                // keeps the hotspot connection from being hung up below. The
                                // browser call's return value is not used.
                                if (MessageBoxResult.Yes == TheResult)
                                {
                                    doOpenBrowser = true;
                                    bool OpenResult = Browser.StartDefaultBrowser(A.Q.B(37237), true);
                                }
                                else
                                {
                                    doOpenBrowser = false;
                                }
                            }
                            else
                            {
                                string strEventId, SDetail;
                                long lExtStatus;
                                ErrorType eErrTypeCode;
                                ErrorActionFlags eErrActionBitFlags;

                                // Non-WISPr hotspot errors follow the same verbose-or-raw pattern
                                // as the other engines, with TalvoZoHSResult as the raw code.
                                bool retVal = dpo.VerboseDialErrorEx(result.DialError, param, result, out strEventId, out SDetail, out lExtStatus, out eErrTypeCode, out eErrActionBitFlags);
                                if (retVal == true)
                                {
                                    string errStr = string.Format(A.Q.B(37322), param.ProfileName, strEventId, SDetail);
                                    ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                                }
                                else
                                {
                                    string errStr = string.Format(A.Q.B(37478), param.ProfileName, result.TalvoZoHSResult);
                                    ShowErrorDialog(Owner, errStr, eErrActionBitFlags);
                                }
                            } // end if IsSpecialWhisperError
                        }
                        else
                        {
                            // hier ist Verbunden zu prüfen: d.h. der Fehler muss hier behandelt werden
                            if (0 != (UInt16)result.TalvoZoHSResult)
                            {
                                // Reached with DialError none but a nonzero TalvoZoHSResult,
                                // compared as a 16-bit value. The error is shown without any
                                // follow-up action and the flags stay as the worker set them.
                                string errStr = string.Format(A.Q.B(37654), param.ProfileName, result.TalvoZoHSResult);
                                ShowErrorDialog(Owner, errStr, ErrorActionFlags.no_action);
                            }
                            else // Ende if (0 != result.TalvoZoHSResult)
                            {
                                // Success copies the connected BSSID from the worker, as in the
                                // WLAN branch, so the closing signal can report it.
                                result.HasDialError = false;
                                result.IsDialFinished = true;
                                result.ConnectedWLanBssid = dpo.GetLastResult().ConnectedWLanBssid;
                            } // end if (0 != result.TalvoZoHSResult)
                        } // Ende if result.DialError
                        break;
                }
                // Ende case WelcomeDialer

            }

            if (null != dlgTP)
            {
                dlgTP = null;
            }

            if (null != dpo)
            {
                // Stop runs after all error dialogs have closed and before the application is
                // signalled.
                dpo.Stop();
                dpo = null;
            } // Ende if

            // Hier die Abschlussbehandlung

            switch (engineType)
            {
                case DialerEngineType.RasDialer:
                    {
                        // Connected means finished without error. A result that is neither
                        // connected nor flagged as an error triggers no signal at all.
                        if (true == result.IsDialFinished && false == result.HasDialError) // on connected
                        {
                            // Signals reach the application only when Application.Current
                            // implements ITAHMDialerSignals. ActionAfterOnline performs the same
                            // check, so without the interface nothing is reported.
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                idc.RasConnectionConnectedFromNM(param.ProfileName);
                            }
                            if (true == triggerAfterdialActions)
                            {
                                // ActionAfterOnline reports the success through
                                // SuccessfullDialOccurred with the type pair given here.
                                ActionAfterOnline(VMConnectionType.RasToss, VMWLanBssidType.defaultAny, param.ProfileName);
                            } // End if triggerAfterDialActions
                        }
                        else if (true == result.HasDialError) // on not connected
                        {
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                idc.CurrentDialAttemptFailed();
                            }
                        }
                    }
                    break; // Ende RASDialer

                case DialerEngineType.WLanDialer:
                    {
                        if (true == result.IsDialFinished && false == result.HasDialError)
                        {
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                // A null WLanGuid is passed on as an empty Guid.
                                idc.WLanConnectionConnectedFromNM(param.WLanGuid.GetValueOrDefault(), param.ProfileName, result.ConnectedWLanBssid);
                            }
                            if (true == triggerAfterdialActions)
                            {
                                // A WLAN success is recorded as WLanNonTalvoZo with the
                                // non_TalvoZo BSSID type, even when the request came in as
                                // WLanTalvoZo.
                                ActionAfterOnline(VMConnectionType.WLanNonTalvoZo, VMWLanBssidType.non_TalvoZo, param.ProfileName);
                            }
                            // End if triggerAfterDialActions
                        }
                        else if (true == result.HasDialError)
                        {
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                idc.CurrentDialAttemptFailed();
                            }
                        }
                    }
                    break; // Ende WLanDialer

                case DialerEngineType.WelcomeDialer:
                    {
                        if (true == result.IsDialFinished && false == result.HasDialError) // on connected
                        {
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                // Casting a null Guid? throws InvalidOperationException, so a
                                // successful hotspot signal requires param.WLanGuid to have a
                                // value.
                                idc.TalvoZoConnectionConnectedFromNM((Guid)param.WLanGuid, param.ProfileName, result.ConnectedWLanBssid);
                            }
                            if (true == triggerAfterdialActions)
                            {
                                // The hotspot success is recorded with the WLanNonTalvoZo
                                // connection type but the TalvoZo BSSID type. The pair identifies
                                // the dial action to the application.
                                ActionAfterOnline(VMConnectionType.WLanNonTalvoZo, VMWLanBssidType.TalvoZo, param.ProfileName);
                            } // End if triggerAfterDialActions
                        }
                        else if (true == result.HasDialError) // on not connected
                        {
                            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                            if (null != idc)
                            {
                                idc.CurrentDialAttemptFailed();
                            }
                        } // end if is not connected

                        // Any hotspot failure tears the connection down through HangUp, unless the
                        // user chose to open the browser for a WISPr error.
                        if (true == result.HasDialError)
                        {
                            if (false == doOpenBrowser)
                            {
                                HangUp(Owner, VMConnectionType.WLanNonTalvoZo, VMWLanBssidType.TalvoZo, param.ProfileName, param.WLanGuid);
                            }
                        }
                    }
                    break; // Ende WelcomeDialer

            } // Ende switch engineType

            return result;
        }

        /// <summary>
        /// Shows an error box on the owner. When the flags include start_wizaccerr, a question is
        /// appended and a Yes answer opens the access-error wizard through ITAHMDialerSignals.
        /// Other flags are ignored and only an OK box is shown.
        /// </summary>
        private static void ShowErrorDialog(Window owner, string str, ErrorActionFlags eErrActionBitFlags)
        {
            if ((eErrActionBitFlags & ErrorActionFlags.start_wizaccerr) == ErrorActionFlags.start_wizaccerr)
            {
                str += A.Q.B(37828); // "\n\n Soll das Fenster mit Hilfestellungen zu dieser Fehlersituation angezeigt werden?";
                MessageBoxResult TheResult = DlgManagerNS.MessageBox.Show(owner, A.Q.B(189), str, MessageBoxButton.YesNo, MessageBoxImage.Error);
                if (MessageBoxResult.Yes == TheResult)
                {
                    ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
                    if (null != idc)
                    {
                        idc.ShowWizAccessError(owner);
                    } // End if
                }
            }
            else // Wizard shall not shown
            {
                DlgManagerNS.MessageBox.Show(owner, A.Q.B(189), str, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion -------- DialWithDlg ---------


        #region - Hangup Logic -
        #region - HangupWithDlg -
        /// <summary>
        /// Shows a progress dialog only for a hotspot (TalvoZo BSSID) hangup and returns true in
        /// that case. For every other combination it returns false at once without doing anything.
        /// The caller ignores the return value.
        /// </summary>
        static private bool progressHangup(Window Owner, VMConnectionType Type, VMWLanBssidType bssidType, string ProfileName, Guid? WLanGuid)
        {
            // The protocol path is created, and old protocol files pruned, before the type check,
            // so this also happens for the calls that return false.
            string protocolFilename = CreateUniqueProtocolFilename();

            DialerEngineType engineType;
            // Only the TalvoZo BSSID type continues, so engineType is always WelcomeDialer below
            // this point.
            if (bssidType == VMWLanBssidType.TalvoZo)
            {
                engineType = DialerEngineType.WelcomeDialer;
            }
            else if (VMConnectionType.RasToss == Type)
            {
                return false; // we dont need a progressWindow here
            }
            else if ((VMConnectionType.WLanNonTalvoZo == Type) || (VMConnectionType.WLanTalvoZo == Type))
            {
                return false; // we dont need a progressWindow here
            }
            else
            {
                return false;
            }

            // From here the request mirrors subDial: build the parameters, precheck, run the
            // worker in the progress dialog, then stop it.
            DialRequestReferer++;
            DialParameter param = new DialParameter();
            param.DialProtocolFileName = protocolFilename;
            param.ProfileName = ProfileName; // required for HangUp and RasFamilyDialing
            param.WLanGuid = WLanGuid; // required for WLanHangUp
            param.DialRequestReferer = DialRequestReferer;

            HangupProgressWorker hpo;
            DlgTProgress dlgTP;

            switch (Type)
            {
                case VMConnectionType.RasToss:
                    break;

                case VMConnectionType.WLanNonTalvoZo: case VMConnectionType.WLanTalvoZo:
                    if (VMWLanBssidType.TalvoZo == bssidType)
                    {
                        hpo = new HangupProgressWorker(protocolFilename);
                        dlgTP = new DlgTProgress();
                        dlgTP.DialogText = A.Q.B(37917);
                        dlgTP.CancelAllowed = true;

                        // update 2010-12-14: Falls es einen Owner gibt, gesondert behandelt anzeigen!
                        IntPtr OwnerHwnd = IntPtr.Zero;
                        if (null != dlgTP.Owner)
                        {
                            OwnerHwnd = (new WindowInteropHelper(dlgTP.Owner)).Handle;
                        } // Ende if
                        // Automat zur Prüfung der Parameter anstoßen, da der Controller nicht erst aktiviert wird
                        bool PreCheckResult = hpo.SetHangupParams(engineType, param, DialRequestReferer);

                        // SetHangupParams receives WelcomeDialer as the engine type and the shared
                        // counter. A false result skips the dialog and the worker thread.
                        if (true == PreCheckResult)
                        {
                            bool OwnerSet = HelperWindow.SetWndOwnerSafe(dlgTP, Owner);
                            // DlgHangupWorkerThread receives hpo as its DoWork argument and runs
                            // the hangup on the dialog's background thread.
                            bool DialWorkerResult = dlgTP.RunWorkerThread(hpo, new DoWorkEventHandler(DlgHangupWorkerThread));
                        } // end if PreCheckOk

                        if (null != dlgTP)
                        {
                            dlgTP = null;
                        }

                        if (null != hpo)
                        {
                            // The worker is stopped whether or not the precheck passed.
                            hpo.Stop();
                            hpo = null;
                        }
                    } // end if is TalvoZo bssid
                    break;
            }
            // Returns true whenever the TalvoZo path was taken, whatever the hangup outcome.
            return true;
        } // end bool progressHangup

        /// <summary>
        /// Counterpart of DlgProgressWorkerThread for hangups. The DialResult from Hangup is
        /// dropped and progressHangup does not read it back.
        /// </summary>
        static void DlgHangupWorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            HangupProgressWorker hpw = e.Argument as HangupProgressWorker;
            if (null != hpw)
            {
                DialResult result = hpw.Hangup(worker);
            }
            if (null != hpw)
            {
                hpw = null;
            }
        } // end function DlgHangupWorkerThread
        #endregion - HangupWithDlg -

        #region - Hangup -
        /// <summary>
        /// Always returns true; the hangup results are not passed back. RAS profiles hang up
        /// directly by name, hotspot (TalvoZo BSSID) connections go through progressHangup, and
        /// other WLAN connections through WLanDialHangup. Any other type does nothing.
        /// </summary>
        public static bool HangUp(Window Owner, VMConnectionType Type, VMWLanBssidType bssidType, string ProfileName, Guid? WLanGuid)
        {
            string banking = null;
            switch (Type)
            {
                case VMConnectionType.RasToss: // hangup of connecting process not implemented in lib, so call hangup directly w/o progress window
                    // banking stays null for every call made from this method.
                    DialResult rasRet = Connecting.RasHangup(ProfileName, banking);
                    break;

                case VMConnectionType.WLanNonTalvoZo: case VMConnectionType.WLanTalvoZo:
                    if (VMWLanBssidType.TalvoZo == bssidType)
                    {
                        // kapselt den logischen Ablauf von Hangup und deren Progress-Window
                        progressHangup(Owner, Type, bssidType, ProfileName, WLanGuid);
                        break;
                    }
                    // The cast requires WLanGuid to have a value; a null Guid? throws
                    // InvalidOperationException here.
                    DialResult welResult = Connecting.WLanDialHangup((Guid)WLanGuid, ProfileName, banking);
                    SystemErrorCodes welRes = welResult.WLanResult;
                    break;
            }
            return true;
        } // end bool HangUp
        #endregion - Hangup -
        #endregion - Hangup Logic -


        #region - ConnectTalvoZoHS -
        /// <summary>
        /// Dial entry point for hotspot logins. RasToss and WLanNonTalvoZo return NoDialer. Every
        /// other type, including WLanTalvoZo, uses the WelcomeDialer engine. The credentials, VPN
        /// flag and hotspot authentication are passed on to the worker in DialParameter.
        /// </summary>
        public static DialResult ConnectTalvoZoHS(Window owner,
            VMConnectionType type,
            string profileName,
            Guid? wLanGuid,
            string deviceName,
            string eMailUser,
            string eMailKennwort,
            bool startTMobVPN,
            bool triggerAfterdialActions,
            WlanHotspotAuthentication hotspotAuth)
        {

            // Only RasToss and WLanNonTalvoZo are rejected, and the counter is not advanced for
            // them.
            switch (type)
            {
                case VMConnectionType.RasToss:
                    return new DialResult(DialerEngineType.NoDialer);

                case VMConnectionType.WLanNonTalvoZo:
                    return new DialResult(DialerEngineType.NoDialer);

                default:
                    break;
            }

            // Same parameter setup as Dial, plus the hotspot login data, which only this entry
            // point fills.
            DialRequestReferer++;
            DialParameter param = new DialParameter();
            param.DialProtocolFileName = CreateUniqueProtocolFilename();
            param.ProfileName = profileName;
            param.WLanGuid = wLanGuid;
            param.DeviceName = deviceName;
            param.DialRequestReferer = DialRequestReferer;
            param.EMailUser = eMailUser;
            param.EMailKennwort = eMailKennwort;
            param.VPNClientafterDial = startTMobVPN;
            param.HotspotAuth = hotspotAuth;

            string Message = A.Q.B(38028);
            // The engine is fixed to WelcomeDialer regardless of type, so the hotspot branches of
            // subDial handle the result.
            return subDial(owner, DialerEngineType.WelcomeDialer, Message, param, triggerAfterdialActions);
        } // end function ConnectTalvoZoHS
        #endregion - ConnectTalvoZoHS -

        #region - IsWhisprError -
        /// <summary>
        /// gibt true zurück, wenn der Fehler "Whispr"-relevant ist..
        /// </summary>
        private static bool IsWhisprError(DialError err)
        {
            // Plain membership test over 13 WISPr DialError values; any other code, including
            // DialError_none, gives false.
            var SpecialError =
                (DialError.DialError_WISP_Authentication_Failure == err) ||
                (DialError.DialError_WISP_Account_Disabled == err) ||
                (DialError.DialError_WISP_Session_Limit_Exceeded == err) ||
                (DialError.DialError_WISP_Exceeded_Days_Limit == err) ||
                (DialError.DialError_WISP_Exceeded_Minutes_Limit == err) ||
                (DialError.DialError_WISP_Access_bDenied_NoFunds == err) ||
                (DialError.DialError_WISP_User_Not_Approved_Subscription == err) ||
                (DialError.DialError_WISP_Site_doesNot_Support_Mobility == err) ||
                (DialError.DialError_WISP_NAS_doesNot_Support_Multiple_Logins == err) ||
                (DialError.DialError_WISP_ServiceType_Does_NOt_Match_SubscriptionPlan == err) ||
                (DialError.DialError_WISP_InvalidWISPr_Message == err) ||
                (DialError.DialError_WISP_Reply_Message_Timeout_Exception == err) ||
                (DialError.DialError_WISP_Unknown_Access_Field == err);

            return SpecialError;
        }
        #endregion - IsWhisprError -

        #region - ActionAfterOnline -
        /// <summary>
        /// Merke mir eine gemachte Wahlaktion.
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="bssidType"></param>
        /// <param name="ProfileName"></param>
        private static void ActionAfterOnline(VMConnectionType Type, VMWLanBssidType bssidType, string ProfileName)
        {
            // Nothing is recorded when Application.Current does not implement ITAHMDialerSignals.
            ITAHMDialerSignals idc = Application.Current as ITAHMDialerSignals;
            if (null != idc)
            {
                idc.SuccessfullDialOccurred(Type, bssidType, ProfileName);
            } // End if
        } // End Procedure
        #endregion - ActionAfterOnline -

        #region - CreateUniqueProtocolFilename -
        /// <summary>
        /// Prunes old protocol files, then returns a path built from the data directory, the
        /// current time in a fixed format and a fixed suffix. The path is returned whether or not
        /// the directory exists; this method creates neither file nor directory. Any exception
        /// gives an empty string.
        /// </summary>
        private static string CreateUniqueProtocolFilename()
        {
            string RetVal;
            try
            {
                DirectoryInfo DataDir = new DirectoryInfo(Settings.Environment.ProgramDataPath + A.Q.B(38145));
                if (DataDir.Exists == true)
                {
                    FileInfo[] LogFiles = DataDir.GetFiles(A.Q.B(38190));
                    if (null != LogFiles)
                    {
                        // Pruning starts only above 9 matching files and keeps the last 9 in
                        // sorted order. For example, with 12 files, count runs from 1 to 12, files
                        // with count <= 3 are deleted, and 9 remain.
                        if (LogFiles.Length > 9)
                        {
                            List<string> l = new List<string>();
                            foreach (FileInfo LogFile in LogFiles)
                            {
                                l.Add(LogFile.FullName);
                            }
                            // The default string comparer orders the full paths, and that order
                            // alone decides which files are deleted.
                            l.Sort();

                            int count = 0;
                            foreach (string dateiname in l)
                            {
                                count++;
                                // Traces each file with its position in the sorted list.
                                Debugout(A.Q.B(38209)+count.ToString()+A.Q.B(38212)+dateiname+A.Q.B(38217));
                                if (count <= l.Count - 9)
                                {
                                    FileInfo LogFile = new FileInfo(dateiname);
                                    // A delete that throws ends the loop and lands in the catch,
                                    // so the caller gets an empty path.
                                    LogFile.Delete();
                                }
                            }
                        }
                    }
                }
                // The new name depends only on the current local time in the given format; no
                // check for an existing file is made.
                RetVal = Settings.Environment.ProgramDataPath + A.Q.B(38145) + DateTime.Now.ToString(A.Q.B(38220)) + A.Q.B(38247);
            }
            catch (UnauthorizedAccessException)
            {
                // UnauthorizedAccessException is caught separately but handled like any other
                // exception.
                RetVal = string.Empty;
            }
            catch (System.Exception)
            {
                RetVal = string.Empty;
            }
            return RetVal;
        }
        #endregion - CreateUniqueProtocolFilename -

        #region - Debugout -
        /// <summary>
        /// Zentraler Debugger-Output als Traceausgabe per OutputHelper.WriteLine (nur mit DEBUGOUT)
        /// </summary>
        [Conditional("DEBUGOUT")]
        private static void Debugout(string str)
        {
            // Calls to this method are kept only where DEBUGOUT is defined, as it is at the top of
            // this file. The text goes out through OutputHelper.WriteLine with a fixed prefix.
            Welvetro.MSystemHlp.OutputHelper.WriteLine(A.Q.B(38264) + str);
        }
        #endregion - Debugout -
    }
}
