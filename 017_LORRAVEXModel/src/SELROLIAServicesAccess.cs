using System;
using Welvetro.MSystemHlp;

namespace LORRAVEX.Model {
    [Serializable]
    public enum SELROLIAServicesLoginVerificationStatus {
			/// <summary>
			/// Zero is the default, so an unset status reads as having no login data.
			/// </summary>
			Invalid_no_login_data = 0,
			NoError = 1,
			Invalid_not_verified_yet = 2,
			Invalid_not_booked = 3,
			Invalid_unauthorized_login_data = 4,
			Invalid_reentrance = 5,
			/// <summary>
			/// The values 98 and 99 sit apart from the verification results and mark connection or
			/// unknown failures.
			/// </summary>
			Invalid_connection_error = 98,
			Invalid_unknown_error = 99
		}


	public interface IDTAGServicesAccess{
		GetMedienCenterInfoAbortCall GetMedienCenterInfo(String username ,   String password, GetMedienCenterInfoSuccessCall verifyCallback);
		SELROLIAServicesLoginVerificationStatus verifyMeineDiensteStatus(String Login,  String Password);
		SELROLIAServicesLoginVerificationStatus verifyBandbreitenAnalyseDaten(String Login,  String Password);
		/// <summary>
		/// Each Hook call is paired with an UnHook call for the same service check.
		/// </summary>
		void HookMedienCenterCheck();
		void UnHookMedienCenterCheck();
		void HookMeineDiensteCheck();
		void UnHookMeineDiensteCheck();
		void HookBandbreitenAnalyseDatenCheck();
		void UnHookBandbreitenAnalyseDatenCheck();
	}

	/// <summary>
	/// Receives the verification status together with the drive info found for the media center
	/// login.
	/// </summary>
	public delegate void GetMedienCenterInfoSuccessCall(SELROLIAServicesLoginVerificationStatus succ, WebDAVDriveInfo info);
	public delegate void GetMedienCenterInfoAbortCall();

}
