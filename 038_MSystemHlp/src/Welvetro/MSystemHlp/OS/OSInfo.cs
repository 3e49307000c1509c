using System;
using System.Security.Principal;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Which Windows the program runs on, from the NT version numbers (XP 5.1/5.2, Vista 6.0,
    /// 7 6.1, 8 6.2/6.3); every test is false on other systems.
    /// </summary>
    public static class OSInfo
    {
        static bool IsNT(int major, int minor)
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == major && os.Version.Minor == minor;
        }

        public static bool IsOSWinXP()
        {
            return IsNT(5, 1) || IsNT(5, 2);
        }

        public static bool IsOsWinXP32()
        {
            return IsOSWinXP() && !IsOSArchitectureX64();
        }

        public static bool IsOSWinVista()
        {
            return IsNT(6, 0);
        }

        public static bool IsOsWin7()
        {
            return IsNT(6, 1);
        }

        public static bool IsOsWin8()
        {
            return IsNT(6, 2) || IsNT(6, 3);
        }

        public static bool IsOSArchitectureX64()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public static bool IsOSArchitectureX86()
        {
            return !Environment.Is64BitOperatingSystem;
        }

        public static bool IsAdmin()
        {
            try
            {
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 0 without a service pack.
        /// </summary>
        public static int GetServicePackMajor()
        {
            string sp = Environment.OSVersion.ServicePack ?? string.Empty;
            foreach (char c in sp)
                if (char.IsDigit(c))
                    return c - '0';
            return 0;
        }

        public static string GetOSName()
        {
            string name;
            if (IsOSWinXP()) name = "Windows XP";
            else if (IsOSWinVista()) name = "Windows Vista";
            else if (IsOsWin7()) name = "Windows 7";
            else if (IsOsWin8()) name = "Windows 8";
            else return Environment.OSVersion.VersionString;
            return name + (IsOSArchitectureX64() ? " x64" : " x86");
        }
    }
}
