using System;
using System.Management;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Local user accounts (WMI Win32_UserAccount) and their network logon settings.
    /// </summary>
    public static class UserAccountManagement
    {
        /// <summary>
        /// enabled is true when the built-in guest account (RID 501) is active and network logons
        /// are mapped to it (Lsa forceguest, the XP "simple file sharing").
        /// </summary>
        public static SystemErrorCodes IsGuestAccountActiveAndHasLogonRights(out bool enabled)
        {
            enabled = false;
            try
            {
                bool guestActive = false;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT Disabled, SID FROM Win32_UserAccount WHERE LocalAccount = TRUE"))
                {
                    foreach (ManagementObject account in searcher.Get())
                    {
                        string sid = account["SID"] as string;
                        if (sid != null && sid.EndsWith("-501") && !(bool)account["Disabled"])
                            guestActive = true;
                    }
                }
                object forceGuest;
                using (RegistryKey lsa = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Lsa"))
                    forceGuest = lsa == null ? null : lsa.GetValue("forceguest");
                enabled = guestActive && forceGuest is int && (int)forceGuest == 1;
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }
    }
}
