namespace MInfraIS2Mgmt.Runtime
{
    /// <summary>
    /// Stand-in for the obfuscator's string decryptor: the real one decodes hidden strings by
    /// offset. This one decodes nothing and returns the placeholder "#" + offset.
    /// </summary>
    internal static class c
    {
        internal static string af(int offset)
        {
            return "#" + offset.ToString();
        }
    }
}
