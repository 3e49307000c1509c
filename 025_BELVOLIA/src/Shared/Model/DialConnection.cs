/*
 * Picks the single connection to offer for automatic dialling and starts it.
 * GetPriorityConnectionList works through four sources in a fixed order: WLAN profiles that are
 * not the hotspot placeholder, phone RAS entries, a hotspot placeholder entry, and VPN RAS
 * entries. It moves to the next source only while nothing has been counted. Check4Dial turns the
 * result into the dialog type to show, and StartDial hands a chosen connection to
 * VMLConnectionHelper.
 */
using System.Collections.Generic;

using DlgManagerNS;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Ras;

using MCommon;
using MCommon.Helper;

using Microsoft.Win32;

using MVShared.Model;
using MVShared.MView;




namespace BELVOLIA.Shared.Model
{
  public class DialConnection
  {
    public DialConnection()
    {
    }

    /// <summary>
    /// Returns None whenever no connection was found or more than one candidate turned up. In that
    /// case connection2Dial is null, so callers get a connection only for a unique candidate.
    /// </summary>
    public DlgDialConnectionType Check4Dial(ITAHMAppModelMain lorravexAppModelMain, out VMDConnection connection2Dial)
    {
      DlgDialConnectionType connectionTypeToShow = DlgDialConnectionType.None;

      int count = 0; 
      connection2Dial = GetPriorityConnectionList(lorravexAppModelMain, out connectionTypeToShow, out count);
      // Covers the ambiguous case too: with two phone RAS entries the helper returns null with
      // count 2, and the type it set to RAS is reset to None here.
      if ((null == connection2Dial) || (0 == count))
      {
        connectionTypeToShow = DlgDialConnectionType.None;
      }
      return connectionTypeToShow;
    }

    /// <summary>
    /// Creates a new helper on every call and returns exactly what its Connect call reports.
    /// </summary>
    public bool StartDial(ITAHMAppModelMain lorravexAppModelMain, VMDConnection connection)
    {
      bool ret = false; 

      BELVOLIA.Shared.MView.VMLConnectionHelper vmLConnectionHelper = new BELVOLIA.Shared.MView.VMLConnectionHelper();

      if (vmLConnectionHelper.Connect(connection, true, false))
      {
        ret = true; 
      }
      
      return ret; 
    }




    /// <summary>
    /// Returns null with count 0 when the model or its client info is null. Counting stops at the
    /// second candidate, so count ends as 0, 1 or 2.
    /// </summary>
    private VMDConnection GetPriorityConnectionList(ITAHMAppModelMain lorravexAppModelMain, out DlgDialConnectionType connectionTypeToShow, out int count)
    {
      VMDConnection ConnectionToDial2 = null;
      int ConnectionCount2 = 0;
      connectionTypeToShow = DlgDialConnectionType.None;

      if (lorravexAppModelMain != null)
      {
        MCommon.MInfraISClientInfoMain mInfraISClientInfoMain = lorravexAppModelMain.GetMInfraISClientInfoMain();

        if (mInfraISClientInfoMain != null)
        {
          List<CMIOB_WLanProfile> lst = mInfraISClientInfoMain.GetWLanProfiles4Dial();

          if ((lst != null) && (lst.Count > 0))
          {
            foreach (CMIOB_WLanProfile item in lst)
            {
              VMDConnection Connection2 = new VMDConnection();

              Connection2.FillFromCMIOB_WLanProfile(item);

              // Hotspot placeholder profiles are neither counted nor chosen here. They are handled
              // by the later placeholder branch.
              if (Connection2.BssidType != VMWLanBssidType.HotSpotFake)
              {
                ConnectionCount2++;

                //Test if there are more than one possible connections
                if (1 != ConnectionCount2)
                {
                  // Stopping at two is enough to know the choice is ambiguous. The final check
                  // then discards the candidate remembered from the first match.
                  break;
                }

                ConnectionToDial2 = Connection2;
                connectionTypeToShow = DlgDialConnectionType.WLAN;
              }
            }
          }

          // Phone RAS entries are consulted only when no real WLAN profile was found. One WLAN
          // profile therefore wins over any number of RAS entries.
          if (ConnectionCount2 == 0)
          {
            List<CMIOB_RASEntry> lst2 = mInfraISClientInfoMain.GetRASEntriesOfType4Dial(RasEntryTypes.RASET_Phone);
            if ((lst2 != null) && (lst2.Count > 0))
            {

              foreach (CMIOB_RASEntry item in lst2)
              {
                ConnectionCount2++;

                //test if there are more than one possible connections
                if (1 == ConnectionCount2)
                {
                  VMDConnection Connection2 = new VMDConnection();

                  Connection2.FillFromCMIOB_RASEntry(item);

                  ConnectionToDial2 = Connection2;
                  connectionTypeToShow = DlgDialConnectionType.RAS;
                }
                else
                {
                  break;
                }
              }
            }
          }

          if (ConnectionCount2 == 0)
          {
            CMIOB_WLanProfile[] cmiobWlanProfileObjects = mInfraISClientInfoMain.GetWLanProfileObjects();
            CMIOB_WLanBssid[] cmiobWlanBssidObjects = mInfraISClientInfoMain.GetWLanBssidObjects();

            // The placeholder is offered only if WlanHelper decides it is visible for the current
            // profile and BSSID objects. It then counts as exactly one candidate.
            if (WlanHelper.IsHotSpotFakeEntryVisible(cmiobWlanBssidObjects, cmiobWlanProfileObjects, true))
            {
              //Create Hotspot fake entry 
              VMDConnection Connection2 = new VMDConnection();
              Connection2.InitializeAsHotSpotFake(WlanHelper.HotSpotFakeName);

              ConnectionToDial2 = Connection2;
              ConnectionCount2 = 1;
            }
          }

          // VPN entries are the last fallback, checked only when every earlier source produced
          // nothing.
          if (ConnectionCount2 == 0)
          {
            List<CMIOB_RASEntry> lst3 = mInfraISClientInfoMain.GetRASEntriesOfType4Dial(RasEntryTypes.RASET_VPN);
            if ((lst3 != null) && (lst3.Count > 0))
            {
              foreach (CMIOB_RASEntry item in lst3)
              {
                ConnectionCount2++;

                //test if there are more than one possible connections
                if (1 == ConnectionCount2)
                {
                  VMDConnection Connection2 = new VMDConnection();

                  Connection2.FillFromCMIOB_RASEntry(item);

                  ConnectionToDial2 = Connection2;
                  connectionTypeToShow = DlgDialConnectionType.VPN;
                }
                else
                {
                  break;
                }
              }
            }
          }

          //Test if there are more than one possible connections
          if (1 != ConnectionCount2)
          {
            // Clears the candidate for both zero and two-or-more results, so only a unique match
            // leaves this method.
            ConnectionToDial2 = null;
          }
        }
      }

      count = ConnectionCount2;

      return ConnectionToDial2;
    }
  }
}
