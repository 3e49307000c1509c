using Welvetro.MSystemHlp;

namespace MInfraIS2Agents
{
    /// <summary>
    /// Trace output of the agents.
    /// </summary>
    public static class MTraceBase
    {
        public static void Trace(string message)
        {
            OutputHelper.WriteLine("<MInfraIS2Agents> " + message);
        }
    }
}
