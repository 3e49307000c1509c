/*
 * Adapts the application's configuration and login signals to an INetAvailManager and forwards the
 * application's calls to it. The constructor creates the manager, and Init then gives it its
 * config adapters and re-enables the service checks whose stored login status is Valid. Four
 * private adapter classes each hold the same IConfiguration and pass every property read and write
 * straight through to it, so values the manager saves show up in the configuration the rest of the
 * program reads. Hook and UnHook calls toggle per-service login flags on the manager, while the
 * three verification members of IDTAGServicesAccess throw NotSupportedException.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.OS;
using MVShared.Model;
using LORRAVEX.Model;
using LORRAVEX.Model.INetAvailManager;
using BELVOLIA.Main;

namespace BELVOLIA.Shared.Model
{
    // Reporting to INetAvailManager about TAHMs behaviour (UsedInpix, Config updates, DBUpdate)
    internal class INetAvailManagWrapper : IDTAGServicesAccess, IHSDBUpdateSignalExternal
    {
        /// <summary>
        /// Non-null from construction on; its configuration adapters and login flags are only
        /// supplied once Init runs.
        /// </summary>
        private INetAvailManager _INetAvailManag;
        /// <summary>
        /// Set only by Init and null until then; Init reads it right after assigning it to decide
        /// which service checks to switch on.
        /// </summary>
        private IConfiguration _config;
        
        private readonly IINetAvailManagerSignal _iINetAvailManagerSignal;
        private readonly Dispatcher _dispatcher;
        private readonly InPixReporting _InPixReporting;

        /// <summary>
        /// Private, so instances come only through Create. The three arguments go to
        /// ParameterTester for a null check before they are stored, and the manager is built from
        /// the same object passed in as lorravexApp.
        /// </summary>
        private INetAvailManagWrapper(IINetAvailManagerSignal lorravexApp, Dispatcher dispatcher, InPixReporting inPixReporting)
        {
            ParameterTester.TestObjectArgumentsOnNull(lorravexApp, dispatcher, inPixReporting);
            _iINetAvailManagerSignal = lorravexApp;
            _dispatcher = dispatcher;
            _InPixReporting = inPixReporting;
            _INetAvailManag = INetAvailManager.Create(lorravexApp);
        }

        internal static INetAvailManagWrapper Create(IINetAvailManagerSignal lorravexApp, Dispatcher dispatcher, InPixReporting inPixReporting)
        {
            return new INetAvailManagWrapper(lorravexApp, dispatcher, inPixReporting);
        }

        /// <summary>
        /// Wraps config in four adapters that all point at the same object and hands them, with the
        /// push-info signal, to the manager in a single Init call. Example: if only
        /// MeineDiensteLoginStatus is Valid, just SetMeineDiensteLogin(true) runs and the other two
        /// checks are left as the manager had them.
        /// </summary>
        public void Init(IConfiguration config, ISelroliaUserLoginSignal iSelroliaUserLoginSignal, IPushInfoUpdateSignal iPushInfoUpdateSignal)
        {
            ParameterTester.TestObjectArgumentsOnNull(config, iSelroliaUserLoginSignal, iPushInfoUpdateSignal);

            _config = config;
            var usedInpixSignal = UsedInpixSignal.Create(config, _InPixReporting);
            var configUpdate = ConfigUpdate.Create(config);
            var configHSDBUpdate = ConfigHSDBUpdate.Create(config);
            var configSELROLIAUserLogin = ConfigSELROLIAUserLogin.Create(config, iSelroliaUserLoginSignal);

            _INetAvailManag.Init(usedInpixSignal, configUpdate, configHSDBUpdate, iPushInfoUpdateSignal, configSELROLIAUserLogin);

            // all SELROLIA services tasks will be hooked in case valid logins are stored
            try
            {
                // Any exception while reading a status or setting a login is caught and dropped,
                // so Init still returns normally; because all three checks share one try block, an
                // exception in an earlier check skips the later ones.
                if (_config.MedienCenterLoginStatus == SELROLIAServicesLoginVerificationStatus.Valid)
                    _INetAvailManag.SetMedienCenterLogin(true);

                if (_config.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.Valid)
                    _INetAvailManag.SetMeineDiensteLogin(true);

                if (_config.BandbreitenAnalyseLoginStatus == SELROLIAServicesLoginVerificationStatus.Valid)
                    _INetAvailManag.SetBandbreitenAnalyseLogin(true);
            }
            catch (Exception)
            {
            }
        }

        #region Navigation
        // IINetAvailMgr wrapper
        public void Cleanup()
        {
            // Only the manager is cleaned up; the wrapper's own fields keep their values.
            _INetAvailManag.Cleanup();
        }
        #endregion

        public string GetPendingComponents()
        {
            // Returns the manager's text as is; the wrapper neither checks nor formats it.
            return _INetAvailManag.GetPendingComponents();
        }

        // IINetAvailMgr wrapper
        public void SignalInetAvailState(bool state)
        {
            // Passes the caller's internet availability flag on unchanged.
            _INetAvailManag.SignalInetAvailState(state);
        }

        // IINetAvailMgr wrapper
        public bool IsHSDBUpdateFinished()
        {
            // Asks the manager on every call; no result is cached in the wrapper.
            return _INetAvailManag.IsHSDBUpdateFinished();
        }

        public void ActivateUpdateIniComponent(bool bNextLoadCheck)
        {
            // The flag is passed on unchanged; its effect is decided inside the manager.
            _INetAvailManag.ActivateUpdateIniComponent(bNextLoadCheck);
        }
        public void ActivateFirmwareXmlComponent()
        {
            _INetAvailManag.ActivateFirmwareXmlComponent();
        }

        // IINetAvailMgr wrapper
        internal void ActivateHSDBUpdateComponent()
        {
            _INetAvailManag.ActivateHSDBUpdateComponent();
        }

        #region IDTAGServicesAccess wrapper

        // IDTAGServicesAccess wrapper
        void IDTAGServicesAccess.HookMedienCenterCheck()
        {
            // Hook and unhook map to SetMedienCenterLogin with true or false, the same call Init
            // makes for a stored Valid status, so an unhook here turns off a check that Init
            // switched on.
            _INetAvailManag.SetMedienCenterLogin(true);
        }
        // IDTAGServicesAccess wrapper
        void IDTAGServicesAccess.UnHookMedienCenterCheck()
        {
            _INetAvailManag.SetMedienCenterLogin(false);
        }
        // IDTAGServicesAccess wrapper
        void IDTAGServicesAccess.HookMeineDiensteCheck()
        {
            // Same pattern as the MedienCenter pair, using SetMeineDiensteLogin.
            _INetAvailManag.SetMeineDiensteLogin(true);
        }
        // IDTAGServicesAccess wrapper
        void IDTAGServicesAccess.UnHookMeineDiensteCheck()
        {
            _INetAvailManag.SetMeineDiensteLogin(false);
        }
        // IDTAGServicesAccess wrapper
        public void HookBandbreitenAnalyseDatenCheck()
        {
            // Unlike the two pairs above, this pair is public rather than an explicit interface
            // implementation, so it can also be called directly on the wrapper.
            _INetAvailManag.SetBandbreitenAnalyseLogin(true);
        }
        // IDTAGServicesAccess wrapper
        public void UnHookBandbreitenAnalyseDatenCheck()
        {
            _INetAvailManag.SetBandbreitenAnalyseLogin(false);
        }

        // IDTAGServicesAccess wrapper
        GetMedienCenterInfoAbortCall IDTAGServicesAccess.GetMedienCenterInfo(string username, string password, GetMedienCenterInfoSuccessCall verifyCallback)
        {
            // None of the three verification members of this interface is handled here; each
            // throws NotSupportedException, whereas the matching calls in ConfigSELROLIAUserLogin
            // forward to the login signal passed to Init.
            throw new NotSupportedException();
        }
        // IDTAGServicesAccess wrapper
        SELROLIAServicesLoginVerificationStatus IDTAGServicesAccess.verifyMeineDiensteStatus(string Login, string Password)
        {
            throw new NotSupportedException();
        }
        // IDTAGServicesAccess wrapper
        SELROLIAServicesLoginVerificationStatus IDTAGServicesAccess.verifyBandbreitenAnalyseDaten(string Login, string Password)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IHSDBUpdateSignalExternal wrapper
        // IHSDBUpdateSignalExternal wrapper
        void IHSDBUpdateSignalExternal.SaveHSDBUpdateResultToConfig(SystemErrorCodes rc, HotspotDB.UpdateResultEventArgs args)
        {
            // Forwards the result code and event args as given, so the manager records the HSDB
            // update outcome.
            _INetAvailManag.SaveHSDBUpdateResultToConfig(rc, args);
        }
        #endregion

        /// <summary>
        /// Because of the Conditional attribute, calls to this method, including the building of
        /// their string argument, are dropped unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("LORRAVEX.Shared.Model.INetAvailManagWrapper: " + str);
        }

        [Conditional("INETACTION_DEBUG")]
        private void DebugOutINETACTION(string str)
        {
        }
    

        /// <summary>
        /// Gives the manager one object that both reads and writes the three services' users,
        /// passwords and login statuses in the shared configuration, and relays notification and
        /// verification requests to the login signal passed to Init.
        /// </summary>
        private class ConfigSELROLIAUserLogin : ISelroliaUserLoginConfig, ISelroliaUserLoginSignal
        {
            private readonly IConfiguration _config;
            private readonly ISelroliaUserLoginSignal _iSelroliaUserLoginSignal;

            private ConfigSELROLIAUserLogin(IConfiguration config,
                ISelroliaUserLoginSignal iSelroliaUserLoginSignal)
            {
                _config = config;
                _iSelroliaUserLoginSignal = iSelroliaUserLoginSignal;
            }
            internal static ConfigSELROLIAUserLogin Create(IConfiguration config,
                ISelroliaUserLoginSignal iSelroliaUserLoginSignal)
            {
                return new ConfigSELROLIAUserLogin(config, iSelroliaUserLoginSignal);
            }
            #region LORRAVEX.Model.IConfigWrapper
            /// <summary>
            /// Like every property in this region, it reads and writes the matching IConfiguration
            /// property with no checks, so a status the manager stores here is what Init reads on
            /// its next call.
            /// </summary>
            string ISelroliaUserLoginConfig.MedienCenterUser
            {
                get
                {
                    return _config.MedienCenterUser;
                }
                set
                {
                    _config.MedienCenterUser = value;
                }
            }
            string ISelroliaUserLoginConfig.MedienCenterPassword
            {
                get
                {
                    return _config.MedienCenterPassword;
                }
                set
                {
                    _config.MedienCenterPassword = value;
                }
            }

            string ISelroliaUserLoginConfig.MeineDiensteUser
            {
                get
                {
                    return _config.MeineDiensteUser;
                }
                set
                {
                    _config.MeineDiensteUser = value;
                }
            }
            string ISelroliaUserLoginConfig.MeineDienstePassword
            {
                get
                {
                    return _config.MeineDienstePassword;
                }
                set
                {
                    _config.MeineDienstePassword = value;
                }
            }

            /// <summary>
            /// Holds the same MedienCenterLoginStatus that Init compares with Valid, so a Valid
            /// value written here re-enables the check on a later Init.
            /// </summary>
            SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginConfig.MedienCenterLoginStatus
            {
                get
                {
                    return _config.MedienCenterLoginStatus;
                }
                set
                {
                    _config.MedienCenterLoginStatus = value;
                }
            }

            SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginConfig.MeineDiensteLoginStatus
            {
                get
                {
                    return _config.MeineDiensteLoginStatus;
                }
                set
                {
                    _config.MeineDiensteLoginStatus = value;
                }
            }

            SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus
            {
                get
                {
                    return _config.BandbreitenAnalyseLoginStatus;
                }
                set
                {
                    _config.BandbreitenAnalyseLoginStatus = value;
                }
            }

            string ISelroliaUserLoginConfig.BandbreitenAnalyseUser
            {
                get { return _config.BandbreitenAnalyseUser; }
                set { _config.BandbreitenAnalyseUser = value; }
            }

            string ISelroliaUserLoginConfig.BandbreitenAnalysePassword
            {
                get { return _config.BandbreitenAnalysePassword; }
                set { _config.BandbreitenAnalysePassword = value; }
            }

            #endregion

            #region ISelroliaUserLoginSignal wrapper
            /// <summary>
            /// These notification signals are relayed unchanged; the adapter adds no behaviour of
            /// its own.
            /// </summary>
            void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification()
            {
                _iSelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification();
            }
            void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification()
            {
                _iSelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification();
            }
            void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification()
            {
                _iSelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification();
            }
            // ISelroliaUserLoginSignal wrapper
            GetMedienCenterInfoAbortCall ISelroliaUserLoginSignal.GetMedienCenterInfo(string username, string password, GetMedienCenterInfoSuccessCall verifyCallback)
            {
                // Returns the signal's abort call object unchanged.
                return _iSelroliaUserLoginSignal.GetMedienCenterInfo(username, password, verifyCallback);
            }
            // ISelroliaUserLoginSignal wrapper
            SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginSignal.VerifyMeineDiensteStatus(string username, string password)
            {
                return _iSelroliaUserLoginSignal.VerifyMeineDiensteStatus(username, password);
            }
            /// <summary>
            /// Public rather than explicit like its neighbours, so it can also be called directly
            /// on this adapter; it still only relays to the signal.
            /// </summary>
            public void ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification()
            {
                _iSelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification();
            }
            SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginSignal.verifyBandbreitenAnalyseDaten(string Login, string Password)
            {
                // Unlike IDTAGServicesAccess.verifyBandbreitenAnalyseDaten on the wrapper, which
                // throws, this forwards and returns the signal's status.
                return _iSelroliaUserLoginSignal.verifyBandbreitenAnalyseDaten(Login, Password);
            }
            #endregion
        }

        /// <summary>
        /// Exposes the hotspot database update timestamps, interval and auto-update flag of the
        /// shared configuration to the manager.
        /// </summary>
        private class ConfigHSDBUpdate : IHSDBUpdateConfig
        {
            private readonly IConfiguration _config;
            private ConfigHSDBUpdate(IConfiguration config)
            {
                _config = config;
            }
            internal static ConfigHSDBUpdate Create(IConfiguration config)
            {
                return new ConfigHSDBUpdate(config);
            }
            DateTime IHSDBUpdateConfig.HotSpotSettingsLastUpdateCheck
            {
                get
                {
                    return _config.HotSpotSettingsLastUpdateCheck;
                }
                set
                {
                    _config.HotSpotSettingsLastUpdateCheck = value;
                }
            }
            /// <summary>
            /// Backed by the same configuration property as IUpdateConfig.LastOnlineUpdateCheck in
            /// ConfigUpdate, so a value written through either adapter is read back by both.
            /// Example: if the HSDB side stores time T, ConfigUpdate then also returns T.
            /// </summary>
            DateTime IHSDBUpdateConfig.LastOnlineUpdateCheck
            {
                get
                {
                    return _config.LastOnlineUpdateCheck;
                }
                set
                {
                    _config.LastOnlineUpdateCheck = value;
                }
            }
            /// <summary>
            /// A uint, so it can never be negative.
            /// </summary>
            uint IHSDBUpdateConfig.HSDBUpdateNextLoadInterval
            {
                get
                {
                    return _config.HSDBUpdateNextLoadInterval;
                }
                set
                {
                    _config.HSDBUpdateNextLoadInterval = value;
                }
            }
            bool IHSDBUpdateConfig.HotSpotSettingsAutoUpdate
            {
                get
                {
                    return _config.HotSpotSettingsAutoUpdate;
                }
                set
                {
                    _config.HotSpotSettingsAutoUpdate = value;
                }
            }
        }

        /// <summary>
        /// Exposes only the general update timestamp and interval; its LastOnlineUpdateCheck shares
        /// storage with ConfigHSDBUpdate.
        /// </summary>
        private class ConfigUpdate : IUpdateConfig
        {
            private readonly IConfiguration _config;
            private ConfigUpdate(IConfiguration config)
            {
                _config = config;
            }
            internal static ConfigUpdate Create(IConfiguration config)
            {
                return new ConfigUpdate(config);
            }
            DateTime IUpdateConfig.LastOnlineUpdateCheck
            {
                get
                {
                    return _config.LastOnlineUpdateCheck;
                }
                set
                {
                    _config.LastOnlineUpdateCheck = value;
                }
            }
            /// <summary>
            /// Kept apart from HSDBUpdateNextLoadInterval, so the two update kinds can have
            /// different intervals.
            /// </summary>
            uint IUpdateConfig.UpdateNextLoadInterval
            {
                get
                {
                    return _config.UpdateNextLoadInterval;
                }
                set
                {
                    _config.UpdateNextLoadInterval = value;
                }
            }
        }

        /// <summary>
        /// Joins the configuration's timestamp of the last report with the InPixReporting object
        /// passed to the wrapper's constructor.
        /// </summary>
        private class UsedInpixSignal : IUsedInpixSignal
        {
            private readonly IConfiguration _config;
            private readonly InPixReporting _inPixReporting;
            private UsedInpixSignal(IConfiguration config,
                InPixReporting inPixReporting)
            {
                _config = config;
                _inPixReporting = inPixReporting;
            }
            internal static UsedInpixSignal Create(IConfiguration config,
                InPixReporting inPixReporting)
            {
                return new UsedInpixSignal(config, inPixReporting);
            }
            /// <summary>
            /// Stored in the shared configuration, so it is read back from there rather than kept
            /// in this adapter.
            /// </summary>
            DateTime IUsedInpixSignal.LastProgramUsedInPix
            {
                get
                {
                    return _config.LastProgramUsedInPix;
                }
                set
                {
                    _config.LastProgramUsedInPix = value;
                }
            }

            /// <summary>
            /// Returns InPixReporting.SendNow's result unchanged, so the manager gets the
            /// reporter's own success flag; uri and category are not checked here.
            /// </summary>
            bool IUsedInpixSignal.SendNow(string uri, string category)
            {
                return _inPixReporting.SendNow(uri, category);
            }
        }
    }
}
