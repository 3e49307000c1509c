using System;
using System.Collections.Generic;
using System.IO;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// State the installer leaves for the program (an ini file in the machine-wide data folder):
    /// InitialSignal tells the first start after an installation. Resetting it rewrites the file
    /// without that value.
    /// </summary>
    public static class AppStateIniData
    {
        private const string KeyInitialSignal = "InitialSignal";
        private static Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Folder of the state file.</summary>
        public static string strIniFileFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Netzmanager"); }
        }

        public static bool IsInit { get; private set; }

        public static string InitialSignal
        {
            get
            {
                string value;
                return _values.TryGetValue(KeyInitialSignal, out value) ? value : string.Empty;
            }
        }

        public static SystemErrorCodes Load(string fileName)
        {
            IsInit = true;
            return IniFile.Read(fileName, out _values);
        }

        /// <summary>Removes InitialSignal from the file (and from memory); FILE_NOT_FOUND when there is no file.</summary>
        public static SystemErrorCodes ResetInitialSignal(string fileName)
        {
            _values.Remove(KeyInitialSignal);
            try
            {
                if (!File.Exists(fileName)) return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                var kept = new List<string>();
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string t = line.Trim();
                    int eq = t.IndexOf('=');
                    if (eq > 0 && string.Equals(t.Substring(0, eq).Trim(), KeyInitialSignal, StringComparison.OrdinalIgnoreCase)) continue;
                    kept.Add(line);
                }
                File.WriteAllLines(fileName, kept);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
            catch (IOException)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }
    }
}
