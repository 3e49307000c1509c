/*
 * Answers the questions a notification system asks about the local machine, the user and the
 * configuration, by implementing IPushinfoDataCallback explicitly. Values that do not change while
 * the program runs are taken once in the constructor and returned from fields afterwards: the
 * operating system, the given version number and the user name. The configuration-based answers
 * read the IConfiguration on every call, so they follow later changes. The device and share checks
 * are passed straight to the client info object.
 */
using System;
using LORRAVEX.Model;
using NotificationSystem;
using MInfraIS2IF;
using MCommon;

namespace BELVOLIA.Shared.Model
{
    public class PushinfoDataCallback : NotificationSystem.IPushinfoDataCallback
    {
        private IAppX4PushinfoData m_appx = null;
        private MInfraISClientInfoMain m_clientInfoMain = null;       
        private MVShared.Model.IConfiguration m_config;
        private decimal m_nmVersion;
        private NotificationSystem.SystemStateOS m_os;
        private string m_currentUser;

        public PushinfoDataCallback(IAppX4PushinfoData appx, 
            MInfraISClientInfoMain clientInfoMain, MVShared.Model.IConfiguration config, decimal nmVersion)
        {
            // If any of the three references is null, this throws before any field is set.
            // nmVersion is a value type and is not checked.
            if (clientInfoMain == null || config == null || appx == null)
            {
                throw new NullReferenceException("appx == null || clientInfoMain == null || config == null");
            }

            m_appx = appx;
            m_clientInfoMain = clientInfoMain;
            m_config = config;
            m_nmVersion = nmVersion;
            // Computed once here; IPushinfoDataCallback.GetOS returns this stored value.
            m_os = GetOS();
            // Captured at construction, so GetCurrentUser keeps returning the user this object was
            // created under.
            m_currentUser = Environment.UserName;
        }        

        #region Static Methods
        /// <summary>
        /// Checks from the oldest system to the newest and takes the first match. A system that
        /// none of the three checks recognises yields Unknown.
        /// </summary>
        private static NotificationSystem.SystemStateOS GetOS()
        {
            NotificationSystem.SystemStateOS os = NotificationSystem.SystemStateOS.Unknown;

            if (Welvetro.MSystemHlp.OS.OSInfo.IsOSWinXP())
            {
                os =  NotificationSystem.SystemStateOS.WindowsXP;
            }
            else if (Welvetro.MSystemHlp.OS.OSInfo.IsOSWinVista())
            {
                os =  NotificationSystem.SystemStateOS.WindowsVista;
            }
            else if (Welvetro.MSystemHlp.OS.OSInfo.IsOsWin7())
            {
                os = NotificationSystem.SystemStateOS.Windows7;
            }
            else
            {
                os = NotificationSystem.SystemStateOS.Unknown;
            }

            return os;
        }
        #endregion

        /// <summary>
        /// Maps the last measured downstream to a bandwidth class. It returns Unknown while
        /// LastBandbreitenAnalyse still holds DateTime.MinValue.
        /// </summary>
        private static NotificationSystem.SystemStateBandwidth GetBookedBandwidth(MVShared.Model.IConfiguration config)
        {
            NotificationSystem.SystemStateBandwidth sysBandwidth = NotificationSystem.SystemStateBandwidth.Unknown;

            if (config.LastBandbreitenAnalyse != DateTime.MinValue)
            {
                long downstream = config.LastDownstream;

                // The ranges are half-open: below 6000 gives Bandwidth0, 6000 to 15999 gives
                // Bandwidth1, 16000 to 24999 gives Bandwidth2, and 25000 to 49999 gives
                // Bandwidth3. Exactly 50000 gives Bandwidth4, and anything above 50000 falls to
                // Others. For example, 20000 fails the first two tests and lands on Bandwidth2,
                // and a negative value counts as below 6000.
                if (downstream < 6000)
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Bandwidth0;
                }
                else if (downstream >= 6000 && downstream < 16000)
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Bandwidth1;
                }
                else if (downstream >= 16000 && downstream < 25000)
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Bandwidth2;
                }
                else if (downstream >= 25000 && downstream < 50000)
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Bandwidth3;
                }
                else if (downstream == 50000)
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Bandwidth4;
                }
                else
                {
                    sysBandwidth = NotificationSystem.SystemStateBandwidth.Others;
                }
            }

            return sysBandwidth;
        }

        #region IPushinfoDataCallback Members

        /// <summary>
        /// These are explicit interface implementations, reachable only through an
        /// IPushinfoDataCallback reference. That is why the private static helpers with the same
        /// names do not clash with them.
        /// </summary>
        NotificationSystem.SystemStateOS IPushinfoDataCallback.GetOS()
        {
            return m_os;
        }

        decimal IPushinfoDataCallback.GetNetzmanagerVersion()
        {
            return m_nmVersion;
        }

        string IPushinfoDataCallback.GetCurrentUser()
        {
            return m_currentUser;
        }

        bool IPushinfoDataCallback.IsFirstUse()
        {
            return m_appx.IsFirstSession();
        }


        bool IPushinfoDataCallback.ShowMasterNotifOnly()
        {
            // Returns true exactly when ShowPushNotifications is false.
            return !m_config.ShowPushNotifications;
        }

        bool IPushinfoDataCallback.MedienCenterLoginStatusValidated()
        {
            // Compares as integers, so MedienCenterLoginStatus counts as validated when its
            // numeric value equals that of OK.
            return (int)SELROLIAServicesLoginVerificationStatus.OK == (int)m_config.MedienCenterLoginStatus;
        }

        bool IPushinfoDataCallback.MeineDiensteLoginStatusValidated()
        {
            return m_config.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.OK;
        }

        bool IPushinfoDataCallback.HotspotLoginDataExists()
        {
            // Both EMailUser and EMailKennwort must be non-null and non-empty; if either is
            // missing, the result is false.
            if (!String.IsNullOrEmpty(m_config.EMailUser) && !String.IsNullOrEmpty(m_config.EMailKennwort))
            {
                return true;
            }

            return false;
        }

        ulong IPushinfoDataCallback.NumberOfNetzmanagerStarts()
        {
            return m_config.NumberOfNetzmanagerStarts;
        }

        NotificationSystem.SystemStateBandwidth IPushinfoDataCallback.GetBookedBandwidth()
        {
            // Reads the configuration at call time, so a new bandwidth measurement changes the
            // answer without recreating this object.
            return GetBookedBandwidth(m_config);
        }

        bool IPushinfoDataCallback.UserCreatedWLanProfileExists()
        {
            // This and the remaining checks forward unchanged to the client info object given at
            // construction.
            return m_clientInfoMain.UserCreatedWLanProfileExists();
        }

        bool IPushinfoDataCallback.UserCreatedHotspotProfileExists()
        {
            return m_clientInfoMain.UserCreatedHotspotProfileExists();
        }

        bool IPushinfoDataCallback.ActiveLANConnectionExists()
        {
            return m_clientInfoMain.ActiveLANConnectionExists();
        }

        bool IPushinfoDataCallback.NetworkShareExists()
        {
            return m_clientInfoMain.NetworkShareExists();
        }

        bool IPushinfoDataCallback.LocalShareExists()
        {
            return m_clientInfoMain.LocalShareExists();
        }

        bool IPushinfoDataCallback.UserCreatedLocalShareExists()
        {
            return m_clientInfoMain.UserCreatedLocalShareExists();
        }

        bool IPushinfoDataCallback.SpeedportRouterExists()
        {
            return m_clientInfoMain.SpeedportRouterExists();
        }

        bool IPushinfoDataCallback.SpeedportBridgeExists()
        {
            return m_clientInfoMain.SpeedportBridgeExists();
        }

        bool IPushinfoDataCallback.SpeedportPowerlanExists()
        {
            return m_clientInfoMain.SpeedportPowerlanExists();
        }

        bool IPushinfoDataCallback.NetworkPrinterExists()
        {
            return m_clientInfoMain.NetworkPrinterExists();
        }

        #endregion
    }
}
