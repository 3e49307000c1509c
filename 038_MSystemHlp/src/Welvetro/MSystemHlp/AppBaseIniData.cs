using System;
using System.Collections.Generic;
using System.IO;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// The installer's record of the installed program (AppBase.ini, section [AppBase], key=value
    /// lines): version, title, company, install date and time, folders, command line, codes,
    /// language and the silent/upgrade install flags. Loaded once; a missing file leaves every
    /// value empty.
    /// </summary>
    public static class AppBaseIniData
    {
        private static Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static bool IsInit { get; private set; }

        public static string Version { get { return Get("Version"); } }
        public static string Title { get { return Get("Title"); } }
        public static string Company { get { return Get("Company"); } }
        public static string Date { get { return Get("Date"); } }
        public static string Time { get { return Get("Time"); } }
        public static string SupportDir { get { return Get("SupportDir"); } }
        public static string UnInstallLink { get { return Get("UnInstallLink"); } }
        public static string CmdLine { get { return Get("CmdLine"); } }
        public static string ProductCode { get { return Get("ProductCode"); } }
        public static string RevisionCode { get { return Get("RevisionCode"); } }
        public static string Language { get { return Get("Language"); } }
        public static string EngineCache { get { return Get("EngineCache"); } }
        public static string Silent { get { return Get("Silent"); } }
        public static string Upgrade { get { return Get("Upgrade"); } }

        private static string Get(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static SystemErrorCodes Load(string fileName)
        {
            IsInit = true;
            return IniFile.Read(fileName, out _values);
        }
    }
}
