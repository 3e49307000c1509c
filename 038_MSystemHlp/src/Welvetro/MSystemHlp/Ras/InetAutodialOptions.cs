namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// The Internet options' dial setting of the current user: never dial, dial only when no network
    /// connection is there, always dial the default connection.
    /// </summary>
    public enum InetAutodialOptions
    {
        NEVER = 0,
        ONLY = 1,
        ALWAYS = 2,
    }
}
