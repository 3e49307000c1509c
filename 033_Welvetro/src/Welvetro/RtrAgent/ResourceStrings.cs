// Stand-in for the obfuscator's string table of the router agent (model names, log texts, web-page
// markers). The table is not shipped and nothing is decoded: ak(n) returns the placeholder "#" + n.
namespace Welvetro.RtrAgent
{
    internal static class ResourceStrings
    {
        internal static string ak(int id)
        {
            return "#" + id;
        }
    }
}
