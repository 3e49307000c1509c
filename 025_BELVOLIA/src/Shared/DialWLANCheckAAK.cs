using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;

using MCommon;
using MCommon.Dialer;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using DlgMisc;
using MVShared.MView;
using MVShared.Model;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Connects to a wireless profile, waits until internet access is available, and then opens the
    /// router's check in the browser.
    /// </summary>
    public class DialWLANCheckAAK
    {
        /// <summary>
        /// Upper limit, in seconds, for the progress dialog that waits for internet access.
        /// </summary>
        const int _waitSecondsForOnlineAndRouter = 30;

        MCommon.MInfraISClientInfoMain _mis = null;
        ITAHMAppModelMain _lorravexAppModelMain = null;

        /// <summary>
        /// _mis stays null when the application does not implement ITAHMAppModelMain. The later
        /// steps then dereference _lorravexAppModelMain and _mis without checking.
        /// </summary>
        public DialWLANCheckAAK()
        {
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
            {
                _mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }
        }

        /// <summary>
        /// - Perform the dialup stuff with dialing the WLANBSSID only, the integrator
        ///   is free to use the cgiset's boundWLANBssid() cgi to bind an WLANEssid
        ///   or WLANBssid or leave it as it is
        /// - wait for becoming online and login successfull of the dialer
        /// - wait for finding TR64Routers
        /// - check if we're on the router to start Netzmanager to do the AAK
        /// Returns true if the check could be started, otherwise false.
        /// </summary>
        /// <param name="owner">owner window of the dialogs</param>
        /// <param name="profileName">WLAN profile to dial</param>
        /// <param name="isGuid">interface guid</param>
        /// <param name="interfaceDescription">interface description</param>
        public bool DialAndWLANCheckAAK(
                Window owner,
                string profileName,
                Guid? isGuid,
                string interfaceDescription)
        {
            // Every early return reports false. Only reaching the browser step reports true.
            bool result = false;

            // 1. Dial
            DialResult dialResult = DialerWithDlg.Dial(owner, VMConnectionType.WLAN, VMWLanBssidType.BssidIsSet, profileName, isGuid, interfaceDescription, true);

            // Any dialer result other than success ends the check, including a dial cancelled by
            // the user.
            if (dialResult.WLanResult != SystemErrorCodes.Success)
            {
                // either ERROR_OPERATION_ABORTED or something other hard to reparied
                return result;
            }

            // in case we have finished selecting and dialing, wait for getting online and 
            // the login with Stat Dialog wizard
            bool isTimeout = false;

            // wait for the dialer to be online, meanwhile this 
            // dialog blocks the GUI
            DlgTProgressImpl progressDlg = new DlgTProgressImpl();
            string info = MapDefines.msPreparationBeginningStatusCheck2;
            // Blocks in a modal progress dialog until IsINetAvailable returns true or the time
            // limit passes.
            isTimeout = progressDlg.WaitShowProgressDlg(
                owner,
                _waitSecondsForOnlineAndRouter,
                info,
                IsINetAvailable);
            progressDlg = null;

            // Checks internet access again after the dialog, because the dialog may have closed
            // without it being available.
            if (_lorravexAppModelMain.IsINetAvailable() != true
                || isTimeout == true)
            {
                return result;
            }
            
            // WLAN to TR64Routers are already updated and can be looked for
            List<CMIOB_TR64Router> routersActive = GetTR64Router(_mis);
            // Only routers that are signaled and visible are counted. If none are found, the check
            // is not started.
            if (routersActive.Count == 0)
            {
                return result;
            }

            // Look for TR64Routers that are active and in AAK mode
            List<CMIOB_TR64Router> routerAAKReady = GetAAKReadyTR64Router(routersActive);
            if (routerAAKReady.Count == 0)
            {
                return result;
            }

            // 2. It's AAK, check browser context, start Netzmanager
            bool currentContextOK = AAKBrowserCall.AAKActiveCheckRedirectStartBrowser(routerAAKReady[0].LocalIPAddr);
            if (currentContextOK == false)
            {
                // html redirect to start Netzmanager
                string urlLocalIPAddressPart = routerAAKReady[0].LocalIPAddr;
                // Opens the check URL in the browser, with the router's local IP address passed as
                // the argument.
                Process NMScheck = Process.Start(MapDefines.msUrlCheck, urlLocalIPAddressPart);
            }
            // True means the check was started, whichever branch opened it.
            result = true;
            return result;
        }

        private bool IsINetAvailable()
        {
            if (_lorravexAppModelMain.IsINetAvailable() == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the routers that are active and in AAK mode
        /// </summary>
        private List<CMIOB_TR64Router> GetAAKReadyTR64Router(List<CMIOB_TR64Router> routers)
        {
            List<CMIOB_TR64Router> AAKReadyRouters = new List<CMIOB_TR64Router>();

            foreach (CMIOB_TR64Router router in routers)
            {
                if (TR064RouterHelper.IsRouterActiveAndInAAKMode(router))
                {
                    AAKReadyRouters.Add(router);
                }
            }
            return AAKReadyRouters;
        }

        /// <summary>
        /// Get visible and signaled TR64Routers from MIS
        /// </summary> 
        private List<CMIOB_TR64Router> GetTR64Router(MInfraISClientInfoMain mis)
        {
            List<CMIOB_TR64Router> allRouters = new List<CMIOB_TR64Router>();
            CMIOB_TR64Router[] routers = null;
            // A null or empty array from the info service gives an empty list.
            routers = mis.GetTR64RouterObjects();

            if (routers != null
                && routers.Length > 0)
            {
                foreach (CMIOB_TR64Router router in routers)
                {
                    if (!router.isSignaled)
                    {
                        continue;
                    }
                    if (router.Visibility != Welvetro.MInfraIS2.Info.Visibility.Visible)
                    {
                        continue;
                    }
                    allRouters.Add(router);
                }
            }
            return allRouters;
        }
    }
}
