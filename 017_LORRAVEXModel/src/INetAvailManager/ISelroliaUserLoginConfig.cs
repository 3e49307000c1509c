/*
 * Stored user names, passwords and login verification statuses for three services, MedienCenter,
 * MeineDienste and BandbreitenAnalyse, extending the login signal interface so an implementer also
 * provides its notifications and verification calls.
 */
namespace LORRAVEX.Model.INetAvailManager {
	public interface ISelroliaUserLoginConfig : ISelroliaUserLoginSignal {
		string MedienCenterUser { get; set; }
		string MedienCenterPassword { get; set; }

		string MeineDiensteUser { get; set; }
		string MeineDienstePassword { get; set; }

		SELROLIAServicesLoginVerificationStatus MedienCenterLoginStatus { get; set; }
		SELROLIAServicesLoginVerificationStatus MeineDiensteLoginStatus { get; set; }
		SELROLIAServicesLoginVerificationStatus BandbreitenAnalyseLoginStatus { get; set; }

		string BandbreitenAnalyseUser { get; set; }
		string BandbreitenAnalysePassword { get; set; }
	}
}
