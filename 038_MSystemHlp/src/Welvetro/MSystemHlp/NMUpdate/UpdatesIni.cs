using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Welvetro.MSystemHlp.NMUpdate
{
    /// <summary>
    /// The update.ini of the update server, section [Netzmanager]: Version, Description, NextLoad
    /// (days to the next check), the push triggers and the encrypted Data1_107/Data2_107 values.
    /// UpdateAvailable compares Version with the installed version.
    /// </summary>
    public class UpdatesIni
    {
        public string NetzmanagerUpdateVersion { get; private set; }
        public string Description { get; private set; }
        public uint NextLoad { get; private set; }
        public bool UpdateAvailable { get; private set; }
        public string PushNotificationTrigger { get; private set; }
        public string PushNotificationIconsZIPTrigger { get; private set; }
        public string Data1_107 { get; private set; }
        public string Data2_107 { get; private set; }

        public static UpdatesIni Parse(string iniText, string installedVersion)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string section = null;
            using (StringReader reader = new StringReader(iniText ?? string.Empty))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        section = line.Substring(1, line.Length - 2);
                    else if (string.Equals(section, "Netzmanager", StringComparison.OrdinalIgnoreCase) && line.IndexOf('=') > 0)
                        values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            UpdatesIni ini = new UpdatesIni();
            ini.NetzmanagerUpdateVersion = Get(values, "Version");
            ini.Description = Get(values, "Description");
            uint nextLoad;
            if (uint.TryParse(Get(values, "NextLoad"), NumberStyles.Integer, CultureInfo.InvariantCulture, out nextLoad))
                ini.NextLoad = nextLoad;
            ini.PushNotificationTrigger = Get(values, "PushNotificationTrigger");
            ini.PushNotificationIconsZIPTrigger = Get(values, "PushNotificationIconsZIPTrigger");
            ini.Data1_107 = Get(values, "Data1_107");
            ini.Data2_107 = Get(values, "Data2_107");
            Version offered, installed;
            ini.UpdateAvailable = Version.TryParse(ini.NetzmanagerUpdateVersion ?? string.Empty, out offered)
                && Version.TryParse(installedVersion ?? string.Empty, out installed)
                && offered > installed;
            return ini;
        }

        static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
