/*
 * Defines four of the components that INetAvailManager registers with its engine; each reports
 * through IsPending whether it has work and does that work in Start. PushInfoUpdateComp keeps the
 * push-notification and icon versions taken from UpdatesIni data and passes them on when Start
 * runs. SELROLIAUserLoginComp verifies the MedienCenter login and then the MeineDienste login in
 * one chained call, mounts the WebDAV share when MedienCenter succeeds and shows at most one
 * unauthorized-login notification per Start. BandbreitenLoginComp does the same for the
 * bandwidth-analysis login, and UsedInpixComp sends usage pings in the first session and then at
 * most once per calendar month. Login outcomes are kept in the config's status properties, and a
 * retryable failure sets the check flag again with the status reset to not verified yet.
 */
#define INETACTION_DEBUG

using System;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.NMUpdate;
using LORRAVEX.Model.INetAvailManager.Components;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Encryption;

namespace LORRAVEX.Model.INetAvailManager
{
    class PushInfoUpdateComp : ComponentBase, IComponent
    {
        #region ##### member #####

        /// <summary>
        /// Receives the stored versions when Start runs.
        /// </summary>
        readonly IPushInfoUpdateSignal _iPushInfoUpdateSignal;

        /// <summary>
        /// Last non-null versions from SetUpdateIniData; they are kept after Start has passed them
        /// on.
        /// </summary>
        string _newPushNotifVersion;
        string _newIconsVersion;

        #endregion

        internal static PushInfoUpdateComp Create(
            IComponentContext context,
            IPushInfoUpdateSignal iPushInfoUpdateSignal)
        {
            return new PushInfoUpdateComp(
                context,
                iPushInfoUpdateSignal);
        }

        PushInfoUpdateComp(
            IComponentContext context,
            IPushInfoUpdateSignal iPushInfoUpdateSignal)
            : base(context, "PushInfoUpdate")
        {
            _iPushInfoUpdateSignal = iPushInfoUpdateSignal;

            //je nach Gegenseite sinds empty wenn kein Element im update.ini drin steht
            _newPushNotifVersion = string.Empty;
            _newIconsVersion = string.Empty;
        }

        bool IComponent.IsPending()
        {
            return Check;
        }

        internal bool Check { get; set; }

        bool IComponent.Start()
        {
            DebugOutINETACTION(
                string.Format(
                    " PushInfoUpdate: pending? {0}",
                    Check.ToString()
                    ));

            // The flag is cleared before the signal call, so the stored versions are sent once per
            // setting of Check.
            if (Check)
            {
                Check = false;

                PushNotifUpdate(
                    _newPushNotifVersion,
                    _newIconsVersion);
            }

            // Start always ends with the component no longer pending and always reports success.
            Check = false;

            return true;
        }

        void IComponent.Clear()
        {
        }

        #region ##### own callable #####

        internal void SetUpdateIniData(
            string newPushNotifVersion,
            string newIconsVersion)
        {
            // A null argument leaves the stored version unchanged and an empty string overwrites
            // it; Check is then true if either stored version is non-empty. Example: with push
            // version "4" stored, a call with (null, "") keeps "4", clears the icons version and
            // sets Check, so "4" is passed on again.
            Check = false;

            if (newPushNotifVersion != null)
            {
                _newPushNotifVersion = newPushNotifVersion;
            }

            if (newIconsVersion != null)
            {
                _newIconsVersion = newIconsVersion;
            }

            if (
                   !string.IsNullOrEmpty(_newPushNotifVersion)
                || !string.IsNullOrEmpty(_newIconsVersion))
            {
                Check = true;
            }

        }

        #endregion

        void PushNotifUpdate(
            string newPushNotifVersion,
            string newIconsVersion)
        {
            _iPushInfoUpdateSignal.StartPushNotificationUpdate(
                newPushNotifVersion,
                newIconsVersion);
        }
    }


    class SELROLIAUserLoginComp : ComponentBase, IComponent
    {
        readonly ISelroliaUserLoginConfig _iSelroliaUserLoginConfig;
        readonly IINetAvailManagerSignal _iINetAvailManagerSignal;

        /// <summary>
        /// Marks that a MedienCenter request was actually issued since the last matching
        /// notification; the error reporting only announces checks marked this way and clears the
        /// mark it used.
        /// </summary>
        bool _doneMedienCenterCheck;
        /// <summary>
        /// Set by the verification callback, possibly on another thread, and polled by the waiting
        /// loop; volatile makes each poll read the current value.
        /// </summary>
        volatile bool _MC_check_finished;
        bool _doneMeineDiensteCheck;

        internal static SELROLIAUserLoginComp Create(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            ISelroliaUserLoginConfig iSelroliaUserLoginConfig)
        {
            return new SELROLIAUserLoginComp(
                context,
                iINetAvailManagerSignal,
                iSelroliaUserLoginConfig);
        }

        SELROLIAUserLoginComp(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            ISelroliaUserLoginConfig iSelroliaUserLoginConfig)
            : base(context, "SELROLIAUserLogin")
        {
            _iINetAvailManagerSignal = iINetAvailManagerSignal;
            _iSelroliaUserLoginConfig = iSelroliaUserLoginConfig;
        }

        bool IComponent.IsPending()
        {
            // Pending while either login still needs checking.
            return CheckMedienCenterLogin || CheckMeineDiensteLogin;
        }

        internal bool CheckMedienCenterLogin { get; set; }
        internal bool CheckMeineDiensteLogin { get; set; }

        bool IComponent.Start()
        {
            // Runs the whole chain of MedienCenter, then MeineDienste, then error reporting; the
            // call blocks until the MedienCenter callback arrives and always returns true.
            SignalOnline4CheckSELROLIAMedienCenterLogin();
            return true;
        }

        void IComponent.Clear()
        {
            //nothing todo
        }

        #region ##### local #####

        internal void HookMedienCenterCheck()
        {
            CheckMedienCenterLogin = true;
        }

        internal void UnHookMedienCenterCheck()
        {
            CheckMedienCenterLogin = false;
        }

        internal void HookMeineDiensteCheck()
        {
            CheckMeineDiensteLogin = true;
        }

        internal void UnHookMeineDiensteCheck()
        {
            CheckMeineDiensteLogin = false;
        }

        /// <summary>
        /// The bandwidth analysis has its own flag in BandbreitenLoginComp.
        /// </summary>
        internal BandbreitenLoginComp BandbreitenAnalyseComp { get; set; }

        internal void HookBandbreitenAnalyseDaten()
        {
            // BandbreitenAnalyseComp must be assigned first, as Init does, or this call throws
            // NullReferenceException.
            BandbreitenAnalyseComp.HookBandbreitenAnalyseDaten();
        }

        internal void UnHookBandbreitenAnalyseDaten()
        {
            BandbreitenAnalyseComp.UnHookBandbreitenAnalyseDaten();
        }

        void SignalOnline4CheckSELROLIAMedienCenterLogin()
        {
            // Reset before anything else, so a result from an earlier request cannot end this
            // wait.
            _MC_check_finished = false;

            DebugOutINETACTION(">>> SignalOnline4CheckSELROLIAMedienCenterLogin()");

            // Without the MedienCenter flag the chain goes straight on to MeineDienste.
            if (!CheckMedienCenterLogin)
            {
                SignalOnline4CheckSELROLIAMeineDiensteLogin();
                DebugOutINETACTION("<<< SignalOnline4CheckSELROLIAMedienCenterLogin()");
                return;
            }

            // A request is made only while the stored status is still not verified yet.
            if (_iSelroliaUserLoginConfig.MedienCenterLoginStatus !=
                SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet)
            {
                return;
            }

            SELROLIAServicesLoginVerificationStatus succ = SELROLIAServicesLoginVerificationStatus.Invalid_unknown_error;
            WebDAVDriveInfo info = null;
            // ganz wichtige Zeitspielerei -.-
            GetMedienCenterInfoSuccessCall succCallback = (pSucc, pInfo) =>
            {
                // The callback writes both results before the volatile flag, and the loop reads
                // them only after seeing the flag, so it gets the values from this request.
                info = pInfo;
                succ = pSucc;
                _MC_check_finished = true;
            };
            _iSelroliaUserLoginConfig.GetMedienCenterInfo(
                _iSelroliaUserLoginConfig.MedienCenterUser,
                _iSelroliaUserLoginConfig.MedienCenterPassword,
                succCallback);
            // Marked once the request has been issued, for the error reporting.
            _doneMedienCenterCheck = true;
            // wait to get Result in the right order
            while (!_MC_check_finished)
            {
                // The calling thread waits here, checking every 100 ms, until the callback has
                // run; if GetMedienCenterInfo calls back synchronously, the flag is already set
                // and no sleep happens.
                System.Threading.Thread.Sleep(100);
            }
            CheckSELROLIAMedienCenterLoginFinished(
                succ,
                info);
            DebugOutINETACTION("<<< SignalOnline4CheckSELROLIAMedienCenterLogin()");

        }

        void CheckSELROLIAMedienCenterLoginFinished(
            SELROLIAServicesLoginVerificationStatus stat,
            WebDAVDriveInfo info)
        {
            // The flag is cleared first, and only retryable outcomes set it again below.
            UnHookMedienCenterCheck();

            // The raw result is stored first and then overwritten with not verified yet for
            // retryable outcomes.
            _iSelroliaUserLoginConfig.MedienCenterLoginStatus = stat;
            switch (stat)
            {
                case SELROLIAServicesLoginVerificationStatus.NoError:
                    // Only a successful login mounts the WebDAV share, with the same stored
                    // credentials that were just verified and the default location, shell name and
                    // drive-letter choices.
                    MapDrive.MountSELROLIAWebDAVShare(
                        _iSelroliaUserLoginConfig.MedienCenterUser,
                        _iSelroliaUserLoginConfig.MedienCenterPassword,
                        MapDrive.GetDefaultSELROLIAWebDAVLocation(),
                        MapDrive.GetDefaultShellName(),
                        MapDrive.GetDefaultWebDAVDriveLetterChoices(),
                        OutputHelper.WriteLine);
                    break;
                case SELROLIAServicesLoginVerificationStatus.Invalid_connection_error:
                    // nothing to map in error case
                    HookMedienCenterCheck();
                    _iSelroliaUserLoginConfig.MedienCenterLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
                // Credential and booking outcomes are final: the flag stays cleared and the status
                // stays as returned, so the error reporting can see an unauthorized result.
                case SELROLIAServicesLoginVerificationStatus.Invalid_no_login_data:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_booked:
                case SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data:
                    // Login falsch, nothing to map
                    break;
                default:
                    // Any other status is handled like a connection error and retried.
                    HookMedienCenterCheck();
                    _iSelroliaUserLoginConfig.MedienCenterLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
            }

            // MeineDienste is checked after every finished MedienCenter check, whatever its
            // outcome.
            SignalOnline4CheckSELROLIAMeineDiensteLogin();
        }

        void SignalOnline4CheckSELROLIAMeineDiensteLogin()
        {
            if (CheckMeineDiensteLogin)
            {
                // Only a status still at not verified yet is verified again.
                if (_iSelroliaUserLoginConfig.MeineDiensteLoginStatus !=
                    SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet)
                {
                    return;
                }
                _doneMeineDiensteCheck = true;
                // A direct synchronous call, unlike the callback-based MedienCenter request.
                SELROLIAServicesLoginVerificationStatus stat =
                    _iSelroliaUserLoginConfig.VerifyMeineDiensteStatus(
                        _iSelroliaUserLoginConfig.MeineDiensteUser,
                        _iSelroliaUserLoginConfig.MeineDienstePassword);

                CheckSELROLIAMeineDiensteLoginFinished(
                    stat);
                return;
            }

            // Reached when MeineDienste is not flagged, so a MedienCenter-only result is still
            // reported.
            SELROLIAServiceLoginAuthErrorReporting();
        }

        void CheckSELROLIAMeineDiensteLoginFinished(
            SELROLIAServicesLoginVerificationStatus stat)
        {
            // Status handling matches the MedienCenter check, without a drive to mount on success.
            UnHookMeineDiensteCheck();

            _iSelroliaUserLoginConfig.MeineDiensteLoginStatus = stat;
            switch (stat)
            {
                case SELROLIAServicesLoginVerificationStatus.NoError:
                    break;
                case SELROLIAServicesLoginVerificationStatus.Invalid_connection_error:
                    HookMeineDiensteCheck();
                    _iSelroliaUserLoginConfig.MeineDiensteLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
                case SELROLIAServicesLoginVerificationStatus.Invalid_no_login_data:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_booked:
                case SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data:
                    break;
                default:
                    HookMeineDiensteCheck();
                    _iSelroliaUserLoginConfig.MeineDiensteLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
            }

            SELROLIAServiceLoginAuthErrorReporting();
        }

        void SELROLIAServiceLoginAuthErrorReporting()
        {
            // Shows at most one notification per call, in this order: both logins unauthorized and
            // both checked, then MeineDienste alone, then MedienCenter alone. Example: if both are
            // unauthorized but only MeineDienste was checked in this run, because an earlier
            // notice cleared the MedienCenter mark, only the MeineDienste notice appears.
            if (_iSelroliaUserLoginConfig.MeineDiensteLoginStatus ==
                    SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data
                &&
                    _iSelroliaUserLoginConfig.MedienCenterLoginStatus ==
                        SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data
                &&
                     _doneMeineDiensteCheck
                &&
                     _doneMedienCenterCheck
               )
            {
                // Both marks are cleared, so these failures are not announced again until new
                // checks run.
                _doneMedienCenterCheck = _doneMeineDiensteCheck = false;
                _iSelroliaUserLoginConfig.ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification();
                return;
            }

            if (_iSelroliaUserLoginConfig.MeineDiensteLoginStatus ==
                SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data
                && _doneMeineDiensteCheck)
            {
                _doneMeineDiensteCheck = false;
                _iSelroliaUserLoginConfig.ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification();
                return;
            }

            if (_iSelroliaUserLoginConfig.MedienCenterLoginStatus ==
                SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data
                && _doneMedienCenterCheck)
            {
                _doneMedienCenterCheck = false;
                _iSelroliaUserLoginConfig.ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification();
                return;
            }
        }

        #endregion
    }

    class BandbreitenLoginComp : ComponentBase, IComponent
    {
        readonly ISelroliaUserLoginConfig _iSelroliaUserLoginConfig;
        readonly IINetAvailManagerSignal _iINetAvailManagerSignal;

        internal static BandbreitenLoginComp Create(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            ISelroliaUserLoginConfig iSelroliaUserLoginConfig)
        {
            return new BandbreitenLoginComp(
                context,
                iINetAvailManagerSignal,
                iSelroliaUserLoginConfig);
        }

        BandbreitenLoginComp(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            ISelroliaUserLoginConfig iSelroliaUserLoginConfig)
            : base(context, "BandbreitenAnalyseUserLogin")
        {
            _iINetAvailManagerSignal = iINetAvailManagerSignal;
            _iSelroliaUserLoginConfig = iSelroliaUserLoginConfig;
        }

        bool IComponent.IsPending()
        {
            return DoCheck;
        }

        internal bool DoCheck { get; set; }

        bool IComponent.Start()
        {
            SignalOnline4CheckSELROLIABandbreitenAnalyseLogin();
            return true;
        }

        void IComponent.Clear()
        {
        }

        #region ##### local #####

        internal void HookBandbreitenAnalyseDaten()
        {
            DoCheck = true;
        }

        internal void UnHookBandbreitenAnalyseDaten()
        {
            DoCheck = false;
        }

        void SignalOnline4CheckSELROLIABandbreitenAnalyseLogin()
        {
            if (DoCheck)
            {
                // Only a status still at not verified yet leads to a new
                // verifyBandbreitenAnalyseDaten call, which runs synchronously.
                if (_iSelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus !=
                    SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet)
                {
                    return;
                }

                SELROLIAServicesLoginVerificationStatus stat =
                    _iSelroliaUserLoginConfig.verifyBandbreitenAnalyseDaten(
                        _iSelroliaUserLoginConfig.BandbreitenAnalyseUser,
                        _iSelroliaUserLoginConfig.BandbreitenAnalysePassword);

                CheckSELROLIABandbreitenAnalyseLoginFinished(
                    stat);
                return;
            }

            // Reached when DoCheck is false, so a stored unauthorized status is reported again.
            SELROLIAServiceLoginAuthErrorReporting();
        }

        void CheckSELROLIABandbreitenAnalyseLoginFinished(SELROLIAServicesLoginVerificationStatus stat)
        {
            // Outcome handling matches the MeineDienste check: connection and unknown errors set
            // DoCheck again with the status reset, while credential and booking outcomes are
            // final.
            UnHookBandbreitenAnalyseDaten();

            _iSelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus = stat;
            switch (stat)
            {
                case SELROLIAServicesLoginVerificationStatus.NoError:
                    break;
                case SELROLIAServicesLoginVerificationStatus.Invalid_connection_error:
                    HookBandbreitenAnalyseDaten();
                    _iSelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
                case SELROLIAServicesLoginVerificationStatus.Invalid_no_login_data:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet:
                case SELROLIAServicesLoginVerificationStatus.Invalid_not_booked:
                case SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data:
                    break;
                default:
                    HookBandbreitenAnalyseDaten();
                    _iSelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus =
                        SELROLIAServicesLoginVerificationStatus.Invalid_not_verified_yet;
                    break;
            }

            SELROLIAServiceLoginAuthErrorReporting();
        }

        void SELROLIAServiceLoginAuthErrorReporting()
        {
            // There is no done mark here, unlike the SELROLIA component, so the notification
            // appears on every call while the stored status is unauthorized.
            if (_iSelroliaUserLoginConfig.BandbreitenAnalyseLoginStatus ==
                SELROLIAServicesLoginVerificationStatus.Invalid_unauthorized_login_data)
            {
                _iSelroliaUserLoginConfig.ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification();
            }
        }

        #endregion
    }

    class UsedInpixComp : ComponentBase, IComponent
    {
        readonly IINetAvailManagerSignal _iINetAvailManagerSignal;
        readonly IUsedInpixSignal _iUsedInpixSignal;

        /// <summary>
        /// Pending flag behind Check; cleared at the end of each Start that finds it set.
        /// </summary>
        bool InPixAction;
        /// <summary>
        /// Working copy of the last-send timestamp read from the signal; it is recomputed on each
        /// Start and never written back itself.
        /// </summary>
        DateTime _nextProgramUsedInPix;

        internal static UsedInpixComp Create(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            IUsedInpixSignal iUsedInpixSignal)
        {
            return new UsedInpixComp(
                context,
                iINetAvailManagerSignal,
                iUsedInpixSignal);
        }

        UsedInpixComp(
            IComponentContext context,
            IINetAvailManagerSignal iINetAvailManagerSignal,
            IUsedInpixSignal iUsedInpixSignal)
            : base(context, "UsedInpix")
        {
            _iINetAvailManagerSignal = iINetAvailManagerSignal;
            _iUsedInpixSignal = iUsedInpixSignal;
        }

        bool IComponent.IsPending()
        {
            return Check;
        }

        internal bool Check
        {
            get
            {
                return InPixAction;
            }
            set
            {
                InPixAction = value;
            }
        }

        bool IComponent.Start()
        {
            return INetStateChgAction();
        }

        void IComponent.Clear()
        {
            //nichts zu tun
        }

        #region ##### local #####

        /// <summary>
        /// Always returns true; the results of SendNow change neither the flow nor the timestamps.
        /// </summary>
        bool INetStateChgAction()
        {
            DebugOutINETACTION(
                string.Format(
                    " ProgramUsedInPix: pending? {0}",
                    InPixAction.ToString()
                    ));

            if (InPixAction)
            {
                // first session continuation -----------------------

                bool first_session_expiry = false;
                // The application's initial-signal flag marks the first session and is reset below
                // once the first-session pings have gone out.
                first_session_expiry = _iINetAvailManagerSignal.GetInitialSignalFlag();
                _nextProgramUsedInPix = _iUsedInpixSignal.LastProgramUsedInPix;

                if (first_session_expiry)
                {
                    // In the first session exactly one install ping is chosen: upgrade comes
                    // before silent install, which comes before normal first use, and the regular
                    // ping follows in every case.
                    if (_iINetAvailManagerSignal.GetInstallUpgradeFlag())
                    {
                        if (!_iUsedInpixSignal.SendNow(
                            "http://usage.example/service/redir/netzmanager/nm1_201_update.htm",
                            "ProgramUsedInPix"))
                        { // nichts tut
                        }
                    }
                    else
                    {
                        if (_iINetAvailManagerSignal.GetInstallSilentFlag())
                        {
                            if (!_iUsedInpixSignal.SendNow(
                                "http://usage.example/service/redir/netzmanager/nm1_201_firstuse_silent.htm",
                                "ProgramUsedInPix"))
                            { // nichts tut
                            }
                        }
                        else
                        {
                            _iUsedInpixSignal.SendNow(
                                "http://usage.example/service/redir/netzmanager/nm1_201_firstuse.htm",
                                "ProgramUsedInPix");
                        }
                    }

                    // direkt nach dem Hochfahren / Update ohne Ende und Neustart
                    _iUsedInpixSignal.SendNow(
                        "http://usage.example/service/redir/netzmanager/nm1_201.htm",
                        "ProgramUsedInPix");

                    // The session is marked as first, the initial signal is reset and the
                    // timestamp is set to now, so the monthly ping counts from here.
                    _iINetAvailManagerSignal.IsFirstSession = true;
                    _iINetAvailManagerSignal.ResetInitialSignal();
                    _iUsedInpixSignal.LastProgramUsedInPix = DateTime.Now;
                    DebugOutINETACTION("<< intervall initial after ProgramUsedInPix, success");
                }
                else if (_nextProgramUsedInPix.CompareTo(DateTime.Now) > 0)
                {// time shift
                    // A stored timestamp later than now, after the clock was set back, is pulled
                    // back to now without sending; otherwise no ping would go out until the clock
                    // passed it plus a month.
                    _iUsedInpixSignal.LastProgramUsedInPix = DateTime.Now;
                    DebugOutINETACTION("<< intervall time shift ProgramUsedInPix, success");
                }
                else
                {
                    // AddMonths adds a calendar month clamped to the month's length: 15 March
                    // gives 15 April, and 31 January gives the last day of February.
                    _nextProgramUsedInPix = _nextProgramUsedInPix.AddMonths(1);    // 30 Tage

                    int compareTo2 = _nextProgramUsedInPix.CompareTo(DateTime.Now);
                    // The ping is due once that date is reached or passed; the timestamp moves
                    // only when the ping is sent, so several missed months still give a single
                    // ping.
                    if (compareTo2 <= 0)
                    {
                        DebugOutINETACTION(">> process ProgramUsedInPix");
                        // nach 30 Tagen geht der kaeftige Push raus.
                        _iUsedInpixSignal.SendNow(
                            "http://usage.example/service/redir/netzmanager/nm1_201.htm",
                            "ProgramUsedInPix");

                        _iUsedInpixSignal.LastProgramUsedInPix = DateTime.Now;
                        DebugOutINETACTION("<< intervall new after ProgramUsedInPix, success");
                    }
                }

                // Cleared on every flagged path, so Check must be set again before the component
                // does anything more.
                InPixAction = false;
            }

            return true;
        }

        #endregion
    }
}
