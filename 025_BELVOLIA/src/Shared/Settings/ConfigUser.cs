/*
 * Keeps per-user settings as attributes on the root element of a cached XmlDocument that is
 * obtained through ELBERENCoreStorage under the normalized user name. Window placements and page
 * visual states are kept apart from it, as BinaryFormatter bytes in their own per-name files. Most
 * properties read through GetUserConfigAttributes, which falls back to a default, and write
 * through SetUserConfigAttributes, which hands the document to storage only when the stored text
 * actually changes. The document loads on the first access of UserConfig. Before that load,
 * RepairFile moves an old-named file into place when the Windows user name contains a hyphen.
 * Reset empties the stored document and the cache so that the next access reloads it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MVShared.Model;
using MVShared.View.Helper;
using ELBEREN.CoreStorage;
using LORRAVEX.Model;
using BELVOLIA.Pages;
using BELVOLIA.Shared.View.Helper;
using System.Xml;
using System.Collections.Generic;


namespace BELVOLIA.Shared.Settings
{
  internal static class ConfigUser
  {
    /// <summary>
    /// Attribute name shared by the getter and the setter of HSDBUpdateNextLoadInterval, so both
    /// use the same key.
    /// </summary>
    const string labelHSDBUpdateNextLoadInterval = "HSDBUpdateNextLoadInterval";

    /// <summary>
    /// Passed with NormalizedUserName to the storage calls that load and write the settings
    /// document.
    /// </summary>
    const string ConfigName = "ConfigUser";

    /// <summary>
    /// Cached settings document; null means the next access of UserConfig loads it again, which is
    /// why Reset and the UserConfig setter assign it.
    /// </summary>
    private static XmlDocument _UserConfig = null;

    /// <summary>
    /// Null until File4UserNameMigration is first read, then holds the hyphen test result for the
    /// rest of the process.
    /// </summary>
    private static bool? _File4UserNameMigration = null;
    /// <summary>
    /// Filled once by NormalizedUserName and reused by every file-name computation.
    /// </summary>
    private static string _NormalizedUserName = null;


    /// <summary>
    /// Stack of pages stored as PageIDApp child elements under a PageIDApps element of the root,
    /// read back in document order.
    /// </summary>
    public static PageIDApp[] LastActivePageIDAppStack
    {
      get
      {
        try
        {
          PageIDApp[] pageIDsStack = null;
          XmlNodeList nodeListPageIDApps = UserConfig.DocumentElement.SelectNodes("PageIDApps/PageIDApp");

          // When nothing matches, the loop below runs zero times and the getter returns an empty
          // array rather than null.
          if (nodeListPageIDApps != null)
          {
            var listPageIDAppsStack = new List<PageIDApp>();

            foreach (XmlNode xpPageIDApp in nodeListPageIDApps)
            {
              // Parsing ignores case, so the stored text may be in any case; text naming no member
              // throws ArgumentException, which makes the whole getter return null rather than a
              // partial stack.
              PageIDApp pageIDApp = (PageIDApp)Enum.Parse(typeof(PageIDApp), xpPageIDApp.InnerText.ToLower(), true);

              listPageIDAppsStack.Add(pageIDApp);
            }

            pageIDsStack = listPageIDAppsStack.ToArray();
          }

          return pageIDsStack;
        }
        catch (ArgumentException)
        {
          return null;
        }
      }
      set
      {
        bool dataChanged = false;

        // A null stack leaves the document untouched and writes nothing.
        if (value != null)
        {
          XmlElement userConfigUser = UserConfig.SelectSingleNode("ConfigUser") as XmlElement;
          if (userConfigUser == null)
          {
            userConfigUser = UserConfig.CreateElement("ConfigUser");
            dataChanged = true;
          }

          // Ends up holding either the existing PageIDApps node or, after the append below, the
          // newly created one; entries are written into it.
          XmlNode xnPageIDApps = UserConfig.DocumentElement.SelectSingleNode("PageIDApps");

          XmlElement pageIDAppsElements = UserConfig.DocumentElement.SelectSingleNode("PageIDApps") as XmlElement;
          if (pageIDAppsElements == null)
          {
            pageIDAppsElements = UserConfig.CreateElement("PageIDApps");
            xnPageIDApps = UserConfig.DocumentElement.AppendChild(pageIDAppsElements);
          }

          // Clears the previous entries so the stored stack is replaced rather than appended to.
          xnPageIDApps.RemoveAll();

          foreach (PageIDApp pageIDApp in value)
          {
            // Only a non-empty stack sets the flag here; an empty array empties PageIDApps in
            // memory, and a write then follows only if the earlier root check set the flag.
            dataChanged = true;

            XmlElement pageIDAppElement = UserConfig.CreateElement("PageIDApp");
            // Stores the enum member name, which the getter parses back.
            pageIDAppElement.InnerText = pageIDApp.ToString();

            XmlNode xnPageIDApp = xnPageIDApps.AppendChild(pageIDAppElement);
          }
        }

        if (dataChanged)
        {
          ELBERENCoreStorage.WriteUser2Configuration(NormalizedUserName, ConfigName);
        }

      }
    }

    public static DateTime WhenWasSELROLIAServicesShownToUser
    {
      get
      {
        // DateTime goes through ToString and Convert.ChangeType, both using the current culture;
        // text that fails to parse gives DateTime.MinValue.
        return GetUserConfigAttributes("WhenWasSELROLIAServicesShownToUser", DateTime.MinValue);
      }
      set
      {
        SetUserConfigAttributes("WhenWasSELROLIAServicesShownToUser", value);
      }
    }

    public static uint NumberOfNetzmanagerStarts
    {
      get
      {
        return GetUserConfigAttributes("NumberOfNetzmanagerStarts", 0u);
      }
      set
      {
        SetUserConfigAttributes("NumberOfNetzmanagerStarts", value);
      }
    }

    public static Boolean MiniNMVisibility
    {
      get
      {
        // Booleans are stored as "True" or "False" by ToString, which the conversion in
        // GetUserConfigAttributes reads back; a missing attribute gives true here.
        return GetUserConfigAttributes("MiniNMVisibility", true);
      }
      set
      {
        SetUserConfigAttributes("MiniNMVisibility", value);
      }

    }

    public static WINDOWPLACEMENTWrapper MiniNMWndPlacement
    {
      get
      {
        // The placement lives in its own file rather than in an attribute; a missing or unreadable
        // file gives null.
        byte[] props = GetUserConfigData("MiniNMWndPlacement");
        if (props != null)
        {
          WINDOWPLACEMENTWrapper rect = null;
          // The as cast yields null if the bytes hold a type other than WINDOWPLACEMENTWrapper.
          rect = ByteArrayToObject(props) as WINDOWPLACEMENTWrapper;
          return rect;
        }
        return null;
      }
      set
      {
        if (value != null)
        {
          byte[] dataBinary = ObjectToByteArray(value);
          SetUserConfigData(dataBinary, "MiniNMWndPlacement");
        }
        else
        {
          // Null is handed on to WriteData in place of bytes.
          SetUserConfigData(null, "MiniNMWndPlacement");
        }
      }
    }

    public static Boolean MiniNMSettingsTaskbarRepresentation
    {
      get
      {
        return GetUserConfigAttributes("MiniNMSettingsTaskbarRepresentation", true);

      }
      set
      {
        SetUserConfigAttributes("MiniNMSettingsTaskbarRepresentation", value);
      }
    }

    public static Boolean MiniNMSettingsTopmost
    {
      get
      {

        return GetUserConfigAttributes("MiniNMSettingsTopmost", true);

      }
      set
      {

        SetUserConfigAttributes("MiniNMSettingsTopmost", value);

      }
    }

    //This is deprecated, but we will leave his in for some time to be compatible
    //with old config files.
    public static SELROLIAServicesLoginVerificationStatus MedienCenterLoginStatus
    {
      get
      {
        return GetUserConfigAttributes("MedienCenterLoginStatus", SELROLIAServicesLoginVerificationStatus.NotTriedToLogin);

      }
      set
      {
        SetUserConfigAttributes("MedienCenterLoginStatus", value);
      }
    }

    public static SELROLIAServicesLoginVerificationStatus MeineDiensteLoginStatus
    {
      get
      {
        // Enum settings fall back to NotTriedToLogin unless the attribute holds an exact member
        // name.
        return GetUserConfigAttributes("MeineDiensteLoginStatus", SELROLIAServicesLoginVerificationStatus.NotTriedToLogin);

      }
      set
      {
        SetUserConfigAttributes("MeineDiensteLoginStatus", value);
      }
    }

    public static SELROLIAServicesLoginVerificationStatus BandbreitenAnalyseLoginStatus
    {
      get
      {
        return GetUserConfigAttributes("BandbreitenAnalyseLoginStatus", SELROLIAServicesLoginVerificationStatus.NotTriedToLogin);

      }
      set
      {
        SetUserConfigAttributes("BandbreitenAnalyseLoginStatus", value);
      }
    }

    public static DateTime LastBandbreitenAnalyse
    {
      get
      {
        return GetUserConfigAttributes("LastBandbreitenAnalyse", DateTime.MinValue);

      }
      set
      {
        SetUserConfigAttributes("LastBandbreitenAnalyse", value);
      }
    }

    public static string LastAccessType
    {
      get
      {
        string lastAccessType = string.Empty;

        // Read directly because string lacks a parameterless constructor and so cannot meet the
        // new() constraint of GetUserConfigAttributes; a missing attribute gives an empty string.
        XmlAttribute xmlAttribute = UserConfig.DocumentElement.Attributes["LastAccessType"];
        if (xmlAttribute != null)
        {
          lastAccessType = xmlAttribute.Value;
        }

        return lastAccessType;
      }
      set
      {
        SetUserConfigAttributes("LastAccessType", value);
      }
    }

    public static bool LastFastPathEnabled
    {
      get
      {

        return GetUserConfigAttributes("LastFastPathEnabled", false);

      }
      set
      {
        SetUserConfigAttributes("LastFastPathEnabled", value);
      }
    }

    public static long LastUpstream
    {
      get
      {
        return GetUserConfigAttributes("LastUpstream", 0L);

      }
      set
      {
        SetUserConfigAttributes("LastUpstream", value);
      }
    }

    public static long LastDownstream
    {
      get
      {
        return GetUserConfigAttributes("LastDownstream", 0L);

      }
      set
      {
        SetUserConfigAttributes("LastDownstream", value);
      }
    }


    public static bool StartOnWindowsStart
    {
      get
      {
        return GetUserConfigAttributes("StartOnWindowsStart", false);
      }
      set
      {
        SetUserConfigAttributes("StartOnWindowsStart", value);
      }
    }

    public static bool ShowDeskbandOnStart
    {
      get
      {
        return GetUserConfigAttributes("ShowDeskbandOnStart", false);
      }

      set
      {
        SetUserConfigAttributes("ShowDeskbandOnStart", value);
      }
    }

    public static bool ShowProgramUpdateInfo
    {
      get
      {
        return GetUserConfigAttributes("ShowProgramUpdateInfo", true);
      }
      set
      {
        SetUserConfigAttributes("ShowProgramUpdateInfo", value);
      }
    }

    public static bool ShowFAQUpdateInfo
    {
      get
      {
        return GetUserConfigAttributes("ShowFAQUpdateInfo", false);
      }
      set
      {
        SetUserConfigAttributes("ShowFAQUpdateInfo", value);
      }
    }

    public static bool MinimizeAfterStart
    {
      get
      {
        return GetUserConfigAttributes("MinimizeAfterStart", false);

      }
      set
      {
        SetUserConfigAttributes("MinimizeAfterStart", value);
      }
    }

    public static bool ShowWarnings
    {
      get
      {
        return GetUserConfigAttributes("ShowWarnings", false);

      }
      set
      {
        SetUserConfigAttributes("ShowWarnings", value);
      }
    }

    public static bool MinimizeOnClose
    {
      get
      {
        return GetUserConfigAttributes("MinimizeOnClose", true);

      }
      set
      {
        SetUserConfigAttributes("MinimizeOnClose", value);
      }
    }

    public static bool OpenDefaultBrowserAfterStart
    {
      get
      {
        return GetUserConfigAttributes("OpenDefaultBrowserAfterStart", true);

      }
      set
      {
        SetUserConfigAttributes("OpenDefaultBrowserAfterStart", value);
      }
    }

    public static bool OpenDefaultWebsiteAfterStart
    {
      get
      {
        return GetUserConfigAttributes("OpenDefaultWebsiteAfterStart", true);

      }
      set
      {
        SetUserConfigAttributes("OpenDefaultWebsiteAfterStart", value);
      }
    }

    public static bool OpenMailProgramAfterStart
    {
      get
      {
        return GetUserConfigAttributes("OpenMailProgramAfterStart", false);

      }
      set
      {
        SetUserConfigAttributes("OpenMailProgramAfterStart", value);
      }
    }

    public static bool OpenCustomProgramAfterStart
    {
      get
      {
        return GetUserConfigAttributes("OpenCustomProgramAfterStart", false);

      }
      set
      {
        SetUserConfigAttributes("OpenCustomProgramAfterStart", value);
      }
    }

    public static string CustomProgramExecutionPath
    {
      get
      {
        string customProgramExecutionPath = string.Empty;

        XmlAttribute xmlAttribute = UserConfig.DocumentElement.Attributes["CustomProgramExecutionPath"];
        if (xmlAttribute != null)
        {
          customProgramExecutionPath = xmlAttribute.Value;
        }

        return customProgramExecutionPath;
      }
      set
      {
        SetUserConfigAttributes("CustomProgramExecutionPath", value);
      }
    }

    public static bool IsFirstApplicationStart
    {
      get
      {
        return GetUserConfigAttributes("IsFirstApplicationStart", false);

      }
      set
      {
        SetUserConfigAttributes("IsFirstApplicationStart", value);
      }
    }

    public static bool ShowConnectInfoHint
    {
      get
      {
        return GetUserConfigAttributes("ShowConnectInfoHint", false);

      }
      set
      {
        SetUserConfigAttributes("ShowConnectInfoHint", value);
      }
    }

    public static bool ShowPushNotifications
    {
      get
      {
        return GetUserConfigAttributes("ShowPushNotifications", true);

      }
      set
      {
        SetUserConfigAttributes("ShowPushNotifications", value);
      }
    }

    public static bool ShowInactiveNetworkDevices
    {
      get
      {
        return GetUserConfigAttributes("ShowInactiveNetworkDevices", false);

      }
      set
      {
        SetUserConfigAttributes("ShowInactiveNetworkDevices", value);
      }
    }


    public static bool ShowHotSpotAvailableNotification
    {
      get
      {
        return GetUserConfigAttributes("ShowHotSpotAvailableNotification", true);

      }
      set
      {
        SetUserConfigAttributes("ShowHotSpotAvailableNotification", value);
      }
    }




    public static uint UpdateNextLoadInterval
    {
      get
      {
        // Without a stored value the interval is 7.
        return GetUserConfigAttributes("UpdateNextLoadInterval", 7u);
      }
      set
      {
        SetUserConfigAttributes("UpdateNextLoadInterval", value);
      }
    }

    public static WINDOWPLACEMENTWrapper GuiWndPlacement
    {
      get
      {
        byte[] props = GetUserConfigData("GuiWndPlacement");
        if (props != null)
        {
          WINDOWPLACEMENTWrapper rect = null;
          rect = ByteArrayToObject(props) as WINDOWPLACEMENTWrapper;
          return rect;
        }
        return null;
      }
      set
      {
        if (value != null)
        {
          byte[] dataBinary = ObjectToByteArray(value);
          SetUserConfigData(dataBinary, "GuiWndPlacement");
        }
        else
        {
          SetUserConfigData(null, "GuiWndPlacement");
        }
      }
    }

    public static DateTime LastOnlineUpdateCheck
    {
      get
      {
        return GetUserConfigAttributes("LastOnlineUpdateCheck", DateTime.MinValue);

      }
      set
      {
        SetUserConfigAttributes("LastOnlineUpdateCheck", value);
      }
    }

    public static StartAppMode StartAppMode
    {
      get
      {
        // An enum setting: the stored member name is parsed back, and anything else gives Full.
        return GetUserConfigAttributes<StartAppMode>
          ("StartAppMode", MVShared.Model.StartAppMode.Full);
      }

      set
      {
        SetUserConfigAttributes("StartAppMode", value);
      }
    }

    public static StartAppState StartAppState
    {
      get
      {
        return GetUserConfigAttributes<StartAppState>
          ("StartAppState", MVShared.Model.StartAppState.Normal);
      }

      set
      {
        SetUserConfigAttributes("StartAppState", value);
      }
    }

    public static ScanMode ServiceScanMode
    {
      get
      {
        return GetUserConfigAttributes<ScanMode>
          ("ServiceScanMode", MVShared.Model.ScanMode.NotScanning);
      }

      set
      {
        SetUserConfigAttributes("ServiceScanMode", value);
      }
    }

    public static DateTime LastProgramUsedInPix
    {
      get
      {
        return GetUserConfigAttributes("LastProgramUsedInPix", DateTime.MinValue);

      }
      set
      {
        SetUserConfigAttributes("LastProgramUsedInPix", value);
      }

    }


    public static bool HotSpotSettingsAutoUpdate
    {
      get
      {
        return GetUserConfigAttributes("HotSpotSettingsAutoUpdate", true);

      }
      set
      {
        SetUserConfigAttributes("HotSpotSettingsAutoUpdate", value);
      }
    }

    public static bool HotSpotSettingsWantRoamingpartners
    {
      get
      {
        return GetUserConfigAttributes("HotSpotSettingsWantRoamingpartners", false);

      }
      set
      {
        SetUserConfigAttributes("HotSpotSettingsWantRoamingpartners", value);
      }
    }

    public static string[] HotSpotSettingsCountrySelection
    {
      get
      {
        string csInstalledCountryCodes = null;

        // Country codes are kept as one comma-joined attribute, for example {"DE","AT"} becomes
        // "DE,AT" and splits back into two entries.
        XmlAttribute xmlAttribute = UserConfig.DocumentElement.Attributes["HotSpotSettingsCountrySelection"];
        if (xmlAttribute != null)
        {
          csInstalledCountryCodes = xmlAttribute.Value;
        }

        // A missing or empty attribute gives null, not an empty array.
        if (String.IsNullOrEmpty(csInstalledCountryCodes))
          return null;

        return csInstalledCountryCodes.Split(',');

      }
      set
      {
        // Null and empty arrays both store an empty string, so both read back as null.
        if (value == null || value.Length == 0)
        {
          SetUserConfigAttributes("HotSpotSettingsCountrySelection", string.Empty);
          return;
        }

        String csInstalledCountryCodes = String.Join(",", value);
        SetUserConfigAttributes("HotSpotSettingsCountrySelection", csInstalledCountryCodes);
      }
    }

    public static DateTime HotSpotSettingsLastUpdateCheck
    {
      get
      {
        return GetUserConfigAttributes("HotSpotSettingsLastUpdateCheck", DateTime.MinValue);

      }
      set
      {
        SetUserConfigAttributes("HotSpotSettingsLastUpdateCheck", value);
      }
    }

    public static uint HSDBUpdateNextLoadInterval
    {
      get
      {
        // Without a stored value the interval is 30.
        return GetUserConfigAttributes(labelHSDBUpdateNextLoadInterval, 30u);
      }
      set
      {
        SetUserConfigAttributes(labelHSDBUpdateNextLoadInterval, value);
      }
    }



    public static Pages.PageConnCnfNetw2.VisualStateConnCnfNetw2 VisualStateConnCnfNetw2
    {
      get
      {
        // Visual states use the same per-name binary files as the window placements.
        byte[] props = GetUserConfigData("VisualStateConnCnfNetw2");
        if (props != null)
        {
          Pages.PageConnCnfNetw2.VisualStateConnCnfNetw2 visPage = null;
          visPage = ByteArrayToObject(props) as Pages.PageConnCnfNetw2.VisualStateConnCnfNetw2;
          return visPage;
        }
        return null;
      }
      set
      {
        if (value != null)
        {
          byte[] dataBinary = ObjectToByteArray(value);
          SetUserConfigData(dataBinary, "VisualStateConnCnfNetw2");
        }
        else
        {
          SetUserConfigData(null, "VisualStateConnCnfNetw2");
        }
      }
    }

    public static Pages.PageNetworkOverview.VisualStateNetworkOverview VisualStateNetworkOverview
    {
      get
      {
        byte[] props = GetUserConfigData("VisualStateNetworkOverview");
        if (props != null)
        {
          Pages.PageNetworkOverview.VisualStateNetworkOverview visPage = null;
          visPage = ByteArrayToObject(props) as Pages.PageNetworkOverview.VisualStateNetworkOverview;
          return visPage;
        }
        return null;
      }
      set
      {
        if (value != null)
        {
          byte[] dataBinary = ObjectToByteArray(value);
          SetUserConfigData(dataBinary, "VisualStateNetworkOverview");
        }
        else
        {
          SetUserConfigData(null, "VisualStateNetworkOverview");
        }
      }
    }

    public static Pages.PageShares.VisualStateShares VisualStateShares
    {
      get
      {
        byte[] props = GetUserConfigData("VisualStateShares");
        if (props != null)
        {
          Pages.PageShares.VisualStateShares visPage = null;
          visPage = ByteArrayToObject(props) as Pages.PageShares.VisualStateShares;
          return visPage;
        }
        return null;
      }
      set
      {
        if (value != null)
        {
          byte[] dataBinary = ObjectToByteArray(value);
          SetUserConfigData(dataBinary, "VisualStateShares");
        }
        else
        {
          SetUserConfigData(null, "VisualStateShares");
        }
      }
    }

    /// <summary>
    /// T must be IConvertible and have a parameterless constructor, which admits enums, bool,
    /// numbers and DateTime but not string. A missing attribute, an unknown enum name or unparsable
    /// text all return defaultValue.
    /// </summary>
    private static T GetUserConfigAttributes<T>(string name, T defaultValue) where T : IConvertible, new()
    {
      T theValue = defaultValue;

      XmlAttribute xmlAttribute = UserConfig.DocumentElement.Attributes[name];
      if (xmlAttribute != null)
      {
        if (typeof(T).IsEnum)
        {
          // With a string argument IsDefined matches member names exactly, so a name written by
          // ToString passes; numeric text, such as ToString produces for an undefined value, keeps
          // the default.
          if (Enum.IsDefined(typeof(T), xmlAttribute.Value))
          {
            theValue = (T)Enum.Parse(typeof(T), xmlAttribute.Value, true);
          }
        }
        else
        {
          try
          {
            // The conversion uses the current culture; a FormatException leaves the default in
            // place.
            theValue = (T)Convert.ChangeType(xmlAttribute.Value, typeof(T));
          }
          catch (FormatException)
          {
          }
        }
      }

      return theValue;
    }

    /// <summary>
    /// Stores value.ToString() as an attribute of the root and hands the document to storage only
    /// when the text differs or the attribute is new. Every exception is caught, so a null value or
    /// a failed write leaves the caller without notice.
    /// </summary>
    private static void SetUserConfigAttributes(string name, object value)
    {
      try
      {
        bool dataChanged = false;
        // Looks for a root element named ConfigUser; when the root has another name or there is
        // none, the else branch below is taken.
        XmlElement userConfigUser = UserConfig.SelectSingleNode("ConfigUser") as XmlElement;

        if (userConfigUser != null)
        {
          XmlAttribute xmlAttribute = UserConfig.DocumentElement.Attributes[name];
          if (xmlAttribute != null)
          {
            // Compares string forms, so setting the same value again causes no write.
            if (!xmlAttribute.Value.Equals(value.ToString()))
            {
              userConfigUser.SetAttribute(name, value.ToString());
              dataChanged = true;
            }
          }
          else
          {
            userConfigUser.SetAttribute(name, value.ToString());

            dataChanged = true;
          }

        }
        else
        {
          // Uses the existing root whatever its name, or creates a ConfigUser root in an empty
          // document.
          userConfigUser = UserConfig.DocumentElement ?? (XmlElement)UserConfig.AppendChild(UserConfig.CreateElement("ConfigUser"));
          userConfigUser.SetAttribute(name, value.ToString());

          dataChanged = true;
        }

        if (dataChanged)
        {
          ELBERENCoreStorage.WriteUser2Configuration(NormalizedUserName, ConfigName);
        }
      }
      catch (Exception)
      {

      }

    }

    /// <summary>
    /// Writes raw bytes to a file named from the setting and the user, for example
    /// "GuiWndPlacement" with "Userabc" gives "GuiWndPlacementUserabc.xml"; the content is
    /// BinaryFormatter data despite the extension. Errors are caught and dropped.
    /// </summary>
    public static void SetUserConfigData(byte[] binaryData, string name)
    {
      try
      {
        string fileName = name + NormalizedUserName + ".xml";
        ELBERENCoreStorage.WriteData(ELBERENStorageLocation.Configuration, fileName, binaryData);
      }
      catch (Exception)
      {

      }
    }

    public static byte[] GetUserConfigData(string name)
    {
      try
      {
        const ELBERENStorageLocation location = ELBERENStorageLocation.Configuration;
        string fileName = name + NormalizedUserName + ".xml";

        // For hyphenated user names a file still under the old name is moved first. The old name
        // uses the raw user name, so "A-b.c" looks for "GuiWndPlacementUserA-b.c.xml" and moves it
        // to "GuiWndPlacementUsera-b_c.xml".
        if (File4UserNameMigration)
        {
          GetOldName GetOldFilename = () => name + "User" + System.Environment.UserName + ".xml";
          bool mitagIt = RepairFile(location, fileName, GetOldFilename);
        }
        
        // Any exception from the move or the read makes the method return null, which the callers
        // treat as no stored value.
        return ELBERENCoreStorage.ReadData(location, fileName);

      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Writes a null document under the user's config file name and drops the cache, so the next
    /// UserConfig access reloads. Returns false if any step throws.
    /// </summary>
    public static bool Reset()
    {
      try
      {
        string fileName = ELBERENCoreStorage.GetConfigFilename(NormalizedUserName);
        ELBERENCoreStorage.WriteDocument(ELBERENStorageLocation.Configuration, fileName, null);
        _UserConfig = null;

        return true;
      }
      catch (Exception)
      {

        return false;
      }
    }



    /// <summary>
    /// Loads on first access and caches the result. RepairFile runs first so that a file under the
    /// old user name is moved before the load looks for the new name.
    /// </summary>
    public static XmlDocument UserConfig
    {
      get
      {
        if (_UserConfig != null)
        {
          return _UserConfig;
        }

        RepairFile();
        _UserConfig = ELBERENCoreStorage.GetUser2Configuration(NormalizedUserName, ConfigName);
        return _UserConfig;

      }
      set
      {
        // Assigning null first hands the current state to WriteUser2Configuration, then clears the
        // cache so the next read reloads.
        if (value == null)
        {
          ELBERENCoreStorage.WriteUser2Configuration(NormalizedUserName, ConfigName);
        }
        _UserConfig = value;
      }
    }



    //
    // Internals
    //



    [Conditional("DEBUG_OUT")]
    private static void Debugout(string str)
    {
      // Calls to this method are compiled in only when the DEBUG_OUT symbol is defined.
      Welvetro.MSystemHlp.OutputHelper.WriteLine("MView.Configuration2: " + str);
    }



    /// <summary>
    /// Serializes with BinaryFormatter and returns null on any failure, for example a type not
    /// marked serializable; the callers then pass that null to SetUserConfigData.
    /// </summary>
    public static byte[] ObjectToByteArray(Object _Object)
    {
      try
      {
        // create new memory stream
        MemoryStream _MemoryStream = new MemoryStream();
        BinaryFormatter _BinaryFormatter = new BinaryFormatter();
        _BinaryFormatter.Serialize(_MemoryStream, _Object);
        // convert to byte array and return it      
        return _MemoryStream.ToArray();
      }
      catch (Exception)
      {
      }

      return null;
    }

    public static object ByteArrayToObject(byte[] value)
    {
      if (null == value)
        return null;
      try
      {
        MemoryStream _MemoryStream = new MemoryStream(value);
        BinaryFormatter _BinaryFormatter = new BinaryFormatter();
        // The binder limits which types the bytes may name; a rejected type throws, and the catch
        // below turns that into null.
        _BinaryFormatter.Binder = new StoredTypesBinder();
        _MemoryStream.Position = 0;
        return _BinaryFormatter.Deserialize(_MemoryStream);
      }
      catch (Exception)
      {
      }

      return null;
    }

    /// <summary>
    /// Admits only the types the setters above store in these files (and the types their fields hold);
    /// a file holding any other type reads as null.
    /// </summary>
    private sealed class StoredTypesBinder : SerializationBinder
    {
      /// <summary>
      /// Every type a stored graph may contain must be listed here, including element and field
      /// types; a type missing from this list makes its file read as null.
      /// </summary>
      static readonly Type[] StoredTypes = { typeof(WINDOWPLACEMENTWrapper), typeof(WINDOWPLACEMENT), typeof(POINT), typeof(RECT),
        typeof(Pages.PageConnCnfNetw2.VisualStateConnCnfNetw2), typeof(Pages.PageNetworkOverview.VisualStateNetworkOverview),
        typeof(Pages.PageShares.VisualStateShares), typeof(List<VMDNetworkShareCategory>), typeof(VMDNetworkShareCategory),
        typeof(VMDNetworkShareCategory[]), typeof(MVShared.MView.MVNetworkDeviceVisibility), typeof(Guid), typeof(Guid?) };

      public override Type BindToType(string assemblyName, string typeName)
      {
        // Type.GetType returns null for a name it cannot resolve, and IndexOf finds no null in
        // this array, so unresolvable names are rejected too.
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (Array.IndexOf(StoredTypes, type) < 0)
          throw new SerializationException("Not a type of the stored user settings: " + typeName);
        return type;
      }
    }




    //for migration of user config files
    static bool File4UserNameMigration
    {
      get
      {
        // Decided once per process from the raw Windows user name; the setter can override the
        // cached answer.
        if (_File4UserNameMigration == null)
          _File4UserNameMigration = System.Environment.UserName.Contains("-");

        return _File4UserNameMigration.Value;
      }
      set
      {
        _File4UserNameMigration = value;
      }
    }

    private static string NormalizedUserName
    {
      get
      {
        if (_NormalizedUserName == null)
        {
          // Example: user "Ab.C" becomes "UserAb.C", then "Userab.c", then "Userab_c"; because of
          // the "User" prefix, Trim only removes trailing whitespace.
          _NormalizedUserName = "User" + System.Environment.UserName.ToLower();

          _NormalizedUserName = _NormalizedUserName.Replace('.', '_');

          _NormalizedUserName = _NormalizedUserName.Trim();
        }


        return _NormalizedUserName;
      }


    }

    /// <summary>
    /// Lets the caller supply the old file name; it is only called when the new file is missing.
    /// </summary>
    internal delegate string GetOldName();
    /// <summary>
    /// Migrates the main settings file from the raw-user-name form to the normalized name, and only
    /// for user names containing a hyphen.
    /// </summary>
    public static void RepairFile()
    {
      if (File4UserNameMigration)
      {
        const ELBERENStorageLocation location = ELBERENStorageLocation.Configuration;
        string fileName = ELBERENCoreStorage.GetConfigFilename(NormalizedUserName);

        // The old name keeps the raw user name, before lowercasing and dot replacement.
        GetOldName GetOldFilename = () => ELBERENCoreStorage.GetConfigFilename("User" + System.Environment.UserName);
                  
        bool mitagIt = RepairFile(location, fileName, GetOldFilename);
      }
    }

    //made internal for unit testing
    internal static bool RepairFile(ELBERENStorageLocation location, string fileName, GetOldName GetOldFilename)
    {
      // Maps both names to paths and returns true only when a move happened; exceptions from
      // File.Move reach the caller.
      bool renamed = false;

      string statFilename = ELBERENCoreStorage.MapLocationToPath(location, fileName);

      // An existing file under the new name always wins, and any old file is then left in place.
      if (File.Exists(statFilename) == false)
      {
        string oldStatFilename = ELBERENCoreStorage.MapLocationToPath(location, GetOldFilename());

        if (File.Exists(oldStatFilename))
        {

          File.Move(oldStatFilename, statFilename);
          renamed = true;

        }
      }

      return renamed;
    }
  }
}
