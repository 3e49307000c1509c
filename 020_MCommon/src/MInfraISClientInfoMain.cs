/*
 * Wraps one connection to an infrastructure-scanning service and answers questions about the
 * network objects it reports: adapters, connections, WLAN profiles and BSSIDs, routers, IP/MAC
 * nodes, RAS entries, UPnP devices and local shares. Connect creates the MInfraISClientInfo and
 * hands it to the callback object. Register stores the client GUID and fills the callback lists.
 * After that, SelectMask, StartScan and the Force… commands send requests to the service, each
 * tagged with that GUID. The query helpers fetch fresh arrays through the Get…Objects wrappers.
 * Those wrappers swallow exceptions and return null, and most queries then count only objects that
 * are signaled and Detected.
 */
#define DEBUGOUT_EXCEPTION
using Welvetro;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.Web;
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace MCommon
{
  /// <summary>
  /// One instance holds one client connection (_client) and one registration GUID (_id). Every
  /// service call passes _id, so calls made before Register send Guid.Empty.
  /// </summary>
  public class MInfraISClientInfoMain : IClientInfoMainForceScanMode
  {
    /// <summary>
    /// Created by Connect and used by every service call and object getter. It stays null until
    /// Connect runs, and the command methods check for that and do nothing.
    /// </summary>
    private MInfraISClientInfo _client = null;
    /// <summary>
    /// Set by Register or RegisterOld, and only when the given GUID is not empty. It is sent as the
    /// first argument of every service request.
    /// </summary>
    private Guid _id = Guid.Empty;
    /// <summary>
    /// Scan priority last passed to StartScan. It is recorded just before the StartScan request is
    /// sent.
    /// </summary>
    public int _prio;
    /// <summary>
    /// Root path for client data passed to StartScan. It is stored even when no client exists,
    /// because the assignment comes before the null check.
    /// </summary>
    public string _ClientDataRootPath = null;
    /// <summary>
    /// Callback object given to Connect. Register and RegisterOld fill its lists, so Connect must
    /// run first or those calls dereference null inside their try block.
    /// </summary>
    public MInfraISClientInfoCBImpl CBImpl { get; set; }
    /// <summary>
    /// Replacement scan start in ticks, used only by CalcReqScanUpTimeWaitSecs. It is set when the
    /// service reports a scan start later than the local clock, and it is never cleared afterwards.
    /// </summary>
    private long? _fakeScanSinceTicks = null;
    /// <summary>
    /// Set when RegisterOld succeeds against the older interface version. SelectMask then answers
    /// NotSupported without calling the service.
    /// </summary>
    private bool _isOldService = false;

    #region incl. CIM.object.cs

    // Cached MInfraIS2 client selected MInfra mask for define which objects should be send cyclically by the
    // MInfra service. Not persistently stored!
    internal Welvetro.MInfraIS2.CMIOBObjectMask _selectedMask;

    #endregion


    public MInfraISClientInfoMain()
    {
    }
    /// <summary>
    /// True as soon as one WLAN profile is detected, signaled, not a hotspot, named, and recognised
    /// by WlanHelper as user-created for its adapter GUID. Returns false when the profile list is
    /// unavailable.
    /// </summary>
    public bool UserCreatedWLanProfileExists()
    {
      bool retVal = false;
      CMIOB_WLanProfile[] wLanProfiles = GetWLanProfileObjects();
      if (wLanProfiles != null)
      {
        foreach(CMIOB_WLanProfile wLanProfile in wLanProfiles)
        {
          // The Name check runs before the helper call, so the helper never receives a null
          // profile name.
          if (wLanProfile != null && Visibility.Detected == wLanProfile.Visibility &&
            wLanProfile.isSignaled && !wLanProfile.IsHotspot && null != wLanProfile.Name)
          {
            if (MCommon.Helper.WlanHelper.IsUserCreatedProfile(wLanProfile.DeviceGUID, wLanProfile.Name))
            {
              retVal = true;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Mirror of UserCreatedWLanProfileExists that accepts only profiles flagged IsHotspot. The
    /// other conditions and the user-created check are the same.
    /// </summary>
    public bool UserCreatedHotspotProfileExists()
    {
      bool retVal = false;
      CMIOB_WLanProfile[] wLanProfiles = GetWLanProfileObjects();
      if (wLanProfiles != null)
      {
        foreach (CMIOB_WLanProfile wLanProfile in wLanProfiles)
        {
          if (wLanProfile != null && Visibility.Detected == wLanProfile.Visibility &&
            wLanProfile.isSignaled && wLanProfile.IsHotspot && null != wLanProfile.Name)
          {
            if (MCommon.Helper.WlanHelper.IsUserCreatedProfile(wLanProfile.DeviceGUID, wLanProfile.Name))
            {
              retVal = true;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// True when any signaled Local-type connection reports LanAutoConfigured, which means an
    /// adapter with a configured address. A null connection list gives false.
    /// </summary>
    public bool ActiveLANConnectionExists()
    {
      bool retVal = false;
      CMIOB_Connection[] connections = GetConnectionObjects();
      if (connections != null)
      {
        foreach(CMIOB_Connection conn in connections)
        {
          if (conn.eConnectionType == ConnectionType.Local && conn.isSignaled && conn.LanAdapterState == AdapterStateValues.LanAutoConfigured)
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Searches signaled IP/MAC nodes that are detected on at least one adapter for a network share
    /// that has been seen. Hidden printer shares are skipped, so a node offering only those does
    /// not count.
    /// </summary>
    public bool NetworkShareExists()
    {
      bool retVal = false;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs != null)
      {
        foreach(CMIOB_IPMac ipmac in ipmacs)
        {
          if (ipmac != null && ipmac.isSignaled &&
            MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList) &&
            ipmac.NBShareList != null && ipmac.NBShareList.SharesEx != null)
          {
            foreach(NBShare share in ipmac.NBShareList.SharesEx)
            {
              if (share != null && 
                  !MCommon.LocalShare.LocalShareHelper.IsHiddenPrinterShare(share.Name) &&
                  share.IsSeen)
              {
                retVal = true;
                break;
              }
            }
            // The inner break only leaves the share loop, so this second break is needed to stop
            // the outer node loop once a share has been found.
            if (retVal) break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Looks at this computer's extended objects and succeeds on the first disc-type local share
    /// that is not a hidden printer share. Unlike NetworkShareExists, it ignores any seen flag.
    /// </summary>
    public bool LocalShareExists()
    {
      bool retVal = false;
      CMIOB_ComputerExtended[] objs = GetComputerExtendedObjects();
      if (objs != null)
      {
        foreach(CMIOB_ComputerExtended obj in objs)
        {
          if (obj != null && obj.isSignaled && Visibility.Detected == obj.Visibility &&
            obj.LocShareList != null && obj.LocShareList.LocalShares != null)
          {
            foreach(Local_Share share in obj.LocShareList.LocalShares)
            {
              if (share != null && share.Type == ShareType.Disc && 
                !MCommon.LocalShare.LocalShareHelper.IsHiddenPrinterShare(share.Name)
                )
              {
                retVal = true;
                break;
              }
            }
            if (retVal) break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Same walk as LocalShareExists, with one more condition: LocalShareHelper must also classify
    /// the share name as user-created.
    /// </summary>
    public bool UserCreatedLocalShareExists()
    {
      bool retVal = false;
      CMIOB_ComputerExtended[] objs = GetComputerExtendedObjects();
      if (objs != null)
      {
        foreach(CMIOB_ComputerExtended obj in objs)
        {
          if (obj != null && obj.isSignaled && Visibility.Detected == obj.Visibility &&
            obj.LocShareList != null && obj.LocShareList.LocalShares != null)
          {
            foreach(Local_Share share in obj.LocShareList.LocalShares)
            {
              if (share != null && share.Type == ShareType.Disc && 
                !MCommon.LocalShare.LocalShareHelper.IsHiddenPrinterShare(share.Name) &&
                MCommon.LocalShare.LocalShareHelper.IsUserCreatedLocalShare(share.Name)
                )
              {
                retVal = true;
                break;
              }
            }
            if (retVal) break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// True for the first signaled, detected TR-64 router whose own IsSpeedport check passes. A
    /// null router list gives false.
    /// </summary>
    public bool SpeedportRouterExists()
    {
      bool retVal = false;
      CMIOB_TR64Router[] routers = GetTR64RouterObjects();
      if (routers != null)
      {
        foreach(CMIOB_TR64Router router in routers)
        {
          if (router != null && router.isSignaled && Visibility.Detected == router.Visibility &&
            router.IsSpeedport())
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Looks for a signaled HomePlug node that is detected on an adapter and whose HomePlugInfo
    /// reports the matching model. The node's own flags are read directly, without a null check on
    /// each element.
    /// </summary>
    public bool SpeedportPowerlanExists()
    {
      bool retVal = false;
      CMIOB_IPMac[] homeplugs = GetIPMacObjects();
      if (homeplugs != null)
      {
        foreach(CMIOB_IPMac homeplug in homeplugs)
        {
          if (homeplug.isSignaled && homeplug.NodeTyp == IPMacType.HomePlug &&
            MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(homeplug.Adapter_RefList) &&
            homeplug.HomePlugInfo.HomePlugModel == HomePlugModel.SpeedportPowerlan)
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Checks two sources in turn. First it looks for a seen printer share on any signaled IP/MAC
    /// node that has an adapter detection. Only if none is found does it ask
    /// UPnPDeviceHelper.IsPrinter about each signaled, detected UPnP device.
    /// </summary>
    public bool NetworkPrinterExists()
    {
      bool retVal = false;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs != null)
      {
        foreach(CMIOB_IPMac ipmac in ipmacs)
        {
          if (ipmac != null && ipmac.isSignaled && 
            MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList) &&
            ipmac.NBPrinter != null && ipmac.NBPrinter.SharesEx != null)
          {
            foreach(NBShare printer in ipmac.NBPrinter.SharesEx)
            {
              if (printer != null && printer.IsSeen)
              {
                retVal = true;
                break;
              }
            }
            if (retVal) break;
          }
        }
      }
      // Returning early skips the UPnP fetch once the IP/MAC pass has already found a printer.
      if (retVal) return retVal;
      CMIOB_UPnPDevice[] upnpDevices = GetUPnPDeviceObjects();
      if (upnpDevices != null)
      {
        foreach(CMIOB_UPnPDevice device in upnpDevices)
        {
          if (device != null && device.isSignaled && Visibility.Detected == device.Visibility &&
            MCommon.Helper.UPnPDeviceHelper.IsPrinter(device))
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// True when a signaled IP/MAC node detected on an adapter reports one of the three bridge HTTP
    /// device types. Failing that, a signaled, detected UPnP device that the helper identifies as
    /// the W102 bridge also counts.
    /// </summary>
    public bool SpeedportBridgeExists()
    {
      bool retVal = false;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs != null)
      {
        foreach(CMIOB_IPMac ipmac in ipmacs)
        {
          if (ipmac != null && ipmac.isSignaled && 
            MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList))
          {
            if (ipmac.HttpInfo != null)
            {
              if (HTTPDeviceType.SpeedportBridge == ipmac.HttpInfo.Device ||
                HTTPDeviceType.SpeedportBridgeActiveW510 == ipmac.HttpInfo.Device ||
                HTTPDeviceType.SpeedportBridgeProductional == ipmac.HttpInfo.Device)
              {
                retVal = true;
                break;
              }
            }
          }
        }
      }
      if (retVal) return retVal;
      CMIOB_UPnPDevice[] upnpDevices = GetUPnPDeviceObjects();
      if (upnpDevices != null)
      {
        foreach(CMIOB_UPnPDevice device in upnpDevices)
        {
          if (device != null && device.isSignaled && Visibility.Detected == device.Visibility &&
            MCommon.Helper.UPnPDeviceHelper.IsSpeedportW102Bridge(device))
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Returns the signaled repeater node whose MacAddress equals the given address and which is
    /// detected on at least one adapter. Returns null for a null MAC, an unavailable list or no
    /// match.
    /// </summary>
    public CMIOB_IPMac GetAvailableRepeaterIPMac4Mac(MACAddress macOfRepeater)
    {
      CMIOB_IPMac retVal = null;
      if (macOfRepeater == null) return retVal;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs == null) return retVal;
      foreach(CMIOB_IPMac ipmac in ipmacs)
      {
        if (ipmac.isSignaled && ipmac.HttpInfoSpecial != null &&
          HTTPSpecialDetectType.Repeater == ipmac.HttpInfoSpecial.SpecialType &&
          MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList) &&
          macOfRepeater.Equals(ipmac.MacAddress))
        {
          retVal = ipmac;
          break;
        }
      }
      return retVal;
    }
    /// <summary>
    /// Collects repeater nodes that have a firmware update available and a non-empty firmware
    /// version and model name. Returns null when the node list cannot be fetched and an empty list
    /// when nothing qualifies, so callers can tell the two cases apart.
    /// </summary>
    public List<CMIOB_IPMac> GetAvailableUpdateableRepeaters()
    {
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs == null) return null;
      List<CMIOB_IPMac> upRepeaters = new List<CMIOB_IPMac>();
      foreach(CMIOB_IPMac ipmac in ipmacs)
      {
        if (ipmac.isSignaled && ipmac.HttpInfoSpecial != null &&
          HTTPSpecialDetectType.Repeater == ipmac.HttpInfoSpecial.SpecialType &&
          ipmac.UpdateInfo != null && FWUpdateState.UpdateAvailable == ipmac.UpdateInfo.FWUpdateState &&
          ipmac.HttpInfoSpecial != null &&
          !String.IsNullOrEmpty(ipmac.HttpInfoSpecial.FirmwareVersion) &&
          !String.IsNullOrEmpty(ipmac.HttpInfoSpecial.ModelName) &&
          MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList)
          )
        {
          upRepeaters.Add(ipmac);
        }
      }
      return upRepeaters;
    }
    /// <summary>
    /// HomePlug counterpart of GetAvailableRepeaterIPMac4Mac. The node must be signaled, of type
    /// HomePlug, detected on an adapter and have the given MAC.
    /// </summary>
    public CMIOB_IPMac GetAvailableHomePlugIPMac4Mac(MACAddress macOfHomePlug)
    {
      CMIOB_IPMac retVal = null;
      if (macOfHomePlug == null) return retVal;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs == null) return retVal;
      foreach(CMIOB_IPMac ipmac in ipmacs)
      {
        if (ipmac.isSignaled && IPMacType.HomePlug == ipmac.NodeTyp &&
          MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList) &&
          macOfHomePlug.Equals(ipmac.MacAddress))
        {
          retVal = ipmac;
          break;
        }
      }
      return retVal;
    }
    /// <summary>
    /// Lists signaled HomePlug nodes detected on an adapter that report UpdateAvailable. Unlike the
    /// repeater variant, it does not require a version or model string. It returns null when the
    /// list is unavailable.
    /// </summary>
    public List<CMIOB_IPMac> GetAvailableUpdateableHomeplugs()
    {
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (ipmacs == null) return null;
      List<CMIOB_IPMac> upHomeplugs = new List<CMIOB_IPMac>();
      foreach(CMIOB_IPMac ipmac in ipmacs)
      {
        if (ipmac.isSignaled && IPMacType.HomePlug == ipmac.NodeTyp &&
          ipmac.UpdateInfo != null && FWUpdateState.UpdateAvailable == ipmac.UpdateInfo.FWUpdateState &&
          MCommon.Helper.IPMacHelper.IsMinOneAdapterRefDetected(ipmac.Adapter_RefList)
          )
        {
          upHomeplugs.Add(ipmac);
        }
      }
      return upHomeplugs;
    }

    /// <summary>
    /// Finds the objects that describe the same device as an IP/MAC node. The TR-64 router is
    /// matched by MAC address, and the UPnP devices by IP address. Both outputs start as null, so a
    /// null node leaves them null.
    /// </summary>
    public void GetAdditionalObjects4IPMac(CMIOB_IPMac ipmac, out CMIOB_TR64Router outTr64Router, out CMIOB_UPnPDevice[] outUpnpDevices)
    {
      outTr64Router = null;
      outUpnpDevices = null;
      if (ipmac == null) return;

      CMIOB_TR64Router[] tr64Routers = GetTR64RouterObjects();
      if (null != tr64Routers)
      {
        foreach(CMIOB_TR64Router tr64Router in tr64Routers)
        {
          // Object.Equals tolerates a null router MAC or node MAC. The first router found wins,
          // and its signaled or visible state is not checked.
          if (Object.Equals(tr64Router.MacAddressRtr, ipmac.MacAddress))
          {
            outTr64Router = tr64Router;
            break;
          }
        }
      }
      
      {
        List<CMIOB_UPnPDevice> upnpDevList = new List<CMIOB_UPnPDevice>();
        {
          CMIOB_UPnPDevice[] upnpDevices = GetUPnPDeviceObjects();
          if (upnpDevices != null)
          {
            foreach(CMIOB_UPnPDevice upnpDevice in upnpDevices)
            {
              // UPnP entries must be detected and signaled and carry a non-empty IP equal to the
              // node's. The match uses an ordinal string comparison, so different textual forms of
              // one address do not match.
              if (!String.IsNullOrEmpty(upnpDevice.IPAddress) &&
                  Visibility.Detected == upnpDevice.Visibility &&
                    upnpDevice.isSignaled && String.Equals(upnpDevice.IPAddress, ipmac.IPAddress))
              {
                upnpDevList.Add(upnpDevice);
              }
            }
          }
          // The output is set only when at least one device matched, so callers get null rather
          // than an empty array.
          if (upnpDevList.Count > 0) outUpnpDevices = upnpDevList.ToArray();
        }
      }
    }



    /// <summary>
    /// Finds a profile by exact name using a case-sensitive, culture-aware String.Compare. With
    /// detectedOnly false, the Visibility test is skipped and any listed profile can match. An
    /// empty or null name returns null without scanning.
    /// </summary>
    public CMIOB_WLanProfile GetWLanProfile4ProfName(string profName, bool detectedOnly)
    {
      CMIOB_WLanProfile retVal = null;
      CMIOB_WLanProfile[] profs = GetWLanProfileObjects();
      if (null != profs && !String.IsNullOrEmpty(profName))
      {
        foreach(CMIOB_WLanProfile prof in profs)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == prof.Visibility))
          {
            if (String.Compare(prof.Name, profName) == 0)
            {
              retVal = prof;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Same lookup as the name-only overload, but the profile must also belong to the given
    /// interface GUID. The first profile matching both is returned.
    /// </summary>
    public CMIOB_WLanProfile GetWLanProfile4ProfName(Guid interfaceGuid, string profName, bool detectedOnly)
    {
      CMIOB_WLanProfile retVal = null;
      CMIOB_WLanProfile[] profs = GetWLanProfileObjects();
      if (null != profs && !String.IsNullOrEmpty(profName))
      {
        foreach(CMIOB_WLanProfile prof in profs)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == prof.Visibility))
          {
            if (String.Compare(prof.Name, profName) == 0 && Guid.Equals(interfaceGuid, prof.DeviceGUID))
            {
              retVal = prof;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Looks a profile up by SSID instead of name, with the same detectedOnly and empty-input rules
    /// as GetWLanProfile4ProfName.
    /// </summary>
    public CMIOB_WLanProfile GetWLanProfile4Ssid(string ssid, bool detectedOnly)
    {
      CMIOB_WLanProfile retVal = null;
      CMIOB_WLanProfile[] profs = GetWLanProfileObjects();
      if (null != profs && !String.IsNullOrEmpty(ssid))
      {
        foreach(CMIOB_WLanProfile prof in profs)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == prof.Visibility))
          {
            if (String.Compare(prof.SSID, ssid) == 0)
            {
              retVal = prof;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Matches both the SSID and the adapter GUID and returns the first such profile. One SSID can
    /// have several profiles; GetWLanProfiles4Ssid returns them all.
    /// </summary>
    public CMIOB_WLanProfile GetWLanProfile4Ssid(Guid interfaceGuid, string ssid, bool detectedOnly)
    {
      CMIOB_WLanProfile retVal = null;
      CMIOB_WLanProfile[] profs = GetWLanProfileObjects();
      if (null != profs && !String.IsNullOrEmpty(ssid))
      {
        foreach(CMIOB_WLanProfile prof in profs)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == prof.Visibility))
          {
            if (String.Compare(prof.SSID, ssid) == 0 && Guid.Equals(interfaceGuid, prof.DeviceGUID))
            {
              retVal = prof;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Collects every profile with the given SSID on the given interface. It always returns an
    /// array, which is empty when the input is empty, the list is unavailable or nothing matches.
    /// </summary>
    public CMIOB_WLanProfile[] GetWLanProfiles4Ssid(Guid interfaceGuid, string ssid, bool detectedOnly)
    {
      List<CMIOB_WLanProfile> retVal = new List<CMIOB_WLanProfile>();
      CMIOB_WLanProfile[] profs = GetWLanProfileObjects();
      if (null != profs && !String.IsNullOrEmpty(ssid))
      {
        foreach(CMIOB_WLanProfile prof in profs)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == prof.Visibility))
          {
            if (String.Compare(prof.SSID, ssid) == 0 && Guid.Equals(interfaceGuid, prof.DeviceGUID))
            {
              retVal.Add(prof);
            }
          }
        }
      }
      return retVal.ToArray();
    }
    /// <summary>
    /// True when at least one signaled GPRS connection reports RASConnected. The counter is at most
    /// 1 because of the break.
    /// </summary>
    public bool IsRasOnline()
    {
      int nBest = 0;
      try
      {
        // This calls _client directly instead of the null-returning wrapper, so a missing client
        // or list fails inside the try block and the method returns false.
        CMIOB_Connection[] connections = _client.GetConnectionObjects();

        foreach (CMIOB_Connection conn in connections)
        {
          if (conn.eConnectionType == ConnectionType.GPRS && conn.RASConnected && conn.isSignaled)
          {
            nBest++;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        DebugOutException("IsRasOnline Exception: " + ex.Message);
      }
      
      if (nBest <= 0)
        return false;
      return true;
    }

    /// <summary>
    /// Finds a RAS entry by GUID. With detectedOnly false, entries that are not detected can match.
    /// A null list returns null.
    /// </summary>
    public CMIOB_RASEntry GetRASEntry(Guid guid, bool detectedOnly)
    {
      CMIOB_RASEntry retVal = null;
      CMIOB_RASEntry[] entries = GetRASEntryObjects();
      if (null != entries)
      {
        foreach(CMIOB_RASEntry entry in entries)
        {
          if (!detectedOnly ||
              (detectedOnly && Visibility.Detected == entry.Visibility))
          {
            if (guid == entry.Guid)
            {
              retVal = entry;
              break;
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Matches the given MAC against each BSSID object's Bssid through MACAddress.Equals. The first
    /// match is returned, or null if the MAC or the list is null.
    /// </summary>
    public CMIOB_WLanBssid GetWLanBssid4Bssid(MACAddress mACAddress)
    {
      CMIOB_WLanBssid retVal = null;
      CMIOB_WLanBssid[] bssids = GetWLanBssidObjects();
      if (null != bssids && null != mACAddress)
      {
        foreach(CMIOB_WLanBssid bssid in bssids)
        {
          if (mACAddress.Equals(bssid.Bssid))
          {
            retVal = bssid;
            break;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Lazily yields the BSSID objects for which the predicate holds. As an iterator, nothing is
    /// fetched until the caller enumerates.
    /// </summary>
    public IEnumerable<CMIOB_WLanBssid> GetWLanBssidObjects(Predicate<CMIOB_WLanBssid> pred)
    {
      CMIOB_WLanBssid[] bssids = GetWLanBssidObjects();
      if (bssids == null)
      {
        yield return null;
        yield break;
      }
      foreach(CMIOB_WLanBssid bssid in GetWLanBssidObjects())
      {
        if (pred(bssid))
          yield return bssid;
      }
    }


    /// <summary>
    /// Returns the first BSSID entry on the given adapter GUID whose SSID matches exactly
    /// (case-sensitive). Signal and visibility flags are not checked.
    /// </summary>
    public CMIOB_WLanBssid GetWLanBssid(Guid interfaceGuid, string ssid)
    {
      CMIOB_WLanBssid retVal = null;
      CMIOB_WLanBssid[] bssids = GetWLanBssidObjects();
      if (null != bssids && !String.IsNullOrEmpty(ssid))
      {
        foreach(CMIOB_WLanBssid bssid in bssids)
        {
          if (Guid.Equals(interfaceGuid, bssid.AdapterGuid) &&
              String.Compare(ssid, bssid.Ssid) == 0)
          {
            retVal = bssid;
            break;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Both the BSSID and the DeviceID string must match, which separates the same access point
    /// seen through different adapters. Any null argument returns null.
    /// </summary>
    public CMIOB_WLanBssid GetWLanBssid4BssidAndDeviceGuid(MACAddress mACAddress, string deviceID)
    {
      CMIOB_WLanBssid retVal = null;
      CMIOB_WLanBssid[] bssids = GetWLanBssidObjects();
      if (null == bssids || null == mACAddress || null == deviceID)
        return null;

      foreach(CMIOB_WLanBssid bssid in bssids)
      {
        if (mACAddress.Equals(bssid.Bssid) && deviceID.Equals(bssid.DeviceID))
        {
          retVal = bssid;
          break;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Compares each connected WLAN connection's BSSID key with every hotspot-flagged BSSID object
    /// and returns true on the first match.
    /// </summary>
    public bool IsConnectedToHotspot()
    {
      List<CMIOB_Connection> wlanConnections = GetCurrentlyConnectedWLAN();
      if (null != wlanConnections)
      {
        foreach(CMIOB_Connection conn in GetCurrentlyConnectedWLAN())
        {
          CMIOB_WLanBssid[] bssids = GetWLanBssidObjects();
          if (null != bssids)
          {
            foreach(CMIOB_WLanBssid bssid in bssids)
            {
              if (bssid.IsHotspot && conn.WLANBSSID_Key.Equals(bssid.Bssid))
              {
                return true;
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Tests the WlanAdapter flag on the router's adapter options. For example, options with
    /// WlanAdapter and another flag set still pass, because the mask keeps only that bit. No
    /// options (null) gives false.
    /// </summary>
    public bool IsTR64RouterConnectedViaWLAN(CMIOB_TR64Router router)
    {
      bool retVal = false;
      AdapterOptions? options = GetAdapterOptions4TR64Router(router);
      if (options.HasValue)
      {
        if ((((int)options.Value) & (int)AdapterOptions.WlanAdapter) == (int)AdapterOptions.WlanAdapter)
        {
          retVal = true;
        }
      }
      return retVal;
    }
    /// <summary>
    /// Returns the options of the adapter the router was last seen on, but only for a signaled,
    /// detected router whose adapter is not stopped. In every other case it returns null.
    /// </summary>
    public AdapterOptions? GetAdapterOptions4TR64Router(CMIOB_TR64Router router)
    {
      AdapterOptions? retAdapterOptions = null;
      if (router == null || !router.isSignaled || router.Visibility != Welvetro.MInfraIS2.Info.Visibility.Detected) return retAdapterOptions;
      CMIOB_Adapter adapter = GetAdapter4ID(router.DeviceIDAdapterLastSeen_Ref, true);
      if (adapter != null)
      {
        retAdapterOptions = adapter.AdapterOptions;
      }
      return retAdapterOptions;
    }
    /// <summary>
    /// Treats the router's MAC as a BSSID. This only applies to a signaled, detected router with at
    /// least one adapter reference, and otherwise the method returns null.
    /// </summary>
    public CMIOB_WLanBssid GetWlanBssid4TR64Router(CMIOB_TR64Router router)
    {
      if (router == null) return null;
      if (!router.isSignaled ||
        router.Visibility != Welvetro.MInfraIS2.Info.Visibility.Detected ||
        null == router.Adapter_RefList ||
        null == router.Adapter_RefList.adapters || router.Adapter_RefList.adapters.Length <= 0) return null;
      return GetWLanBssid4Bssid(router.MacAddressRtr);
    }
    /// <summary>
    /// Returns the first detected router whose last-seen adapter ID equals the adapter's DeviceID.
    /// The == operator compares strings by value.
    /// </summary>
    public CMIOB_TR64Router GetTR64Router4Adapter(CMIOB_Adapter adapter)
    {
      CMIOB_TR64Router retVal = null;
      if (null == adapter) return retVal;
      CMIOB_TR64Router[] tr64Routers = GetTR64RouterObjects();
      if (null != tr64Routers)
      {
        foreach(CMIOB_TR64Router tr64Router in tr64Routers)
        {
          if (tr64Router.DeviceIDAdapterLastSeen_Ref == adapter.DeviceID &&
           tr64Router.Visibility == Visibility.Detected)
          {
            retVal = tr64Router;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Only Router-type connections are accepted. The link to the router object is the serial
    /// number stored in RtrSerialnumber_Key.
    /// </summary>
    public CMIOB_TR64Router GetTR64Router4ConnectionTypeRouter(CMIOB_Connection connection)
    {
      CMIOB_TR64Router retVal = null;
      if (null == connection || ConnectionType.Router != connection.eConnectionType) return retVal;
      retVal = GetTR64Router4SerialNumber(connection.RtrSerialnumber_Key);
      return retVal;
    }
    /// <summary>
    /// Exact serial number lookup over all routers, regardless of visibility. A null or empty
    /// serial returns null.
    /// </summary>
    public CMIOB_TR64Router GetTR64Router4SerialNumber(string serialNumber)
    {
      CMIOB_TR64Router retVal = null;
      if (String.IsNullOrEmpty(serialNumber)) return retVal;
      CMIOB_TR64Router[] tr64Routers = GetTR64RouterObjects();
      if (null != tr64Routers)
      {
        foreach(CMIOB_TR64Router tr64Router in tr64Routers)
        {
          if (String.Compare(tr64Router.Serialnumber, serialNumber) == 0)
          {
            retVal = tr64Router;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Returns the first signaled, detected router of the requested router type, or null.
    /// </summary>
    public CMIOB_TR64Router GetActiveTR64Router4RouterTyp(InfoRouterType tr064_RtrType)
    {
      CMIOB_TR64Router retVal = null;
      CMIOB_TR64Router[] tr64Routers = GetTR64RouterObjects();
      if (null != tr64Routers)
      {
        foreach(CMIOB_TR64Router tr64Router in tr64Routers)
        {
          if (tr64Router.RouterType == tr064_RtrType && 
              tr64Router._Visibility == Visibility.Detected &&
              tr64Router.isSignaled)
          {
            retVal = tr64Router;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Matches adapters by DeviceID string. With foundOnly (the default), stopped adapters are
    /// skipped, but NotFound and unspecified states still pass.
    /// </summary>
    public CMIOB_Adapter GetAdapter4ID(string DeviceID, bool foundOnly = true)
    {
      CMIOB_Adapter retVal = null;
      if (String.IsNullOrEmpty(DeviceID)) return null;
      CMIOB_Adapter[] adapters = GetAdapterList();
      if (adapters != null)
      {
        foreach (CMIOB_Adapter adapter in adapters)
        {
          if (!foundOnly ||
              (foundOnly && AdapterStateValues.AdapterStopped != adapter.AdapterState))
          {
            if (String.Compare(adapter.DeviceID, DeviceID) == 0)
            {
              retVal = adapter;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Parses the string into a Guid before delegating. A malformed string throws FormatException
    /// out of this method, while an empty or null string returns null.
    /// </summary>
    public CMIOB_Adapter GetAdapter(string DeviceGuidString, bool foundOnly)
    {
      CMIOB_Adapter retVal = null;
      if (!String.IsNullOrEmpty(DeviceGuidString))
      {
        Guid deviceGuid = new Guid(DeviceGuidString);
        retVal = GetAdapter(deviceGuid, foundOnly);
      }
      return retVal;
    }
    /// <summary>
    /// Matches on the adapter's WMI GUID, skipping stopped adapters when foundOnly is set.
    /// </summary>
    public CMIOB_Adapter GetAdapter(Guid DeviceGuid, bool foundOnly)
    {
      CMIOB_Adapter retVal = null;
      CMIOB_Adapter[] adapters = GetAdapterList();
      if (adapters != null)
      {
        foreach (CMIOB_Adapter adapter in adapters)
        {
          if (!foundOnly ||
              (foundOnly && AdapterStateValues.AdapterStopped != adapter.AdapterState))
          {
            if (DeviceGuid == adapter.wmiGUID)
            {
              retVal = adapter;
              break;
            }
          }
        }
      }
      return retVal;
    }
    #region incl. NMUpdateMCEKHelper.cs
    /// <summary>
    /// Lists signaled Router-type connections whose router is flagged visible. Returns null when
    /// the connection list cannot be fetched.
    /// </summary>
    public List<CMIOB_Connection> GetConnectedRouterConnections()
    {
      CMIOB_Connection[] connections = GetConnectionObjects();
      if (connections == null) return null;
      List<CMIOB_Connection> retVal = new List<CMIOB_Connection>();
      foreach(CMIOB_Connection conn in connections)
      {
        if (ConnectionType.Router == conn.eConnectionType)
        {
          if (conn.isSignaled)
          {
            if (conn.RtrVisibile)
            {
              retVal.Add(conn);
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Lists signaled WLAN connections in the IsConnectedToWlan state. Compare
    /// GetCurrentlyConnectedWLAN, which skips the signaled check and returns an empty list instead
    /// of null.
    /// </summary>
    public List<CMIOB_Connection> GetConnectedWLANConnections()
    {
      CMIOB_Connection[] connections = GetConnectionObjects();
      if (connections == null) return null;
      List<CMIOB_Connection> retVal = new List<CMIOB_Connection>();
      foreach(CMIOB_Connection conn in connections)
      {
        if (ConnectionType.WLAN == conn.eConnectionType)
        {
          if (conn.isSignaled)
          {
            if (WlanConnectionState.IsConnectedToWlan == conn.WLANConnectedState)
            {
              retVal.Add(conn);
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Returns the connected WLAN connections whose device ID equals the given router connection's
    /// WLANorRtrDeviceID. Null input or a non-Router connection returns null.
    /// </summary>
    public List<CMIOB_Connection> GetConnectedWLANConnections4RouterConnection(CMIOB_Connection routerConnection)
    {
      if (null == routerConnection || ConnectionType.Router != routerConnection.eConnectionType) return null;
      CMIOB_Connection[] connections = GetConnectionObjects();
      if (connections == null) return null;
      List<CMIOB_Connection> retVal = new List<CMIOB_Connection>();
      foreach(CMIOB_Connection conn in connections)
      {
        if (ConnectionType.WLAN == conn.eConnectionType)
        {
          if (conn.isSignaled)
          {
            if (WlanConnectionState.IsConnectedToWlan == conn.WLANConnectedState)
            {
              if (conn.WLANorRtrDeviceID != null && String.Equals(conn.WLANorRtrDeviceID, routerConnection.WLANorRtrDeviceID))
              {
                retVal.Add(conn);
              }
            }
          }
        }
      }
      return retVal;
    }



    /// <summary>
    /// Three results: true or false comes from the signaled online-state entry; null means the list
    /// is unavailable, the entry is missing, or the entry is not signaled.
    /// </summary>
    public bool? IsHttpInetAvailable()
    {
      CMIOB_Connection[] connections = GetConnectionObjects();
      if (connections == null) return null;

      foreach(CMIOB_Connection conn in connections)
      {
        // The online-state entry is identified by the literal "OnlineState" stored in the serial
        // number key of an Http-type connection.
        if (ConnectionType.Http == conn.eConnectionType &&
            "OnlineState" == conn.RtrSerialnumber_Key)
        {
          if (conn.isSignaled)
          {
            return conn.bHttpINetAvailable;
          }
          else //service unavailable?
          {
            break; //it's ever only one connection entry ... break it and return null
          }
        }
      }

      return null;
    }
    #endregion incl. NMUpdateMCEKHelper.cs









    /// <summary>
    /// True for the first signaled WLAN adapter whose state is known and not stopped. Stopped,
    /// NotFound and AdapterUnspecified states are all excluded.
    /// </summary>
    public bool WlanAdapterExists()
    {
      bool retVal = false;
      CMIOB_Adapter[] adapters = GetAdapterList();
      if (adapters != null)
      {
        foreach(CMIOB_Adapter adapter in adapters)
        {
          if (adapter != null &&
            AdapterStateValues.AdapterStopped != adapter._AdapterState &&
            AdapterStateValues.NotFound != adapter._AdapterState &&
            adapter._AdapterState != AdapterStateValues.AdapterUnspecified &&
            adapter.isSignaled &&
            adapter.IsWlan())
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }



    /// <summary>
    /// Each Force… method sends one ServiceCmd through _client.Info.Command with this client's _id.
    /// It does nothing without a client and logs failures instead of throwing.
    /// </summary>
    public void ForceRasRefreshCommand(string ProfileName)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ForceRasRefresh, ProfileName, string.Empty);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceRasRefreshCommand Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// Sends the adapter GUID and profile name as the two string parameters of the refresh command.
    /// </summary>
    public void ForceWLanRefreshCommand(string WLanAdapterGuid, string ProfileName)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ForceWLanRefresh, WLanAdapterGuid, ProfileName);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceWLanRefreshCommand Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// No parameters are needed, so both slots carry empty strings.
    /// </summary>
    public void ForceComputerExtendedShareListRefreshCommand()
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ComputerExtendedShareListRefesh, string.Empty, string.Empty);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceComputerExtendedShareListRefreshCommand Exception: " + ex.Message);
      }
    }
    public void ForceComputerExtendedDrivesListRefreshCommand()
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ComputerExtendedDrivesListRefesh, string.Empty, string.Empty);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceComputerExtendedDrivesListRefreshCommand Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// The action mode travels as its enum name, produced by ToString.
    /// </summary>
    public void ForceAdapterActionMode(string DeviceID, AdapterActionModeParams ActionMode)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.AdapterActionMode, DeviceID, ActionMode.ToString());
      }
      catch (Exception ex)
      {
        DebugOutException("ForceAdapterActionMode Exception: " + ex.Message);
      }
    }



    /// <summary>
    /// Unlike the other commands, the second parameter here is null, not an empty string.
    /// </summary>
    public void ForceRtrExtData(string AdaypterDeviceID)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.RouterExtOnTheFlyScan, AdaypterDeviceID, null);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceRtrExtData Exception: " + ex.Message);
      }
    }



    public void ForceRtrDeviceInfoData(string AdapterDeviceID)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.RouterDeviceInfoOnTheFlyScan, AdapterDeviceID, null);
      }
      catch (Exception ex)
      {
        DebugOutException("ForceRtrDeviceInfoData Exception: " + ex.Message);
      }
    }



    /// <summary>
    /// Sends the scanning mode and the trigger flag as strings, with any failure logged.
    /// </summary>
    public void ForceScanningMode(ServiceScanModeParams scanMode, bool TriggerScanNow)
    {
      try
      {
        // Parameters travel as strings, so the service receives "mode,count" and "True" or
        // "False".
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ScanningMode, Convert.ToString(scanMode), Convert.ToString(TriggerScanNow));
      }
      catch (Exception ex)
      {
        DebugOutException("ForceScanningMode Exception: " + ex.Message);
      }
    }

    /// <summary>
    /// Requests device info for every signaled, detected router, using the adapter each was last
    /// seen on. Returns true if at least one request was issued, even if a send failed inside
    /// ForceRtrDeviceInfoData.
    /// </summary>
    public bool ForceRtrDeviceInfoDataForAllActiveRouter()
    {
      bool retVal = false;
      CMIOB_TR64Router[] tr64Routers = GetTR64RouterObjects();
      if (null != tr64Routers && tr64Routers.Length > 0)
      {
        foreach(CMIOB_TR64Router tr64Router in tr64Routers)
        {
          if (null != tr64Router && tr64Router.isSignaled && Visibility.Detected == tr64Router.Visibility)
          {
            retVal = true;
            ForceRtrDeviceInfoData(tr64Router.DeviceIDAdapterLastSeen_Ref);
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Exceptions here are discarded without logging, unlike the other commands.
    /// </summary>
    public void ForceUPnPRefreshCommand()
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, ServiceCmd.ForceUPnPDevicesScan, string.Empty, string.Empty);
      }
      catch (Exception)
      {
      }
    }
    #region SpeedportRepeater/SpeedportPowerlan FW transfer
    /// <summary>
    /// Passes both MAC addresses and the firmware folder to the service's dedicated upgrade call.
    /// Errors are discarded silently.
    /// </summary>
    public void StartLEASpeedportFWUpgrade(MACAddress plcMac, MACAddress ethernetMac, string FirmwareDirectory)
    {
      try
      {
        if (_client != null)
          _client.Info.StartLEASpeedportFWUpgrade(_id, plcMac, ethernetMac, FirmwareDirectory);
      }
      catch (Exception)
      {
      }
    }
    #endregion SpeedportRepeater/SpeedportPowerlanFW transfer
    /// <summary>
    /// Despite taking the same input as GetStrongestHotSpot, this keeps only non-hotspot entries
    /// that are detected and signaled. It returns the one with the highest Rssi. A null array means
    /// it reads the current list from the client.
    /// </summary>
    public CMIOB_WLanBssid GetStrongestAccesspoint(CMIOB_WLanBssid[] bssids)
    {
      CMIOB_WLanBssid greatestHotSpot = null;
      CMIOB_WLanBssid hotspot = null;
      try
      {
        if (null == bssids)
        {
          // This fetches through _client directly, so a missing client lands in the catch block
          // and the result is null.
          bssids = _client.GetWLanBssidObjects();
        }
        if (bssids != null)
        {
          foreach (CMIOB_WLanBssid hs in bssids)
          {
            if (!hs.IsHotspot && Visibility.Detected == hs.Visibility && hs.isSignaled)
            {
              hotspot = GetStrongerWlan(hotspot, hs);
            }
          }
        }
        greatestHotSpot = hotspot;
      }
      catch (Exception ex)
      {
        DebugOutException("GetStrongesHotSpot Exception: " + ex.Message);
      }
      return greatestHotSpot;
    }
    /// <summary>
    /// Returns every WLAN connection in the IsConnectedToWlan state, without a signaled check. The
    /// list is empty, never null, unless creating it fails.
    /// </summary>
    public List<CMIOB_Connection> GetCurrentlyConnectedWLAN()
    {
      List<CMIOB_Connection> conns = null;
      try
      {
        conns = new List<CMIOB_Connection>();
        CMIOB_Connection[] ObjectList = GetConnectionObjects();

        if (ObjectList != null)
        {
          foreach(CMIOB_Connection conn in ObjectList)
          {
            if (ConnectionType.WLAN == conn.eConnectionType && WlanConnectionState.IsConnectedToWlan == conn.WLANConnectedState)
            {
              conns.Add(conn);
            }
          }
        }
      }
      catch (Exception ex)
      {
        DebugOutException("GeCurrentlyConnected Exception: " + ex.Message);
      }
      return conns;
    }
    /// <summary>
    /// Picks the strongest detected, signaled hotspot, preferring the Whispr-authenticated group
    /// over all others. For example, a Whispr hotspot at -80 is returned ahead of a manual one at
    /// -50. A manual hotspot is returned only when no Whispr hotspot exists.
    /// </summary>
    public CMIOB_WLanBssid GetStrongestHotSpot(CMIOB_WLanBssid[] bssids = null)
    {
      CMIOB_WLanBssid greatestHotSpot = null;
      CMIOB_WLanBssid hotspot = null;
      CMIOB_WLanBssid hotspotManual = null;
      try
      {
        if (bssids == null)
          bssids = _client.GetWLanBssidObjects();
        if (null != bssids)
        {
          foreach (CMIOB_WLanBssid hs in bssids)
          {
            if (hs.IsHotspot && Visibility.Detected == hs.Visibility && hs.isSignaled)
            {
              if (Welvetro.MSystemHlp.WLAN.WlanHotspotAuthentication.Whispr == hs.HotspotAuth)
              {
                hotspot = GetStrongerWlan(hotspot, hs);
              }
              else //manual users spots
              {
                hotspotManual = GetStrongerWlan(hotspotManual, hs);
              }
            }
          }
        }

        if (null != hotspot)
        {
          greatestHotSpot = hotspot;
        }
        else
        {
          greatestHotSpot = hotspotManual;
        }
      }
      catch (Exception ex)
      {
        DebugOutException("GetStrongesHotSpot Exception: " + ex.Message);
      }
      return greatestHotSpot;
    }
    /// <summary>
    /// Null-tolerant maximum by Rssi. On a tie the existing obj1 is kept, so the earlier entry in
    /// the list wins. For example, -60 beats -70, because -60 &gt; -70.
    /// </summary>
    private CMIOB_WLanBssid GetStrongerWlan(CMIOB_WLanBssid obj1, CMIOB_WLanBssid obj2)
    {
      if (null == obj1) return obj2;
      else if (null == obj2) return obj1;
      else
      {
        if (obj2.Rssi > obj1.Rssi)
        {
          return obj2;
        }
        else
        {
          return obj1;
        }
      }
    }

    /// <summary>
    /// Walks the connected WLAN connections and stops at the first one that has both a matching
    /// router and a BSSID entry. All three outputs are then set together; otherwise all stay null.
    /// </summary>
    public void GetFirstBestWLANConnectionToTR64Router(out CMIOB_WLanBssid connectedWlanBssidToRouter, out CMIOB_Connection wlanConnectionToRouter, out CMIOB_TR64Router tr64Router)
    {
      connectedWlanBssidToRouter = null;
      wlanConnectionToRouter = null;
      tr64Router = null;
      List<CMIOB_Connection> conns = GetConnectedWLANConnections();
      if (null == conns || conns.Count <= 0) return;
      foreach(CMIOB_Connection conn in conns)
      {
        CMIOB_TR64Router router = GetFirstBestTR64Router4Connection(conn);
        if (null != router)
        {
          // The BSSID is looked up by the connection's BSSID key and device ID, so the right
          // adapter's view of the access point is chosen.
          connectedWlanBssidToRouter = GetWLanBssid4BssidAndDeviceGuid(conn.WLANBSSID_Key, conn.WLANorRtrDeviceID);
          if (null != connectedWlanBssidToRouter)
          {
            wlanConnectionToRouter = conn;
            tr64Router = router;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Looks for a signaled, detected router with an adapter reference that has been initially
    /// processed, is visible, and was last seen on the connection's device. The break exits only
    /// the adapter loop, so the scan continues over later routers.
    /// </summary>
    public CMIOB_TR64Router GetFirstBestTR64Router4Connection(CMIOB_Connection connection)
    {
      CMIOB_TR64Router retVal = null;
      if (null == connection) return null;

      CMIOB_TR64Router[] routers = GetTR64RouterObjects();

      if (null == routers || routers.Length <= 0) return null;

      foreach(CMIOB_TR64Router router in routers)
      {
        if (Visibility.Detected == router.Visibility && router.isSignaled &&
            null != router.Adapter_RefList && null != router.Adapter_RefList.adapters && router.Adapter_RefList.adapters.Length > 0)
        {
          foreach(Adapter_Ref adapterRef in router.Adapter_RefList.adapters)
          {
            if (Visibility.Detected == adapterRef.IPMacVisibilityOnAdapter &&
                adapterRef.WasInitialDetectProcessed &&
                adapterRef.DeviceIDAdapterLastSeen_Ref.Equals(connection.WLANorRtrDeviceID))
            {
              retVal = router;
              break;
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Lists the signaled, detected profiles whose Availability flag is set. Returns null when the
    /// profile list is unavailable.
    /// </summary>
    public List<CMIOB_WLanProfile> GetWLanProfiles4Dial()
    {
      List<CMIOB_WLanProfile> retVal = null;
      CMIOB_WLanProfile[] wlanProfiles = GetWLanProfileObjects();

      if (null != wlanProfiles)
      {
        retVal = new List<CMIOB_WLanProfile>();
        foreach(CMIOB_WLanProfile wlanProfile in wlanProfiles)
        {
          if (wlanProfile.isSignaled && (Visibility.Detected == wlanProfile.Visibility) && wlanProfile.Availability)
          {
            retVal.Add(wlanProfile);
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Lists every signaled, detected RAS entry. Returns null, not an empty list, when the entries
    /// cannot be fetched.
    /// </summary>
    public List<CMIOB_RASEntry> GetRASEntries4Dial()
    {
      List<CMIOB_RASEntry> retVal = null;
      CMIOB_RASEntry[] rasEntries = GetRASEntryObjects();

      if (null != rasEntries)
      {
        retVal = new List<CMIOB_RASEntry>();
        foreach(CMIOB_RASEntry rasEntry in rasEntries)
        {
          if (rasEntry.isSignaled && (Visibility.Detected == rasEntry.Visibility))
          {
            retVal.Add(rasEntry);
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Same filter as GetRASEntries4Dial, limited to entries of the requested dwType.
    /// </summary>
    public List<CMIOB_RASEntry> GetRASEntriesOfType4Dial(RasEntryTypes type)
    {
      List<CMIOB_RASEntry> retVal = null;
      CMIOB_RASEntry[] rasEntries = GetRASEntryObjects();

      if (null != rasEntries)
      {
        retVal = new List<CMIOB_RASEntry>();
        foreach(CMIOB_RASEntry rasEntry in rasEntries)
        {
          if (rasEntry.isSignaled && (Visibility.Detected == rasEntry.Visibility) && (rasEntry.dwType == type))
          {
            retVal.Add(rasEntry);
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Requires a signaled, detected node whose IP matches (String.Compare) and whose adapter
    /// reference list contains the device ID. The fetch goes directly through _client inside the
    /// try block.
    /// </summary>
    public CMIOB_IPMac GetSignaledVisibleIPMac4DeviceIDAndIP(string deviceID, string IP)
    {
      CMIOB_IPMac retVal = null;
      if (null == deviceID || null == IP) return null;
      CMIOB_IPMac[] ipMacList = null;
      try
      {
        ipMacList = _client.GetIPMacObjects();
        if (null != ipMacList && ipMacList.Length > 0)
        {
          foreach(CMIOB_IPMac ipMac in ipMacList)
          {
            if (ipMac.isSignaled && Visibility.Detected == ipMac.Visibility &&
                (String.Compare(ipMac.IPAddress, IP) == 0 && null != ipMac.Adapter_RefList.Find(deviceID)))
            {
              retVal = ipMac;
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        DebugOutException("GetIPMacObjects Exception: " + ex.Message);
      }
      return retVal;
    }

    /// <summary>
    /// Looser than GetSignaledVisibleIPMac4DeviceIDAndIP: the node only has to be detected, not
    /// signaled. Empty arguments return null.
    /// </summary>
    public CMIOB_IPMac GetIPMac4IPAndDeviceID(string ip, string devID)
    {
      if (String.IsNullOrEmpty(ip)) return null;
      if (String.IsNullOrEmpty(devID)) return null;
      CMIOB_IPMac retVal = null;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (null != ipmacs)
      {
        foreach(CMIOB_IPMac ipmac in ipmacs)
        {
          if (null != ipmac.Adapter_RefList.Find(devID) &&
              String.Equals(ipmac.IPAddress, ip) &&
              Visibility.Detected == ipmac.Visibility)
          {
            retVal = ipmac;
            break;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// True when a detected, signaled IP/MAC node carries the given object ID.
    /// </summary>
    public bool GetIsIPMacAvailable(Guid cmiob_BaseObID)
    {
      bool retVal = false;
      CMIOB_IPMac[] ipmacs = GetIPMacObjects();
      if (null != ipmacs)
      {
        foreach(CMIOB_IPMac ipmac in ipmacs)
        {
          if (Guid.Equals(cmiob_BaseObID, ipmac.ID) &&
              Visibility.Detected == ipmac.Visibility &&
              ipmac.isSignaled)
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Finds the default gateway IP for the active LAN or WLAN connection. It then resolves the
    /// connection, the IP/MAC node at that address, the adapter, and whether the node counts as the
    /// router type checked by IPMacHelper.IsFritzBox. Returns false with all outputs cleared when
    /// no gateway IP is found.
    /// </summary>
    public bool GetActiveDefaultGatewayInfo(out string unkownDefaultGWIP, out CMIOB_Adapter unknownDefaultGWAdapter, out CMIOB_Connection unknownDefaultGWConn, out CMIOB_IPMac unkownDefaultGWIPMac, out bool unkownDefaultGWIsFritzBox)
    {
      bool retVal = false;
      unkownDefaultGWIP = null;
      unknownDefaultGWAdapter = null;
      unknownDefaultGWConn = null;
      unkownDefaultGWIPMac = null;
      unkownDefaultGWIsFritzBox = false;

      CMIOB_Connection[] conns = GetConnectionObjects();
      if (null == conns) return retVal;

      List<CMIOB_Connection> validConnections = new List<CMIOB_Connection>();

      foreach(CMIOB_Connection conn in conns)
      {
        //LAN-Connection?
        if (conn.isSignaled && ConnectionType.Local == conn.eConnectionType &&
            AdapterStateValues.LanAutoConfigured == conn.LanAdapterState)
        {
          validConnections.Add(conn);
        }

        //WLAN-Connection?
        if (conn.isSignaled && ConnectionType.WLAN == conn.eConnectionType &&
            WlanConnectionState.IsConnectedToWlan == conn.WLANConnectedState)
        {
          validConnections.Add(conn);
        }
      }

      //determine the possible default gateway from adapter, regarded connection

      //first select connections with best route
      foreach(CMIOB_Connection conn in validConnections)
      {
        // Best-route connections are tried first, so with two connected adapters the routed one's
        // gateway wins. A connection without an adapter gateway is skipped and the search
        // continues.
        if (conn.IsBestRoute)
        {
          unkownDefaultGWIP = GetDefaultGWForConnection(conn);
          if (!String.IsNullOrEmpty(unkownDefaultGWIP))
          {
            unknownDefaultGWConn = conn;
            break;
          }
        }
      }
      //this was unsuccessfull, try all connections
      if (String.IsNullOrEmpty(unkownDefaultGWIP))
      {
        foreach(CMIOB_Connection conn in validConnections)
        {
          unkownDefaultGWIP = GetDefaultGWForConnection(conn);
          if (!String.IsNullOrEmpty(unkownDefaultGWIP))
          {
            unknownDefaultGWConn = conn;
            break;
          }
        }
      }

      // The connection is always set whenever a gateway IP was found, so the inner check only
      // guards against a future change in that order.
      if (!String.IsNullOrEmpty(unkownDefaultGWIP))
      {
        retVal = true;

        if (null != unknownDefaultGWConn)
        {
          string deviceID = unknownDefaultGWConn.WLANorRtrDeviceID;
          // The node lookup needs both the gateway IP and the connection's device ID, because the
          // same IP can appear behind different adapters.
          unkownDefaultGWIPMac = GetIPMac4IPAndDeviceID(unkownDefaultGWIP, deviceID);

          if (null != unkownDefaultGWIPMac && MCommon.Helper.IPMacHelper.IsFritzBox(unkownDefaultGWIPMac))
          {
            unkownDefaultGWIsFritzBox = true;
          }

          unknownDefaultGWAdapter = GetAdapter4ID(unknownDefaultGWConn.WLANorRtrDeviceID, true);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Returns the first IPv4 default gateway of the connection's adapter. The adapter must not be
    /// stopped, and null is returned when it has no gateway.
    /// </summary>
    public string GetDefaultGWForConnection(CMIOB_Connection conn)
    {
      string retVal = null;
      if (null == conn) return retVal;
      CMIOB_Adapter adapter = GetAdapter4ID(conn.WLANorRtrDeviceID, true);
      if (null != adapter && null != adapter.DefaultIPGatewayIPv4 && adapter.DefaultIPGatewayIPv4.Length > 0)
      {
        retVal = adapter.DefaultIPGatewayIPv4[0];
      }
      return retVal;
    }

    /// <summary>
    /// GPRS connections are examined first, whatever their state, for a proxy-route or best-route
    /// flag. If none of them carries either flag, every connection is searched the same way.
    /// </summary>
    public CMIOB_Connection GetDefaultInetConnection()
    {
      CMIOB_Connection retVal = null;
      CMIOB_Connection[] conns = GetConnectionObjects();
      if (conns == null) return retVal;

      List<CMIOB_Connection> intConnections = new List<CMIOB_Connection>();
      foreach(CMIOB_Connection conn in conns)
      {
        if (conn.eConnectionType == ConnectionType.GPRS)
        {
          intConnections.Add(conn);
        }
      }
      if (intConnections.Count > 0)
      {
        retVal = GetBestProxyRouteOrBestRouteConnection(intConnections.ToArray());
      }
      if (retVal == null)
      {
        retVal = GetBestProxyRouteOrBestRouteConnection(conns);
      }
      return retVal;
    }
    /// <summary>
    /// A connection flagged as best proxy route beats one flagged only as best route. Within each
    /// pass the first flagged entry in array order wins.
    /// </summary>
    private CMIOB_Connection GetBestProxyRouteOrBestRouteConnection(CMIOB_Connection[] conns)
    {
      CMIOB_Connection retVal = null;
      if (conns == null || conns.Length == 0) return retVal;
      foreach(CMIOB_Connection conn in conns)
      {
        if (conn.IsBestProxyRoute)
        {
          retVal = conn;
          break;
        }
      }
      if (null == retVal)
      {
        foreach(CMIOB_Connection conn in conns)
        {
          if (conn.IsBestRoute)
          {
            retVal = conn;
            break;
          }
        }
      }
      return retVal;
    }
    #region incl. NMUpdateMCEKHelper.cs
    /// <summary>
    /// Runs only when the HTTP online check reports true. It picks the signaled best-route
    /// connection and lets a best-proxy-route connection override it. If that connection is
    /// established and of type WLAN or Local, it returns the matching URL connection found by
    /// FindAssociatedMobileConnection; otherwise it returns null.
    /// </summary>
    public CMIOB_Connection GetalvoZoDefaultConnection()
    {
      CMIOB_Connection retVal = null;

      if (IsHttpInetAvailable() == true)
      {
        CMIOB_Connection inetConnWithBestRoute = null;
        CMIOB_Connection inetConnWithBestProxyRoute = null;
        CMIOB_Connection[] conns = GetConnectionObjects();

        if (conns != null)
        {
          for (int i = 0; i < conns.Length; i++)
          {
            CMIOB_Connection conn = conns[i];

            if (conn.isSignaled && conn.IsBestRoute)
            {
              inetConnWithBestRoute = conn;
            }
            if (conn.isSignaled && conn.IsBestProxyRoute)
            {
              inetConnWithBestProxyRoute = conn;
            }
            // The loop stops once both roles are filled. Until then, a later matching connection
            // replaces an earlier one in the same role.
            if (null != inetConnWithBestRoute && null != inetConnWithBestProxyRoute)
            {
              break;
            }
          }
        }
        if (null != inetConnWithBestProxyRoute)
        {
          inetConnWithBestRoute = inetConnWithBestProxyRoute;
        }

        if (null != inetConnWithBestRoute && true == IsConnectionEstablished(inetConnWithBestRoute))
        {
          // Only WLAN and Local lead to a lookup. GPRS, Router, Http and UrlConnection leave the
          // result null.
          switch (inetConnWithBestRoute.eConnectionType)
          {
            case ConnectionType.WLAN:
            case ConnectionType.Local:
              retVal = FindAssociatedMobileConnection(inetConnWithBestRoute);
              break;
            case ConnectionType.GPRS:
              break;
            case ConnectionType.Router://to the routers ourself
              break;
            case ConnectionType.Http://to the externel inpix
              break;
            case ConnectionType.UrlConnection:
              break;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Links a WLAN or LAN connection to an established, visible URL connection flagged IsApollo.
    /// That connection must sit on the same adapter GUID, and its SimpleRtrLocalIp must equal the
    /// adapter's first IPv4 gateway. Returns null when the connection has an empty GUID or its
    /// adapter has no gateway.
    /// </summary>
    private CMIOB_Connection FindAssociatedMobileConnection(CMIOB_Connection conn)
    {
      CMIOB_Connection retVal = null;

      if (Guid.Empty != conn.AdapterGUID)
      {
        CMIOB_Adapter adapter = GetAdapter(conn.AdapterGUID, true);
        if (null != adapter)
        {
          string defaultGW = null;
          if (adapter.DefaultIPGatewayIPv4 != null && adapter.DefaultIPGatewayIPv4.Length > 0)
            defaultGW = adapter.DefaultIPGatewayIPv4[0];
          if (!String.IsNullOrEmpty(defaultGW))
          {
            CMIOB_Connection[] conns = GetConnectionObjects();
            if (conns != null)
            {
              for (int i = 0; i < conns.Length; i++)
              {
                CMIOB_Connection c = conns[i];
                if (null != c && ConnectionType.UrlConnection == c.eConnectionType &&
                    c.RtrVisibile && IsConnectionEstablished(c))
                {
                  if (c.IsApollo)
                  {
                    if (c.AdapterGUID.Equals(adapter.wmiGUID) &&
                      !String.IsNullOrEmpty(c.SimpleRtrLocalIp) &&
                      c.SimpleRtrLocalIp.Equals(adapter.DefaultIPGatewayIPv4[0]))
                    {
                      retVal = c;
                      break;
                    }
                  }
                }
              }
            }
          }
        }
      }
      return retVal;
    }


    /// <summary>
    /// Defines what "established" means per connection type. Every type needs isSignaled, and GPRS,
    /// Router, WLAN and Http each add their own link flag. Any other type returns false.
    /// </summary>
    private static bool IsConnectionEstablished(CMIOB_Connection con)
    {
      bool ret = false;
      switch (con.eConnectionType)
      {
        case ConnectionType.GPRS:
          ret = con.isSignaled && con.RASConnected;
          break;
        case ConnectionType.UrlConnection:
          ret = con.isSignaled;
          break;
        case ConnectionType.Router:
          ret = con.isSignaled && con.RtrIsWANConnected;
          break;
        case ConnectionType.WLAN:
          ret = con.isSignaled && (WlanConnectionState.IsConnectedToWlan == con.WLANConnectedState);
          break;
        case ConnectionType.Local:
          ret = con.isSignaled;
          break;
        case ConnectionType.Http:
          ret = con.isSignaled && con.bHttpINetAvailable;
          break;
      }
      return ret;
    }
    #endregion incl. NMUpdateMCEKHelper.cs

    /// <summary>
    /// Returns the seconds still to wait until the scan has run requiredUpTimeSecs, or 0 once it
    /// has, or null when no scan is active. For example, with 60 required and 45.7 s elapsed, (int)
    /// truncates to 45 and the result is 15. At exactly 60.0 s the &gt; test fails, and 60 − 60
    /// also gives 0.
    /// </summary>
    public Nullable<int> CalcReqScanUpTimeWaitSecs(int requiredUpTimeSecs)
    {
      Nullable<int> retval = null;

      Nullable<DateTime> scanSinceOrNull = ScanningSince();
      if (scanSinceOrNull != null)
      {
        DateTime scanSince = scanSinceOrNull.Value;
        DateTime now = DateTime.Now;
        long nowTicks = now.Ticks;
        long scanSinceTicks = scanSince.Ticks;

        // Once a replacement start time exists it always takes precedence over the service's
        // reported start, so the countdown continues from the moment the inconsistency was seen.
        if (_fakeScanSinceTicks != null && (nowTicks > _fakeScanSinceTicks) && _fakeScanSinceTicks != null)
        {
          TimeSpan tsDuration = new TimeSpan(nowTicks - _fakeScanSinceTicks.Value);
          if (tsDuration.TotalSeconds > requiredUpTimeSecs)
          {
            retval = 0;
            return retval;
          }
          else
          {
            retval = requiredUpTimeSecs - (int)tsDuration.TotalSeconds;
            return retval;
          }
        }

        if (nowTicks > scanSinceTicks)
        {
          TimeSpan nowMinusScanSince = new TimeSpan(nowTicks - scanSinceTicks);

          if (nowMinusScanSince.TotalSeconds > requiredUpTimeSecs)
          {
            retval = 0;
          }
          else
          {
            retval = requiredUpTimeSecs - (int)nowMinusScanSince.TotalSeconds;
          }
        }
        else //here's somthing corrupt, restart counting from now
        {
          // The service reported a start in the future, so the count restarts from now and the
          // caller waits the full requiredUpTimeSecs. Later calls measure from this stored moment.
          _fakeScanSinceTicks = DateTime.Now.Ticks;
          retval = requiredUpTimeSecs;
        }
      }

      return retval;
    }

    /// <summary>
    /// True when the active scan has been running longer than the given seconds, and false if not
    /// yet. Null when no scan is active or the reported start is not in the past. Unlike
    /// CalcReqScanUpTimeWaitSecs, this ignores the replacement start time.
    /// </summary>
    public Nullable<bool> CheckScanningUpTimeMinSecs(int requiredUpTimeDurationSecs)
    {
      Nullable<bool> retval = null;
      Nullable<DateTime> scanSinceOrNull = ScanningSince();
      if (scanSinceOrNull != null)
      {
        DateTime scanSince = scanSinceOrNull.Value;
        DateTime now = DateTime.Now;
        long nowTicks = now.Ticks;
        long scanSinceTicks = scanSince.Ticks;
        if (nowTicks > scanSinceTicks)
        {
          TimeSpan nowMinusScanSince = new TimeSpan(nowTicks - scanSinceTicks);

          if (nowMinusScanSince.TotalSeconds > requiredUpTimeDurationSecs)
          {
            retval = true;
          }
          else
          {
            retval = false;
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Reports the service's ScanActive flag. Null means there is no client or the state query
    /// failed, which callers must treat differently from false.
    /// </summary>
    public Nullable<bool> IsScanActive()
    {
      Nullable<bool> retval = null;

      if (_client == null) return retval;

      ServiceState ss;
      try
      {
        ss = _client.Info.GetServiceState(_id);
      }
      catch (Exception ex)
      {
        DebugOutException("IsScanActive Exception: " + ex.Message);
        ss = null;
      }
      if (ss == null) return retval;

      return new Nullable<bool>(ss.ScanActive);
    }

    /// <summary>
    /// Returns the service's scan start time only while a scan is active, and null in every other
    /// case, including a failed query.
    /// </summary>
    public Nullable<DateTime> ScanningSince()
    {
      Nullable<DateTime> retval = null;

      if (_client == null) return retval;

      ServiceState ss;
      try
      {
        ss = _client.Info.GetServiceState(_id);
      }
      catch (Exception ex)
      {
        DebugOutException("ScanningSince Exception: " + ex.Message);
        ss = null;
      }
      if (ss == null || !ss.ScanActive) return retval;

      return new Nullable<DateTime>(ss.ScanningSince);
    }

    /// <summary>
    /// Returns the raw service state, or null when there is no client or the call threw.
    /// </summary>
    public ServiceState GetServiceState()
    {
      if (_client == null) return null;

      ServiceState retval;
      try
      {
        retval = _client.Info.GetServiceState(_id);
      }
      catch (Exception ex)
      {
        DebugOutException("ScanningSince Exception: " + ex.Message);
        retval = null;
      }
      return retval;
    }

    /// <summary>
    /// The callback lists are cleared before the new client is created, and the callback gets a
    /// back-reference to the client. Register must follow, because no GUID has been assigned yet.
    /// </summary>
    public void Connect(MInfraISClientInfoCBImpl cbImpl)
    {
      CBImpl = cbImpl;

      CBImpl.ClearAllLists();

      _client = new MInfraISClientInfo(cbImpl, this);
      cbImpl.ClientInfoClient = _client;
      IClientInfo ps = _client.Info;
    }
    /// <summary>
    /// Clears the client's Info interface before disposing the client. Any exception is logged and
    /// not rethrown.
    /// </summary>
    public void Disconnect()
    {
      try
      {
        if (_client != null) 
        { 
          _client.Info = null;
          _client.Dispose();
        }
      }
      catch (Exception ex)
      {
        DebugOutException("Disconnect Exception: " + ex.Message);
      }
    }

    /// <summary>
    /// An empty GUID is rejected before _id changes. Otherwise the GUID is stored and registration
    /// uses interface version IF_101 with the current Windows user name. The callback lists are
    /// filled only for the FirstUser and OtherUserPresent results. Without a client, the result
    /// stays InternalException.
    /// </summary>
    public ClientRegisterReturn Register(Guid id)
    {
      ClientRegisterReturn retVal = ClientRegisterReturn.ClientRegisterReturn_InternalException;
      if (id.Equals(Guid.Empty)) return ClientRegisterReturn.ClientRegisterReturn_InavlidParameter;
      _id = id;
      try
      {
        if (_client != null)
        {
          _client.ClientGuid = _id;
          retVal = _client.Info.Register(_id, ClientType.UI, IFVersion.IF_101.ToString(), Environment.UserName);
          if (retVal == ClientRegisterReturn.ClientRegisterReturn_FirstUser ||
            retVal == ClientRegisterReturn.ClientRegisterReturn_OtherUserPresent)
          {
            CBImpl.FillLists(_client.Info);
          }
        }
      }
      catch (Exception ex)
      {
        DebugOutException("Register Exception: " + ex.Message);
      }
      return retVal;
    }
    /// <summary>
    /// Same flow as Register, but with interface version IF_100. On success it sets _isOldService,
    /// which later disables SelectMask.
    /// </summary>
    public ClientRegisterReturn RegisterOld(Guid id)
    {
      ClientRegisterReturn retVal = ClientRegisterReturn.ClientRegisterReturn_InternalException;
      if (id.Equals(Guid.Empty)) return ClientRegisterReturn.ClientRegisterReturn_InavlidParameter;

      _id = id;
      try
      {
        if (_client != null)
        {
          _client.ClientGuid = _id;
          retVal = _client.Info.Register(_id, ClientType.UI, IFVersion.IF_100.ToString(), Environment.UserName);
          if (retVal == ClientRegisterReturn.ClientRegisterReturn_FirstUser ||
            retVal == ClientRegisterReturn.ClientRegisterReturn_OtherUserPresent)
          {
            _isOldService = true;
            CBImpl.FillLists(_client.Info);
          }
        }
      }
      catch (Exception ex)
      {
        DebugOutException("Register Exception: " + ex.Message);
      }
      return retVal;
    }
    /// <summary>
    /// Asks the service which objects to send cyclically and caches the mask in _selectedMask only
    /// when the service answers OK. Only a faulted communication channel is caught here; other
    /// exceptions reach the caller.
    /// </summary>
    public Welvetro.MInfraIS2.CommonReturn SelectMask(CMIOBObjectMask mask)
    {
      Welvetro.MInfraIS2.CommonReturn retval = Welvetro.MInfraIS2.CommonReturn.CommonReturn_InternalError;
      try
      {
        if (_isOldService)
        {
          retval = CommonReturn.CommonReturn_NotSupported;
        }
        else if (_client != null)
        {
          retval = _client.Info.SelectMask(_id, mask);
          if (retval == Welvetro.MInfraIS2.CommonReturn.CommonReturn_OK)
            _selectedMask = mask;
        }
      }
      catch (System.ServiceModel.CommunicationObjectFaultedException ex)
      {
        DebugOutException("SelectMask catch " + ex.Message);
      }
      return retval;
    }
    /// <summary>
    /// Gathers the start parameters and sends them. These are the system proxy settings (defaults
    /// if reading fails), the user's RAS phonebook, the two hotspot SSID lists, the data root path
    /// and the online-check values. Any exception along the way is logged and the scan is not
    /// started.
    /// </summary>
    public void StartScan(int prio, string ClientDataRootPath)
    {
      _ClientDataRootPath = ClientDataRootPath;
      try
      {
        if (_client != null)
        {
          InternetProxySettings ips;
          Welvetro.MSystemHlp.OS.SystemErrorCodes error = IpRoutingHelper.GetProxySettings(out ips);
          if (error != Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_SUCCESS)
          {
            ips = new InternetProxySettings();
          }
          string phonebook = RasHelper.RasGetUserPhonebook();
          Dictionary<string, System.Collections.Generic.List<string>> hsWhisp;
          Welvetro.MSystemHlp.HSDB.HotspotDB.SSIDList.Search(Welvetro.MSystemHlp.HSDB.HotspotDB.HotspotAuthenticationProtocol.Whispr, out hsWhisp);
          Dictionary<string, System.Collections.Generic.List<string>> hsManual;
          Welvetro.MSystemHlp.HSDB.HotspotDB.SSIDList.Search(Welvetro.MSystemHlp.HSDB.HotspotDB.HotspotAuthenticationProtocol.RawUsernamePassword, out hsManual);
          StartScanParams param = new StartScanParams();
          param.RasUserPhonebook = phonebook;
          param.UserName = Environment.UserName;
          param.UserProxySettings = ips;
          param.HotspotSsidsWhispr = hsWhisp;
          param.HotspotSsidsManual = hsManual;
          param.ClientDataRootPath = ClientDataRootPath;
          string onlineCheckURI;
          int onlineCheckInterval;
          // If the stored online-check values cannot be read, the scan still starts, with an empty
          // URI and interval 0.
          Welvetro.MSystemHlp.OS.SystemErrorCodes state = Welvetro.MSystemHlp.NMUpdate.InpixEncryptionHelper.ReadAndDecryptInpixValues(out onlineCheckURI, out onlineCheckInterval);
          if (state == Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_SUCCESS)
          {
            param.OnlineCheckURI = onlineCheckURI;
            param.OnlineCheckInterval = onlineCheckInterval;
          }
          else
          {
            param.OnlineCheckURI = string.Empty;
            param.OnlineCheckInterval = 0;
          }
          _prio = prio;
          _client.Info.SetStarter();//Must be called before StartScan command in order to update starter environment within CIM service.
          _client.Info.StartScan(_id, prio, param);
        }
      }
      catch (Exception ex)
      {
        DebugOutException("StartScan Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// Asks the service to stop scanning for this client's _id. Failures are logged, not thrown.
    /// </summary>
    public void StopScan()
    {
      try
      {
        if (_client != null) _client.Info.StopScan(_id);
      }
      catch (Exception ex)
      {
        DebugOutException("StopScan Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// Ends the registration for _id. The client connection itself stays open until Disconnect.
    /// </summary>
    public void Unregister()
    {
      try
      {
        if (_client != null) _client.Info.UnRegister(_id);
      }
      catch (Exception ex)
      {
        DebugOutException("Unregister Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// Attaches user-supplied information to one object, identified by base ID and object type, for
    /// this client.
    /// </summary>
    public void SetUserInfos(Guid baseObjID, CMIOBObjectType type, UserInfo info)
    {
      if (_client != null)
      {
        try
        {
          _client.Info.SetUserInfos(_id, baseObjID, type, info);
        }
        catch (Exception ex)
        {
          DebugOutException("SetUserInfos Exception: " + ex.Message);
        }
      }
    }
    /// <summary>
    /// Sends updated hotspot SSID lists, the same shape StartScan reads from the hotspot database.
    /// This lets the lists change without restarting the scan.
    /// </summary>
    public void SetHotspotSsids(Dictionary<string, System.Collections.Generic.List<string>> HotspotSsidsWhispr, Dictionary<string, System.Collections.Generic.List<string>> HotspotSsidsManual)
    {
      if (_client != null)
      {
        try
        {
          _client.Info.SetHotspotSsids(_id, HotspotSsidsWhispr, HotspotSsidsManual);
        }
        catch (Exception ex)
        {
          DebugOutException("SetHotspotSsids Exception: " + ex.Message);
        }
      }
    }
    /// <summary>
    /// Replaces the online-check URI and interval that StartScan sent, for this client's
    /// registration.
    /// </summary>
    public void SetOnlineCheckParams(string onlineCheckURI, int onlineCheckInterval)
    {
      if (_client != null)
      {
        try
        {
          _client.Info.SetOnlineCheckParams(_id, onlineCheckURI, onlineCheckInterval);
        }
        catch (Exception ex)
        {
          DebugOutException("SetOnlineCheckParams Exception: " + ex.Message);
        }
      }
    }
    /// <summary>
    /// This is the only service call here that is not tagged with the client GUID; it is keyed by
    /// user name instead.
    /// </summary>
    public void SetMedienCenterInfos(string userName, WebDAVDriveInfo info)
    {
      if (_client != null)
      {
        try
        {
          _client.Info.SetMedienCenterInfos(userName, info);
        }
        catch (Exception ex)
        {
          DebugOutException("SetMedienCenter Exception: " + ex.Message);
        }
      }
    }
    /// <summary>
    /// Generic form of the Force… methods: sends any ServiceCmd with two string parameters under
    /// this client's _id.
    /// </summary>
    private void Command(ServiceCmd cmd, string Param1, string Param2)
    {
      try
      {
        if (_client != null) _client.Info.Command(_id, cmd, Param1, Param2);
      }
      catch (Exception ex)
      {
        DebugOutException("Command Exception: " + ex.Message);
      }
    }
    /// <summary>
    /// Each Get…Objects wrapper below returns the client's current array, or null if the call
    /// throws, including when no client exists yet. Every query above relies on this null result
    /// and checks for it.
    /// </summary>
    public Welvetro.MInfraIS2.Info.CMIOB_Adapter[] GetAdapterList()
    {
      Welvetro.MInfraIS2.Info.CMIOB_Adapter[] array = null;
      try
      {
        array = _client.GetAdapterList();
      }
      catch (Exception ex)
      {
        DebugOutException("GetAdapterList Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_IPMac[] GetIPMacObjects()
    {
      CMIOB_IPMac[] array = null;
      try
      {
        array = _client.GetIPMacObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetIPMacObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_Connection[] GetConnectionObjects()
    {
      CMIOB_Connection[] array = null;
      try
      {
        array = _client.GetConnectionObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetConnectionObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_TR64Router[] GetTR64RouterObjects()
    {
      CMIOB_TR64Router[] array = null;
      try
      {
        array = _client.GetTR64RouterObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetTR64RouterObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_RASEntry[] GetRASEntryObjects()
    {
      CMIOB_RASEntry[] array = null;
      try
      {
        array = _client.GetRASEntryObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetRASEntryObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_WLanBssid[] GetWLanBssidObjects()
    {
      CMIOB_WLanBssid[] array = null;
      try
      {
        array = _client.GetWLanBssidObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetWLanBssidObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_WLanProfile[] GetWLanProfileObjects()
    {
      CMIOB_WLanProfile[] array = null;
      try
      {
        array = _client.GetWLanProfileObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetWLanProfileObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_ComputerExtended[] GetComputerExtendedObjects()
    {
      CMIOB_ComputerExtended[] array = null;
      try
      {
        array = _client.GetComputerExtendedObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetComputerExtendedObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_UPnPDevice[] GetUPnPDeviceObjects()
    {
      CMIOB_UPnPDevice[] array = null;
      try
      {
        array = _client.GetUPnPDeviceObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetUPnPDeviceObjects Exception: " + ex.Message);
      }
      return array;
    }
    public CMIOB_MedienCenter[] GetMedienCenterObjects()
    {
      CMIOB_MedienCenter[] array = null;
      try
      {
        array = _client.GetMedienCenterObjects();
      }
      catch (Exception ex)
      {
        DebugOutException("GetMedienCenterObjects Exception: " + ex.Message);
      }
      return array;
    }

    /// <summary>
    /// Compiled only where the DEBUGOUT symbol is defined; elsewhere, calls to it are removed.
    /// </summary>
    [Conditional("DEBUGOUT")]
    private void DebugOut(string str)
    {
      OutputHelper.WriteLine("cim: " + str);
    }
    /// <summary>
    /// The #define DEBUGOUT_EXCEPTION at the top of this file keeps these calls, so caught
    /// exceptions are written with the "cim:e" prefix. Removing that define silences every
    /// exception log in this class.
    /// </summary>
    [Conditional("DEBUGOUT_EXCEPTION")]
    private void DebugOutException(string str)
    {
      OutputHelper.WriteLine("cim:e " + str);
    }
  }
}
