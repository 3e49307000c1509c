using System;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Hands a notification of <see cref="WlanApiHelper"/> on to the IWLanNotifY method of its source
    /// and code (wlanapi.h numbering).
    /// </summary>
    public static class WLanNotificationDecoder
    {
        /// <summary>
        /// ERROR_NOT_SUPPORTED for a source or code without a method, ERROR_INVALID_PARAMETER without
        /// arguments or receiver.
        /// </summary>
        public static SystemErrorCodes DecodeEventArgs(WlanConnectionNotificationVistaExEventArgs e, IWLanNotifY notify)
        {
            if (e == null || notify == null)
            {
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            Guid g = e.guid;
            object d = e.notifyData;
            if (e.notificationSource == WlanConnectionNotificationVistaExEventArgs.SourceAcm)
            {
                WlanConnectionNotificationData conn = d is WlanConnectionNotificationData ? (WlanConnectionNotificationData)d : default(WlanConnectionNotificationData);
                switch (e.notificationCode)
                {
                    case 1: notify.SignalACM_AutoconfEnabled(g); break;
                    case 2: notify.SignalACM_AutoconfDisabled(g); break;
                    case 3: notify.SignalACM_BackgroundScanEnabled(g); break;
                    case 4: notify.SignalACM_BackgroundScanDisabled(g); break;
                    case 5: notify.SignalACM_BssTypeChange(g, d as WlanAcmBssTypeNotificationData); break;
                    case 6: notify.SignalACM_PowerSettingChange(g, d as WlanAcmPowerSettingNotificationData); break;
                    case 7: notify.SignalACM_ScanComplete(g); break;
                    case 8: notify.SignalACM_ScanFail(g, d as WlanAcmScanFailNotificationData); break;
                    case 9: notify.SignalACM_ConnectionStart(g, conn); break;
                    case 10: notify.SignalACM_ConnectionComplete(g, conn); break;
                    case 11: notify.SignalACM_ConnectionAttemptFail(g, conn); break;
                    case 12: notify.SignalACM_FilterListChange(g); break;
                    case 13: notify.SignalACM_InterfaceArrival(g); break;
                    case 14: notify.SignalACM_InterfaceRemoval(g); break;
                    case 15: notify.SignalACM_ProfileChange(g); break;
                    case 16: notify.SignalACM_ProfileNameChange(g, d as WlanAcmProfileNameNotificationData); break;
                    case 17: notify.SignalACM_ProfilesExhausted(g); break;
                    case 18: notify.SignalACM_NetworkNotAvailable(g); break;
                    case 19: notify.SignalACM_NetworkAvailable(g); break;
                    case 20: notify.SignalACM_Disconnecting(g, conn); break;
                    case 21: notify.SignalACM_Disconnected(g, conn); break;
                    case 22: notify.SignalACM_AdhocNetworkStateChange(g, d as WlanAcmAdhocNetworkStateNotificationData); break;
                    default: return SystemErrorCodes.ERROR_NOT_SUPPORTED;
                }
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            if (e.notificationSource == WlanConnectionNotificationVistaExEventArgs.SourceMsm)
            {
                WlanMsmNotificationData msm = d as WlanMsmNotificationData;
                switch (e.notificationCode)
                {
                    case 0: notify.SignalMSM_Start(g, msm); break;
                    case 1: notify.SignalMSM_Associating(g, msm); break;
                    case 2: notify.SignalMSM_Associated(g, msm); break;
                    case 3: notify.SignalMSM_Authenticating(g, msm); break;
                    case 4: notify.SignalMSM_Connected(g, msm); break;
                    case 5: notify.SignalMSM_Roaming_start(g, msm); break;
                    case 6: notify.SignalMSM_Roaming_end(g, msm); break;
                    case 7: notify.SignalMSM_RadioStateChange(g, d as WlanPhyRadioState); break;
                    case 8: notify.SignalMSM_SignalQualityChange(g, d as WlanMsmSignalQualityNotificationData); break;
                    case 9: notify.SignalMSM_Disassociating(g, msm); break;
                    case 10: notify.SignalMSM_Disconnected(g, msm); break;
                    case 11: notify.SignalMSM_PeerJoin(g, msm); break;
                    case 12: notify.SignalMSM_PeerLeave(g, msm); break;
                    case 13: notify.SignalMSM_AdapterRemoval(g, msm); break;
                    case 14: notify.SignalMSM_AdapterOperationModeChange(g, d as WlanMsmAdapterOperationModeNotificationData); break;
                    default: return SystemErrorCodes.ERROR_NOT_SUPPORTED;
                }
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            return SystemErrorCodes.ERROR_NOT_SUPPORTED;
        }
    }
}
