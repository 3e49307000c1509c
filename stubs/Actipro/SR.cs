// Stand-in for the third-party editors library: its table of built-in UI strings, which a program
// may replace by name (SetCustomString). Written from the program's callers; only the names the
// program sets are listed. A replaced string is kept and handed back by GetString.
using System.Collections.Generic;

namespace ActiproSoftware.Products.Editors
{
    public enum SRName
    {
        WindowCloseAccessKey,
        TextEditorCutAccessKey,
    }

    public static class SR
    {
        private static readonly Dictionary<string, string> _custom = new Dictionary<string, string>();

        public static void SetCustomString(string name, string value)
        {
            lock (_custom) { _custom[name] = value; }
        }

        /// <summary>The replaced string of the name, or null when the program set none.</summary>
        public static string GetString(string name)
        {
            lock (_custom)
            {
                string value;
                return _custom.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
