using System;
using System.Diagnostics;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// Debug output of the whole program: every line goes to the trace listeners, prefixed with
    /// the application id once it is set.
    /// </summary>
    public static class OutputHelper
    {
        public delegate void DebugOut(string text);

        public static string AppID { get; set; }

        public static void WriteLine(string text)
        {
            Trace.WriteLine(string.IsNullOrEmpty(AppID) ? text : AppID + ": " + text);
        }

        public static void WriteLine(string format, params object[] args)
        {
            WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Writes the line and, in a debug build, stops in the assertion dialog.
        /// </summary>
        public static void AssertAndWriteLine(string format, params object[] args)
        {
            WriteLine(format, args);
            Debug.Fail(args == null || args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
