/*
 * Application settings contract plus three enums that choose scan intensity, start mode and start
 * window state. The interface exposes each setting as a read/write property: service user names
 * and passwords, startup and notification switches, update intervals and timestamps, window
 * placements, hotspot database options and the last measured bandwidth data.
 * SetStartOnWindowsStartInUserAutostart is its only method; it changes the autostart entry and
 * returns whether that worked.
 */
using System;
using MVShared.View.Helper;
using System.Windows;
using LORRAVEX.Model;

namespace MVShared.Model
{
    /// <summary>
    /// The values are low = 0, medium = 1 and high = 2. NotScanning is only an alias of low, so
    /// "not scanning" cannot be told apart from the lowest scan mode.
    /// </summary>
    public enum ScanMode { low, medium, high, NotScanning = low, Medium = medium, MediumScanMode = medium, SSIDScanMode = high }
    /// <summary>
    /// The values are MiniNM = 0, MainView = 1 and LastState = 2. Every other name is an alias; for
    /// example, AlwaysMain, ShowMain and Full all equal MainView (1).
    /// </summary>
    public enum StartAppMode { MiniNM, MainView, LastState, AlwaysMini = MiniNM, ShowNM = MiniNM, AlwaysMain = MainView, ShowMain = MainView, Full = MainView, LastUsed = LastState, RestoreOld = LastState }
    /// <summary>
    /// Shares the names MiniNM and MainView with StartAppMode but is a separate type, so converting
    /// between the two needs a cast. Because both put MiniNM at 0 and MainView at 1, such a cast
    /// keeps those names. Hide and Deskband both mean Iconized (2).
    /// </summary>
    public enum StartAppState { MiniNM, MainView, Iconized, MiniSize = MiniNM, MaxSize = MainView, Normal = MainView, Hide = Iconized, Deskband = Iconized }


    /// <summary>
    /// The contract attaches no validation to any property. Null handling, ranges and storage are
    /// left to the implementing class.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Credentials are kept per service as plain string pairs of user and password. Login
        /// statuses for three of these services are separate properties further down.
        /// </summary>
        string MedienCenterUser
        {
            get;
            set;
        }

        string MedienCenterPassword
        {
            get;
            set;
        }

        string MeineDiensteUser
        {
            get;
            set;
        }

        string MeineDienstePassword
        {
            get;
            set;
        }

        string BandbreitenAnalyseUser
        {
            get;
            set;
        }

        string BandbreitenAnalysePassword
        {
            get;
            set;
        }
        
        string EMailKennwort
        {
            get;
            set;
        }

        string EMailUser
        {
            get;
            set;
        }

        bool StartGalraTiaVPN
        {
            get;
            set;
        }

        bool IsFirstApplicationStart
        {
            get;
            set;
        }

        bool MinimizeAfterStart
        {
            get;
            set;
        }

        bool MinimizeOnClose
        {
            get;
            set;
        }

        bool OpenCustomProgramAfterStart
        {
            get;
            set;
        }

        bool OpenDefaultBrowserAfterStart
        {
            get;
            set;
        }

        bool OpenDefaultWebsiteAfterStart
        {
            get;
            set;
        }

        bool OpenMailProgramAfterStart
        {
            get;
            set;
        }

        string CustomProgramExecutionPath
        {
            get;
            set;
        }

        bool ShowConnectInfoHint
        {
            get;
            set;
        }
        bool ShowPushNotifications
        {
            get;
            set;
        }

        bool ShowFAQUpdateInfo
        {
            get;
            set;
        }

        bool ShowProgramUpdateInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Declared as uint, so an interval cannot be negative. The contract does not fix its unit.
        /// </summary>
        uint UpdateNextLoadInterval
        {
            get;
            set;
        }
                        
        bool ShowWarnings
        {
            get;
            set;
        }
        
        bool StartOnWindowsStart
        {
            get;
            set;
        }

        bool ShowDeskbandOnStart
        {
            get;
            set;
        }

        uint NumberOfNetzmanagerStarts
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime settings such as this one and LastOnlineUpdateCheck are not nullable. "Never
        /// happened" therefore has to be stored as some DateTime value the implementation chooses.
        /// </summary>
        DateTime WhenWasSELROLIAServicesShownToUser
        {
            get;
            set;
        }

        DateTime LastOnlineUpdateCheck
        {
            get;
            set;
        }
        
        DateTime LastProgramUsedInPix
        {
            get;
            set;
        }
        
        bool ShowHotSpotAvailableNotification
        {
            get;
            set;
        }
                
        bool ShowInactiveNetworkDevices
        {
            get;
            set;
        }

        /// <summary>
        /// Window placement is held as a wrapper type, stored separately for this window and for
        /// the MiniNM window.
        /// </summary>
        WINDOWPLACEMENTWrapper GuiWndPlacement
        {
            get;
            set;
        }

        bool HotSpotSettingsAutoUpdate
        {
            get;
            set;
        }

        bool HotSpotSettingsWantRoamingpartners
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the selected countries as a string array. Both null and an empty array are
        /// possible values of this type, so readers should handle each.
        /// </summary>
        string[] HotSpotSettingsCountrySelection
        {
            get;
            set;
        }
        
        DateTime HotSpotSettingsLastUpdateCheck
        {
            get;
            set;
        }
        
        uint HSDBUpdateNextLoadInterval
        {
            get;
            set;
        }
        SELROLIAServicesLoginVerificationStatus MedienCenterLoginStatus
        {
            get;
            set;
        }
        SELROLIAServicesLoginVerificationStatus MeineDiensteLoginStatus
        {
            get;
            set;
        }
        SELROLIAServicesLoginVerificationStatus BandbreitenAnalyseLoginStatus
        {
            get;
            set;
        }

        DateTime LastBandbreitenAnalyse
        {
            get;
            set;
        }

        string LastAccessType
        {
            get;
            set;
        }

        bool LastFastPathEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Upstream and downstream rates are Int64. Together with LastAccessType,
        /// LastFastPathEnabled and LastBandbreitenAnalyse, they hold the data of the last bandwidth
        /// analysis.
        /// </summary>
        Int64 LastUpstream
        {
            get;
            set;
        }

        Int64 LastDownstream
        {
            get;
            set;
        }
        bool MiniNMVisibility
        {
            get;
            set;
        }

        WINDOWPLACEMENTWrapper MiniNMWndPlacement
        {
            get;
            set;
        }

        /// <summary>
        /// Activates/Deactivates the autostart of NM.
        /// </summary>
        /// <param name="activate">Activate or deactivate the autostart</param>
        /// <returns>True if the value could be changed successfully. False in any other case</returns>
        bool SetStartOnWindowsStartInUserAutostart(bool activate);

        StartAppMode StartAppMode
        {
            get;
            set;
        }

        StartAppState StartAppState
        {
            get;
            set;
        }

        ScanMode ServiceScanMode
        {
            get;
            set;
        }
    }
}
