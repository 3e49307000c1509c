#region usings
using System;
using System.Windows;
using Welvetro.MSystemHlp;
using BELVOLIA.Shared.SELROLIA;

using System.Windows.Threading;
using DlgMisc;
using MCommon;
using MVShared.Model;
using MVShared.Model.DoDialing;

using LORRAVEX.Model;
#endregion //usings


namespace BELVOLIA.Shared.MView
{
    /// <summary>
    /// STS login to the Brirenix services and browsing via single sign-on
    /// </summary>
    public class VMLSTSHelper {


        /// <summary>
        /// set to true once the STS request has been served
        /// </summary>
        private static volatile bool _isSTSFinished = false;
        
        /// <summary>
        /// set to whether the internet availability of the model is known
        /// </summary>
        private static volatile bool _STSautomaticCancel = false;

        /// <summary>
        /// set to true when the dialing dialogue is shown
        /// </summary>
        private static volatile bool _STSalreadyShowingDialog = false;

        /// <summary>
        /// time the app will wait for if the sts request can not complete until giving up
        /// </summary>
        private static int _timeout_for_STS_login = 5000;

        /// <summary>
        /// This is resolved once, when the class is first used. It is null if the running
        /// application does not implement ITAHMAppModelMain.
        /// </summary>
        private static ITAHMAppModelMain _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;

        /// <summary>
        /// stores and returns whether the internet availability of the model is known
        /// </summary>
        private static Boolean isSTSInetAvailAction()
        {
            // HasValue only says the availability state is known, whether true or false. It does
            // not say the internet is up.
            _STSautomaticCancel = _lorravexAppModelMain.IsINetAvailable().HasValue;
            return _STSautomaticCancel;
        }

        /// <summary>
        /// This value is in seconds and is the limit used by every progress dialog in this class.
        /// </summary>
        internal static readonly int time_to_wait_for_connection_established = 10; // seconds till the connection timeouts

        /// <summary>
        /// logs in with the configured credentials of the services and browses via SSO
        /// </summary>
        public static BrowserStartCodes LoginSTSandBrowseViaSSO(String strURI, String InPixUri, System.Windows.Window parentWindow, Boolean suppressImplicitWizards)
        {
            var config = _lorravexAppModelMain.GetIConfiguration();
            // The stored service credentials may only be used once their verification status is
            // LoginReady. Any other status throws.
            if (config.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.LoginReady)
            {
            }
            else
            {
                throw new System.ArgumentException();
            }
            
            return LoginSTSandBrowseViaSSO(strURI, config.MeineDiensteUser, config.MeineDienstePassword, InPixUri, parentWindow, suppressImplicitWizards);
        }
        public static BrowserStartCodes LoginSTSandBrowseViaSSO(String strURI, System.Windows.Window parentWindow, Boolean suppressImplicitDialogues)
        {
            // A null InPix URI means no follow-up tracking address is enqueued after the browser
            // starts.
            return LoginSTSandBrowseViaSSO(strURI, null, parentWindow, suppressImplicitDialogues);
        }
      
        private static void ShowSTSErrorMessage(Window parentWindow)
        {
            var m = _lorravexAppModelMain.MessageBox(parentWindow, Localization.Strings.S_Dialing_Req_not_served, Localization.Strings.S_Dialing_Req_not_served_Caption,MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private enum DialogReturns 
        { 
            Success = 0,
            Error_Cancelled = 1,
            Error_Timeout = 2,
            Error_Unknown = 99
        };

        private static BrowserStartCodes getSSOURL(String URI, String userEmail, String password, out string SSOUrl)
        {
            var ret = BrowserStartCodes.ErrorUnknown;
            SSOUrl = string.Empty;
            try
            {
                SSOUrl = SELROLIAServicesAccess.GetSSOUrlFromTelekomServer(URI, userEmail, password);
                // An empty answer from the server is treated as a failure, not as success.
                if (string.IsNullOrEmpty(SSOUrl))
                {
                    ret = BrowserStartCodes.ErrorSomeIssueOccurred;
                }
                else
                {
                    ret = BrowserStartCodes.Success;
                }
            }
            catch (InvalidOperationException e)
            {
                OutputHelper.WriteLine(Localization.Strings.S_STS_Exception, e.Message);
                ret = BrowserStartCodes.ErrorSomeIssueOccurred;
            }
            catch (com.telekom.idm.sts.library.AuthenticationFailure)
            {
                OutputHelper.AssertAndWriteLine(Localization.Strings.S_MVML_userinpcheck09);
                ret = BrowserStartCodes.ErrorSomeIssueOccurred;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // the request was aborted after the progress dialog timed out
                OutputHelper.WriteLine(Localization.Strings.STS_exception_abort);
                ret = BrowserStartCodes.TimeOut;
            }


            catch (Exception ex) // WhatEver;
            {
                OutputHelper.AssertAndWriteLine(Localization.Strings.O_Exception, ex.Message);
                ret = BrowserStartCodes.ErrorUnknown;
            }
            return ret;
        }


        #region hook to inet events
        private static EventHandler<InetAvailabilityStateArgs> _onOnline;


        private static void HookInetEvents()
        {
            // Without a stored handler there is nothing to hook, so a call before
            // LoginSTSandBrowseViaSSO has set _onOnline does nothing.
            if (_onOnline != null)
            {
                _lorravexAppModelMain.GetModelMain().InetAvailabilityStateChanged += _onOnline;
            }
        }

        private static void UnHookInetEvents()
        {
            if (_onOnline != null)
            {
                _lorravexAppModelMain.GetModelMain().InetAvailabilityStateChanged -= _onOnline;
            }
        }
        #endregion

        /// <summary>
        /// Do the SSO login process with a progress dialog
        /// <param name="strURI">string: the URI to which we want to connect from the outside. Sent to the server</param>
        /// <param name="userEmail">string: the Brirenix Username (usually an email adress)</param>
        /// <param name="password">string: the Brirenix Password</param>
        /// <param name="TimeOut">int: the timeout of the STS login</param>
        /// <param name="parentWindow">the parent window of the progress dialog</param>
        /// <param name="SSOUrl">out string, the URL we can navigate to with the browser</param>
        /// </summary>
        /// <returns>the result of the login</returns>
        private static BrowserStartCodes DoSTSLoginProcessWithProgress(String strURI, String userEmail, String password,int TimeOut, System.Windows.Window parentWindow, out string SSOUrl)
        {
            SSOUrl = string.Empty;
            var retVal = BrowserStartCodes.ErrorSomeIssueOccurred;
            var ssoURL = string.Empty;

            // Two dialogs must not be stacked. The progress dialog is only opened when the dialing
            // dialogue is not already showing.
            if (!_STSalreadyShowingDialog)
            {
                var threadStart = new System.Threading.ParameterizedThreadStart(o => 
                {
                    // This runs on the worker thread. Its results reach the caller only through
                    // the captured retVal and ssoURL, which are read after the dialog returns.
                    retVal = getSSOURL(strURI, userEmail, password, out ssoURL);
                    // This is set last so the dialog only closes once retVal and ssoURL have been
                    // written.
                    _isSTSFinished = true;
                });
                var t = new System.Threading.Thread(threadStart);
                t.Start();
                // This blocks until the dialog closes, while the worker performs the request in
                // parallel.
                var res = VMLSTSHelper.ShowDialog(parentWindow, Localization.Strings.S_STS_Login_Running);
                if (res != DialogReturns.Success)
                {
                    retVal = translateDialogReturns(res);  // is the dialog is abborted/time out etc, then return some specific error
                }

                // Only a timeout aborts the worker. A user cancel leaves it running. The abort
                // surfaces in getSSOURL as ThreadAbortException, which it maps to TimeOut.
                if (t.IsAlive && res == DialogReturns.Error_Timeout) // only on time out
                {
                    t.Abort();
                }

            }
            else // another dialog is already showing, so do the request directly
            {
                // The flag is cleared so the next call shows its own progress dialog again. Here
                // the request runs on the calling thread with no dialog and no timeout.
                _STSalreadyShowingDialog = false;
                retVal = getSSOURL(strURI, userEmail, password, out ssoURL);
                _isSTSFinished = true;
            }

            // Success with an empty URL is downgraded to ErrorSomeIssueOccurred, so callers get a
            // non-empty SSOUrl whenever they see Success.
            if (retVal == BrowserStartCodes.Success && !string.IsNullOrEmpty(ssoURL))
            {
                SSOUrl = ssoURL;
            }
            else if (retVal == BrowserStartCodes.Success && string.IsNullOrEmpty(ssoURL))
            {
                OutputHelper.AssertAndWriteLine("GetSSOURL returned false, but without an error, so it's an internal programming error");
                retVal = BrowserStartCodes.ErrorSomeIssueOccurred;
            }
            return retVal;
        }
    
        private static bool AbortDialingDialogueHandler()
        {
            return _isSTSFinished;
        }
        
        /// <summary>
        /// shows the dialing dialogue while the internet is not available
        /// </summary>
        /// <param name="parentWindow"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private static DialogReturns ShowDialingDialogue(System.Windows.Window parentWindow, string message)
        {
            var ret = DialogReturns.Error_Unknown;
            // The dialogue is shown only when the internet is known to be down or its state is
            // unknown. Otherwise Error_Unknown is returned.
            if (_lorravexAppModelMain.IsINetAvailable().GetValueOrDefault() == false)
            {
                HookInetEvents();
                // This tells DoSTSLoginProcessWithProgress, when the online event fires during
                // this dialogue, to send the request directly instead of opening a second progress
                // dialog.
                _STSalreadyShowingDialog = true;
                ret = ShowDialog(parentWindow, message);
                // Unhooking after the dialog closes keeps a late online event from starting a
                // login after the dialogue is gone.
                UnHookInetEvents();
                _STSalreadyShowingDialog = false;
                if (ret == DialogReturns.Error_Cancelled)
                {
                    // A cancel that arrives after the request was already served counts as
                    // success.
                    if (_isSTSFinished == true) // do not care about whether trafic arrived, but about whether the request has been served
                    {
                        ret = DialogReturns.Success;
                    }
                }
            }
            return ret;
        }

        private static DialogReturns ShowDialog(System.Windows.Window parentWindow, string message)
        {
            var ret = DialogReturns.Error_Unknown;
            var prog = new DlgTProgressImpl();
            bool result = prog.WaitShowProgressDlg(parentWindow, time_to_wait_for_connection_established, message, AbortDialingDialogueHandler);

            // WaitShowProgressDlg waits up to time_to_wait_for_connection_established (10) seconds
            // and polls AbortDialingDialogueHandler. A false result with the request served means
            // the handler closed the dialog (Success). False with it unserved means the wait ran
            // out (Error_Timeout). True with it unserved means the user closed it
            // (Error_Cancelled). True after it was served maps to Error_Unknown.
            if (result == false && !_isSTSFinished)
            {
                ret = DialogReturns.Error_Timeout;
            }
            else if (result == true && !_isSTSFinished)
            {
                ret = DialogReturns.Error_Cancelled;
            }
            else if (result == false && _isSTSFinished)
            {
                ret = DialogReturns.Success;
            }
            else
            {
                ret = DialogReturns.Error_Unknown;
            }
           
            return ret;
        }
        
        /// <summary>
        /// Error_Unknown and any unlisted value both map to ErrorUnknown.
        /// </summary>
        private static BrowserStartCodes translateDialogReturns(DialogReturns dialogRet)
        {
            BrowserStartCodes ret = BrowserStartCodes.ErrorUnknown;
            switch (dialogRet)
	        {
                case DialogReturns.Error_Unknown:
                    break;
                case DialogReturns.Error_Cancelled:
                    ret = BrowserStartCodes.AbortedByUser;
                    break;
                case DialogReturns.Error_Timeout:
                    ret = BrowserStartCodes.TimeOut;
                    break;
                case DialogReturns.Success:
                    ret = BrowserStartCodes.Success;
                    break;
                default:
                    ret = BrowserStartCodes.ErrorUnknown;
                    break;
	        }
            return ret;
        }

        /// <summary>
        /// performes the SSO login process 
        /// </summary>
        /// <param name="strURI"></param>
        /// <param name="userEmail"></param>
        /// <param name="password"></param>
        /// <param name="InpixURI"></param>
        /// <param name="parentWindow"></param>
        /// <param name="suppressImplicitWizards"></param>
        /// <returns></returns>
        public static BrowserStartCodes LoginSTSandBrowseViaSSO(String strURI, String userEmail, String password, string InpixURI, System.Windows.Window parentWindow, Boolean suppressImplicitWizards)
        {
            // This is reset on every call so that AbortDialingDialogueHandler does not close the
            // new dialog at once because of a previous login.
            _isSTSFinished = false;
            var stsRet = BrowserStartCodes.ErrorUnknown;

            var SSOUrl = string.Empty;

            // The URI, user and password must all be non-empty. Otherwise the call throws before
            // anything is dialed or hooked.
            if (!string.IsNullOrEmpty(strURI)
                    && !string.IsNullOrEmpty(userEmail) && !string.IsNullOrEmpty(password)
               )
            { }
            else
            {
                throw new ArgumentException();
            }

            var dispatch = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            #region Inet Dial handlers
            DoOnInetNotAvail noInetDo = delegate()
            {
            };
            DoOnInetAvail onInetDo = delegate()
            {
                stsRet = DoSTSLoginProcessWithProgress(strURI, userEmail, password,_timeout_for_STS_login,parentWindow, out SSOUrl);
                if (stsRet == BrowserStartCodes.Success
                     && !string.IsNullOrEmpty(SSOUrl)
                    )
                {
                    Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(SSOUrl, true);

                    // The follow-up tracking address is queued only after the browser was started
                    // with a valid SSO URL.
                    if (!string.IsNullOrEmpty(InpixURI))
                    {
                         _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(InpixURI,"InpixURI is passed by the SSOInpix.cs; this is the result from the SSO login");
                    }
                }
            };

            EventHandler<InetAvailabilityStateArgs>
                    onOnline = delegate(Object docHandler, InetAvailabilityStateArgs args)
                    {
                        bool? stateAfter = args.NewState;
                        if (stateAfter != null && stateAfter == true)
                        {
                            // Unhook before starting the login so that a second online event
                            // cannot start another login while this one is running.
                            UnHookInetEvents();
                            onInetDo();
                        }
                    };
            // This is kept in a static field so HookInetEvents and UnHookInetEvents can reach it.
            // A later call replaces it, so only the newest handler is hooked or unhooked.
            _onOnline = onOnline;
            DialogReturns dialogRet = DialogReturns.Error_Unknown;

            DoOnIsDialing wd = delegate()
            {
                dialogRet = ShowDialingDialogue(parentWindow, "LSTSHndShowDlg");
            };

            DoBeforeDial sessState = delegate()
            {
            };
            #endregion

      
            // Implicit browser actions are suppressed before dialing so that the SSO browser start
            // is the only one after this dial.
            _lorravexAppModelMain.SuppressImplicitBrowserActionsAfterNextDial();
            BrowserStartCodes ret = VMLBrowserStartHelper.DoSomethingAfterDialing(
              onInetDo, wd, noInetDo, sessState, parentWindow, suppressImplicitWizards);

            // When dialing succeeded, the STS result decides the outcome. It stays ErrorUnknown if
            // onInetDo never ran.
            if (ret == BrowserStartCodes.Success) // the dialing went alright, so the result of the STS login counts
            {
                ret = stsRet;
            }
            else if (ret == BrowserStartCodes.DialingAborted)//this is our way to indicate the dialing was aborted, which is not an issue
            {
                ret = translateDialogReturns(dialogRet);
            }


            // Only ErrorSomeIssueOccurred re-enables the implicit browser actions. Timeouts, user
            // aborts and unknown errors leave them suppressed.
            if (ret == BrowserStartCodes.ErrorSomeIssueOccurred)
            // if there was any kind of problem above, then put tit back into a  non-hold state
            {
                _lorravexAppModelMain.EnableImplicitBrowserActionsAfterNextDial();
            }
            
            return ret;
        } //LoginSTSandBrowseViaSSO
    }
}
