namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Result codes of the web-interface readers.
    /// </summary>
    public static class CDial
    {
        /// <summary>The status page did not answer in time (the WinINet timeout code).</summary>
        public const int INET_TIMEOUT = 12002;
    }
}
