using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// The user's default web browser, read from the http protocol association of the registry,
    /// and starting it with an address.
    /// </summary>
    public static class Browser
    {
        public enum BrowserType
        {
            Unknown,
            InternetExplorer,
            Firefox,
            Chrome,
            Opera,
            Safari,
            Edge,
            Other,
        }

        /// <summary>
        /// Opens the address in the default browser. With newWindow the browser executable is
        /// started with the address as argument (a window of its own); otherwise the address is
        /// handed to the shell, which may reuse an open browser window.
        /// </summary>
        public static bool StartDefaultBrowser(string url, bool newWindow)
        {
            if (string.IsNullOrEmpty(url)) return false;
            try
            {
                string exe = null;
                if (newWindow && GetDefaultBrowserExecutable(ref exe) == RegistryError.OK && File.Exists(exe))
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo(exe, "\"" + url + "\"") { UseShellExecute = false });
                }
                else
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                }
                return true;
            }
            catch (Exception e)
            {
                OutputHelper.WriteLine("Browser.StartDefaultBrowser({0}): {1}", url, e.Message);
                return false;
            }
        }

        public static BrowserType GetDefaultBrowser()
        {
            string exe = null;
            if (GetDefaultBrowserExecutable(ref exe) != RegistryError.OK) return BrowserType.Unknown;
            string name = Path.GetFileNameWithoutExtension(exe).ToLowerInvariant();
            switch (name)
            {
                case "iexplore": return BrowserType.InternetExplorer;
                case "firefox": return BrowserType.Firefox;
                case "chrome": return BrowserType.Chrome;
                case "opera": case "launcher": return BrowserType.Opera;
                case "safari": return BrowserType.Safari;
                case "msedge": return BrowserType.Edge;
                default: return BrowserType.Other;
            }
        }

        /// <summary>
        /// Full path of the browser that opens http addresses: the user's choice (ProgId) first,
        /// then the machine-wide http association.
        /// </summary>
        public static RegistryError GetDefaultBrowserExecutable(ref string executable)
        {
            try
            {
                string command = null;
                using (RegistryKey choice = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                {
                    string progId = choice == null ? null : choice.GetValue("ProgId") as string;
                    if (!string.IsNullOrEmpty(progId))
                    {
                        command = ReadOpenCommand(progId);
                    }
                }
                if (string.IsNullOrEmpty(command)) command = ReadOpenCommand("http");
                if (string.IsNullOrEmpty(command)) return RegistryError.REGERR_NOFIND;
                executable = ExecutableOfCommand(command);
                return RegistryError.OK;
            }
            catch (Exception)
            {
                return RegistryError.Error_OpenClassesSectionOfRegistryCannotBeOpend;
            }
        }

        internal static string ReadOpenCommand(string progId)
        {
            using (RegistryKey cmd = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
            {
                return cmd == null ? null : cmd.GetValue(null) as string;
            }
        }

        /// <summary>The program part of a command line ("C:\x y\a.exe" -arg → C:\x y\a.exe).</summary>
        internal static string ExecutableOfCommand(string command)
        {
            command = command.Trim();
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                return end > 0 ? command.Substring(1, end - 1) : command.Trim('"');
            }
            int exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exe > 0 ? command.Substring(0, exe + 4) : command.Split(' ')[0];
        }
    }
}
