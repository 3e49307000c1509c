/*
 * Provides static WLAN helpers: it decides whether a synthetic hotspot entry should be shown from
 * scanned BSSIDs and, optionally, profiles. It also holds a placeholder text for hidden SSIDs and
 * an enum that folds many encryption-type spellings onto a few values. The two display strings are
 * set only by the static constructor, since their setters are private. The user-created-profile
 * methods build a WlanUserCreatedProfile from guid and name on each call and return the result of
 * WlanUserCreatedProfileList.
 */
using System;
using Welvetro.MInfraIS2.Info;

namespace MCommon.Helper
{
  public static class WlanHelper
  {
    /// <summary>
    /// Runs before any static member is first used, so both strings are set before
    /// IsHiddenSsidSubst compares against HiddenSsidSubst.
    /// </summary>
    static WlanHelper()
    {
      HiddenSsidSubst = "<unbekannt>";
      HotSpotFakeName = "HotSpot";
    }

    public static string HotSpotFakeName { get; private set; }

    /// <summary>
    /// Null bssids always give false, but null profiles give false only when profileNeeded is true.
    /// </summary>
    public static bool IsHotSpotFakeEntryVisible(CMIOB_WLanBssid[] bssids, CMIOB_WLanProfile[] profiles, bool profileNeeded)
    {
      if (null == bssids)
        return false;

      if (profileNeeded && null == profiles)
        return false;

      bool hotSpotVisible = false;

      foreach (var bssid in bssids)
      {
        // Only entries that are both signaled and Visible count, so a hidden or unsignaled hotspot
        // never makes the entry visible.
        if (!bssid.isSignaled || (Visibility.Visible != bssid.Visibility))
          continue;

        if (bssid.IsHotspot)
        {
          hotSpotVisible = true;
          break;
        }
      }

      // Profiles are scanned only when they are required and a hotspot BSSID was found; with
      // profileNeeded false, the BSSID result is returned directly.
      if (!profileNeeded || !hotSpotVisible)
        return hotSpotVisible;

      bool profileVisible = false;
      foreach (var profile in profiles)
      {
        if (!profile.isSignaled || (Visibility.Visible != profile.Visibility))
          continue;

        if (profile.IsHotspot)
        {
          profileVisible = true;
          break;
        }
      }

      return profileVisible;
    }
    #region WLanBssidFlatEncType enum

    /// <summary>
    /// Enum for BSS encryption types (not device encryption settings)
    /// </summary>
    public enum WLanBssidFlatEncType
    {
      None = 0,
      WEP = 1,
      WPA = 2,
      WPA2 = 3,
      Unknown = 100,
      Undef = -1,
      IEEE_802_1x = 4,
      NoSupportedByCard = 101,
      /// <summary>
      /// The aliases share values with the eight base members, so any of these spellings yields a
      /// base value; ENC_WPA maps to IEEE_802_1x, not WPA.
      /// </summary>
      NONE = None,
      OPEN = None,
      open = None,
      NoAuth = None,
      EncTypeOpen = None,
      ENC_OFF = None,
      WEP_OPEN = None,
      is_nothing = None,
      NONE_NoEncrypt_OR_WEP = None,
      Wep = WEP,
      EncTypeWep = WEP,
      ENC_WEP = WEP,
      is_WEP = WEP,
      WEP_64_OR_WEP_128 = WEP,
      Wpa = WPA,
      WPA_PSK = WPA,
      WPAPSK = WPA,
      ENC_WPA_PSK = WPA,
      is_WPAPSK = WPA,
      WPA_PSK_TKIP = WPA,
      EncTypeWpaMix = WPA,
      Wpa2 = WPA2,
      WPA2_PSK = WPA2,
      WPA2PSK = WPA2,
      EncTypeWpa2 = WPA2,
      is_WPA2PSK = WPA2,
      WPA2_PSK_AES = WPA2,
      ENC_WPA = IEEE_802_1x,
      UNKNOWN = Unknown,
      NotAvailable = Unknown,
      Unaccounted = Unknown,
      MAX = Unknown,
      UNDEF = Undef,
      NotYetDefined = Undef
    }

    #endregion

    #region Hidden SSID handling

    /// <summary>
    /// Hidden SSID substitution text.
    /// </summary>
    public static string HiddenSsidSubst { get; private set; }

    /// <summary>
    /// Check if string is hidden SSID substitution.
    /// </summary>
    /// <param name="ssid">The string to check.</param>
    /// <returns>true if substitution, false if not.</returns>
    public static bool IsHiddenSsidSubst(string ssid)
    {
      // Ordinal string equality; a null ssid returns false because the substitution text is
      // non-null.
      if (ssid == HiddenSsidSubst)
        return true;
      else
        return false;
    }

    #endregion

    #region User created profiles
    public static bool AddUserCreatedProfile(System.Guid guid, string profileName)
    {
      return WlanUserCreatedProfileList.AddProfile(new WlanUserCreatedProfile(guid, profileName));
    }

    public static bool RemoveUserCreatedProfile(System.Guid guid, string profileName)
    {
      return WlanUserCreatedProfileList.RemoveProfile(new WlanUserCreatedProfile(guid, profileName));
    }
    public static bool IsUserCreatedProfile(System.Guid guid, string profileName)
    { return WlanUserCreatedProfileList.IsUserProfile(new WlanUserCreatedProfile(guid, profileName)); }


    #endregion

  }
}
