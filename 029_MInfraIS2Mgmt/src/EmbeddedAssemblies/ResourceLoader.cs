namespace EmbeddedAssemblies
{
    /// <summary>
    /// Stand-in for the obfuscator's embedded string table that ClientInfoIF reads its log texts
    /// from by offset. The table is not in the tree; this decodes nothing and returns the
    /// placeholder "#" + offset.
    /// </summary>
    internal static class ResourceLoader
    {
        internal static string GetString(int offset)
        {
            return "#" + offset.ToString();
        }
    }
}
