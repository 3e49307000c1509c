using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>
    /// Security state of the system: the Windows firewall switch (registry) and the health of the
    /// security center providers (wscapi.dll, Vista and later).
    /// </summary>
    public static class SecuritySettings
    {
        public enum WSC_SECURITY_PROVIDER
        {
            WSC_SECURITY_PROVIDER_FIREWALL = 0x1,
            WSC_SECURITY_PROVIDER_AUTOUPDATE_SETTINGS = 0x2,
            WSC_SECURITY_PROVIDER_ANTIVIRUS = 0x4,
            WSC_SECURITY_PROVIDER_ANTISPYWARE = 0x8,
            WSC_SECURITY_PROVIDER_INTERNET_SETTINGS = 0x10,
            WSC_SECURITY_PROVIDER_USER_ACCOUNT_CONTROL = 0x20,
            WSC_SECURITY_PROVIDER_SERVICE = 0x40,
        }

        public enum WSC_SECURITY_PROVIDER_HEALTH
        {
            WSC_SECURITY_PROVIDER_HEALTH_GOOD = 0,
            WSC_SECURITY_PROVIDER_HEALTH_NOT_MONITORED = 1,
            WSC_SECURITY_PROVIDER_HEALTH_POOR = 2,
            WSC_SECURITY_PROVIDER_HEALTH_SNOOZE = 3,
        }

        [DllImport("wscapi.dll")]
        static extern int WscGetSecurityProviderHealth(int providers, out int health);

        /// <summary>True when the call succeeded; health then holds the provider's state.</summary>
        public static bool GetSecurityProviderHealth(WSC_SECURITY_PROVIDER provider, ref WSC_SECURITY_PROVIDER_HEALTH health)
        {
            try
            {
                int h;
                if (WscGetSecurityProviderHealth((int)provider, out h) != 0) return false;
                health = (WSC_SECURITY_PROVIDER_HEALTH)h;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>True when the Windows firewall is switched on for the profile in use (standard or public).</summary>
        public static bool IsWindowsFirewallEnabled()
        {
            const string policy = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\";
            try
            {
                foreach (string profile in new[] { "StandardProfile", "PublicProfile", "DomainProfile" })
                {
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(policy + profile))
                    {
                        object v = k == null ? null : k.GetValue("EnableFirewall");
                        if (v is int && (int)v != 0) return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }
    }
}
