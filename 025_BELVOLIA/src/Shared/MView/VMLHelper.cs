/*
 * Picks a display name for a connection: the SSID for WLAN and WLAN hotspot connections, the RAS
 * entry name for SmartPhone connections, and the literal "undefined" for any other type.
 */
using System.Windows;
using System.Windows.Markup;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using Welvetro.MInfraIS2.Info;
using System.Security;
using System.Windows.Threading;
using Welvetro.CommonUtils;

namespace BELVOLIA.Shared.MView
{
  static public class  VMLHelper
  {

    public static string GetNameForConnection(Welvetro.MInfraIS2.Info.CMIOB_Connection con)
    {
      ParameterTester.TestObjectArgumentsOnNull(con);

      switch (con.eConnectionType)
      {
        case ConnectionType.WLAN:
        case ConnectionType.WLANHotSpot:
          return (con.WLANSSID);
        case ConnectionType.SmartPhone:
          return (con.RASEntryName);
      }

      return ("undefined");
    }

  }
}
