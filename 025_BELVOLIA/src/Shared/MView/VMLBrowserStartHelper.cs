using System;
using System.Windows;
using DlgManagerNS;
using MCommon;
using MVShared.Model;
using MVShared.Model.DoDialing;
using MVShared.MView;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;

namespace BELVOLIA.Shared.MView
{
    /// <summary>
    /// Starts the default browser for the program, dialing a connection first when the internet
    /// is not available: the user picks the connection (DSL entries when there are any, otherwise
    /// the WLAN profiles), the program dials it with its progress dialog, and the caller's
    /// handlers run on the outcome.
    /// </summary>
    public static class VMLBrowserStartHelper
    {
        private static ITAHMAppModelMain AppModel
        {
            get { return Application.Current as ITAHMAppModelMain; }
        }

        /// <summary>
        /// Opens strURI in the default browser, dialing first when offline; true when the browser
        /// was started.
        /// </summary>
        public static bool BrowserStarter(string strURI, Window parentWindow)
        {
            return BrowserStarterWithDialing(strURI, parentWindow, false) == BrowserStartCodes.Success;
        }

        /// <summary>
        /// Opens strURI in the default browser. Offline, a connection is dialed first (not when
        /// suppressImplicitDialogues: then Error_ImplicitWizardNotAllowed); the browser is started
        /// once the dial succeeded, even when the internet check has not confirmed it yet.
        /// </summary>
        public static BrowserStartCodes BrowserStarterWithDialing(string strURI, Window parentWindow, bool suppressImplicitDialogues)
        {
            if (string.IsNullOrEmpty(strURI))
                return BrowserStartCodes.CouldNotOpenUrl;

            bool started = false;
            DoOnInetAvail start = delegate ()
            {
                started = Browser.StartDefaultBrowser(strURI, true);
            };
            DoOnIsDialing startWhileDialing = delegate () { start(); };
            BrowserStartCodes ret = DoSomethingAfterDialing(start, startWhileDialing, null, null, parentWindow, suppressImplicitDialogues);
            if (ret == BrowserStartCodes.Success || ret == BrowserStartCodes.DialingAborted && started)
                return started ? BrowserStartCodes.Success : BrowserStartCodes.STANDARD_BROWSER_STARTED_FAILED;
            return ret;
        }

        /// <summary>
        /// Opens strURI without looking at the connection (local pages, offline help).
        /// </summary>
        public static bool BrowserOfflineStart(string strURI)
        {
            if (string.IsNullOrEmpty(strURI))
                return false;
            return Browser.StartDefaultBrowser(strURI, true);
        }

        /// <summary>
        /// Runs onSuccess when the internet is available (Success). Offline: with
        /// suppressImplicitDialogues, onError and Error_ImplicitWizardNotAllowed; otherwise the
        /// user picks a connection (cancel: onError, DialingAborted), onBeforeDial runs, the
        /// connection is dialed (failure: onError, DIAL_FAILED); when the internet is then
        /// available onSuccess runs (Success), else onDialing runs and decides the rest
        /// (DialingAborted: the caller reads its own outcome).
        /// </summary>
        public static BrowserStartCodes DoSomethingAfterDialing(DoOnInetAvail onSuccess, DoOnIsDialing onDialing, DoOnInetNotAvail onError,
                                                                DoBeforeDial onBeforeDial, Window parentWindow, bool suppressImplicitDialogues)
        {
            ITAHMAppModelMain app = AppModel;
            if (app == null || app.IsINetAvailable() == true)
            {
                if (onSuccess != null)
                    onSuccess();
                return BrowserStartCodes.Success;
            }

            if (suppressImplicitDialogues)
            {
                if (onError != null)
                    onError();
                return BrowserStartCodes.Error_ImplicitWizardNotAllowed;
            }

            VMDConnection conn;
            DlgDialConnectionResult res = DlgDialConnection.Show(parentWindow, ChooseDialType(app), out conn);
            if (res != DlgDialConnectionResult.Dial || conn == null)
            {
                if (onError != null)
                    onError();
                return BrowserStartCodes.DialingAborted;
            }

            if (onBeforeDial != null)
                onBeforeDial();

            bool dialed = false;
            try
            {
                dialed = new VMLConnectionHelper().Connect(conn, true, true);
            }
            catch (Exception ex)
            {
                OutputHelper.WriteLine("VMLBrowserStartHelper: dial failed: " + ex.Message);
            }
            if (!dialed)
            {
                if (onError != null)
                    onError();
                return BrowserStartCodes.DIAL_FAILED;
            }

            if (app.IsINetAvailable() == true)
            {
                if (onSuccess != null)
                    onSuccess();
                return BrowserStartCodes.Success;
            }

            if (onDialing != null)
                onDialing();
            return BrowserStartCodes.DialingAborted;
        }

        /// <summary>
        /// True when strURI is a page of the provider's own web sites (Settings.SsoDomains, the
        /// host itself or a sub-domain), which the program opens through the single sign-on.
        /// </summary>
        public static bool DetermineUseOfMDSTSLoginforURL(string strURI)
        {
            if (string.IsNullOrEmpty(strURI))
                return false;
            Uri uri;
            if (!Uri.TryCreate(strURI, UriKind.Absolute, out uri))
                return false;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return false;
            string domains = Properties.Settings.Default.SsoDomains ?? string.Empty;
            foreach (string d in domains.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string domain = d.Trim().TrimStart('.');
                if (uri.Host.Equals(domain, StringComparison.OrdinalIgnoreCase)
                    || uri.Host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The DSL entries when there are any, otherwise the WLAN profiles.
        /// </summary>
        private static DlgDialConnectionType ChooseDialType(ITAHMAppModelMain app)
        {
            MInfraISClientInfoMain client = app.GetMInfraISClientInfoMain();
            CMIOB_RASEntry[] entries = client != null ? client.GetRASEntryObjects() : null;
            if (entries != null)
            {
                foreach (CMIOB_RASEntry e in entries)
                {
                    if (e != null && e.isSignaled && e.dwType == RasEntryTypes.PPPoE)
                        return DlgDialConnectionType.RASPPPoE;
                }
            }
            return DlgDialConnectionType.WLAN;
        }
    }
}
