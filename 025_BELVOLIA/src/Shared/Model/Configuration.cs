/*
 * Presents two backing stores through IConfiguration: ConfigUser holds general user settings, and
 * SecureStore holds service credentials and the VPN start flag. Almost every property passes
 * straight through to one of them. The exceptions are the login-status getters, which report
 * NotConfigured whenever the matching user name or password is empty, and three setters that raise
 * change events. The autostart methods take the link name from the application model and then
 * check, create or delete a user autostart link whose arguments are the single-instance mutex
 * name. ValidateAndCorrectSettings reapplies the stored StartOnWindowsStart flag to that link.
 */
using System;
using System.Windows;
using LORRAVEX.Model;
using BELVOLIA.Shared.Settings;
using BELVOLIA.Pages.PageConnCnfNetw2;
using BELVOLIA.Pages.PageInetLinks;
using BELVOLIA.Pages.PageNetworkOverview;
using BELVOLIA.Pages.PageShares;
using BELVOLIA.Shared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using BELVOLIA.Shared.Model;
using MVShared.View.Helper;
using BELVOLIA.Shared;
using Microsoft.Win32;

namespace BELVOLIA.Shared.Model
{
  /// <summary>
  /// Keeps no setting values in its own fields; the only members with state are the three events,
  /// so every value read here comes from ConfigUser or SecureStore.
  /// </summary>
  public class Configuration : IConfiguration
  {
     /// <summary>
     /// Shared by the ShowInactiveNetworkDevicesChanged and MiniNMVisibilityChanged events; e.Value
     /// carries the new setting.
     /// </summary>
     public delegate void ConfigurationBoolHandler(object sender, ConfigurationChangedEventArgs<bool> e);
     /// <summary>
     /// Returns true regardless of whether the autostart link could actually be created or removed.
     /// </summary>
     public bool ValidateAndCorrectSettings()
     {
        // start on windows start validieren (windows-start-Einträge)
        bool startonwindowsstart = StartOnWindowsStart;
        // Makes the link match the stored flag: true creates a missing or non-matching link, false
        // deletes an existing one.
        SetStartOnWindowsStartInUserAutostart(startonwindowsstart);
        return true; // everything is OK
     }
     #region IConfiguration
     /// <summary>
     /// Returns false when Application.Current is not an ITAHMAppModelMain or the link name is
     /// empty. Otherwise it asks the Autostart helper whether a link with that name and the mutex
     /// name as arguments is valid.
     /// </summary>
     public bool IsStartOnWindowsStartInUserAutostart()
     {
        bool bret = false;
        string strAutostartlinkname = string.Empty;
        AutostartLinkData autostartlinkdata;
        ITAHMAppModelMain appmain = Application.Current as ITAHMAppModelMain;
        if (null != appmain)
        {
          autostartlinkdata = appmain.GetLorravexAutostartLinkData();
          strAutostartlinkname = autostartlinkdata.LinkName;
        }
        if (!string.IsNullOrEmpty(strAutostartlinkname))
        {
          string sLinkname = strAutostartlinkname;
          string sBinary = null;
          string sArguments = Program.SINGLE_INSTANCE_MUTEX_NAME;
          string sWorkingdir = null;
          string sIconPath = null;
          // Binary, working directory and icon are passed as null, the same values
          // SetStartOnWindowsStartInUserAutostart uses to create the link, so a link created there
          // passes this check.
          bret = Welvetro.MSystemHlp.OS.Autostart.IsValidLink(sLinkname, sBinary, sArguments, sWorkingdir, sIconPath);
        }
        return bret;
     }
      /// <summary>
      /// Returns false only when no link name is available or the create or delete call reports a
      /// nonzero result. If the link is already in the requested state, the result is true without
      /// touching it.
      /// </summary>
      public bool SetStartOnWindowsStartInUserAutostart(bool activate)
      {
       {
        bool bret = false;
        string strAutostartlinkname = string.Empty;
        AutostartLinkData autostartlinkdata;
        ITAHMAppModelMain appmain = Application.Current as ITAHMAppModelMain;
        if (null != appmain)
        {
          autostartlinkdata = appmain.GetLorravexAutostartLinkData();
          strAutostartlinkname = autostartlinkdata.LinkName;
        }

        // With an empty link name nothing is created or deleted and the result stays false.
        if (!string.IsNullOrEmpty(strAutostartlinkname))
        {
          if (activate)
          {
            string sLinkname = strAutostartlinkname;
            string sBinary = null;
            string sArguments = Program.SINGLE_INSTANCE_MUTEX_NAME;
            string sWorkingdir = null;
            string sIconPath = null;
            const bool overwrite_if_exists = true;
            // A link that already validates is left alone. A missing or differing one is written
            // with overwrite enabled, so a stale link of the same name is replaced rather than
            // causing a failure.
            if (!Welvetro.MSystemHlp.OS.Autostart.IsValidLink(sLinkname, sBinary, sArguments, sWorkingdir, sIconPath))
            {
              // The helper's result counts as success only when it converts to 0; any other value
              // gives false.
              bret = 0 == (int)Welvetro.MSystemHlp.OS.Autostart.CreateLink(sLinkname, sBinary, sArguments, sWorkingdir, sIconPath, overwrite_if_exists);
            }
            else
            {
              bret = true;
            }
          }
          else
          {
            // Asking to deactivate when no link exists is treated as success.
            if (Welvetro.MSystemHlp.OS.Autostart.LinkExists(strAutostartlinkname))
            {
              bret = 0 == (int)Welvetro.MSystemHlp.OS.Autostart.DeleteLink(strAutostartlinkname);
            }
            else
            {
              bret = true;
            }
          }
        }
        return bret;
       }
     }
      
     /// <summary>
     /// The outcome of ConfigUser.Reset is stored but the method returns true either way.
     /// </summary>
     public bool ResetConfigUser()
     {
        bool bret = ConfigUser.Reset();
        return true; // no effect on schema update !
     }
     public bool ResetSecureStore()
     {
       SecureStore.Reset();
       return true; // no effect on schema update !
     }
     #endregion

     #region IConfiguration Members

     public PageIDApp[] LastActivePageIDAppStack
     {
       get { return ConfigUser.LastActivePageIDAppStack; }
       set { ConfigUser.LastActivePageIDAppStack = value; }
     }

     public bool IsFirstApplicationStart
     {
       get { return ConfigUser.IsFirstApplicationStart; }
       set { ConfigUser.IsFirstApplicationStart = value; }
     }

      /// <summary>
      /// Each service keeps its user name and password here in SecureStore, while its verification
      /// status lives in ConfigUser. The LoginStatus getters further down combine both stores.
      /// </summary>
      public string MedienCenterUser 
      {
          get { return SecureStore.MedienCenterUser; }
          set { SecureStore.MedienCenterUser = value; }
      }
      public string MedienCenterPassword
      {
          get { return SecureStore.MedienCenterPassword; }
          set { SecureStore.MedienCenterPassword = value; }
      }
      public string MeineDiensteUser
      {
          get { return SecureStore.MeineDiensteUser; }
          set { SecureStore.MeineDiensteUser = value; }
      }
      public string MeineDienstePassword
      {
          get { return SecureStore.MeineDienstePassword; }
          set { SecureStore.MeineDienstePassword = value; }
      }

      public string BandbreitenAnalyseUser
      {
          get { return SecureStore.BandbreitenAnalyseUser; }
          set { SecureStore.BandbreitenAnalyseUser = value; }
      }
      public string BandbreitenAnalysePassword
      {
          get { return SecureStore.BandbreitenAnalysePassword; }
          set { SecureStore.BandbreitenAnalysePassword = value; }
      }

      public string EMailUser
      {
          get { return SecureStore.EMailUser; }
          set { SecureStore.EMailUser = value; }
      }
      public string EMailKennwort
      {
          get { return SecureStore.EMailKennwort; }
          set { SecureStore.EMailKennwort = value; }
      }

      /// <summary>
      /// Kept in SecureStore rather than ConfigUser, so it follows that store's reset and
      /// persistence.
      /// </summary>
      public bool StartGalraTiaVPN
      {
        get { return SecureStore.StartGalraTiaVPN; }
        set { SecureStore.StartGalraTiaVPN = value; }
      }

      public DateTime WhenWasSELROLIAServicesShownToUser
      {
        get { return ConfigUser.WhenWasSELROLIAServicesShownToUser; }
        set { ConfigUser.WhenWasSELROLIAServicesShownToUser = value; }
      }
      public UInt32 NumberOfNetzmanagerStarts
      {
        get { return ConfigUser.NumberOfNetzmanagerStarts; }
        set { ConfigUser.NumberOfNetzmanagerStarts = value; }
      }

      public bool MiniNMVisibility
      {
        get { return ConfigUser.MiniNMVisibility; }
        set
        {
          // The comparison must happen before the write; afterwards both sides would always be
          // equal and the event would never fire.
          bool bChanged = (value != ConfigUser.MiniNMVisibility);
          ConfigUser.MiniNMVisibility = value;
          if (bChanged)
          {
            // Raised only on a real change and after the new value is stored, so handlers reading
            // MiniNMVisibility already see it.
            OnMiniNMVisibilityChanged(value);
          }
        }
      }
      public WINDOWPLACEMENTWrapper MiniNMWndPlacement
      {
        get { return ConfigUser.MiniNMWndPlacement; }
        set { ConfigUser.MiniNMWndPlacement = value; }
      }

      /// <summary>
      /// Credentials override the stored status in the getter. With user "a" and an empty password
      /// the result is NotConfigured, whatever ConfigUser holds; with both filled the stored status
      /// is returned.
      /// </summary>
      public SELROLIAServicesLoginVerificationStatus MedienCenterLoginStatus 
      { 
        get 
        {
            if (string.IsNullOrEmpty(MedienCenterUser) || string.IsNullOrEmpty(MedienCenterPassword))
            {
                return SELROLIAServicesLoginVerificationStatus.NotConfigured;
            }
            return ConfigUser.MedienCenterLoginStatus; 
        }
        // The setter stores the value even while credentials are empty, so it reappears once both
        // are filled in.
        set
        {
          ConfigUser.MedienCenterLoginStatus = value;
          // Unlike MiniNMVisibility, this fires on every assignment, including one that repeats
          // the current status.
          OnMedienCenterLoginStatusChanged(value);
        }
      }
      /// <summary>
      /// Uses the same NotConfigured rule as MedienCenterLoginStatus, but its setter raises no
      /// event.
      /// </summary>
      public SELROLIAServicesLoginVerificationStatus MeineDiensteLoginStatus
      {
        get 
        {
            if (string.IsNullOrEmpty(MeineDiensteUser) || string.IsNullOrEmpty(MeineDienstePassword))
            {
                return SELROLIAServicesLoginVerificationStatus.NotConfigured;
            }
            return ConfigUser.MeineDiensteLoginStatus; 
        }
        set { ConfigUser.MeineDiensteLoginStatus = value; }
      }
      /// <summary>
      /// Same NotConfigured rule and no change event, like MeineDiensteLoginStatus.
      /// </summary>
      public SELROLIAServicesLoginVerificationStatus BandbreitenAnalyseLoginStatus
      {
        get 
        {
            if (string.IsNullOrEmpty(BandbreitenAnalyseUser) || string.IsNullOrEmpty(BandbreitenAnalysePassword))
            {
                return SELROLIAServicesLoginVerificationStatus.NotConfigured;
            }
            return ConfigUser.BandbreitenAnalyseLoginStatus; 
        }
        set { ConfigUser.BandbreitenAnalyseLoginStatus = value; }
      }

      public DateTime LastBandbreitenAnalyse
      {
          get { return ConfigUser.LastBandbreitenAnalyse; }
          set { ConfigUser.LastBandbreitenAnalyse = value; }
      }

      public string LastAccessType
      {
        get { return ConfigUser.LastAccessType; }
        set{ ConfigUser.LastAccessType = value; }
      }
      public bool LastFastPathEnabled
      {
        get { return ConfigUser.LastFastPathEnabled; }
        set { ConfigUser.LastFastPathEnabled = value; }
      }
      public Int64 LastUpstream
      {
        get { return ConfigUser.LastUpstream; }
        set { ConfigUser.LastUpstream = value; }
      }
      public Int64 LastDownstream
      {
        get { return ConfigUser.LastDownstream; }
        set { ConfigUser.LastDownstream = value; }
      }
      public bool StartOnWindowsStart
      {
          get { return ConfigUser.StartOnWindowsStart; }
          set { ConfigUser.StartOnWindowsStart = value; }
      }
      public bool ShowDeskbandOnStart
      {
          get { return ConfigUser.ShowDeskbandOnStart; }
          set { ConfigUser.ShowDeskbandOnStart = value; }
      }
      public bool ShowProgramUpdateInfo
      {
          get { return ConfigUser.ShowProgramUpdateInfo; }
          set { ConfigUser.ShowProgramUpdateInfo = value; }
      }
      public uint UpdateNextLoadInterval
      {
          get { return ConfigUser.UpdateNextLoadInterval; }
          set { ConfigUser.UpdateNextLoadInterval = value; }
      }
      public bool ShowFAQUpdateInfo
      {
          get { return ConfigUser.ShowFAQUpdateInfo; }
          set { ConfigUser.ShowFAQUpdateInfo = value; }
      }
      public bool MinimizeAfterStart
      {
          get { return ConfigUser.MinimizeAfterStart; }
          set
          {
              ConfigUser.MinimizeAfterStart = value;
          }
      }
      public bool ShowWarnings
      {
        get { return ConfigUser.ShowWarnings; }
        set { ConfigUser.ShowWarnings = value; }
      }
      public bool MinimizeOnClose
      {
          get { return ConfigUser.MinimizeOnClose; }
          set 
          { 
              ConfigUser.MinimizeOnClose = value;
          }
      }
      public bool ShowInactiveNetworkDevices
      {
        get { return ConfigUser.ShowInactiveNetworkDevices; }
        set
        {
          // Here the event is raised before the new value is written. A handler that reads
          // ShowInactiveNetworkDevices still gets the old value and must use e.Value for the new
          // one.
          if( value != ConfigUser.ShowInactiveNetworkDevices)
          {
            OnShowInactiveNetworkDevicesChanged(value);
          }
              
          // Written on every assignment, even when unchanged; only the event depends on the
          // comparison above.
          ConfigUser.ShowInactiveNetworkDevices = value;
        }
      }
      public WINDOWPLACEMENTWrapper GuiWndPlacement
      {
          get { return ConfigUser.GuiWndPlacement; }
          set { ConfigUser.GuiWndPlacement = value; }
      }
      public bool ShowConnectInfoHint
      {
        get { return ConfigUser.ShowConnectInfoHint; }
        set { ConfigUser.ShowConnectInfoHint = value; }
      }
      public bool ShowPushNotifications
      {
        get { return ConfigUser.ShowPushNotifications; }
        set { ConfigUser.ShowPushNotifications = value; }
      }
      public bool ShowHotSpotAvailableNotification
      {
        get { return ConfigUser.ShowHotSpotAvailableNotification; }
        set { ConfigUser.ShowHotSpotAvailableNotification = value; }
      }
      public bool OpenDefaultBrowserAfterStart
      {
        get { return ConfigUser.OpenDefaultBrowserAfterStart; }
        set { ConfigUser.OpenDefaultBrowserAfterStart = value; }
      }
      public bool OpenDefaultWebsiteAfterStart
      {
        get { return ConfigUser.OpenDefaultWebsiteAfterStart; }
        set { ConfigUser.OpenDefaultWebsiteAfterStart = value; }
      }
      public bool OpenMailProgramAfterStart
      {
        get { return ConfigUser.OpenMailProgramAfterStart; }
        set { ConfigUser.OpenMailProgramAfterStart = value; }
      }
      public bool OpenCustomProgramAfterStart
      {
        get { return ConfigUser.OpenCustomProgramAfterStart; }
        set { ConfigUser.OpenCustomProgramAfterStart = value; }
      }
      public string CustomProgramExecutionPath
      {
        get { return ConfigUser.CustomProgramExecutionPath; }
        set { ConfigUser.CustomProgramExecutionPath = value; }
      }

      public DateTime LastOnlineUpdateCheck
      {
        get { return ConfigUser.LastOnlineUpdateCheck; }
        set { ConfigUser.LastOnlineUpdateCheck = value; }
      }

      public StartAppMode StartAppMode
      {
        get { return ConfigUser.StartAppMode; }
        set { ConfigUser.StartAppMode = value; }
      }

      public StartAppState StartAppState
      {
        get { return ConfigUser.StartAppState; }
        set { ConfigUser.StartAppState = value; }
      }


      public ScanMode ServiceScanMode
      {
          set { ConfigUser.ServiceScanMode = value; }
          get
          {
            return ConfigUser.ServiceScanMode;
          }
      }

      public DateTime LastProgramUsedInPix
      {
        set { ConfigUser.LastProgramUsedInPix = value; }
        get
        {
          return ConfigUser.LastProgramUsedInPix;
        }
      }

      public bool HotSpotSettingsAutoUpdate
      {
        set { ConfigUser.HotSpotSettingsAutoUpdate = value; }
        get
        {
          return ConfigUser.HotSpotSettingsAutoUpdate;
        }
      }

      public bool HotSpotSettingsWantRoamingpartners
      {
        set { ConfigUser.HotSpotSettingsWantRoamingpartners = value; }
        get
        {
          return ConfigUser.HotSpotSettingsWantRoamingpartners;
        }
      }

      public string[] HotSpotSettingsCountrySelection
      {
        set { ConfigUser.HotSpotSettingsCountrySelection = value; }
        get
        {
          return ConfigUser.HotSpotSettingsCountrySelection;
        }
      }

      public DateTime HotSpotSettingsLastUpdateCheck
      {
        set { ConfigUser.HotSpotSettingsLastUpdateCheck = value; }
        get
        {
          return ConfigUser.HotSpotSettingsLastUpdateCheck;
        }
      }

      /// <summary>
      /// Implemented explicitly, so it is reachable only through an IConfiguration reference, not
      /// through a Configuration-typed variable.
      /// </summary>
      UInt32 IConfiguration.HSDBUpdateNextLoadInterval
      {
        get
        {
          return ConfigUser.HSDBUpdateNextLoadInterval;
        }

        set
        {
          ConfigUser.HSDBUpdateNextLoadInterval = value;
        }
      }

      public VisualStateConnCnfNetw2 VisualStateConnCnfNetw2
      {
          get { return ConfigUser.VisualStateConnCnfNetw2; }
          set { ConfigUser.VisualStateConnCnfNetw2 = value; }
      }

      public VisualStateNetworkOverview VisualStateNetworkOverview
      {
          get { return ConfigUser.VisualStateNetworkOverview; }
          set { ConfigUser.VisualStateNetworkOverview = value; }
      }

      public VisualStateShares VisualStateShares
      {
        get { return ConfigUser.VisualStateShares; }
        set { ConfigUser.VisualStateShares = value; }
      }

      #endregion
      /// <summary>
      /// Event wird ausgelöst, wenn die Einstellung IConfiguration.ShowInactiveNetworkDevices geändert wurde.
      /// </summary>
      public event ConfigurationBoolHandler ShowInactiveNetworkDevicesChanged;
      /// <summary>
      /// Handlers run synchronously on the thread that changed the property; with no subscribers
      /// nothing is raised.
      /// </summary>
      void OnShowInactiveNetworkDevicesChanged(bool newValue)
      {
        if (null != this.ShowInactiveNetworkDevicesChanged)
        {
          this.ShowInactiveNetworkDevicesChanged(this, new ConfigurationChangedEventArgs<bool>(newValue));
        }
      }

      /// <summary>
      /// Event wird ausgelöst, wenn die Einstellung IConfiguration.MiniNMVisibility geändert wurde.
      /// </summary>
      public event ConfigurationBoolHandler MiniNMVisibilityChanged;
      /// <summary>
      /// Called from the MiniNMVisibility setter only when the value differs from the stored one.
      /// </summary>
      void OnMiniNMVisibilityChanged(bool newValue)
      {
        if (null != this.MiniNMVisibilityChanged)
        {
          this.MiniNMVisibilityChanged(this, new ConfigurationChangedEventArgs<bool>(newValue));
        }
      }

      /// <summary>
      /// Handler type for MedienCenterLoginStatusChanged; e.Value holds the status just assigned,
      /// not the NotConfigured value the getter may report.
      /// </summary>
      public delegate void ConfigurationMedienCenterLoginStatusHandler(object sender, ConfigurationChangedEventArgs<SELROLIAServicesLoginVerificationStatus> e);
      /// <summary>
      /// Event wird ausgelöst, wenn die Einstellung IConfiguration.MedienCenterLoginStatus geändert wurde.
      /// </summary>
      public event ConfigurationMedienCenterLoginStatusHandler MedienCenterLoginStatusChanged;
      /// <summary>
      /// Passes the assigned status through as is, even when missing credentials make the getter
      /// return NotConfigured.
      /// </summary>
      void OnMedienCenterLoginStatusChanged(SELROLIAServicesLoginVerificationStatus value)
      {
        if (null != this.MedienCenterLoginStatusChanged)
        {
          this.MedienCenterLoginStatusChanged(this, new ConfigurationChangedEventArgs<SELROLIAServicesLoginVerificationStatus>(value));
        }
      }

  }

  /// <summary>
  /// One instance is created per raise and handed to every subscriber in turn. Because Value has a
  /// public setter, a handler may change what later handlers see, though the raising setters never
  /// read it back.
  /// </summary>
  public class ConfigurationChangedEventArgs<T> : EventArgs
  {
    public ConfigurationChangedEventArgs(T value)
    {
      Value = value;
    }

    public T Value { get; set; }
  }
}
