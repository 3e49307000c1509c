using System;
using System.Collections.Generic;
using System.IO;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp
{
    /// <summary>Reads the key=value lines of an ini file (sections and ; comments are skipped).</summary>
    internal static class IniFile
    {
        public static SystemErrorCodes Read(string fileName, out Dictionary<string, string> values)
        {
            values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (!File.Exists(fileName)) return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                foreach (string raw in File.ReadAllLines(fileName))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("[")) continue;
                    int eq = line.IndexOf('=');
                    if (eq <= 0) continue;
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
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
