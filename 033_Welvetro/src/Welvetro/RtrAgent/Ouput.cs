namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Trace output of the router agent; lines are written only while TraceOn is set.
    /// </summary>
    internal static class Ouput
    {
        public static bool TraceOn;

        public static void WriteLine(string text)
        {
            if (TraceOn)
            {
                System.Diagnostics.Trace.WriteLine(text);
            }
        }
    }
}
