/*
 * Notifications for rejected logins and verification calls for three services. MeineDienste and
 * BandbreitenAnalyse verification return a status directly, while the MedienCenter lookup takes a
 * success callback and returns a GetMedienCenterInfoAbortCall delegate instead of a status.
 */
using System;
using Welvetro.MSystemHlp;

namespace LORRAVEX.Model.INetAvailManager {
    public interface ISelroliaUserLoginSignal {
        void ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification();

        GetMedienCenterInfoAbortCall GetMedienCenterInfo(string username, string password, GetMedienCenterInfoSuccessCall verifyCallback);
        SELROLIAServicesLoginVerificationStatus VerifyMeineDiensteStatus(string username, string password);
        SELROLIAServicesLoginVerificationStatus verifyBandbreitenAnalyseDaten(String Login, String Password);
    }
}
