/*
 * Defines the login verification status shared by three online services, an access interface that
 * checks and hooks those logins, and the delegates for the callback-based MedienCenter lookup. The
 * status enum has eight base codes plus timeout, with many alias names mapped onto them, so a
 * value written under any alias compares equal to its base code.
 */
using System;
using Welvetro.MSystemHlp;

namespace LORRAVEX.Model {
    /// <summary>
    /// Serializable, with 0 meaning no login data, so an unset field or default value reads as
    /// Invalid_no_login_data. Because aliases share values, ToString on a value may print any of
    /// its names.
    /// </summary>
    [Serializable]
    public enum SELROLIAServicesLoginVerificationStatus {
			Invalid_no_login_data = 0,
			NoError = 1,
			Invalid_not_verified_yet = 2,
			Invalid_not_booked = 3,
			Invalid_unauthorized_login_data = 4,
			Invalid_reentrance = 5,
			Invalid_connection_error = 98,
			Invalid_unknown_error = 99,
			none = Invalid_no_login_data,
			DefaultValue = Invalid_no_login_data,
			NONE_SELROLIA_STATUS = Invalid_no_login_data,
			UNDEFINED_SELROLIA_STATUS = Invalid_no_login_data,
			NotConfigured = Invalid_no_login_data,
			NotTriedToLogin = Invalid_no_login_data,
			login_not_yet_set = Invalid_no_login_data,
			OK = NoError,
			SUCCESS = NoError,
			OKVerified = NoError,
			Verified = NoError,
			VALID = NoError,
			Valid = NoError,
			LoginOk = NoError,
			LoginIsVerified = NoError,
			LoginReady = NoError,
			SuccessfulLoggedIn = NoError,
			loginisvalid = NoError,
			NotVerified = Invalid_not_verified_yet,
			SELROLIAServicesLoginVerificationStatus_Not_Verified = Invalid_not_verified_yet,
			verification_not_yet_initiated = Invalid_not_verified_yet,
			ValidityCheckedWithNoInetAvailable = Invalid_not_verified_yet,
			tempordie = Invalid_not_verified_yet,
			IllegalLoginPasswordCombinationNotBooked = Invalid_not_booked,
			Consistency_But_Ambivalent = Invalid_not_booked,
			invalid_login = Invalid_unauthorized_login_data,
			InvalidLogin = Invalid_unauthorized_login_data,
			IllegalLoginPasswordCombination = Invalid_unauthorized_login_data,
			loginisinvalid = Invalid_unauthorized_login_data,
			in_progress = Invalid_reentrance,
			nw_error = Invalid_connection_error,
			UnknownCurrentlyNoInetAvailable = Invalid_connection_error,
			/// <summary>
			/// Unlike the other aliases, timeout has its own value 97, distinct from every other
			/// code.
			/// </summary>
			timeout = 97,
			general_error = Invalid_unknown_error,
			unknownerror = Invalid_unknown_error,
			Unknown = Invalid_unknown_error,
			UnVerifiedError = Invalid_unknown_error
		}


	/// <summary>
	/// Verification for three services plus paired Hook and UnHook calls for each service's check.
	/// </summary>
	public interface IDTAGServicesAccess{
		GetMedienCenterInfoAbortCall GetMedienCenterInfo(String username ,   String password, GetMedienCenterInfoSuccessCall verifyCallback);
		SELROLIAServicesLoginVerificationStatus verifyMeineDiensteStatus(String Login,  String Password);
		SELROLIAServicesLoginVerificationStatus verifyBandbreitenAnalyseDaten(String Login,  String Password);
		void HookMedienCenterCheck();
		void UnHookMedienCenterCheck();
		void HookMeineDiensteCheck();
		void UnHookMeineDiensteCheck();
		void HookBandbreitenAnalyseDatenCheck();
		void UnHookBandbreitenAnalyseDatenCheck();
	}

	/// <summary>
	/// Success callback receiving the status and drive info; GetMedienCenterInfo returns the
	/// parameterless abort delegate below.
	/// </summary>
	public delegate void GetMedienCenterInfoSuccessCall(SELROLIAServicesLoginVerificationStatus succ, WebDAVDriveInfo info);
	public delegate void GetMedienCenterInfoAbortCall();

}
