using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Shell links (.lnk) in the user's startup folder: create, check, delete. A link name is the
    /// file name of the link in the startup folder (without .lnk). Written over the shell's
    /// IShellLink/IPersistFile. A null binary means the running program, a null working folder the
    /// binary's folder.
    /// </summary>
    public static class Autostart
    {
        public static string GetLinkPath(string linkName)
        {
            string name = linkName.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase) ? linkName : linkName + ".lnk";
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), name);
        }

        private static void Complete(ref string binary, ref string workingDir)
        {
            if (string.IsNullOrEmpty(binary))
            {
                var entry = System.Reflection.Assembly.GetEntryAssembly();
                binary = entry != null ? entry.Location : System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            }
            if (string.IsNullOrEmpty(workingDir)) workingDir = Path.GetDirectoryName(binary);
        }

        public static bool LinkExists(string linkName)
        {
            return File.Exists(GetLinkPath(linkName));
        }

        public static SystemErrorCodes DeleteLink(string linkName)
        {
            try
            {
                string path = GetLinkPath(linkName);
                if (!File.Exists(path)) return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                File.Delete(path);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }

        public static SystemErrorCodes CreateLink(string linkName, string binary, string arguments, string workingDir, string iconPath, bool overwriteIfExists)
        {
            string path = GetLinkPath(linkName);
            if (File.Exists(path) && !overwriteIfExists) return SystemErrorCodes.ERROR_SUCCESS;
            Complete(ref binary, ref workingDir);
            try
            {
                var link = (IShellLinkW)new ShellLink();
                link.SetPath(binary);
                link.SetArguments(arguments ?? string.Empty);
                link.SetWorkingDirectory(workingDir);
                if (!string.IsNullOrEmpty(iconPath)) link.SetIconLocation(iconPath, 0);
                ((IPersistFile)link).Save(path, true);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception e)
            {
                OutputHelper.WriteLine("Autostart.CreateLink({0}): {1}", linkName, e.Message);
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }

        /// <summary>True when the link exists and points at binary with these arguments and working folder.</summary>
        public static bool IsValidLink(string linkName, string binary, string arguments, string workingDir, string iconPath)
        {
            string path = GetLinkPath(linkName);
            if (!File.Exists(path)) return false;
            Complete(ref binary, ref workingDir);
            try
            {
                var link = (IShellLinkW)new ShellLink();
                ((IPersistFile)link).Load(path, 0);
                var sb = new StringBuilder(1024);
                link.GetPath(sb, sb.Capacity, IntPtr.Zero, 0);
                if (!string.Equals(sb.ToString(), binary, StringComparison.OrdinalIgnoreCase)) return false;
                sb.Length = 0;
                link.GetArguments(sb, sb.Capacity);
                if (!string.Equals(sb.ToString(), arguments ?? string.Empty, StringComparison.Ordinal)) return false;
                sb.Length = 0;
                link.GetWorkingDirectory(sb, sb.Capacity);
                return string.Equals(sb.ToString().TrimEnd('\\'), workingDir.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [ComImport, Guid("00021401-0000-0000-C000-000000000046")]
        private class ShellLink { }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cch, IntPtr pfd, int fFlags);
            void GetIDList(out IntPtr ppidl);
            void SetIDList(IntPtr pidl);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cch);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cch);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cch);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
            void GetHotkey(out short pwHotkey);
            void SetHotkey(short wHotkey);
            void GetShowCmd(out int piShowCmd);
            void SetShowCmd(int iShowCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cch, out int piIcon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, int dwReserved);
            void Resolve(IntPtr hwnd, int fFlags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010b-0000-0000-C000-000000000046")]
        private interface IPersistFile
        {
            void GetClassID(out Guid pClassID);
            [PreserveSig] int IsDirty();
            void Load([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, int dwMode);
            void Save([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [MarshalAs(UnmanagedType.Bool)] bool fRemember);
            void SaveCompleted([MarshalAs(UnmanagedType.LPWStr)] string pszFileName);
            void GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
        }
    }
}
